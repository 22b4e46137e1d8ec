/*
 * Describes a supported database kind as an internal Name, one of the SQLServer or MySQL
 * constants, plus a Text for display. GetDatabaseTypes builds the list of both kinds and
 * GetDatabaseType builds one by name; every call makes new objects, so code compares kinds by Name
 * rather than by reference.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace VisualDB.Entities
{
    [DebuggerDisplay("Name={Name},Text={Text}")]
    public class DatabaseType
    {
        public const string SQLServer = "SQLServer";
        public const string MySQL = "MySQL";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _text;
        public DatabaseType(string name, string text)
        {
            _name = name;
            _text = text;
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public static List<DatabaseType> GetDatabaseTypes()
        {
            List<DatabaseType> databaseTypes = new List<DatabaseType>();
            databaseTypes.Add(new DatabaseType(DatabaseType.SQLServer, "SQL Server"));
            databaseTypes.Add(new DatabaseType(DatabaseType.MySQL, DatabaseType.MySQL));
            return databaseTypes;
        }

        /// <summary>
        /// Returns null for any name other than the two constants; the match is exact and
        /// case-sensitive.
        /// </summary>
        public static DatabaseType GetDatabaseType(string databaseType)
        {
            DatabaseType result = null;
            switch (databaseType)
            {
                case DatabaseType.SQLServer:
                    result = new DatabaseType(DatabaseType.SQLServer, "SQL Server");
                    break;
                case DatabaseType.MySQL:
                    result = new DatabaseType(DatabaseType.MySQL, DatabaseType.MySQL);
                    break;
            }
            return result;
        }
    }
}
