/*
 * Builds one Products data source over the file in the first argument and reads it. With a name
 * and price, it adds that row to the table it read, saves the row through the insert command and
 * reads again, so the output comes from the database.
 */
using System;
using System.Data;
using System.Globalization;

namespace PrivoZo.Example
{
	/// <summary>
	/// Prints the rows of the table Products in FILE, after adding a row when NAME and PRICE are given.
	/// </summary>
	public class Program
	{
		public static int Main( string[] args )
		{
			if( args.Length != 1 && args.Length != 3 )
			{
				Console.Error.WriteLine( "usage: FILE [NAME PRICE]" );
				return 2;
			}

			OleDbDataObjectFactory factory = new OleDbDataObjectFactory();
			IDbConnection connection = factory.CreateDbConnection( "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + args[0] );
			Products products = new Products( factory, connection );
			products.ReadData();

			if( !products.ReadDataFailed && args.Length == 3 )
			{
				// The price is parsed with the invariant culture, so "2.5" works in any locale,
				// and a malformed price throws.
				products.GetDataTable().Rows.Add( args[1], double.Parse( args[2], CultureInfo.InvariantCulture ) );
				products.PrepareInsertCommand();
				products.Update();
				products.ReadData();
			}
			// Exit code 1 covers both the first read and the read after an insert.
			if( products.ReadDataFailed )
			{
				Console.Error.WriteLine( products.ReadDataFailedReason );
				return 1;
			}

			foreach( DataRow row in products.GetDataTable().Rows )
				Console.WriteLine( "{0}\t{1}", row["Name"], Convert.ToString( row["Price"], CultureInfo.InvariantCulture ) );
			return 0;
		}
	}
}
