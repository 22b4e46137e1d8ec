using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using VisualDB.Entities;

namespace VisualDB.DAL
{
    public class SQLServerDAL : BaseDAL, IDatabaseDAL
    {
        private DatabaseEntity _databaseEntity;
        private SqlConnection _cnn;
        private SqlTransaction _transaction;
        private String _connectionString;

        public SQLServerDAL(DatabaseEntity databaseEntity)
        {
            _databaseEntity = databaseEntity;
            _connectionString = String.Format("Data Source={0};User Id={1};Password={2};", databaseEntity.ServerName, databaseEntity.Username, databaseEntity.Password);
            if (databaseEntity.UseWindowsAuthentication)
                _connectionString += "Integrated Security=SSPI;";
        }
        public DatabaseEntity DatabaseEntity
        {
            get { return _databaseEntity; }
            set { _databaseEntity = value; }
        }

        public List<DatabaseEntity> GetDatabases(out string errors)
        {
            var databases = new List<DatabaseEntity>();
            errors = "";
            try
            {
                using (SqlConnection cnn = new SqlConnection(_connectionString))
                {
                    cnn.Open();
                    SqlCommand command = new SqlCommand("sp_databases", cnn);
                    command.CommandType = CommandType.StoredProcedure;
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        var database = new DatabaseEntity();
                        database.DatabaseType = DatabaseType.GetDatabaseType(DatabaseType.SQLServer);
                        database.ServerName = DatabaseEntity.ServerName;
                        database.DatabaseName = reader.GetString(0);
                        database.Username = DatabaseEntity.Username;
                        database.Password = DatabaseEntity.Password;
                        database.UseWindowsAuthentication = DatabaseEntity.UseWindowsAuthentication;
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

        #region IDatabaseDAL Members

        public bool IsOpened
        {
            get { return (_cnn != null ? _cnn.State == ConnectionState.Open : false); }
        }

        public void Open()
        {
            _cnn = new SqlConnection(_connectionString);
            _cnn.Open();
            _cnn.ChangeDatabase(DatabaseEntity.DatabaseName);
            _cnn.InfoMessage += _cnn_InfoMessage;

        }

        public void BeginTransaction()
        {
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

        void _cnn_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            foreach (SqlError err in e.Errors)
            {
#if DEBUG
                Debug.WriteLine(err.ToString());
#endif
            }
        }

        public void Close()
        {
            _cnn.Close();
        }

        public List<TableEntity> GetTables()
        {
            List<TableEntity> tables = new List<TableEntity>();
            SqlCommand command = new SqlCommand("Select Table_Name from INFORMATION_SCHEMA.Tables where Table_Type='BASE TABLE' and TABLE_CATALOG=@Schema",
                _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            SqlDataReader reader = command.ExecuteReader();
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
            return String.Format("sp_rename [{0}], [{1}]", oldName, newName);
        }
        public string DeleteTable(TableEntity table)
        {
            return String.Format("DROP TABLE [{0}]", table.Name);
        }

        public string SaveTable(bool newTable, TableEntity table, List<ColumnEntity> originalColumns, List<ColumnEntity> newColumns)
        {
            return GenerateScriptSaveTable(DatabaseType.GetDatabaseType(DatabaseType.SQLServer), newTable, table, originalColumns, newColumns, "ADD", "ALTER COLUMN", "DROP COLUMN");
        }



        public List<ColumnEntity> GetColumns(TableEntity table)
        {
            return GetColumnsInternal(table);
        }
        public List<ColumnEntity> GetColumns(ViewEntity view)
        {
            return GetColumnsInternal(view);
        }

        private List<ColumnEntity> GetColumnsInternal(object tableView)
        {
            string name;
            if (tableView is TableEntity)
            {
                name = ((TableEntity)tableView).Name;
            }
            else
            {
                name = ((ViewEntity)tableView).Name;
            }
            List<ColumnEntity> columns = new List<ColumnEntity>();
            SqlCommand command = new SqlCommand("SELECT C.COLUMN_NAME, C.DATA_TYPE, C.CHARACTER_MAXIMUM_LENGTH, C.IS_NULLABLE,  CPK.CONSTRAINT_TYPE, C.NUMERIC_PRECISION, C.NUMERIC_SCALE " +
                    "FROM INFORMATION_SCHEMA.COLUMNS C " +
                    "LEFT JOIN (SELECT K.TABLE_NAME, K.COLUMN_NAME, TC.CONSTRAINT_TYPE FROM " +
                    "INFORMATION_SCHEMA.KEY_COLUMN_USAGE K " +
                    "INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS TC " +
                    "ON (K.TABLE_NAME=TC.TABLE_NAME AND K.CONSTRAINT_NAME=TC.CONSTRAINT_NAME) " +
                    "WHERE (K.TABLE_CATALOG=@Schema AND K.TABLE_NAME = @TableName AND TC.CONSTRAINT_TYPE='PRIMARY KEY')) CPK " +
                    "ON (C.TABLE_NAME=CPK.TABLE_NAME AND C.COLUMN_NAME=CPK.COLUMN_NAME) WHERE (C.TABLE_CATALOG=@Schema AND C.TABLE_NAME = @TableName) " +
                    "ORDER BY C.ORDINAL_POSITION",
                                                    _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("@TableName", name);

            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                ColumnEntity column = new ColumnEntity();
                column.Id = Guid.NewGuid().ToString();
                column.Name = reader.GetString(0);
                var colType = reader.GetString(1);
                var colLength = reader.GetValue(2);
                // -1 is the length of a max type, e.g. varchar(max)
                if (colLength != null && colLength != DBNull.Value)
                    column.Type = colType + "(" + (Convert.ToInt32(colLength) == -1 ? "max" : colLength.ToString()) + ")";
                // a decimal keeps its precision and scale, e.g. decimal(10,2)
                else if (colType == "decimal" || colType == "numeric")
                    column.Type = colType + "(" + reader.GetValue(5).ToString() + "," + reader.GetValue(6).ToString() + ")";
                else
                    column.Type = colType;
                var colIsNullable = reader.GetString(3);
                column.AllowNulls = colIsNullable == "YES";
                object constraintType = reader.GetValue(4);
                column.PrimaryKey = (constraintType != null ? constraintType.ToString() == "PRIMARY KEY" : false);
                columns.Add(column);
            }
            reader.Close();
            return columns;
        }

        public List<ViewEntity> GetViews()
        {
            List<ViewEntity> views = new List<ViewEntity>();
            SqlCommand command = new SqlCommand("Select Table_Name from INFORMATION_SCHEMA.VIEWS where TABLE_CATALOG=@Schema",
                _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            SqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                ViewEntity view = new ViewEntity();
                view.Name = reader.GetString(0);
                views.Add(view);
            }
            reader.Close();
            return views;
        }

        public string GenerateScriptTable(ScriptType scriptType, TableEntity table)
        {
            return GenerateScriptTable(scriptType, table, GetColumns(table), "@");
        }



        public string GenerateScriptAddEditView(ViewEntity view, bool newView)
        {
            if (newView)
            {
                return String.Format("CREATE VIEW [{0}] AS\r\n", view.Name);
            }
            else
            {
                string viewDefinition = GetViewDefinition(view.Name);
                return String.Format("DROP VIEW [{0}];\r\n{1}", view.Name, viewDefinition);
            }
        }

        public string RenameView(string oldName, string newName)
        {
            return String.Format("sp_rename [{0}],[{1}]", oldName, newName);
        }

        public string GenerateScriptSelectView(ViewEntity view)
        {
            return GenerateScriptSelectView(view, GetColumns(view));
        }
            

        public string DeleteView(ViewEntity view)
        {
            return String.Format("DROP VIEW [{0}]", view.Name);
        }


        public List<StoredProcedureEntity> GetStoredProcedures()
        {
            List<StoredProcedureEntity> storedProcedures = new List<StoredProcedureEntity>();
            SqlCommand command = new SqlCommand("Select ROUTINE_NAME from INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_CATALOG=@Schema AND ROUTINE_TYPE='PROCEDURE'", _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            SqlDataReader reader = command.ExecuteReader();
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
            // only the name in the CREATE PROCEDURE line, its first occurrence, and not where the
            // body uses the same text
            storedProcedureDefinition = new Regex(Regex.Escape(oldName)).Replace(storedProcedureDefinition, newName, 1);
            return String.Format("DROP PROCEDURE [{0}];\r\n{1}", oldName, storedProcedureDefinition);
        }

        public string DeleteStoredProcedure(StoredProcedureEntity storedProcedure)
        {
            return String.Format("DROP PROCEDURE [{0}]", storedProcedure.Name);
        }

        public string GenerateScriptAddEditStoredProcedure(StoredProcedureEntity storedProcedure, bool newStoredProcedure)
        {
            if (newStoredProcedure)
            {
                return String.Format("CREATE PROCEDURE [{0}] AS\r\n", storedProcedure.Name);
            }
            else
            {
                string storedProcedureDefinition = GetStoredProcedureDefinition(storedProcedure.Name);
                return String.Format("DROP PROCEDURE [{0}];\r\n{1}", storedProcedure.Name, storedProcedureDefinition);
            }
        }

        public string GenerateScriptExecuteStoredProcedure(StoredProcedureEntity storedProcedure)
        {
            return String.Format("EXEC [{0}]", storedProcedure.Name);
        }


        private string GetViewDefinition(string viewName)
        {
            SqlCommand command = new SqlCommand(
                "Select OBJECT_DEFINITION(OBJECT_ID(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME))) from INFORMATION_SCHEMA.VIEWS where (TABLE_CATALOG=@Schema AND TABLE_NAME=@ViewName)",
                _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("@ViewName", viewName);
            return command.ExecuteScalar().ToString();
        }

        private string GetStoredProcedureDefinition(string storedProcedureName)
        {
            SqlCommand command = new SqlCommand("Select OBJECT_DEFINITION(OBJECT_ID(QUOTENAME(ROUTINE_SCHEMA) + '.' + QUOTENAME(ROUTINE_NAME))) from INFORMATION_SCHEMA.ROUTINES where (ROUTINE_CATALOG=@Schema AND ROUTINE_NAME=@StoredProcedureName)", _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("@StoredProcedureName", storedProcedureName);
            return command.ExecuteScalar().ToString();
        }



        public DataSet ExecuteQuery(string query, out string errors)
        {
            DataSet ds = null;
            errors = "";
            var queries = SplitStatements(query);
            try
            {
                BeginTransaction();
                ds = new DataSet();
                foreach (var q in queries)
                {
                    if (String.IsNullOrWhiteSpace(q))
                        continue;
                    SqlCommand command = new SqlCommand(q, _cnn, _transaction);
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    // a table of its own for each statement's results
                    adapter.Fill(ds, "Table" + ds.Tables.Count);
                }
                CommitTransaction();
            }
            catch (Exception ex)
            {
                errors = ex.Message;
                ds = null;
                // If BeginTransaction itself threw, there is no transaction, and after a failed
                // Commit it may have ended: a failed rollback must not hide the error above.
                try { RollbackTransaction(); }
                catch (Exception) { }
            }
            return ds;
        }

        public int ExecuteCommand(string query, out string errors)
        {
            errors = "";
            int rowsAffected = 0;
            var queries = SplitStatements(query);
            try
            {
                BeginTransaction();               
                foreach (var q in queries)
                {
                    if (String.IsNullOrWhiteSpace(q))
                        continue;
                    SqlCommand command = new SqlCommand(q, _cnn, _transaction);
                    rowsAffected += command.ExecuteNonQuery();
                }
                CommitTransaction();
            }
            catch (Exception ex)
            {
                errors = ex.Message;
                // as in ExecuteQuery, a failed rollback must not hide the error above
                try { RollbackTransaction(); }
                catch (Exception) { }
            }
            return rowsAffected;
        }

        #endregion

        /// <summary>
        /// The table's primary key is dropped by the name of its constraint.
        /// </summary>
        protected override string DropPrimaryKeyCommand(TableEntity table)
        {
            SqlCommand command = new SqlCommand("Select TC.CONSTRAINT_NAME from INFORMATION_SCHEMA.TABLE_CONSTRAINTS TC where (TC.TABLE_CATALOG=@Schema AND TC.TABLE_NAME=@TableName AND TC.CONSTRAINT_TYPE='PRIMARY KEY')", _cnn);
            command.Parameters.AddWithValue("@Schema", DatabaseEntity.DatabaseName);
            command.Parameters.AddWithValue("@TableName", table.Name);
            return String.Format("DROP CONSTRAINT [{0}]", command.ExecuteScalar());
        }

        /// <summary>
        /// The statements of a script, split at each ';' outside quotes and brackets; a CREATE or
        /// ALTER of a procedure, view, function or trigger takes the rest of the script, as SQL
        /// Server runs it only as a batch of its own, e.g. a body of several statements.
        /// </summary>
        private static List<string> SplitStatements(string script)
        {
            List<string> statements = new List<string>();
            int start = 0;
            char closing = '\0';
            for (int i = 0; i < script.Length; i++)
            {
                char c = script[i];
                if (closing != '\0')
                {
                    if (c == closing)
                        closing = '\0';
                }
                else if (c == '\'' || c == '"')
                    closing = c;
                else if (c == '[')
                    closing = ']';
                else if (c == ';')
                {
                    if (Regex.IsMatch(script.Substring(start, i - start), @"^\s*(CREATE|ALTER)\s+(PROC|PROCEDURE|VIEW|FUNCTION|TRIGGER)\b", RegexOptions.IgnoreCase))
                        break;
                    statements.Add(script.Substring(start, i - start));
                    start = i + 1;
                }
            }
            statements.Add(script.Substring(start));
            return statements;
        }
    }
}
