/*
 * Calls SaveTable directly on the MySQL and SQL Server data access classes, with no site or
 * server, and compares the returned script text exactly. The first argument chooses a create
 * script (true) or an alter script (false). The original and edited column lists are matched by
 * Id, so a new name on the same Id is a rename, while a new Id is an added column.
 */
using System.Collections.Generic;
using Xunit;
using VisualDB.DAL;
using VisualDB.Entities;

namespace VisualDB.Tests
{
    /// <summary>BaseDAL's save-table scripts, built by comparing the original columns with the
    /// edited ones by Id.</summary>
    public class SaveTableScriptTests
    {
        /// <summary>
        /// Columns default to NOT NULL and not part of the key. A nullable column gets no null
        /// clause, leaving a trailing space in the script.
        /// </summary>
        private static ColumnEntity Column(string id, string name, string type, bool allowNulls = false, bool primaryKey = false)
        {
            return new ColumnEntity { Id = id, Name = name, Type = type, AllowNulls = allowNulls, PrimaryKey = primaryKey };
        }

        private static DatabaseEntity Entity(string type)
        {
            // Only the database type chooses the script dialect; the server and database names are
            // fixed values.
            return new DatabaseEntity { DatabaseType = DatabaseType.GetDatabaseType(type), ServerName = "localhost", DatabaseName = "db" };
        }

        [Fact]
        public void MySqlAlterScriptAddsChangesAndDropsColumnsMatchedById()
        {
            List<ColumnEntity> original = new List<ColumnEntity> { Column("1", "id", "int", primaryKey: true), Column("2", "name", "varchar(50)"), Column("3", "old", "int") };
            List<ColumnEntity> edited = new List<ColumnEntity> { Column("1", "id", "int", primaryKey: true), Column("2", "title", "varchar(60)", true), Column("4", "qty", "int") };
            string script = new MySQLDAL(Entity(DatabaseType.MySQL)).SaveTable(false, new TableEntity { Name = "t" }, original, edited);
            // Id 1 is unchanged and gives nothing. Id 2's new name, type and nullability give one
            // CHANGE COLUMN. Id 3, missing from the edited list, is dropped, and Id 4 is added NOT
            // NULL. The statements come in that order, each ending ";\r\n" except the last, which
            // ends ";\r".
            Assert.Equal("ALTER TABLE t CHANGE COLUMN name title varchar(60) ;\r\nALTER TABLE t DROP COLUMN old;\r\nALTER TABLE t ADD COLUMN qty int NOT NULL;\r", script);
        }

        [Fact]
        public void UnchangedColumnsGiveNoScript()
        {
            List<ColumnEntity> original = new List<ColumnEntity> { Column("1", "id", "int") };
            List<ColumnEntity> edited = new List<ColumnEntity> { Column("1", "id", "int") };
            // Lists equal in Id, name, type, nullability and key give an empty string.
            Assert.Equal("", new MySQLDAL(Entity(DatabaseType.MySQL)).SaveTable(false, new TableEntity { Name = "t" }, original, edited));
        }

        [Fact]
        public void SqlServerRenamesAColumnThroughSpRenameThenAltersIt()
        {
            List<ColumnEntity> original = new List<ColumnEntity> { Column("1", "name", "varchar(50)") };
            List<ColumnEntity> edited = new List<ColumnEntity> { Column("1", "title", "varchar(50)") };
            string script = new SQLServerDAL(Entity(DatabaseType.SQLServer)).SaveTable(false, new TableEntity { Name = "t" }, original, edited);
            // SQL Server renames through sp_rename first and then alters the column under its new
            // name, repeating NOT NULL.
            Assert.Equal("EXECUTE sp_rename N't.name', N'title', 'COLUMN';\r\nALTER TABLE t ALTER COLUMN title varchar(50) NOT NULL;\r", script);
        }

        [Fact]
        public void CreateScriptWithoutKeyHasNoKeyClause()
        {
            List<ColumnEntity> columns = new List<ColumnEntity> { Column("1", "a", "int"), Column("2", "b", "int", true) };
            // With no key column, the create script has no PRIMARY KEY clause; the original list
            // is empty for a create.
            Assert.Equal("CREATE TABLE t(a int NOT NULL,b int )", new MySQLDAL(Entity(DatabaseType.MySQL)).SaveTable(true, new TableEntity { Name = "t" }, new List<ColumnEntity>(), columns));
        }
    }
}
