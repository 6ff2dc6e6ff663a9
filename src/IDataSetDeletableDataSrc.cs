namespace PrivoZo
{
	/// <summary>
	/// An interface that must be supported by classes that
	/// allow underlying data to be deleted from the database.
	/// This interface requires a PrepareDeleteCommand method
	/// in addition to the Update method.    
	/// </summary>
	public interface IDataSetDeletableDataSrc : IDataSetChangableDataSrc
	{		
		/// <summary>
		/// Intended to build the delete command before Update is called.
		/// </summary>
		void PrepareDeleteCommand();
	}
}
