/*
 * Drives the Register Database dialog through the UI. The site starts with no connection strings
 * in web.config because Registered is overridden to empty. Each test first calls InSite, which,
 * outside the site, builds a fresh site and seeded database and reruns the same method inside it,
 * so the body below runs only there. RefreshDatabases fills in the login and loads the server's
 * database list. Each test then picks the test database and clicks Ok, and checks both the
 * web.config entry, named "<database> on <server>", and the node added under the tree's root.
 */
using System.IO;
using System.Linq;
using Xunit;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Forms;

namespace VisualDB.Tests
{
    public class DatabaseRegistrationTests : SiteTest
    {
        /// <summary>
        /// An empty array makes WriteWebConfig write only the &lt;clear /&gt; element, so the root
        /// starts with no children and any database node seen later comes from registering.
        /// </summary>
        protected override string[] Registered
        {
            get { return new string[0]; }
        }

        /// <summary>Opens Register Database, fills in a MySQL login (or a SQL Server one, with
        /// SQL Server authentication) and clicks Refresh.</summary>
        private static RegisterDatabaseForm RefreshDatabases(MainForm mainForm, string password, bool sqlServer = false)
        {
            ClickMenu(mainForm, "RegisterDatabase");
            RegisterDatabaseForm form = OpenForm<RegisterDatabaseForm>();
            // Index 0 of the type list is SQL Server and 1 is MySQL. The type is chosen before the
            // authentication radio button and before the login boxes are filled.
            Field<ComboBox>(form, "cboDatabaseType").SelectedIndex = sqlServer ? 0 : 1;
            if (sqlServer)
                Field<RadioButton>(form, "rdbSQLServerAuthentication").Checked = true;
            Field<TextBox>(form, "txtServerName").Text = Server;
            Field<TextBox>(form, "txtUsername").Text = User;
            Field<TextBox>(form, "txtPassword").Text = password;
            // Refresh connects with the typed login and fills cboDatabase. The form stays open, so
            // the caller can pick a database from it.
            Field<Button>(form, "btnRefreshDatabases").PerformClick();
            return form;
        }

        [Fact]
        public void RegisterDatabaseSavesItAndAddsItsNode()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            RegisterDatabaseForm form = RefreshDatabases(mainForm, Password);
            ComboBox databases = Field<ComboBox>(form, "cboDatabase");
            // FindStringExact looks up the exact item text. The test database is in the list
            // because InSite created it before the run.
            databases.SelectedIndex = databases.FindStringExact(Database);
            Field<Button>(form, "btnOk").PerformClick();

            // A successful Ok closes the dialog.
            Assert.False(IsOpen<RegisterDatabaseForm>());
            Assert.Contains("name=\"" + DatabaseNodeText + "\"", File.ReadAllText(WebConfigPath));
            // The root's only child is the new node, since the site started with none registered.
            Assert.Equal(new[] { DatabaseNodeText }, ChildTexts(mainForm.trvObjects.Nodes[0]));

            // registering it again keeps the entry
            form = RefreshDatabases(mainForm, Password);
            databases = Field<ComboBox>(form, "cboDatabase");
            databases.SelectedIndex = databases.FindStringExact(Database);
            Field<Button>(form, "btnOk").PerformClick();
            // Only the presence of the name is checked after the second Ok, not how many entries
            // carry it.
            Assert.Contains("name=\"" + DatabaseNodeText + "\"", File.ReadAllText(WebConfigPath));
        }

        [Fact]
        public void RegisterDatabaseWithWrongPasswordShowsErrorAndStaysOpen()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            RegisterDatabaseForm form = RefreshDatabases(mainForm, Password);
            ComboBox databases = Field<ComboBox>(form, "cboDatabase");
            databases.SelectedIndex = databases.FindStringExact(Database);
            // The password is changed after a good Refresh has filled and selected the list, so
            // the second Refresh is the one that fails.
            Field<TextBox>(form, "txtPassword").Text = "wrong";
            Field<Button>(form, "btnRefreshDatabases").PerformClick();
            // AnswerMessageBox returns the box's text and clicks OK; the server's refusal contains
            // "denied".
            Assert.Contains("denied", AnswerMessageBox("OK"));

            // Ok after a failed Refresh does nothing: the last login's database is gone
            Field<Button>(form, "btnOk").PerformClick();
            Assert.True(IsOpen<RegisterDatabaseForm>());
            // Nothing was registered, so the root stays empty.
            Assert.Empty(ChildTexts(mainForm.trvObjects.Nodes[0]));
        }

        [Fact]
        public void RegisterSqlServerDatabaseThroughTheStandIn()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            // back from MySQL, the checked SQL Server authentication keeps its credential boxes
            ClickMenu(mainForm, "RegisterDatabase");
            RegisterDatabaseForm first = OpenForm<RegisterDatabaseForm>();
            // The sequence under test is: check SQL Server authentication first, then switch the
            // type to MySQL and back. The username box must end up enabled.
            Field<RadioButton>(first, "rdbSQLServerAuthentication").Checked = true;
            Field<ComboBox>(first, "cboDatabaseType").SelectedIndex = 1;
            Field<ComboBox>(first, "cboDatabaseType").SelectedIndex = 0;
            Assert.True(Field<TextBox>(first, "txtUsername").Enabled);
            // Cancel closes this dialog, so the one RefreshDatabases opens is the only Register
            // Database window left.
            Field<Button>(first, "btnCancel").PerformClick();

            // true selects SQL Server with SQL Server authentication, using the same Server, User
            // and Password environment values as for MySQL.
            RegisterDatabaseForm form = RefreshDatabases(mainForm, Password, true);
            ComboBox databases = Field<ComboBox>(form, "cboDatabase");
            databases.SelectedIndex = databases.FindStringExact(Database);
            Field<Button>(form, "btnOk").PerformClick();

            Assert.False(IsOpen<RegisterDatabaseForm>());
            // The provider in the written entry shows the database was registered as SQL Server
            // rather than MySQL.
            Assert.Contains("providerName=\"System.Data.SqlClient\"", File.ReadAllText(WebConfigPath));
            Assert.Equal(new[] { DatabaseNodeText }, ChildTexts(mainForm.trvObjects.Nodes[0]));
        }
    }
}
