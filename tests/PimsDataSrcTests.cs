/*
 * Checks AbstractPimsDataSrc and OleDbDataObjectFactory against a new SQLite file for each test.
 * The constructor seeds that file with Items rows ('a', 1.5) and ('b', 2.5), and Dispose deletes
 * the file with its temporary folder. Each test builds an ItemsDataSrc and drives it through
 * reading, connection checks, failure recording, parameter mapping or an update, so expected
 * counts and values follow from that seed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using Xunit;

namespace PrivoZo.Tests
{
	/// <summary>
	/// One class, so that the tests, which share the static DataSet, never run in parallel.
	/// </summary>
	public class PimsDataSrcTests : IDisposable
	{
		/// <summary>
		/// Exposes the protected failure fields and adds an update command, so tests can see what
		/// the base class records.
		/// </summary>
		private class ItemsDataSrc : AbstractPimsDataSrc, IDataSetUpdatableDataSrc
		{
			private string strSelect;

			public ItemsDataSrc( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection, string strSelect )
				: base( dataObjectFactory, dbConnection )
			{
				this.strSelect = strSelect;
			}

			public override string GetSelectSQL() { return strSelect; }
			public override string GetTableName() { return "Items"; }
			public bool ReadDataFailed { get { return readDataFailed; } }
			public string ReadDataFailedReason { get { return readDataFailedReason; } }

			public void PrepareUpdateCommand()
			{
				IDbCommand cmd = dataObjectFactory.CreateDbCommand( "UPDATE Items SET Name = @Name WHERE Name = @OldName", dbConnection );
				dataObjectFactory.CreateAndAddParameter( cmd, "@Name", PimsDbDataType.StringData, "Name", 50, DataRowVersion.Current );
				// The same column is bound twice: @Name takes the edited value and @OldName the
				// value as read, so the WHERE clause still finds the row after its key changed.
				dataObjectFactory.CreateAndAddParameter( cmd, "@OldName", PimsDbDataType.StringData, "Name", 50, DataRowVersion.Original );
				dbDataAdapter.UpdateCommand = cmd;
			}

			public void Update()
			{
				((DbDataAdapter) dbDataAdapter).Update( GetDataSet(), GetTableName() );
			}
		}

		private const string Select = "SELECT Name, Price FROM Items";
		private readonly OleDbDataObjectFactory factory = new OleDbDataObjectFactory();
		private readonly string folder = Directory.CreateTempSubdirectory().FullName;
		private readonly string strConnection;

		public PimsDataSrcTests()
		{
			strConnection = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + Path.Combine( folder, "test.db" );
			Execute( "CREATE TABLE Items (Name TEXT, Price REAL)",
				"INSERT INTO Items VALUES ('a', 1.5)",
				"INSERT INTO Items VALUES ('b', 2.5)" );
		}

		public void Dispose()
		{
			Directory.Delete( folder, true );
		}

		/// <summary>
		/// Opens and closes its own connection, so rows can change behind a data source that has
		/// already read.
		/// </summary>
		private void Execute( params string[] statements )
		{
			IDbConnection connection = factory.CreateDbConnection( strConnection );
			connection.Open();
			foreach( string sql in statements )
				factory.CreateDbCommand( sql, connection ).ExecuteNonQuery();
			connection.Close();
		}

		[Fact]
		public void ReadDataFillsTheSharedDataSetAndReplacesTheTable()
		{
			ItemsDataSrc src = new ItemsDataSrc( factory, factory.CreateDbConnection( strConnection ), Select );
			src.ReadData();

			Assert.False( src.ReadDataFailed );
			Assert.Equal( 2, src.GetDataTable().Rows.Count );
			Assert.Equal( "b", src.GetDataTable().Rows[1]["Name"] );
			Assert.Equal( 2.5, src.GetDataTable().Rows[1]["Price"] );
			// The table handed out is the very object stored in the shared DataSet under the table
			// name.
			Assert.Same( src.GetDataTable(), AbstractPimsDataSrc.GetDataSet().Tables[src.GetTableName()] );

			// After this outside insert, a second ReadData gives three rows, not five, so the read
			// replaces the table rather than appending to it.
			Execute( "INSERT INTO Items VALUES ('c', 3.5)" );
			src.ReadData();
			Assert.Equal( 3, src.GetDataTable().Rows.Count );
		}

		[Fact]
		public void ReadDataFallsBackToTheConnectionString()
		{
			ItemsDataSrc src = new ItemsDataSrc( factory, factory.CreateDbConnection( strConnection ), Select );
			// With no connection object, ReadData builds one from ConnectionString, of the type
			// the factory creates.
			src.DbConnection = null;
			src.ConnectionString = strConnection;
			src.ReadData();
			Assert.Equal( 2, src.GetDataTable().Rows.Count );
			Assert.IsType<OleDbConnection>( src.DbConnection );

			// With neither a connection nor a connection string, ReadData throws, and the message
			// names the table.
			ItemsDataSrc none = new ItemsDataSrc( factory, factory.CreateDbConnection( strConnection ), Select );
			none.DbConnection = null;
			PimsDataException e = Assert.Throws<PimsDataException>( () => none.ReadData() );
			Assert.Equal( "No connection has been provided to Items. Cannot read data", e.Message );
		}

		[Fact]
		public void ConstructorRejectsAMissingFactoryOrConnection()
		{
			// Constructor messages name the type, not the table.
			PimsDataException e = Assert.Throws<PimsDataException>( () => new ItemsDataSrc( null, factory.CreateDbConnection( strConnection ), Select ) );
			Assert.Equal( "No Factory has been provided to " + typeof( ItemsDataSrc ), e.Message );

			e = Assert.Throws<PimsDataException>( () => new ItemsDataSrc( factory, null, Select ) );
			Assert.Equal( "No connection has been provided to " + typeof( ItemsDataSrc ), e.Message );
		}

		[Fact]
		public void AFailedFillIsRecordedNotThrown()
		{
			ItemsDataSrc src = new ItemsDataSrc( factory, factory.CreateDbConnection( strConnection ), "SELECT Name FROM Missing" );
			src.ReadData();

			// The fill error is kept, with the query and the database message, instead of escaping
			// ReadData, and no table is left behind.
			Assert.True( src.ReadDataFailed );
			Assert.Equal( "Failed to fill dataset, query: SELECT Name FROM Missing, reason: SQLite Error 1: 'no such table: Missing'.", src.ReadDataFailedReason );
			Assert.Null( src.GetDataTable() );
		}

		[Fact]
		public void CreateAndAddParameterMapsEachDataTypeInCallOrder()
		{
			IDbCommand cmd = factory.CreateDbCommand( "SELECT 1", factory.CreateDbConnection( strConnection ) );
			PimsDbDataType[] types = (PimsDbDataType[]) Enum.GetValues( typeof( PimsDbDataType ) );
			foreach( PimsDbDataType type in types )
				factory.CreateAndAddParameter( cmd, "@" + type, type, "Col" + type, 50, DataRowVersion.Original );

			// Entries line up by index with the enum values as GetValues returns them; two of
			// those values both map to Double.
			OleDbType[] oleDbTypes = { OleDbType.SmallInt, OleDbType.Integer, OleDbType.Double, OleDbType.Double, OleDbType.VarWChar, OleDbType.Date };
			// Sizes 2, 4, 4 and 8 are fixed by type, whatever size is passed in; only the last two
			// keep the requested 50.
			int[] sizes = { 2, 4, 4, 8, 50, 50 };
			Assert.Equal( types.Length, cmd.Parameters.Count );
			for( int i = 0; i < types.Length; i++ )
			{
				OleDbParameter p = (OleDbParameter) cmd.Parameters[i];
				Assert.Equal( "@" + types[i], p.ParameterName );
				Assert.Equal( oleDbTypes[i], p.OleDbType );
				Assert.Equal( sizes[i], p.Size );
				Assert.Equal( "Col" + types[i], p.SourceColumn );
				Assert.Equal( DataRowVersion.Original, p.SourceVersion );
			}
		}

		[Fact]
		public void UpdateWritesAChangedKeyBack()
		{
			ItemsDataSrc src = new ItemsDataSrc( factory, factory.CreateDbConnection( strConnection ), Select );
			src.ReadData();
			// The edited row still holds its original 'b', which @OldName uses to find the stored
			// row.
			src.GetDataTable().Rows[1]["Name"] = "z";
			src.PrepareUpdateCommand();
			src.Update();

			// Reading again shows that the update reached the file: 'a' is unchanged and 'b' is
			// now 'z'.
			src.ReadData();
			Assert.Equal( new object[] { "a", "z" }, new object[] { src.GetDataTable().Rows[0]["Name"], src.GetDataTable().Rows[1]["Name"] } );
		}
	}
}
