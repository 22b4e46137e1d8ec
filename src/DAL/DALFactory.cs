using VisualDB.Entities;

namespace VisualDB.DAL
{
	/// <summary>
	/// Class DALFactory.
	/// </summary>
	public class DALFactory
	{

		#region Methods

		/// <summary>
		/// Gets the database dal.
		/// </summary>
		/// <param name="database">The database.</param>
		/// <returns>IDatabaseDAL.</returns>
		public static IDatabaseDAL GetDatabaseDAL(DatabaseEntity database)
		{
			IDatabaseDAL databaseDAL = null;

			// The type name must be one of the names ConfigurationHelper uses, DatabaseType.SQLServer
			// or DatabaseType.MySQL; any other value leaves databaseDAL null and the assignment below
			// throws.
			switch (database.DatabaseType.Name)
			{
				case DatabaseType.SQLServer:
					databaseDAL = new SQLServerDAL(database);
					break;
				case DatabaseType.MySQL:
					databaseDAL = new MySQLDAL(database);
					break;
				default:
					break;
			}

			// copy the database entity
			databaseDAL.DatabaseEntity = database;

			return databaseDAL;
		}

		#endregion

	}
}
