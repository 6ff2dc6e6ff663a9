/*
 * Implements the factory's abstract members with OLE DB classes, casting each given IDbConnection
 * to OleDbConnection for commands and adapters. CreateAndAddParameter maps a PimsDbDataType to an
 * OleDbType and size, appends the parameter to the command, then sets its row version. Error text
 * comes from a static resource manager that the constructor sets up.
 */
using System;
using System.Data;

using System.Data.OleDb;

using System.Resources;
using System.Threading;


namespace PrivoZo
{
	/// <summary>
	/// Creates OLE DB connections, commands, parameters and data adapters.
	/// </summary>
	public class OleDbDataObjectFactory : AbsractDataObjectFactory
	{
		private static ResourceManager rm;

		public OleDbDataObjectFactory()
		{
			// Hook up the resource manager
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			// The static manager is replaced by each new instance; resource lookups use the
			// thread's UI culture, set just above to match its culture.
			rm = new System.Resources.ResourceManager( "PrivoZo.Strings" , System.Reflection.Assembly.GetExecutingAssembly() );

		}

		public override IDbConnection CreateDbConnection( string strConnection )
		{
			return new OleDbConnection( strConnection );
		}				


		public override IDbCommand CreateDbCommand( string strSQL, IDbConnection  dbConnection )
		{
			return new OleDbCommand( strSQL, (OleDbConnection)dbConnection );
		}

		public override IDbDataParameter CreateAndAddParameter( IDbCommand sourceCmd, string parameterName, PimsDbDataType dbDataType, string sourceColumn, int size, DataRowVersion sourceVersion )
		{
		
			OleDbParameterCollection p = (OleDbParameterCollection) sourceCmd.Parameters;
			OleDbParameter o = null;
			// Values matching no case keep Integer and the caller's size; strings and dates also
			// keep that size, e.g. StringData with 50 gives VarWChar of 50.
			OleDbType dDataType = OleDbType.Integer;
			switch( dbDataType )
			{
				case PimsDbDataType.Int16Data :
					dDataType = OleDbType.SmallInt;
					size = 2;
					break;

				case PimsDbDataType.Int32Data :
					size = 4;
					dDataType = OleDbType.Integer;
					break;

				case PimsDbDataType.FloatData :
					size = 4;
					dDataType = OleDbType.Double;
					break;

				case PimsDbDataType.DoubleData :
					size = 8;
					dDataType = OleDbType.Double;
					break;

				case PimsDbDataType.StringData :
					dDataType = OleDbType.VarWChar;
					break;

				case PimsDbDataType.DateTimeData :
					dDataType = OleDbType.Date;
					break;
			}

			try
			{
				// The parameter is appended last, so call order fixes its position.
				o = p.Add(	parameterName, dDataType, size, sourceColumn );				
			}
			catch( OleDbException e )
			{
				throw new PimsDataException( String.Format(rm.GetString("CannotAddParameter"), parameterName, e.Message) );
			}
			o.SourceVersion = sourceVersion;			
			return o;			
		}

		public override IDbDataAdapter CreateDbAdapter( string strSelectCommand, IDbConnection dbConnection )
		{
			return new OleDbDataAdapter( strSelectCommand, (OleDbConnection) dbConnection );
		}
	}
}
