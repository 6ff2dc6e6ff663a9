// Stand-in for System.Data.OleDb, which works on Windows only. It holds just the members that
// OleDbDataObjectFactory calls, and hands the work to SQLite through Microsoft.Data.Sqlite:
// the OLE DB connection string's Data Source names the SQLite database file.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		SmallInt,
		Integer,
		Double,
		VarWChar,
		Date
	}

	public class OleDbException : DbException
	{
	}

	public class OleDbConnection : SqliteConnection
	{
		public OleDbConnection( string connectionString ) : base( WithoutProvider( connectionString ) )
		{}

		// SQLite has no providers; the rest of the connection string is kept.
		private static string WithoutProvider( string connectionString )
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			builder.Remove( "Provider" );
			return builder.ConnectionString;
		}
	}

	public class OleDbParameter : SqliteParameter
	{
		private DataRowVersion sourceVersion = DataRowVersion.Current;

		public OleDbParameter( string parameterName, OleDbType oleDbType, int size, string sourceColumn )
		{
			ParameterName = parameterName;
			OleDbType = oleDbType;
			Size = size;
			SourceColumn = sourceColumn;
		}

		public OleDbType OleDbType { get; set; }

		// SqliteParameter always reports Default, so a data adapter would read the wrong row version.
		public override DataRowVersion SourceVersion
		{
			get{ return sourceVersion; }
			set{ sourceVersion = value; }
		}
	}

	public class OleDbParameterCollection : SqliteParameterCollection
	{
		public OleDbParameter Add( string parameterName, OleDbType oleDbType, int size, string sourceColumn )
		{
			return (OleDbParameter) Add( new OleDbParameter( parameterName, oleDbType, size, sourceColumn ) );
		}
	}

	public class OleDbCommand : SqliteCommand
	{
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand( string commandText, OleDbConnection connection ) : base( commandText, connection )
		{}

		public override OleDbParameterCollection Parameters
		{
			get{ return parameters; }
		}

		// SqliteCommand binds from its own collection, so the parameters are handed to it first.
		// ExecuteNonQuery, ExecuteScalar and the data adapter all come through here.
		public override SqliteDataReader ExecuteReader( CommandBehavior behavior )
		{
			base.Parameters.Clear();
			foreach( SqliteParameter parameter in parameters )
				base.Parameters.Add( parameter );
			return base.ExecuteReader( behavior );
		}
	}

	public class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter( string selectCommandText, OleDbConnection selectConnection )
		{
			SelectCommand = new OleDbCommand( selectCommandText, selectConnection );
		}
	}
}
