using System.Data;
using System.Data.Common;

namespace PrivoZo.Example
{
	/// <summary>
	/// A caller's data source over the table Products (Name TEXT, Price REAL),
	/// which reads the table and inserts the rows added to it.
	/// </summary>
	public class Products : AbstractPimsDataSrc, IDataSetInsertableDataSrc
	{
		public Products( AbsractDataObjectFactory dataObjectFactory, IDbConnection dbConnection )
			: base( dataObjectFactory, dbConnection )
		{}

		public override string GetSelectSQL()
		{
			return "SELECT Name, Price FROM Products";
		}

		public override string GetTableName()
		{
			return "Products";
		}

		public bool ReadDataFailed
		{
			get{ return readDataFailed; }
		}

		public string ReadDataFailedReason
		{
			get{ return readDataFailedReason; }
		}

		public void PrepareInsertCommand()
		{
			IDbCommand cmd = dataObjectFactory.CreateDbCommand( "INSERT INTO Products (Name, Price) VALUES (@Name, @Price)", dbConnection );
			dataObjectFactory.CreateAndAddParameter( cmd, "@Name", PimsDbDataType.StringData, "Name", 255, DataRowVersion.Current );
			dataObjectFactory.CreateAndAddParameter( cmd, "@Price", PimsDbDataType.DoubleData, "Price", 8, DataRowVersion.Current );
			dbDataAdapter.InsertCommand = cmd;
		}

		public void Update()
		{
			((DbDataAdapter) dbDataAdapter).Update( GetDataSet().Tables[ GetTableName() ] );
		}
	}
}
