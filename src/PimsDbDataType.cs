namespace PrivoZo
{
	/// <summary>
	/// An enum data type that defines some basic data types
	/// used by this package.
	/// </summary>
	public enum PimsDbDataType
	{
		/// <summary>
		/// The OLE DB factory maps each value to an OleDbType and fixes the size for numbers.
		/// </summary>
		Int16Data,
		Int32Data,
		FloatData,
		DoubleData,
		StringData,
		DateTimeData
	}

}
