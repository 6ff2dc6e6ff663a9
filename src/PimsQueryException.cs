namespace PrivoZo
{
	/// <summary>
	/// This class defines an exception for errors in PIMS queries 
	/// that can be processed by the underlying class.
	/// </summary>
	public class PimsQueryException : PimsDataException
	{
		/// <summary>
		/// Derives from PimsDataException, so handlers catching that type also catch this one.
		/// </summary>
		public PimsQueryException(string message) : base(message)
		{}		
	}
}
