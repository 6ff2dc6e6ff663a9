using System.Data;

namespace PrivoZo
{
	/// <summary>
	/// An abstract base class that provides a common interface
	//  for the underlying data components. This class is used by
	//  AbstractPimsDataSrc to get references to the underlying 
	//  database connection, data commands, data adapters etc. 
	//  
	//  The derived classes from this abstract class
	//  must create the underlying connection, the data command
	//  and the data adapters. These methods are called by
	//  AbstractPimsDataSrc class. The class also defines a method
	//  to create and add parameters to data commands. 
	/// </summary>
	public abstract class AbsractDataObjectFactory
	{
		/// <summary>
		/// This method must be overridden by the derived classes
		/// that are used to create the underlying connection component
		/// used by this dataset. The method creates and returns
		/// a connection component that is created
		/// with the given connection string.
		/// </summary>
		/// <param name="strConnection">The connection string.</param>
		/// <returns></returns>
		abstract public IDbConnection CreateDbConnection( string strConnection );


		/// <summary>
		/// This method must be overridden by the derived classes
		/// that are used to create the underlying data command
		/// components used by this dataset. The method creates and
		/// returns a database command which is created
		/// with given IDbConnection parameter.
		/// </summary>
		/// <param name="strSQL"></param>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		abstract public IDbCommand CreateDbCommand( string strSQL, IDbConnection dbConnection );


		/// <summary>
		/// This method creates and adds a new data parameter
		/// to the data parameter collection for given data command object.
		/// For at least SQL server   the order in which the 
		/// parameters are added is very important. When we use this method,
		/// the parameters are maintained in the collection
		/// exactly in the order we supply the parameters (it is like AddRange
		/// method for a collection). Also, when we create
		/// these parameters, we specify the PimsDbDataType data type
		/// instead of System.Data.DbType. 
		/// 
		/// </summary>
		/// <param name="sourceCmd"></param>
		/// <param name="parameterName"></param>
		/// <param name="dbDataType"></param>
		/// <param name="sourceColumn"></param>
		/// <param name="size"></param>
		/// <param name="sourceVersion"></param>
		/// <returns></returns>
		abstract public IDbDataParameter CreateAndAddParameter(
			IDbCommand sourceCmd, 
			string parameterName, 
			PimsDbDataType dbDataType, 
			string sourceColumn, 
			int size, 
			DataRowVersion sourceVersion );


		/// <summary>
		/// This methoa must be overridden by the derived classes
		/// that are used to create the underlying data adapter components used
		/// by this dataset.
		/// </summary>
		/// <param name="strSelectCommand"></param>
		/// <param name="dbConnection"></param>
		/// <returns></returns>
		abstract public IDbDataAdapter CreateDbAdapter( string strSelectCommand, IDbConnection dbConnection );

	}
}
