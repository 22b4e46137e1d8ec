/*
 * Implements the MySQL side of IDatabaseDAL with MySql.Data: it lists databases, tables, views,
 * stored procedures and columns from INFORMATION_SCHEMA, produces SQL scripts as text, and runs
 * queries or commands. GetDatabases uses its own short-lived connection, while the other database
 * calls share _cnn, which Open creates and switches to DatabaseEntity.DatabaseName, so Open must
 * come first. Script methods only return strings for the caller to show or run; rename and edit
 * scripts read the current view or procedure definition at the moment they are generated.
 * ExecuteQuery and ExecuteCommand wrap each call in its own transaction and report failure through
 * an errors string instead of throwing. The DEBUG define at the top makes the Debug.WriteLine
 * calls compile in any build.
 */
#define DEBUG
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using VisualDB.Entities;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using System.Diagnostics;

namespace VisualDB.DAL
{
    public class MySQLDAL : BaseDAL, IDatabaseDAL
    {
        /// <summary>
        /// Supplies the schema name for every metadata query and is copied into each entry
        /// GetDatabases returns.
        /// </summary>
        private DatabaseEntity _databaseEntity;
        private MySqlConnection _cnn;
        private MySqlTransaction _transaction;
        private string _connectionString;
        public MySQLDAL(DatabaseEntity databaseEntity)
        {
            _databaseEntity = databaseEntity;
            // No database is named here; Open selects it with ChangeDatabase, and GetDatabases
            // needs none.
            _connectionString = string.Format("Server={0};Username={1};Password={2};", databaseEntity.ServerName, databaseEntity.Username, databaseEntity.Password);
        }

        /// <summary>
        /// Replacing this changes the schema queried and the database Open switches to, but not
        /// server or credentials, which the constructor fixed into _connectionString.
        /// </summary>
        public DatabaseEntity DatabaseEntity
        {
            get { return _databaseEntity; }
            set { _databaseEntity = value; }
        }

        /// <summary>
        /// Returns one entry per database the server shows this login, each copying server and
        /// credentials from this instance. On any failure errors holds the exception message and
        /// the list holds whatever was read before it, possibly nothing.
        /// </summary>
        public List<DatabaseEntity> GetDatabases(out string errors)
        {
            List<DatabaseEntity> databases = new List<DatabaseEntity>();
            errors = "";
            try
            {
                using (MySqlConnection cnn = new MySqlConnection(_connectionString))
                {
                    cnn.Open();
                    MySqlCommand command = new MySqlCommand("show databases", cnn);
                    command.CommandType = CommandType.Text;
                    MySqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        DatabaseEntity database = new DatabaseEntity();
                        database.DatabaseType = DatabaseType.GetDatabaseType(DatabaseType.MySQL);
                        database.ServerName = DatabaseEntity.ServerName;
                        database.DatabaseName = reader.GetString(0);
                        database.Username = DatabaseEntity.Username;
                        database.Password = DatabaseEntity.Password;
                        databases.Add(database);
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                errors = ex.Message;
            }
            return databases;
        }

        /// <summary>
        /// False before Open and after the connection closes.
        /// </summary>
        public bool IsOpened
        {
            get { return (_cnn != null ? _cnn.State == ConnectionState.Open : false); }
        }

        public void Open()
        {
            // Each call creates a new connection in _cnn, replacing any earlier one.
            _cnn = new MySqlConnection(_connectionString);
            _cnn.Open();
            _cnn.ChangeDatabase(DatabaseEntity.DatabaseName);
            _cnn.InfoMessage += new MySqlInfoMessageEventHandler(_cnn_InfoMessage);
        }

        public void BeginTransaction()
        {
            // Only one transaction is tracked: a second call overwrites _transaction, and Rollback
            // and Commit act on the latest one.
            _transaction = _cnn.BeginTransaction();
        }

        public void RollbackTransaction()
        {
            _transaction.Rollback();
        }

        public void CommitTransaction()
        {
            _transaction.Commit();
        }
        void _cnn_InfoMessage(object sender, MySqlInfoMessageEventArgs e)
        {
            // Each server warning or note reported on _cnn is written only to the debug output.
            foreach (var error in e.errors)
            {
                Debug.WriteLine(error.ToString());
            }
        }
        public void Close()
        {
            _cnn.Close();
        }

        public List<TableEntity> GetTables()
        {
            List<TableEntity> tables = new List<TableEntity>();

            // Table_Type 'BASE TABLE' keeps views out of this list; views come from GetViews.
            MySqlCommand command = new MySqlCommand("Select Table_Name from INFORMATION_SCHEMA.Tables where Table_Type='BASE TABLE' and TABLE_SCHEMA=?Schema", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            MySqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                TableEntity table = new TableEntity();
                table.Name = reader.GetString(0);
                tables.Add(table);
            }
            reader.Close();
            return tables;
        }

        public string RenameTable(string oldName, string newName)
        {
            // Only returns the statement, e.g. "RENAME TABLE `a` TO `b`"; nothing is executed.
            return string.Format("RENAME TABLE `{0}` TO `{1}`", oldName, newName);
        }

        public string DeleteTable(TableEntity table)
        {
            return string.Format("DROP TABLE `{0}`", table.Name);
        }

        public string SaveTable(bool newTable, TableEntity table, List<ColumnEntity> originalColumns, List<ColumnEntity> newColumns)
        {
            // Supplies MySQL's column keywords; CHANGE COLUMN takes old and new name, which is the
            // form the base class writes for every database other than SQL Server.
            return GenerateScriptSaveTable(DatabaseType.GetDatabaseType(DatabaseType.MySQL), newTable, table, originalColumns, newColumns, "ADD COLUMN", "CHANGE COLUMN", "DROP COLUMN");
        }

        /// <summary>
        /// tableView must be a TableEntity or a ViewEntity, since anything else fails the cast.
        /// INFORMATION_SCHEMA.COLUMNS also holds view columns, so one query serves both, returned
        /// in column order.
        /// </summary>
        private List<ColumnEntity> GetColumnsInternal(object tableView)
        {
            string tableName;
            if (tableView is TableEntity)
            {
                tableName = ((TableEntity)tableView).Name;
            }
            else
            {
                tableName = ((ViewEntity)tableView).Name;
            }
            List<ColumnEntity> columns = new List<ColumnEntity>();
            MySqlCommand command = new MySqlCommand("SELECT COLUMN_NAME, COLUMN_TYPE, IS_NULLABLE, COLUMN_KEY FROM INFORMATION_SCHEMA.COLUMNS WHERE (TABLE_SCHEMA=?Schema AND TABLE_NAME = ?TableName) ORDER BY ORDINAL_POSITION", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("?TableName", tableName);
            MySqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                ColumnEntity column = new ColumnEntity();
                // A new Guid on every call means Ids from two separate reads never match, so the
                // original and new lists passed to SaveTable must both stem from the same read for
                // the base class to pair columns.
                column.Id = Guid.NewGuid().ToString();
                column.Name = reader.GetString(0);
                // the whole type, with its length, precision and scale or values, e.g.
                // "varchar(50)", "decimal(10,2)", "enum('S','M')"
                column.Type = reader.GetString(1);
                // IS_NULLABLE is 'YES' or 'NO'; COLUMN_KEY 'PRI' marks primary key membership, set
                // on each column of a composite key.
                column.AllowNulls = reader.GetString(2) == "YES";
                column.PrimaryKey = reader.GetString(3) == "PRI";
  
                columns.Add(column);
            }
            reader.Close();
            return columns;
        }

        public List<ColumnEntity> GetColumns(TableEntity table)
        {
            return GetColumnsInternal(table);
         }

        public List<ColumnEntity> GetColumns(ViewEntity view)
        {
            return GetColumnsInternal(view);
         }

        public List<ViewEntity> GetViews()
        {
            List<ViewEntity> views = new List<ViewEntity>();

            MySqlCommand command = new MySqlCommand("Select Table_Name from INFORMATION_SCHEMA.VIEWS where (TABLE_SCHEMA=?Schema)", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            MySqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                ViewEntity view = new ViewEntity();
                view.Name = reader.GetString(0);
                views.Add(view);
            }
            reader.Close();
            return views;
        }

        public string RenameView(string oldName, string newName)
        {         
            string viewDefinition = GetViewDefinition(oldName);
            // Two statements in one script, e.g. "DROP VIEW IF EXISTS `a`;CREATE OR REPLACE VIEW
            // `b` AS select ..."; the definition is read from the server now, so this must be
            // generated while the old view still exists.
            return string.Format("DROP VIEW IF EXISTS `{0}`;CREATE OR REPLACE VIEW `{1}` AS {2}", oldName, newName, viewDefinition);
        }

        public string DeleteView(ViewEntity view)
        {
            return string.Format("DROP VIEW `{0}`", view.Name);
        }

        private string GetViewDefinition(string viewName)
        {
            MySqlCommand command = new MySqlCommand("Select VIEW_DEFINITION from INFORMATION_SCHEMA.VIEWS where (TABLE_SCHEMA=?Schema AND TABLE_NAME=?ViewName)", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("?ViewName", viewName);
            // Returns the stored body of the view, the select that follows AS.
            return command.ExecuteScalar().ToString();
        }
        public List<StoredProcedureEntity> GetStoredProcedures()
        {
            List<StoredProcedureEntity> storedProcedures = new List<StoredProcedureEntity>();
            // ROUTINE_TYPE 'PROCEDURE' leaves functions out.
            MySqlCommand command = new MySqlCommand("Select ROUTINE_NAME from INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_SCHEMA=?Schema AND ROUTINE_TYPE='PROCEDURE'", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            MySqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                StoredProcedureEntity storedProcedure = new StoredProcedureEntity();
                storedProcedure.Name = reader.GetString(0);
                storedProcedures.Add(storedProcedure);
            }
            reader.Close();
            return storedProcedures;
        }

        public string RenameStoredProcedure(string oldName, string newName)
        {
            string storedProcedureDefinition = GetStoredProcedureDefinition(oldName);
            // The recreated procedure keeps its parameters; its new name is not quoted, unlike the
            // other generated names.
            return string.Format("DROP PROCEDURE IF EXISTS `{0}`;\r\nCREATE PROCEDURE {1}({3}) {2}", oldName, newName, storedProcedureDefinition, GetStoredProcedureParameters(oldName));
        }

        public string DeleteStoredProcedure(StoredProcedureEntity storedProcedure)
        {
            return string.Format("DROP PROCEDURE `{0}`", storedProcedure.Name);
        }

        private string GetStoredProcedureDefinition(string storedProcedureName)
        {
            MySqlCommand command = new MySqlCommand("Select ROUTINE_DEFINITION from INFORMATION_SCHEMA.ROUTINES where (ROUTINE_SCHEMA=?Schema AND ROUTINE_NAME=?StoredProcedureName)", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("?StoredProcedureName", storedProcedureName);
            // ROUTINE_DEFINITION holds the body only, without name or parameter list, which is why
            // callers rebuild the header around it.
            return command.ExecuteScalar().ToString();
        }

        /// <summary>
        /// The parameter list of a stored procedure, e.g. "IN `size` varchar(1), OUT `total` int";
        /// empty when it has none.
        /// </summary>
        private string GetStoredProcedureParameters(string storedProcedureName)
        {
            MySqlCommand command = new MySqlCommand("Select GROUP_CONCAT(CONCAT(PARAMETER_MODE, ' `', PARAMETER_NAME, '` ', DTD_IDENTIFIER) ORDER BY ORDINAL_POSITION SEPARATOR ', ') from INFORMATION_SCHEMA.PARAMETERS where (SPECIFIC_SCHEMA=?Schema AND SPECIFIC_NAME=?StoredProcedureName AND ROUTINE_TYPE='PROCEDURE')", _cnn);
            command.Parameters.AddWithValue("?Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("?StoredProcedureName", storedProcedureName);
            // GROUP_CONCAT gives NULL when there are no parameter rows, and Convert.ToString turns
            // that DBNull into an empty string, so the rebuilt header becomes "()".
            return Convert.ToString(command.ExecuteScalar());
        }

        public DataSet ExecuteQuery(string query, out string errors)
        {
            DataSet dsResult = null;
            errors = "";
            try
            {
                // Query and commit both run on _cnn, so Open must have been called.
                BeginTransaction();
                dsResult = new DataSet();
                MySqlCommand command = new MySqlCommand(query, _cnn, _transaction);
                MySqlDataAdapter adapter = new MySqlDataAdapter(command);
                // Fill adds one DataTable to the set for each result set the query returns.
                adapter.Fill(dsResult);
                CommitTransaction();
            }
            catch (Exception ex)
            {
                errors = ex.Message;
                dsResult = null;
                // If BeginTransaction itself threw, _transaction may be null or the previous one,
                // and after a failed Commit it may have ended: a failed rollback must not hide the
                // error above.
                try { RollbackTransaction(); }
                catch (Exception) { }
            }
            return dsResult;
        }

        public int ExecuteCommand(string query, out string errors)
        {
            errors = "";
            int res = 0;
            try
            {
                BeginTransaction();
                MySqlCommand command = new MySqlCommand(query, _cnn, _transaction);
                // res is the affected row count ExecuteNonQuery reports; it stays 0 when the call
                // fails.
                res = command.ExecuteNonQuery();
                CommitTransaction();
            }
            catch (Exception ex)
            {
                errors = ex.Message;
                // as in ExecuteQuery, a failed rollback must not hide the error above
                try { RollbackTransaction(); }
                catch (Exception) { }
            }
            return res;
        }

        public string GenerateScriptTable(ScriptType scriptType, TableEntity table)
        {
            // Uses "?" as the parameter prefix, matching MySql.Data named parameters such as ?Id,
            // and reads the columns live from the server.
            return GenerateScriptTable(scriptType, table, GetColumns(table), "?");
        }

        public string GenerateScriptAddEditView(ViewEntity view, bool newView)
        {
            if (newView)
            {
                // A new view gets only the header; the select after AS is left for the caller to
                // write.
                return string.Format("CREATE VIEW `{0}` AS\r\n", view.Name);
            }
            else 
            {

                string viewDefinition = GetViewDefinition(view.Name);
                // The edit script recreates the view from its current definition, giving text to
                // change before running it.
                return string.Format("DROP VIEW IF EXISTS `{0}`;\r\nCREATE OR REPLACE VIEW `{0}` AS {1}", view.Name, viewDefinition);
            }
        }

        public string GenerateScriptSelectView(ViewEntity view)
        {
            return GenerateScriptSelectView(view, GetColumns(view));
        }

        public string GenerateScriptAddEditStoredProcedure(StoredProcedureEntity storedProcedure, bool newStoredProcedure)
        {
            if (newStoredProcedure) {
                // A new procedure starts with an empty body and no parameters.
                return string.Format("CREATE PROCEDURE `{0}`()\r\nBEGIN\r\nEND", storedProcedure.Name);
            }
            else
            {
                string storedProcedureDefinition = GetStoredProcedureDefinition(storedProcedure.Name);
                // Rebuilds the full header from stored parameters and body, e.g. "CREATE PROCEDURE
                // `p`(IN `size` varchar(1)) BEGIN ... END".
                return string.Format("DROP PROCEDURE IF EXISTS `{0}`;\r\nCREATE PROCEDURE `{0}`({2}) {1}", storedProcedure.Name, storedProcedureDefinition, GetStoredProcedureParameters(storedProcedure.Name));
            }
        }
             
        public string GenerateScriptExecuteStoredProcedure(StoredProcedureEntity storedProcedure)
        {
            // Produces a call with an empty argument list, e.g. "CALL `p`()".
            return string.Format("CALL `{0}`()", storedProcedure.Name);
        }

    }
}
