/*
 * Drives the table designer, the rename and delete commands, and the view and procedure query tabs
 * through the main form, then checks the server's catalog directly. Each schema change goes
 * through a preview window: the command opens it with a script, and ExecutePreview clicks Execute
 * and returns that script. This lets tests assert both on the script text and on what the server
 * now holds. Columns reads the result back from INFORMATION_SCHEMA. Every test starts from the
 * seeded orders table, order_names view and count_orders procedure.
 */
using System.Data;
using System.Linq;
using Xunit;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Forms;

namespace VisualDB.Tests
{
    /// <summary>Table designer, rename, delete, views, stored procedures and the preview,
    /// against the MariaDB server.</summary>
    public class MySqlDesignerTests : SiteTest
    {
        /// <summary>
        /// Builds one comma-separated string with "name type" for each column in ordinal order,
        /// adding " key" on primary-key columns. The seeded orders table gives "id int(11) key,name
        /// varchar(50)". The table must exist: GROUP_CONCAT over no rows is NULL, which comes back
        /// as DBNull and fails the cast.
        /// </summary>
        private static string Columns(string table)
        {
            return (string)Scalar("SELECT GROUP_CONCAT(CONCAT(COLUMN_NAME, ' ', COLUMN_TYPE, IF(COLUMN_KEY='PRI', ' key', '')) ORDER BY ORDINAL_POSITION) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA='" + Database + "' AND TABLE_NAME='" + table + "'");
        }

        [Fact]
        public void AddTableWithCompositePrimaryKey()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            TreeNode tables = Select(mainForm, DatabaseNodeText, "Tables");
            ClickMenu(mainForm, "AddTable");
            AddEditTableUC designer = SelectedTab<AddEditTableUC>(mainForm);
            SWF.DataGridView grid = Field<DataGridView>(designer, "grdColumns");
            // The values fill the cells in order: an unnamed first cell, name, type, allow nulls,
            // primary key. id and code are both keys, which makes the key composite.
            grid.Rows.Add(null, "id", "int", false, true);
            grid.Rows.Add(null, "code", "varchar(10)", false, true);
            // a row with only a type is skipped, and the named row after it still counts
            grid.Rows.Add(null, null, "int", true, false);
            grid.Rows.Add(null, "note", "varchar(20)", true, false);
            ClickToolBarButton(Field<ToolBar>(designer, "toolBar"), "SaveTable");
            // Saving a new table asks for its name in the rename dialog, and the preview follows.
            Rename("parts");

            Assert.Contains("PRIMARY KEY (id,code)", ExecutePreview());
            // The server reports int as int(11). The type-only row is absent, leaving three
            // columns.
            Assert.Equal("id int(11) key,code varchar(10) key,note varchar(20)", Columns("parts"));
            tables.Expand();
            Assert.Contains("parts", ChildTexts(tables));
        }

        [Fact]
        public void EditTableAddsChangesAndDeletesColumns()
        {
            if (InSite())
                return;
            // Adds a NOT NULL price column directly on the server before the form starts, so the
            // designer's rows are id, name, price.
            Sql("USE " + Database, "ALTER TABLE orders ADD price decimal(10,2) NOT NULL");
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Tables", "orders");
            ClickMenu(mainForm, "EditTable");
            AddEditTableUC designer = SelectedTab<AddEditTableUC>(mainForm);
            SWF.DataGridView grid = Field<DataGridView>(designer, "grdColumns");
            // Row 1 is name: it is renamed to title, retyped and made a key. Row 2 is price, which
            // is made nullable.
            grid.Rows[1].Cells["ColumnName"].Value = "title";
            grid.Rows[1].Cells["ColumnType"].Value = "varchar(60)";
            grid.Rows[1].Cells["PrimaryKey"].Value = true;
            grid.Rows[2].Cells["AllowNulls"].Value = true;
            // qty and int go into the first two visible columns of the new row, the name and type
            // cells.
            TypeIntoNewRow(grid, "qty", "int");
            ClickToolBarButton(Field<ToolBar>(designer, "toolBar"), "SaveTable");
            string script = ExecutePreview();
            Assert.Contains("CHANGE COLUMN name title varchar(60)", script);
            Assert.Contains("ADD COLUMN qty int", script);
            // title joins id in the key and qty is appended last. Nullability is not part of this
            // string, so the price change is not checked here.
            Assert.Equal("id int(11) key,title varchar(60) key,price decimal(10,2),qty int(11)", Columns("orders"));

            // a second save compares with the saved table: nothing is left to change
            ClickToolBarButton(Field<ToolBar>(designer, "toolBar"), "SaveTable");
            Assert.Equal("", OpenForm<PreviewQueryForm>().Query);
            // Cancel closes the empty preview, so the next command's preview is the one found.
            Field<Button>(OpenForm<PreviewQueryForm>(), "btnCancel").PerformClick();

            // Row 1 is title, the column renamed above.
            DeleteColumnAndSave(mainForm, "orders", 1);
            script = ExecutePreview();
            Assert.Contains("DROP COLUMN title", script);
            // qty was already saved, so the second edit's script only drops title.
            Assert.DoesNotContain("qty", script);
            Assert.Equal("id int(11) key,price decimal(10,2),qty int(11)", Columns("orders"));
        }

        [Fact]
        public void RenameTableViewAndStoredProcedure()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Views", "order_names");
            ClickMenu(mainForm, "RenameView");
            // Rename types the new name and clicks Ok; the rename itself runs when ExecutePreview
            // clicks Execute.
            Rename("names");
            ExecutePreview();
            // The view is looked up under its new name, and its folder holds only that one view.
            Assert.Equal(new[] { "names" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Views", "names").Parent));

            Select(mainForm, DatabaseNodeText, "Stored Procedures", "count_orders");
            ClickMenu(mainForm, "RenameStoredProcedure");
            Rename("count_all");
            ExecutePreview();
            Assert.Equal(new[] { "count_all" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Stored Procedures", "count_all").Parent));

            // The Tables folder node is kept so it can be checked after the rename without
            // searching for the table by name.
            SWF.TreeNode tables = Select(mainForm, DatabaseNodeText, "Tables", "orders").Parent;
            ClickMenu(mainForm, "RenameTable");
            // Clicking Ok without typing a name gives the message below and keeps the dialog open,
            // which Rename then uses.
            Field<Button>(OpenForm<RenameForm>(), "btnOk").PerformClick();
            Assert.Equal("New name must be different!", AnswerMessageBox("OK"));
            Rename("purchases");
            ExecutePreview();
            Assert.Equal(new[] { "purchases" }, ChildTexts(tables));
        }

        [Fact]
        public void DeleteStoredProcedureViewAndTable()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            // Each entry holds the folder, the object, the menu tag and the exact drop script
            // expected in the preview. The order is procedure, then view, then table.
            foreach (string[] item in new[] {
                new[] { "Stored Procedures", "count_orders", "DeleteStoredProcedure", "DROP PROCEDURE `count_orders`" },
                new[] { "Views", "order_names", "DeleteView", "DROP VIEW `order_names`" },
                new[] { "Tables", "orders", "DeleteTable", "DROP TABLE `orders`" } })
            {
                TreeNode node = Select(mainForm, DatabaseNodeText, item[0], item[1]);
                SWF.TreeNode folder = node.Parent;
                ClickMenu(mainForm, item[2]);
                // Yes confirms the delete and opens the preview.
                AnswerMessageBox("Yes");
                Assert.Equal(item[3], ExecutePreview());
                // Each folder held a single seeded object, so it is empty after the drop.
                Assert.Empty(ChildTexts(folder));
            }
        }

        [Fact]
        public void AddAndEditViewAndStoredProcedureInQueryTabs()
        {
            if (InSite())
                return;
            // A procedure with a parameter, so the edit script's parameter list can be checked
            // below.
            Sql("USE " + Database, "CREATE PROCEDURE orders_over(IN least int) BEGIN SELECT id FROM orders WHERE id > least; END");
            MainForm mainForm = StartMainForm();
            // Each step holds the folder, the menu tag, the template text the new tab starts with,
            // and the text appended before running. The view template needs a select; the
            // procedure's is complete as it is.
            string[][] steps = new[] {
                new[] { "Views", "AddView", "CREATE VIEW `NewView` AS\r\n", "select id from orders" },
                new[] { "Stored Procedures", "AddStoredProcedure", "CREATE PROCEDURE `NewStoredProcedure`()\r\nBEGIN\r\nEND", "" } };
            foreach (string[] step in steps)
            {
                Select(mainForm, DatabaseNodeText, step[0]);
                ClickMenu(mainForm, step[1]);
                QueryUC queryUC = SelectedTab<QueryUC>(mainForm);
                TextBox txtQuery = Field<TextBox>(queryUC, "txtQuery");
                Assert.Equal(step[2], txtQuery.Text);
                txtQuery.Text += step[3];
                queryUC.ExecuteCurrentQuery();
                // An empty message text means the statement ran without error.
                Assert.Equal("", Field<TextBox>(queryUC, "txtMessages").Text);
            }
            // COUNT(*) comes back from the server as a long, hence 1L.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA='" + Database + "' AND TABLE_NAME='NewView'"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_SCHEMA='" + Database + "' AND ROUTINE_NAME='NewStoredProcedure'"));

            // Each entry holds the folder, the object, the menu tag and the start of the script
            // the tab opens with. Edit scripts drop the object if it exists and create it again,
            // and the procedure's parameter name comes back quoted.
            foreach (string[] step in new[] {
                new[] { "Views", "order_names", "EditView", "DROP VIEW IF EXISTS `order_names`;\r\nCREATE OR REPLACE VIEW `order_names` AS select" },
                new[] { "Stored Procedures", "count_orders", "EditStoredProcedure", "DROP PROCEDURE IF EXISTS `count_orders`;\r\nCREATE PROCEDURE `count_orders`() BEGIN SELECT COUNT(*) FROM orders; END" },
                new[] { "Stored Procedures", "orders_over", "EditStoredProcedure", "DROP PROCEDURE IF EXISTS `orders_over`;\r\nCREATE PROCEDURE `orders_over`(IN `least` int" },
                new[] { "Views", "order_names", "ScriptSelectView", "Select name from order_names" },
                new[] { "Stored Procedures", "count_orders", "ScriptExecuteStoredProcedure", "CALL `count_orders`()" } })
            {
                Select(mainForm, DatabaseNodeText, step[0], step[1]);
                ClickMenu(mainForm, step[2]);
                QueryUC queryUC = SelectedTab<QueryUC>(mainForm);
                // Only the start is compared, so the rest of each body is not checked.
                Assert.StartsWith(step[3], Field<TextBox>(queryUC, "txtQuery").Text);
                queryUC.ExecuteCurrentQuery();
                Assert.Equal("", Field<TextBox>(queryUC, "txtMessages").Text);
            }
        }

        [Fact]
        public void PreviewKeepsErrorsAndCancelRunsNothing()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Tables", "orders");
            ClickMenu(mainForm, "RenameTable");
            Rename("purchases");
            // The rename has opened the preview; its script is replaced with one naming a table
            // that does not exist.
            PreviewQueryForm preview = OpenForm<PreviewQueryForm>();
            Field<TextBox>(preview, "txtQuery").Text = "RENAME TABLE `missing` TO `other`";
            Field<Button>(preview, "btnExecute").PerformClick();
            // A failed Execute keeps the preview open and shows the server's error.
            Assert.True(IsOpen<PreviewQueryForm>());
            Assert.Contains("missing", Field<TextBox>(preview, "txtErrors").Text);

            // The script is replaced with a drop, then cancelled.
            Field<TextBox>(preview, "txtQuery").Text = "DROP TABLE `orders`";
            Field<Button>(preview, "btnCancel").PerformClick();
            Assert.False(IsOpen<PreviewQueryForm>());
            // orders still exists with its seeded columns, so neither the rename nor the drop ran.
            Assert.Equal("id int(11) key,name varchar(50)", Columns("orders"));
        }

        [Fact]
        public void AboutOpensAndCloses()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            ClickMenu(mainForm, "About");
            Field<Button>(OpenForm<AboutForm>(), "btnOk").PerformClick();
            Assert.False(IsOpen<AboutForm>());
        }
    }
}
