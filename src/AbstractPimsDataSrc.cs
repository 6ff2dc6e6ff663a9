using System;
using System.Data;
using System.Resources;
using System.Threading;

namespace PrivoZo
{
	/// <summary>
	/// An abstract class definition that provides very basic
	/// functionality for dataset classes. This class
	/// interacts with its subclasses and the underlying
	/// data objects factory classes to create instances
	/// of the specialized data objects needed by
	/// the dataset.
	/// </summary>
	public abstract class AbstractPimsDataSrc 
	{
		#region Private variables

		// Static variables
		private static ResourceManager rm;

		/// <summary>
		/// The connection to the database.
		/// </summary>
		protected IDbConnection dbConnection;

		/// <summary>
		/// Set by ReadData when Fill throws; callers must check it, since fill errors are recorded
		/// here rather than thrown. Cleared at the start of every ReadData call.
		/// </summary>
		protected bool readDataFailed;
		/// <summary>
		/// Formatted with the select SQL text and the exception message; holds the reason from the
		/// last failed fill only.
		/// </summary>
		protected string readDataFailedReason;

		/// <summary>
		/// The AbsractDataObjectFactory derived object contains methods
		/// to create data commands, data adapters,
		/// data connections and data parameters. 
		/// </summary>
		protected AbsractDataObjectFactory dataObjectFactory;

		/// <summary>
		/// The data adapter is the primary unerlying tool
		/// that allows this dataset to read the data
		/// into the underlying data table.
		/// </summary>
		protected IDbDataAdapter dbDataAdapter;

		// Flag indicating whether the data read from source
		// has been filled into the data table.
		protected bool isDataFilled = false;


		/// <summary>
		/// The static data set belonging to the package.
		/// This allows us to maintain a single copy of this
		/// data set in a running .Net application.
		/// </summary>
		protected static   DataSet  dataSet = new DataSet("PimsData");		


		#endregion

		#region protected and other instance members

		/// <summary>
		/// Used only when no connection object is set; ReadData then asks the factory to build a
		/// connection from this string.
		/// </summary>
		protected string strConnection;

		protected bool getLatestResults;

		/// <summary>
		/// Supplies the select text for the adapter; it is read once, when the adapter is first
		/// created, so later changes are not picked up.
		/// </summary>
		public abstract string GetSelectSQL();


		/// <summary>
		/// This method obtains and returns the PimsData 
		/// </summary>
		/// <returns></returns>
		public static DataSet GetDataSet()
		{
			// The same instance is shared by every data source in the process, so each subclass
			// must return a distinct table name or it replaces another source's table.
			return dataSet;
		}


		/// <summary>
		/// Abstract classes need not supply the implementation
		/// of the method. Such classes only define the methods
		/// whose implementation are responsibility of
		/// the derive classes. Derived classes must implement
		/// this method to return the table name being
		/// obtained from a data source.
		/// </summary>
		/// <returns></returns>
		public abstract string GetTableName();



		#endregion

		/// <summary>
		/// Both arguments are required; a null factory or connection throws PimsDataException
		/// naming the concrete type.
		/// </summary>
		public AbstractPimsDataSrc( 
			AbsractDataObjectFactory dataObjectFactory, 
			IDbConnection dbConnection )

		{
			// Hook up the resource manager
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			// Rebuilt on every construction and stored in a static field, so all instances share
			// the most recently created manager.
			rm = new System.Resources.ResourceManager( "PrivoZo.Strings" , System.Reflection.Assembly.GetExecutingAssembly() );

			// Make sure the passed values are not null
			if( dataObjectFactory == null )
			{	
				string s = String.Format( rm.GetString( "NoFactoryException" ) , GetType() );				
				throw new PimsDataException( s );
			}	
			if( dbConnection == null )
			{	
				string s = String.Format( rm.GetString( "NoConnectionException" ) , GetType() );
				throw new PimsDataException( s );
			}
		
			this.dataObjectFactory = dataObjectFactory;
			this.dbConnection = dbConnection;
		}


		/// <summary>
		/// Stores the flag only; this base class never reads it.
		/// </summary>
		public AbstractPimsDataSrc( 
			AbsractDataObjectFactory dataObjectFactory, 
			IDbConnection dbConnection, bool getLatestResults ) : this( dataObjectFactory, dbConnection )
		{
			this.getLatestResults = getLatestResults;
		}

		/// <summary>
		/// Property accessor for IDbConnection object.
		/// </summary>
		public IDbConnection DbConnection
		{
			get{ return dbConnection; }
			// Setting this to null makes the next ReadData fall back to ConnectionString, but only
			// while no adapter has been cached yet.
			set{ dbConnection = value; }
		}


		// Property accessor for connection string
		public string ConnectionString
		{
			get{ return this.strConnection; }
			set{ this.strConnection = value; }
		}


		/// <summary>
		/// Method to read data from the underlying data source.
		/// This is the most important method in this class.
		/// This method provides the basic infrastructure 
		/// using a connection and data object factory object.
		/// The method creates a DataAdapter from the
		/// dataObjectFactory and finally retrieves the data
		/// and fills the local data table created from the data source.
		/// 
		/// </summary>
		public virtual void ReadData()
		{			
			// Reset exception flag
			readDataFailed = false;

			// Retrieve the database adapter
			if( dbDataAdapter == null )
			{
				// We need to get the dataadapter
				if( dataObjectFactory == null )
				{
					string s = rm.GetString( "NoDataObjectFactoryException" );
					throw new PimsDataException( s );
				}
				if( this.dbConnection == null )
				{
					if( this.strConnection == null )
					{
						string s = String.Format( rm.GetString( "NoConnForDataSourceException" ), GetTableName() );
						throw new PimsDataException( s );
					}
					else
					{
						dbConnection = dataObjectFactory.CreateDbConnection( strConnection );
					}
				}
				// The adapter is cached after the first call, so a later connection or SQL change
				// has no effect on subsequent reads.
				dbDataAdapter = dataObjectFactory.CreateDbAdapter( GetSelectSQL(), dbConnection );
			}

			// The factory may return null; treat that as fatal rather than record it as a read
			// failure.
			if( dbDataAdapter == null )
			{
				string s = String.Format( rm.GetString( "NoDataAdapterCanBeCreated" ), GetTableName() );
				throw new PimsDataException( s );
			}
		
			if( dataSet == null )
			{
				string s = String.Format( rm.GetString( "NoDataSetCreatedInClass" ), GetType().ToString() );
				throw new PimsDataException( s );
			}

			// Remove the table prior to filling it in again to save time - no table merging required				
			if( dataSet.Tables.Contains( GetTableName() ) )dataSet.Tables.Remove( GetTableName() );
						
			// Fill in the table
			try
			{
				((System.Data.Common.DbDataAdapter) dbDataAdapter).Fill( dataSet, GetTableName() );
			}
			catch( Exception e )
			{
				readDataFailed = true;
				readDataFailedReason = String.Format( rm.GetString( "FailedToFillDataset" ), dbDataAdapter.SelectCommand.CommandText, e.Message );
			}			
		}	


		/// <summary>
		/// Retrieves the underlying data table from the data set.
		/// If the underlying table not found, the method returns null.
		/// </summary>
		/// <returns></returns>
		public DataTable GetDataTable()
		{
			// Returns null both before the first ReadData and after a failed fill, because
			// ReadData removes the old table before filling.
			if( !dataSet.Tables.Contains( GetTableName() ) )return null;
			return dataSet.Tables[  GetTableName() ];
		}
	}
}
