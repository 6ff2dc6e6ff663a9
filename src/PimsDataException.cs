using System;

namespace PrivoZo
{
	/// <summary>
	/// This class defines an exception for errors in the PimsDataSource 
	/// that can be processed by the underlying class.
	/// </summary>
	public class PimsDataException : System.Exception
	{
		/// <summary>
		/// Carries only a message; inner exceptions are folded into the message text.
		/// </summary>
		public PimsDataException( string message ) : base( message )
		{}		
	}
}
