/*
 * Drives the main form as a user would, by selecting tree nodes and clicking menu and toolbar
 * items, then reads private controls through Field<T> to check the scripts these actions generate.
 * Each test returns at once when InSite() is true and otherwise starts its own MainForm. Results
 * are checked three ways: against the preview script that ExecutePreview returns, against the node
 * texts in the tree, and against INFORMATION_SCHEMA queries run through Scalar. Several tests
 * chain steps, so a later step depends on the name or column layout an earlier step left behind.
 */
using System.Linq;
using Xunit;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Forms;

namespace VisualDB.Tests
{
    /// <summary>The jobs whose path differs from MySQL's, through SQLServerDAL and the SQL Server
    /// stand-in.</summary>
    public class SqlServerJobsTests : SiteTest
    {
        /// <summary>
        /// Returns true for every test in this class.
        /// </summary>
        protected override bool SqlServer
        {
            get { return true; }
        }

        private static string Columns(string table)
        {
            // Builds one comma-joined "name type" string in ordinal order, for example "id
            // int(11),code varchar(10)". The database and table names are pasted into the query
            // text.
            return (string)Scalar("SELECT GROUP_CONCAT(CONCAT(COLUMN_NAME, ' ', COLUMN_TYPE) ORDER BY ORDINAL_POSITION) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA='" + Database + "' AND TABLE_NAME='" + table + "'");
        }

        /// <summary>Opens the script of the menu item in a query tab, optionally adds to it, runs
        /// it and returns the script.</summary>
        private static string RunScript(MainForm mainForm, string tag, string addition = "")
        {
            ClickMenu(mainForm, tag);
            QueryUC queryUC = SelectedTab<QueryUC>(mainForm);
            TextBox txtQuery = Field<TextBox>(queryUC, "txtQuery");
            // The script is read before the addition is appended, so the return value is only the
            // generated text.
            string script = txtQuery.Text;
            txtQuery.Text += addition;
            queryUC.ExecuteCurrentQuery();
            // Any text in the messages box fails the test, so every script passed through here
            // must run without error.
            Assert.Equal("", Field<TextBox>(queryUC, "txtMessages").Text);
            return script;
        }

        [Fact]
        public void BrowseListsTablesViewsAndStoredProcedures()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            // Select returns the leaf node and Parent is its folder, so a one-element list means
            // the folder holds only that item.
            Assert.Equal(new[] { "orders" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Tables", "orders").Parent));
            Assert.Equal(new[] { "order_names" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Views", "order_names").Parent));
            Assert.Equal(new[] { "count_orders" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Stored Procedures", "count_orders").Parent));
        }

        [Fact]
        public void QueryRunsEachStatementAndShowsErrors()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "NewQuery");
            QueryUC queryUC = SelectedTab<QueryUC>(mainForm);
            TextBox txtQuery = Field<TextBox>(queryUC, "txtQuery");
            // The quoted 'a;b' holds a semicolon, so two grids show the text was split only
            // between the two statements and not inside the literal.
            txtQuery.Text = "select name from orders; select 'a;b' as a, 2.5 as b";
            queryUC.ExecuteCurrentQuery();
            SWF.DataGridView[] grids = Field<FlowLayoutPanel>(queryUC, "flowLayoutPanel").Controls.OfType<SWF.DataGridView>().ToArray();
            Assert.Equal(2, grids.Length);
            Assert.Equal("pen", grids[0].Rows[0].Cells[0].Value);
            Assert.Equal("a;b", grids[1].Rows[0].Cells[0].Value);

            txtQuery.Text = "select * from missing_table";
            queryUC.ExecuteCurrentQuery();
            // An error is reported in txtMessages rather than thrown, and its text names the
            // missing table.
            Assert.Contains("missing_table", Field<TextBox>(queryUC, "txtMessages").Text);
        }

        [Fact]
        public void ScriptSelectReadsColumnsAndKeys()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Tables", "orders");
            ClickMenu(mainForm, "ScriptSelect");
            // The select lists both columns in order and filters on the key column id through an
            // @id parameter.
            Assert.Equal("Select id,name from orders where id=@id", Field<TextBox>(SelectedTab<QueryUC>(mainForm), "txtQuery").Text);
        }

        [Fact]
        public void AddAndEditTableRenamesAColumnThroughSpRename()
        {
            if (InSite())
                return;
            // Adding price first gives orders three columns, so in the designer row 1 is name and
            // row 2 is price.
            Sql("USE " + Database, "ALTER TABLE orders ADD price decimal(10,2) NOT NULL");
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Tables");
            ClickMenu(mainForm, "AddTable");
            SWF.DataGridView grid = Field<DataGridView>(SelectedTab<AddEditTableUC>(mainForm), "grdColumns");
            // Cells are given in grid column order, with the first cell left null and the two
            // flags after the type.
            grid.Rows.Add(null, "id", "int", false, true);
            grid.Rows.Add(null, "code", "varchar(10)", false, true);
            ClickToolBarButton(Field<ToolBar>(SelectedTab<AddEditTableUC>(mainForm), "toolBar"), "SaveTable");
            Rename("parts");
            ExecutePreview();
            // Declared int comes back as int(11) in the column listing.
            Assert.Equal("id int(11),code varchar(10)", Columns("parts"));

            Select(mainForm, DatabaseNodeText, "Tables", "orders");
            ClickMenu(mainForm, "EditTable");
            AddEditTableUC designer = SelectedTab<AddEditTableUC>(mainForm);
            grid = Field<DataGridView>(designer, "grdColumns");
            grid.Rows[1].Cells["ColumnName"].Value = "title";
            grid.Rows[1].Cells["ColumnType"].Value = "varchar(60)";
            // Marking title as a key next to id makes a composite key, which is why the script
            // first drops the old [PRIMARY] constraint.
            grid.Rows[1].Cells["PrimaryKey"].Value = true;
            grid.Rows[2].Cells["AllowNulls"].Value = true;
            TypeIntoNewRow(grid, "qty", "int");
            ClickToolBarButton(Field<ToolBar>(designer, "toolBar"), "SaveTable");
            // The designer changes, a rename, a type change, a key change, a nullability change
            // and a new column, are all saved together and give a single preview script.
            string script = ExecutePreview();
            Assert.Contains("sp_rename N'orders.name', N'title', 'COLUMN'", script);
            Assert.StartsWith("ALTER TABLE orders DROP CONSTRAINT [PRIMARY];", script);
            Assert.Equal("id int(11),title varchar(60),price decimal(10,2),qty int(11)", Columns("orders"));
            // Only id and title carry COLUMN_KEY 'PRI', in that order.
            Assert.Equal("id,title", Scalar("SELECT GROUP_CONCAT(COLUMN_NAME ORDER BY ORDINAL_POSITION) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA='" + Database + "' AND TABLE_NAME='orders' AND COLUMN_KEY='PRI'"));

            // the selected middle column is the one dropped
            DeleteColumnAndSave(mainForm, "orders", 1);
            script = ExecutePreview();
            Assert.Contains("ALTER TABLE orders DROP COLUMN title;", script);
            // Only the deleted column is dropped, and qty, added in the step before, is left
            // untouched.
            Assert.DoesNotContain("qty", script);
            Assert.Equal("id int(11),price decimal(10,2),qty int(11)", Columns("orders"));
        }

        [Fact]
        public void RenameAndDeleteViewAndTable()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Views", "order_names");
            ClickMenu(mainForm, "RenameView");
            Rename("names");
            // Both names are bracketed and passed to sp_rename without a type argument.
            Assert.Equal("sp_rename [order_names],[names]", ExecutePreview());
            Select(mainForm, DatabaseNodeText, "Views", "names");
            ClickMenu(mainForm, "DeleteView");
            AnswerMessageBox("Yes");
            ExecutePreview();

            SWF.TreeNode tables = Select(mainForm, DatabaseNodeText, "Tables", "orders").Parent;
            ClickMenu(mainForm, "RenameTable");
            Rename("purchases");
            ExecutePreview();
            // The same folder node is reused after the rename and now lists only the new table
            // name.
            Assert.Equal(new[] { "purchases" }, ChildTexts(tables));
            // The views folder is empty because names was deleted earlier in this test.
            Assert.Empty(ChildTexts(Select(mainForm, DatabaseNodeText, "Views")));
        }

        [Fact]
        public void AddEditRenameAndExecuteStoredProcedure()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Stored Procedures");
            // The generated script is just the header line ending in CRLF, and the BEGIN…END body
            // is appended before it runs.
            Assert.Equal("CREATE PROCEDURE [NewStoredProcedure] AS\r\n", RunScript(mainForm, "AddStoredProcedure", "BEGIN SELECT COUNT(*) AS NewStoredProcedureCount FROM orders; SELECT 1; END"));
            Select(mainForm, DatabaseNodeText);
            // The tree is refreshed before the new procedure is selected.
            ClickMenu(mainForm, "Refresh");

            Select(mainForm, DatabaseNodeText, "Stored Procedures", "NewStoredProcedure");
            // The edit script drops the bracketed name and recreates the procedure under a
            // backticked name with the stored body.
            Assert.Equal("DROP PROCEDURE [NewStoredProcedure];\r\nCREATE PROCEDURE `NewStoredProcedure` AS BEGIN SELECT COUNT(*) AS NewStoredProcedureCount FROM orders; SELECT 1; END", RunScript(mainForm, "EditStoredProcedure"));
            ClickMenu(mainForm, "RenameStoredProcedure");
            Rename("CountAll");
            // only the procedure's own name changes, not the same text in its body
            Assert.Contains("CREATE PROCEDURE `CountAll` AS BEGIN SELECT COUNT(*) AS NewStoredProcedureCount", ExecutePreview());
            Select(mainForm, DatabaseNodeText, "Stored Procedures", "CountAll");
            // The execute script only names the procedure, with no parameters.
            Assert.Equal("EXEC [CountAll]", RunScript(mainForm, "ScriptExecuteStoredProcedure"));
        }

        [Fact]
        public void AddAndEditView()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Views");
            Assert.Equal("CREATE VIEW [NewView] AS\r\n", RunScript(mainForm, "AddView", "select id from orders"));
            Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "Refresh");
            Select(mainForm, DatabaseNodeText, "Views", "NewView");
            Assert.StartsWith("DROP VIEW [NewView];\r\nCREATE VIEW `NewView` AS select", RunScript(mainForm, "EditView"));
            // Scalar returns the count boxed as a long, so 1L is compared, not 1.
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA='" + Database + "' AND TABLE_NAME='NewView'"));
        }
    }
}
