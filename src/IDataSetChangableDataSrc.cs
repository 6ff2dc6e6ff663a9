namespace PrivoZo
{
	/// <summary>
	/// An interface that must be supported in order to
	/// update data in the underlying source component i.e. 
	/// either a database table or a HDS file. The
	/// interface defines that the underlying class must
	/// define an Update method. 
	/// </summary>
	public interface IDataSetChangableDataSrc
	{
		/// <summary>
		/// Writes the pending changes back to the source; implementers prepare their commands
		/// before this call.
		/// </summary>
		void Update();
	}
}
