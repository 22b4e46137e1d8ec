/*
 * Exercises the main window's tree commands and query tabs against the seeded test database.
 * Select walks the tree by node text, expanding each parent on the way, and ClickMenu finds a menu
 * item by its tag. Each test therefore selects a node first and then runs the command that applies
 * to it. Query tabs are reached through SelectedTab, which returns the control on whichever tab is
 * selected, so a command that opens a tab must run before its text is read.
 */
using System.Data;
using System.Linq;
using Xunit;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Forms;
using VisualDB.DAL;

namespace VisualDB.Tests
{
    /// <summary>The jobs of the main window against the MariaDB server.</summary>
    public class MySqlJobsTests : SiteTest
    {
        [Fact]
        public void ConnectAndDisconnectDatabase()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            // Select expands the root but not the database node itself, so the folders below
            // appear only after Connect Database.
            TreeNode databaseNode = Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "ConnectDatabase");
            Assert.Equal(new[] { "Tables", "Views", "Stored Procedures" }, ChildTexts(databaseNode));
            // The node's Tag holds the database's data access object, which reports whether its
            // connection is open.
            Assert.True(((IDatabaseDAL)databaseNode.Tag).IsOpened);

            ClickMenu(mainForm, "DisconnectDatabase");
            Assert.False(((IDatabaseDAL)databaseNode.Tag).IsOpened);
            // Disconnect also marks the node as not loaded and removes its folders.
            Assert.False(databaseNode.Loaded);
            Assert.DoesNotContain("Tables", ChildTexts(databaseNode));
        }

        [Fact]
        public void BrowseAndRefreshFolders()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            // Each folder holds exactly the one seeded object.
            Assert.Equal(new[] { "orders" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Tables", "orders").Parent));
            Assert.Equal(new[] { "order_names" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Views", "order_names").Parent));
            Assert.Equal(new[] { "count_orders" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Stored Procedures", "count_orders").Parent));

            // The table and view are made directly on the server, so the tree knows nothing of
            // them until refreshed.
            Sql("USE " + Database, "CREATE TABLE items (id int)", "CREATE VIEW item_ids AS SELECT id FROM items");
            TreeNode tables = Select(mainForm, DatabaseNodeText, "Tables");
            // Refresh Tables reloads the Tables folder. The children are sorted before comparing,
            // so their listing order is not part of the check.
            ClickMenu(mainForm, "RefreshTables");
            tables.Expand();
            Assert.Equal(new[] { "items", "orders" }, ChildTexts(tables).OrderBy(t => t));

            Select(mainForm, DatabaseNodeText);
            // Refresh on the database node reloads its folders, so the new view shows under Views
            // too.
            ClickMenu(mainForm, "Refresh");
            Assert.Equal(new[] { "item_ids", "order_names" }, ChildTexts(Select(mainForm, DatabaseNodeText, "Views", "item_ids").Parent).OrderBy(t => t));
        }

        [Fact]
        public void NewQueryShowsResultsErrorsAndRunsTheSelection()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "NewQuery");
            QueryUC queryUC = SelectedTab<QueryUC>(mainForm);
            TextBox txtQuery = Field<TextBox>(queryUC, "txtQuery");
            FlowLayoutPanel results = Field<FlowLayoutPanel>(queryUC, "flowLayoutPanel");

            // Two statements give two result grids: the first holds the seeded name "pen", the
            // second the two columns a and b.
            txtQuery.Text = "select name from orders; select 1 as a, 2 as b";
            queryUC.ExecuteCurrentQuery();
            SWF.DataGridView[] grids = results.Controls.OfType<SWF.DataGridView>().ToArray();
            Assert.Equal(2, grids.Length);
            Assert.Equal("pen", grids[0].Rows[0].Cells[0].Value);
            Assert.Equal(2, grids[1].Columns.Count);

            txtQuery.Text = "select * from missing_table";
            queryUC.ExecuteCurrentQuery();
            Assert.Contains("missing_table", Field<TextBox>(queryUC, "txtMessages").Text);
            // A failed query switches the results tab control to tab 1, the messages tab.
            Assert.Equal(1, Field<TabControl>(queryUC, "tabControlResults").SelectedIndex);

            txtQuery.Text = "select 1; select * from missing_table";
            // Characters 0 to 7 are "select 1", so only that statement runs. The result is one
            // grid and the results tab, without the missing table's error.
            txtQuery.Select(0, 8);
            queryUC.ExecuteCurrentQuery();
            Assert.Single(results.Controls.OfType<SWF.DataGridView>());
            Assert.Equal(0, Field<TabControl>(queryUC, "tabControlResults").SelectedIndex);

            // with the database disconnected, the query's own error shows
            Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "DisconnectDatabase");
            txtQuery.Text = "select 1";
            queryUC.ExecuteCurrentQuery();
            // The message must mention that the connection is not open.
            Assert.Contains("open", Field<TextBox>(queryUC, "txtMessages").Text);

            // a second query tab leaves the open folders of the connected database as they are
            TreeNode tables = Select(mainForm, DatabaseNodeText, "Tables");
            tables.Expand();
            Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "NewQuery");
            // The folder must still be in the tree and expanded after the second tab opens.
            Assert.True(tables.TreeView != null && tables.IsExpanded, "the Tables folder was closed");

            // closing the selected second tab, with the focus in its query text, shows the first
            SWF.TabPage first = ((SWF.TabControl)mainForm.tabControl).TabPages[0];
            Field<TextBox>(SelectedTab<QueryUC>(mainForm), "txtQuery").Focus();
            // Item 0 of the tab context menu closes the selected tab; clicking it again closes the
            // last one.
            mainForm.tabControl.ContextMenu.MenuItems[0].PerformClick();
            Assert.Equal(1, mainForm.tabControl.TabPages.Count);
            Assert.Same(first, mainForm.tabControl.SelectedTab);
            Assert.True(first.Visible);
            mainForm.tabControl.ContextMenu.MenuItems[0].PerformClick();
            Assert.Equal(0, mainForm.tabControl.TabPages.Count);
        }

        [Fact]
        public void ScriptTableStatements()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            Select(mainForm, DatabaseNodeText, "Tables", "orders");
            // Each tag opens a new query tab, and its text is read at once from the selected tab,
            // giving five tabs in order.
            string[] scripts = new[] { "ScriptSelect", "ScriptSelectAll", "ScriptInsert", "ScriptUpdate", "ScriptDelete" }
                .Select(tag => { ClickMenu(mainForm, tag); return Field<TextBox>(SelectedTab<QueryUC>(mainForm), "txtQuery").Text; }).ToArray();
            // Parameters use the ?name form, and the where clauses use the primary key id.
            Assert.Equal(new[] {
                "Select id,name from orders where id=?id",
                "Select id,name from orders",
                "Insert into orders(id,name) values (?id,?name)",
                "Update orders Set id=?id,name=?name where id=?id",
                "Delete from orders where id=?id" }, scripts);

            // the items without a Tag, the blank one and the Script parent, do nothing
            foreach (SWF.MenuItem item in mainForm.trvObjects.ContextMenu.MenuItems.Cast<SWF.MenuItem>().Where(i => i.Tag == null))
                item.PerformClick();
            // Still five tabs: none of the untagged items opened another.
            Assert.Equal(5, mainForm.tabControl.TabPages.Count);
        }
    }
}
