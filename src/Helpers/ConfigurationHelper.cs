using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web.Configuration;

using MySql.Data.MySqlClient;

using VisualDB.Entities;

namespace VisualDB.Helpers
{
	/// <summary>
	/// Class ConfigurationHelper.
	/// </summary>
	public class ConfigurationHelper
	{

		#region Locals

		/// <summary>
		/// The _instance
		/// </summary>
		private static ConfigurationHelper _instance;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static ConfigurationHelper Instance
		{
			// Lazily created on first access with no locking, so concurrent first requests may
			// each build an instance; harmless only while the class holds no state.
			get
			{
				if (_instance == null)
					_instance = new ConfigurationHelper();
				return _instance;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the registered databases.
		/// </summary>
		/// <returns>List&lt;DatabaseEntity&gt;.</returns>
		public List<DatabaseEntity> GetRegisteredDatabases()
		{
			// Reads the configuration loaded at application start, while the add, update and
			// delete methods open and save the web configuration file, so a freshly saved entry
			// appears here only once the configuration is reloaded.
			ConnectionStringSettingsCollection connectionStrings = ConfigurationManager.ConnectionStrings;
			List<DatabaseEntity> databases = new List<DatabaseEntity>();
			DatabaseEntity database;

			// get each connection string
			foreach (ConnectionStringSettings connectionString in connectionStrings)
			{
				// Every connection string yields an entry, including unknown providers, which stay
				// as an empty entity with no database type.
				database = new DatabaseEntity();

				// analyze the connection string
				switch (connectionString.ProviderName)
				{
					case "System.Data.SqlClient":
						SqlConnectionStringBuilder sqlServerBuilder = new SqlConnectionStringBuilder(connectionString.ConnectionString);
						database.DatabaseType = DatabaseType.GetDatabaseType(DatabaseType.SQLServer);
						database.ServerName = sqlServerBuilder.DataSource;
						database.DatabaseName = sqlServerBuilder.InitialCatalog;
						// When integrated security is on, the user name and password read here are
						// normally empty.
						database.UseWindowsAuthentication = sqlServerBuilder.IntegratedSecurity;
						database.Username = sqlServerBuilder.UserID;
						database.Password = sqlServerBuilder.Password;
						break;
					case "MySql.Data.MySqlClient":
						MySqlConnectionStringBuilder mysqlBuilder = new MySqlConnectionStringBuilder(connectionString.ConnectionString);
						database.DatabaseType = DatabaseType.GetDatabaseType(DatabaseType.MySQL);
						database.ServerName = mysqlBuilder.Server;
						database.DatabaseName = mysqlBuilder.Database;
						database.Username = mysqlBuilder.UserID;
						database.Password = mysqlBuilder.Password;
						break;
					default:
						break;
				}

				// Order follows the connection strings section, which can include entries
				// inherited from machine-level configuration as well as those of this site.
				databases.Add(database);
			}

			return databases;
		}

		/// <summary>
		/// Adds the registered database.
		/// </summary>
		/// <param name="database">The database.</param>
		public void AddRegisteredDatabase(DatabaseEntity database)
		{
			//get a reference to the web.config file
			Configuration webConfiguration = WebConfigurationManager.OpenWebConfiguration("~");

			// Name is the key used later by update and delete, so it must be unique within the
			// connection strings section or Add throws.
			ConnectionStringSettings connectionStringSettings = new ConnectionStringSettings();
			connectionStringSettings.Name = database.Name;
			// An unrecognised type leaves provider and connection string unset, and the entry is
			// still added and saved.
			switch (database.DatabaseType.Name)
			{
				case DatabaseType.SQLServer:
					connectionStringSettings.ProviderName = "System.Data.SqlClient";
					connectionStringSettings.ConnectionString = BuildSqlServerConnectionString(database);
					break;
				case DatabaseType.MySQL:
					connectionStringSettings.ProviderName = "MySql.Data.MySqlClient";
					connectionStringSettings.ConnectionString = BuildMySqlConnectionString(database);
					break;
				default:
					break;
			}

			// add the connection string
			webConfiguration.ConnectionStrings.ConnectionStrings.Add(connectionStringSettings);

			// save the web.config file in full: under Mono, a save of the modified parts
			// alone writes an empty file when the entry was there already
			webConfiguration.Save(ConfigurationSaveMode.Full);
		}

		/// <summary>
		/// Updates the registered database.
		/// </summary>
		/// <param name="database">The database.</param>
		public void UpdateRegisteredDatabase(DatabaseEntity database)
		{
			//get a reference to the web.config file
			Configuration webConfiguration = WebConfigurationManager.OpenWebConfiguration("~");

			// Looked up by name, so the name itself cannot change here; an unknown name returns
			// null and the next line throws.
			ConnectionStringSettings connectionStringSettings = webConfiguration.ConnectionStrings.ConnectionStrings[database.Name];
			connectionStringSettings.Name = database.Name;
			switch (database.DatabaseType.Name)
			{
				case DatabaseType.SQLServer:
					connectionStringSettings.ProviderName = "System.Data.SqlClient";
					connectionStringSettings.ConnectionString = BuildSqlServerConnectionString(database);
					break;
				case DatabaseType.MySQL:
					connectionStringSettings.ProviderName = "MySql.Data.MySqlClient";
					connectionStringSettings.ConnectionString = BuildMySqlConnectionString(database);
					break;
				default:
					break;
			}

			// save configuration
			webConfiguration.Save();
		}

		/// <summary>
		/// Deletes the registered database.
		/// </summary>
		/// <param name="database">The database.</param>
		public void DeleteRegisteredDatabase(DatabaseEntity database)
		{
			//get a reference to the web.config file
			Configuration webConfiguration = WebConfigurationManager.OpenWebConfiguration("~");

			//remove the connection string
			webConfiguration.ConnectionStrings.ConnectionStrings.Remove(database.Name);

			// save the web.config file in full: a save of the modified parts alone does not
			// write a removed entry out under Mono
			webConfiguration.Save(ConfigurationSaveMode.Full);
		}

		/// <summary>
		/// Null fields become empty strings so the builder gets no null values; the result carries
		/// the password in plain text within the file.
		/// </summary>
		private static string BuildSqlServerConnectionString(DatabaseEntity database)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = database.ServerName ?? string.Empty;
			builder.InitialCatalog = database.DatabaseName ?? string.Empty;
			builder.UserID = database.Username ?? string.Empty;
			builder.Password = database.Password ?? string.Empty;
			builder.IntegratedSecurity = database.UseWindowsAuthentication;
			return builder.ConnectionString;
		}

		/// <summary>
		/// No integrated security flag is set here, so MySQL entries always carry the user name and
		/// password.
		/// </summary>
		private static string BuildMySqlConnectionString(DatabaseEntity database)
		{
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
			builder.Server = database.ServerName ?? string.Empty;
			builder.Database = database.DatabaseName ?? string.Empty;
			builder.UserID = database.Username ?? string.Empty;
			builder.Password = database.Password ?? string.Empty;
			return builder.ConnectionString;
		}

		#endregion

	}
}
