using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using MySql.Data.MySqlClient;
using Xunit;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VisualDB.Tests
{
    /// <summary>
    /// Runs in the test site's ASP.NET application: calls a test method on a UI thread with
    /// HttpContext.Current set, as the start program runs the main form.
    /// </summary>
    public class SiteRunner : MarshalByRefObject
    {
        public string Run(string typeName, string methodName)
        {
            string error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
                    Type type = Type.GetType(typeName, true);
                    type.GetMethod(methodName).Invoke(Activator.CreateInstance(type), null);
                }
                catch (TargetInvocationException ex)
                {
                    error = ex.InnerException.ToString();
                }
                catch (Exception ex)
                {
                    error = ex.ToString();
                }
                finally
                {
                    foreach (SWF.Form form in SWF.Application.OpenForms.Cast<SWF.Form>().ToList())
                        form.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return error;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// A test that runs inside a site folder (web.config and bin/) made an ASP.NET application,
    /// against the MariaDB server named by VISUALDB_MYSQL_SERVER, _USER, _PASSWORD.
    /// </summary>
    public abstract class SiteTest
    {
        public const string Database = "visualdb_test";
        public static readonly string Server = Environment.GetEnvironmentVariable("VISUALDB_MYSQL_SERVER") ?? "localhost";
        public static readonly string User = Environment.GetEnvironmentVariable("VISUALDB_MYSQL_USER") ?? "visualdb";
        public static readonly string Password = Environment.GetEnvironmentVariable("VISUALDB_MYSQL_PASSWORD") ?? "visualdb";

        private static string _site;

        public static string WebConfigPath
        {
            get { return Path.Combine(_site ?? HttpRuntime.AppDomainAppPath, "web.config"); }
        }

        /// <summary>The databases registered in web.config at start.</summary>
        protected virtual string[] Registered
        {
            get { return new[] { Database }; }
        }

        /// <summary>The provider of the registered databases: SQL Server ones are reached
        /// through the SQL Server stand-in.</summary>
        protected virtual bool SqlServer
        {
            get { return false; }
        }

        /// <summary>
        /// Outside the site: runs the calling test in it and returns true. Inside: returns false,
        /// and the test goes on.
        /// </summary>
        protected bool InSite([CallerMemberName] string test = null)
        {
            if (HttpContext.Current != null)
                return false;
            // a new site for each test, so that the configuration read at start is its own
            _site = Path.Combine(Path.GetTempPath(), "visualdb-site-" + Guid.NewGuid().ToString("N"));
            string bin = Path.Combine(_site, "bin");
            Directory.CreateDirectory(bin);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            WriteWebConfig(SqlServer, Registered);
            SiteRunner runner = (SiteRunner)ApplicationHost.CreateApplicationHost(typeof(SiteRunner), "/", _site);
            Sql("DROP DATABASE IF EXISTS " + Database, "CREATE DATABASE " + Database,
                "CREATE TABLE orders (id int NOT NULL, name varchar(50), PRIMARY KEY (id))",
                "INSERT INTO orders VALUES (1, 'pen')",
                "CREATE VIEW order_names AS SELECT name FROM orders",
                "CREATE PROCEDURE count_orders() BEGIN SELECT COUNT(*) FROM orders; END");
            string error = runner.Run(GetType().AssemblyQualifiedName, test);
            Directory.Delete(_site, true);
            if (error != null)
                throw new Xunit.Sdk.XunitException(error);
            return true;
        }

        private static void WriteWebConfig(bool sqlServer, string[] databases)
        {
            string entries = string.Concat(databases.Select(d => string.Format(sqlServer
                ? "<add name=\"{0} on {1}\" connectionString=\"Data Source={1};Initial Catalog={0};User ID={2};Password={3}\" providerName=\"System.Data.SqlClient\" />"
                : "<add name=\"{0} on {1}\" connectionString=\"server={1};database={0};user id={2};password={3}\" providerName=\"MySql.Data.MySqlClient\" />",
                d, Server, User, Password)));
            File.WriteAllText(WebConfigPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <connectionStrings>\n    <clear />" + entries + "\n  </connectionStrings>\n</configuration>\n");
        }

        /// <summary>Runs statements on the test database (or the server, before it exists).</summary>
        public static void Sql(params string[] statements)
        {
            using (MySqlConnection connection = new MySqlConnection(string.Format("server={0};user id={1};password={2}", Server, User, Password)))
            {
                connection.Open();
                foreach (string statement in statements)
                {
                    if (statement.StartsWith("CREATE DATABASE"))
                    {
                        new MySqlCommand(statement, connection).ExecuteNonQuery();
                        connection.ChangeDatabase(Database);
                    }
                    else
                        new MySqlCommand(statement, connection).ExecuteNonQuery();
                }
            }
        }

        public static object Scalar(string query)
        {
            using (MySqlConnection connection = new MySqlConnection(string.Format("server={0};database={1};user id={2};password={3}", Server, Database, User, Password)))
            {
                connection.Open();
                return new MySqlCommand(query, connection).ExecuteScalar();
            }
        }

        /// <summary>Shows a new main form, as the start program does.</summary>
        protected static MainForm StartMainForm()
        {
            MainForm mainForm = new MainForm();
            mainForm.Show();
            return mainForm;
        }

        /// <summary>Clicks the item with the given tag in the tree's context menu, or else in
        /// the main menu.</summary>
        protected static void ClickMenu(MainForm mainForm, string tag)
        {
            MenuItem item = FindMenuItem(mainForm.trvObjects.ContextMenu.MenuItems, tag) ?? FindMenuItem(mainForm.mainMenu.MenuItems, tag);
            Assert.True(item != null, "no menu item " + tag);
            item.PerformClick();
        }

        private static MenuItem FindMenuItem(SWF.Menu.MenuItemCollection items, string tag)
        {
            foreach (SWF.MenuItem item in items)
            {
                if (tag.Equals(item.Tag))
                    return (MenuItem)item;
                MenuItem found = FindMenuItem(item.MenuItems, tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Clicks the button with the given tag on a tool bar.</summary>
        protected static void ClickToolBarButton(ToolBar toolBar, string tag)
        {
            SWF.ToolBarButton button = toolBar.Buttons.Cast<SWF.ToolBarButton>().Single(b => tag.Equals(b.Tag));
            typeof(SWF.ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(toolBar, new object[] { new SWF.ToolBarButtonClickEventArgs(button) });
        }

        /// <summary>The control of the given type on the selected tab.</summary>
        protected static T SelectedTab<T>(MainForm mainForm) where T : SWF.Control
        {
            return mainForm.tabControl.SelectedTab.Controls.OfType<T>().Single();
        }

        /// <summary>Selects the node at the path of texts below the root, and returns it.</summary>
        protected static TreeNode Select(MainForm mainForm, params string[] path)
        {
            TreeNode node = (TreeNode)mainForm.trvObjects.Nodes[0];
            foreach (string text in path)
            {
                node.Expand();
                node = (TreeNode)node.Nodes.Cast<SWF.TreeNode>().FirstOrDefault(n => n.Text == text);
                Assert.True(node != null, "no node " + text);
            }
            mainForm.trvObjects.SelectedNode = node;
            return node;
        }

        protected static string DatabaseNodeText
        {
            get { return Database + " on " + Server; }
        }

        protected static List<string> ChildTexts(SWF.TreeNode node)
        {
            return node.Nodes.Cast<SWF.TreeNode>().Select(n => n.Text).ToList();
        }

        /// <summary>The open window of the given type that opened last.</summary>
        protected static T OpenForm<T>() where T : SWF.Form
        {
            T form = SWF.Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
            Assert.True(form != null, "no open " + typeof(T).Name);
            return form;
        }

        protected static bool IsOpen<T>() where T : SWF.Form
        {
            return SWF.Application.OpenForms.OfType<T>().Any(f => f.Visible);
        }

        /// <summary>Clicks the button with the given text in the message box that shows.</summary>
        protected static string AnswerMessageBox(string answer)
        {
            MessageBoxWindow window = OpenForm<MessageBoxWindow>();
            string text = window.Controls[0].Text;
            window.Controls.OfType<SWF.Button>().Single(b => b.Text == answer).PerformClick();
            return text;
        }

        /// <summary>Types the texts into the cells of the grid's new row, one after the other,
        /// as a user does: click into the cell, type, and go on to the next cell.</summary>
        protected static void TypeIntoNewRow(SWF.DataGridView grid, params string[] texts)
        {
            int row = grid.NewRowIndex;
            SWF.DataGridViewColumn[] columns = grid.Columns.Cast<SWF.DataGridViewColumn>().Where(c => c.Visible).ToArray();
            for (int i = 0; i < texts.Length; i++)
            {
                grid.CurrentCell = grid.Rows[row].Cells[columns[i].Index];
                grid.BeginEdit(true);
                grid.EditingControl.Text = texts[i];
                grid.NotifyCurrentCellDirty(true);
            }
            grid.CurrentCell = grid.Rows[row].Cells[columns[texts.Length].Index];
        }

        /// <summary>Clicks Execute in the preview that shows, and returns the script it ran.</summary>
        protected static string ExecutePreview()
        {
            PreviewQueryForm preview = OpenForm<PreviewQueryForm>();
            string script = preview.Query;
            Field<Button>(preview, "btnExecute").PerformClick();
            Assert.False(IsOpen<PreviewQueryForm>(), Field<TextBox>(preview, "txtErrors").Text);
            return script;
        }

        /// <summary>Types the new name into the name dialog that shows and clicks Ok.</summary>
        protected static void Rename(string newName)
        {
            RenameForm renameForm = OpenForm<RenameForm>();
            Field<TextBox>(renameForm, "txtName").Text = newName;
            Field<Button>(renameForm, "btnOk").PerformClick();
        }

        /// <summary>Opens Edit Table on the table, selects the row of the column, clicks Delete
        /// Column and then Save Table.</summary>
        protected static void DeleteColumnAndSave(MainForm mainForm, string table, int row)
        {
            Select(mainForm, DatabaseNodeText, "Tables", table);
            ClickMenu(mainForm, "EditTable");
            AddEditTableUC designer = SelectedTab<AddEditTableUC>(mainForm);
            SWF.DataGridView grid = Field<DataGridView>(designer, "grdColumns");
            grid.CurrentCell = grid.Rows[row].Cells["ColumnName"];
            ClickToolBarButton(Field<ToolBar>(designer, "toolBar"), "DeleteColumn");
            ClickToolBarButton(Field<ToolBar>(designer, "toolBar"), "SaveTable");
        }

        /// <summary>A private field of a form or control, as the user sees it.</summary>
        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
