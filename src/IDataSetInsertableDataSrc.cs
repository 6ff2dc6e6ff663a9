namespace PrivoZo
{
	/// <summary>
	/// An interface that must be supported by the classe
	/// which allows to insert new data back into the database.
	/// This interface requires a PrepareInsertCommand method
	/// in addition to the Update method.    
	/// </summary>
	public interface IDataSetInsertableDataSrc : IDataSetChangableDataSrc
	{
		/// <summary>
		/// Intended to build the insert command before Update is called.
		/// </summary>
		void PrepareInsertCommand();
	}
}
