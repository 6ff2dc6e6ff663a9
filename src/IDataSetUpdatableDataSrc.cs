namespace PrivoZo
{
	/// <summary>
	/// An interface that must be supported by classes
	/// that allows to update the underlying data back
	/// into the data base. This interface requires a
	/// PrepareUpdateCommand method in addition to the
	/// Update method.    
	/// </summary>
	public interface IDataSetUpdatableDataSrc : IDataSetChangableDataSrc
	{
		/// <summary>
		/// Intended to build the update command before Update is called.
		/// </summary>
		void PrepareUpdateCommand();
	}
}
