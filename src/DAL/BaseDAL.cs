/*
 * Builds SQL text from table and column metadata without touching a database. The data-access
 * classes pass in column lists read elsewhere, plus dialect words such as the parameter prefix or
 * the ADD/CHANGE/DROP column keywords, and get back a script string. GenerateScriptTable makes
 * single-row statements, GenerateScriptSelectView a plain select over a view, and
 * GenerateScriptSaveTable either a CREATE TABLE or a series of ALTER TABLE statements found by
 * pairing old and new columns by Id. Columns flagged PrimaryKey drive every where clause and key
 * clause. GenerateScriptSaveTable sorts both lists it receives in place, so callers find their
 * lists reordered by Id afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VisualDB.Entities;

namespace VisualDB.DAL
{
    public class BaseDAL
    {
        /// <summary>
        /// Builds one statement for scriptType, with each placeholder made of parameterSymbol
        /// followed by the column name. With symbol "?", key column Id and column Name on table T
        /// give "Select Id,Name from T where Id=?Id" for Select, "Insert into T(Id,Name) values
        /// (?Id,?Name)", "Update T Set Id=?Id,Name=?Name where Id=?Id" and "Delete from T where
        /// Id=?Id". A ScriptType the switch does not handle yields an empty string.
        /// </summary>
        protected string GenerateScriptTable(ScriptType scriptType, TableEntity table, List<ColumnEntity> columns, string parameterSymbol)
        {
            StringBuilder sb = new StringBuilder();
            // first is reset before each list so a separator goes between items but never before
            // the first one.
            bool first;
            switch (scriptType)
            {
                case ScriptType.Select:
                case ScriptType.SelectAll:
                    sb.Append("Select ");
                    first = true;
                    foreach (ColumnEntity column in columns)
                    {
                        if (!first)
                            sb.Append(",");
                        else
                            first = false;
                        sb.Append(column.Name);
                    }
                    sb.AppendFormat(" from {0}", table.Name);
                    // SelectAll shares the column list and stops here; only Select adds a where
                    // clause over the key columns, joined with " and ".
                    if (scriptType == ScriptType.Select)
                    {
                        //where
                        sb.Append(" where ");
                        first = true;
                        foreach (ColumnEntity column in columns)
                        {
                            if (column.PrimaryKey)
                            {
                                if (!first)
                                    sb.Append(" and ");
                                else
                                    first = false;
                                sb.AppendFormat("{0}={1}{0}", column.Name, parameterSymbol);
                            }
                        }
                    }
                    break;
                case ScriptType.Insert:
                    sb.AppendFormat("Insert into {0}(", table.Name);
                    //column names
                    first = true;
                    foreach (ColumnEntity column in columns)
                    {
                        if (!first)
                            sb.Append(",");
                        else
                            first = false;
                        sb.Append(column.Name);
                    }
                    sb.Append(") values (");
                    //parameters symbols
                    first = true;
                    foreach (ColumnEntity column in columns)
                    {
                        if (!first)
                            sb.Append(",");
                        else
                            first = false;
                        sb.Append(parameterSymbol + column.Name);
                    }
                    sb.Append(")");
                    break;
                case ScriptType.Update:
                    sb.AppendFormat("Update {0} Set ", table.Name);
                    //column names
                    first = true;
                    foreach (ColumnEntity column in columns)
                    {
                        if (!first)
                            sb.Append(",");
                        else
                            first = false;
                        // The Set list includes the key columns as well, each assigned its own
                        // parameter.
                        sb.AppendFormat("{0}={1}{0}", column.Name, parameterSymbol);
                    }
                    sb.Append(" where ");
                    //where
                    first = true;
                    foreach (ColumnEntity column in columns)
                    {
                        if (column.PrimaryKey)
                        {
                            if (!first)
                                sb.Append(" and ");
                            else
                                first = false;
                            sb.AppendFormat("{0}={1}{0}", column.Name, parameterSymbol);
                        }
                    }
                    break;
                case ScriptType.Delete:
                    sb.AppendFormat("Delete from {0} where ", table.Name);
                    //where
                    first = true;
                    foreach (ColumnEntity column in columns)
                    {
                        if (column.PrimaryKey)
                        {
                            if (!first)
                                sb.Append(" and ");
                            else
                                first = false;
                            sb.AppendFormat("{0}={1}{0}", column.Name, parameterSymbol);
                        }
                    }
                    break;
            }
            return sb.ToString();

        }

        /// <summary>
        /// Lists the given columns in the order supplied, e.g. "Select a,b from V", with no where
        /// clause.
        /// </summary>
        protected string GenerateScriptSelectView(ViewEntity view, List<ColumnEntity> columns)
        {
            StringBuilder sb = new StringBuilder();            
            bool first = true;            
            sb.Append("Select ");
            foreach (ColumnEntity column in columns)
            {
                if (!first)
                    sb.Append(",");
                else
                    first = false;
                sb.Append(column.Name);
            }
            sb.AppendFormat(" from {0}", view.Name);
            return sb.ToString();
        }

        /// <summary>
        /// The ALTER TABLE command that drops the table's primary key.
        /// </summary>
        protected virtual string DropPrimaryKeyCommand(TableEntity table)
        {
            return "DROP PRIMARY KEY";
        }

        /// <summary>
        /// Orders columns by Id so the alter loop can walk the old and new lists in step, like a
        /// merge of two sorted lists.
        /// </summary>
        private static int CompareColumns(ColumnEntity column1, ColumnEntity column2)
        {
            return column1.Id.CompareTo(column2.Id);
        }

        /// <summary>
        /// For a new table, returns one CREATE TABLE statement; otherwise returns ALTER TABLE
        /// statements, each ending ";\r\n", that turn originalColumns into newColumns. Columns are
        /// matched only by Id, so the new list must carry the Ids of the columns it came from: a
        /// renamed column with the same Id becomes a change, a column with an unknown Id is added,
        /// and one whose Id is gone is dropped.
        /// </summary>
        protected string GenerateScriptSaveTable(DatabaseType databaseType, bool newTable, TableEntity table, List<ColumnEntity> originalColumns, List<ColumnEntity> newColumns, string addColumnCommand, string changeColumnCommand, string dropColumnCommand)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("");
            if (newTable)
            {
                System.Text.StringBuilder keySb = new System.Text.StringBuilder();
                sb.AppendFormat("CREATE TABLE {0}(", table.Name);
                bool firstColumn = true;
                bool firstKey = true;
                foreach (ColumnEntity column in newColumns)
                {
                    if (firstColumn)
                        firstColumn = false;
                    else
                        sb.Append(",");
                    // Nullable columns get no modifier at all. E.g. Id int not null and Note text
                    // nullable, with Id as key, give "CREATE TABLE T(Id int NOT NULL,Note text
                    // ,PRIMARY KEY (Id))".
                    string defaultValue = (column.AllowNulls) ? "" : "NOT NULL";
                    sb.AppendFormat("{0} {1} {2}", column.Name, column.Type, defaultValue);
                    if (column.PrimaryKey)
                    {
                        if (firstKey)
                            firstKey = false;
                        else
                            keySb.Append(",");

                        // Key columns are joined into one composite "PRIMARY KEY (a,b)" clause.
                        keySb.Append(column.Name);
                    }
                }
                // A table without key columns gets no PRIMARY KEY clause.
                if (keySb.Length > 0)
                {
                    sb.Append(",");
                    sb.AppendFormat("PRIMARY KEY ({0})", keySb.ToString());
                }
                sb.Append(")");
            }
            else
            {
                // The key columns in grid order. When they change, the old primary key is dropped
                // before the column changes and the new one is added after them.
                string originalKeys = string.Join(",", originalColumns.Where(c => c.PrimaryKey).Select(c => c.Id));
                List<ColumnEntity> newKeys = newColumns.Where(c => c.PrimaryKey).ToList();
                // The comparison uses Ids, so reordering key columns counts as a change while
                // renaming a key column alone does not. E.g. original keys "1" and new keys "1,2"
                // drop the old key here and add PRIMARY KEY (a,b) after the loop.
                bool keysChanged = originalKeys != string.Join(",", newKeys.Select(c => c.Id));
                // No drop is emitted when the table had no key before.
                if (keysChanged && originalKeys != "")
                    sb.AppendFormat("ALTER TABLE {0} {1};\r\n", table.Name, DropPrimaryKeyCommand(table));

                // The key strings were built before these calls because sorting reorders the
                // caller's lists in place.
                originalColumns.Sort(new Comparison<ColumnEntity>(CompareColumns));
                newColumns.Sort(new Comparison<ColumnEntity>(CompareColumns));

                //alter table
                int i = 0, j = 0;
                bool finished = false;
                // Walks both sorted lists with i and j: equal Ids mean the same column, a smaller
                // original Id has no partner left and is dropped, a smaller new Id is added. E.g.
                // original Ids a,b,c and new Ids a,c,d give: a compared, b dropped, c compared,
                // then d added once i reaches the end.
                while (!finished)
                {
                    ColumnEntity originalColumn, newColumn;
                    if (i == originalColumns.Count) //add multiple new columns at end
                    {
                        newColumn = newColumns[j];
                        string defaultValue = (newColumn.AllowNulls) ? "" : "NOT NULL";
                        sb.AppendFormat("ALTER TABLE {0} {1} {2} {3} {4};\r\n", table.Name, addColumnCommand, newColumn.Name, newColumn.Type, defaultValue);
                        j++;
                    }
                    else if (j == newColumns.Count) //columns were dropped at end
                    {
                        originalColumn = originalColumns[i];
                        sb.AppendFormat("ALTER TABLE {0} {1} {2};\r\n", table.Name, dropColumnCommand, originalColumn.Name);
                        i++;
                    }
                    else
                    {
                        originalColumn = originalColumns[i];
                        newColumn = newColumns[j];
                        string defaultValue = (newColumn.AllowNulls) ? "" : "NOT NULL";
                        if (newColumn.Id == originalColumn.Id)
                        {
                            // Only a difference in name, type, nullability or key flag emits a
                            // statement; a flipped key flag alone still rewrites the column, while
                            // the key itself is rebuilt by the statements before and after the
                            // loop.
                            if (newColumn.Name != originalColumn.Name || newColumn.Type != originalColumn.Type || newColumn.AllowNulls != originalColumn.AllowNulls || newColumn.PrimaryKey != originalColumn.PrimaryKey)
                            {
                                // For SQL Server a rename is done first with sp_rename, so the
                                // following alter already addresses the column by its new name.
                                if (databaseType.Name == DatabaseType.SQLServer)
                                {
                                    if (originalColumn.Name != newColumn.Name)
                                        sb.AppendFormat("EXECUTE sp_rename N'{0}.{1}', N'{2}', 'COLUMN';\r\n", table.Name, originalColumn.Name, newColumn.Name);
                                  
                                    sb.AppendFormat("ALTER TABLE {0} {1} {2} {3} {4};\r\n", table.Name, changeColumnCommand, newColumn.Name, newColumn.Type, defaultValue);
                                }
                                else
                                {
                                    // Other databases get old and new name in one statement; with
                                    // MySQL's "CHANGE COLUMN" this reads e.g. "ALTER TABLE T
                                    // CHANGE COLUMN a b int NOT NULL;".
                                    sb.AppendFormat("ALTER TABLE {0} {1} {2} {3} {4} {5};\r\n", table.Name, changeColumnCommand, originalColumn.Name, newColumn.Name, newColumn.Type, defaultValue);
                                }
                            }
                            i++;
                            j++;

                        }
                        else if (newColumn.Id.CompareTo(originalColumn.Id) > 0) // remove original column
                        {
                            sb.AppendFormat("ALTER TABLE {0} {1} {2};\r\n", table.Name, dropColumnCommand, originalColumn.Name);
                            i++;
                        }
                        else //add new column
                        {
                            sb.AppendFormat("ALTER TABLE {0} {1} {2} {3} {4};\r\n", table.Name, addColumnCommand, newColumn.Name, newColumn.Type, defaultValue);

                            j++;
                        }
                    }
                    // Stops only when both lists are used up; each pass advances i, j or both.
                    if (i == originalColumns.Count && j == newColumns.Count)
                    {
                        finished = true;
                    }

                }
                // The new key is added after all column changes, with its column names in grid
                // order.
                if (keysChanged && newKeys.Count > 0)
                    sb.AppendFormat("ALTER TABLE {0} ADD PRIMARY KEY ({1});\r\n", table.Name, string.Join(",", newKeys.Select(c => c.Name)));
                // Removes the last character, the "\n" after the final statement, leaving its
                // "\r". When nothing changed, sb is empty and the result is an empty string.
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);

            }
            return sb.ToString();
        }
    }
}
