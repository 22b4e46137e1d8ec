// The rewrites from SQLServerDAL's SQL Server statements to MariaDB's, and no others.
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class Dialect
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public static string Rewrite(string sql)
        {
            // [name] quoting
            sql = Regex.Replace(sql, @"\[([^\]]*)\]", "`$1`");

            // sp_rename of a column, then of a table or a view
            Match match = Regex.Match(sql, @"^\s*(?:EXEC(?:UTE)?\s+)?sp_rename\s+N?'([^'.]+)\.([^']+)'\s*,\s*N?'([^']+)'\s*,\s*'COLUMN'\s*$", Options);
            if (match.Success)
                return string.Format("ALTER TABLE `{0}` RENAME COLUMN `{1}` TO `{2}`", match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);
            match = Regex.Match(sql, @"^\s*(?:EXEC(?:UTE)?\s+)?sp_rename\s+(\S+?)\s*,\s*(\S+?)\s*$", Options);
            if (match.Success)
                return string.Format("RENAME TABLE {0} TO {1}", match.Groups[1].Value, match.Groups[2].Value);

            // EXEC of a stored procedure
            match = Regex.Match(sql, @"^\s*EXEC(?:UTE)?\s+(\S+)\s*$", Options);
            if (match.Success)
                return string.Format("CALL {0}()", match.Groups[1].Value);

            // CREATE PROCEDURE name AS body: MariaDB takes a one-statement body as it is
            sql = Regex.Replace(sql, @"^(\s*CREATE\s+PROCEDURE\s+\S+?)\s+AS\s", "$1() ", Options);

            sql = Regex.Replace(sql, @"\bALTER\s+COLUMN\b", "MODIFY COLUMN", Options);

            // the catalog of SQL Server is the schema of MariaDB
            sql = Regex.Replace(sql, @"\bTABLE_CATALOG\b", "TABLE_SCHEMA", Options);
            sql = Regex.Replace(sql, @"\bROUTINE_CATALOG\b", "ROUTINE_SCHEMA", Options);

            // SQL Server's INFORMATION_SCHEMA holds only the current database's objects
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLE_CONSTRAINTS\b", "(SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_SCHEMA = DATABASE())", Options);

            // SQL Server's OBJECT_DEFINITION gives a definition as the whole CREATE statement
            sql = Regex.Replace(sql, @"\bOBJECT_DEFINITION\(OBJECT_ID\(QUOTENAME\(TABLE_SCHEMA\).*?\)\)\)", "CONCAT('CREATE VIEW `', TABLE_NAME, '` AS ', VIEW_DEFINITION)", Options);
            sql = Regex.Replace(sql, @"\bOBJECT_DEFINITION\(OBJECT_ID\(QUOTENAME\(ROUTINE_SCHEMA\).*?\)\)\)", "CONCAT('CREATE PROCEDURE `', ROUTINE_NAME, '` AS ', ROUTINE_DEFINITION)", Options);
            return sql;
        }
    }
}
