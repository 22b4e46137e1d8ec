/*
 * Checks the tree root and Unregister Database. The site's web.config registers only the test
 * database, so the root starts with exactly one child. Unregistering asks for confirmation, and
 * only Yes removes both the web.config entry and the node.
 */
using System.IO;
using System.Linq;
using Xunit;
using SWF = System.Windows.Forms;
using Gizmox.WebGUI.Forms;

namespace VisualDB.Tests
{
    /// <summary>The database tree, with the test database registered.</summary>
    public class DatabaseTreeTests : SiteTest
    {
        [Fact]
        public void StartShowsRegisteredDatabases()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();
            SWF.TreeNode root = mainForm.trvObjects.Nodes[0];
            Assert.Equal("Databases", root.Text);
            Assert.Equal(new[] { DatabaseNodeText }, ChildTexts(root));
        }

        [Fact]
        public void UnregisterDatabaseAfterYesRemovesEntryAndNode()
        {
            if (InSite())
                return;
            MainForm mainForm = StartMainForm();

            // with the root selected, the main menu's Unregister Database does nothing
            ClickMenu(mainForm, "UnregisterDatabase");
            // No confirmation box opens, so nothing can be removed.
            Assert.False(IsOpen<MessageBoxWindow>());

            Select(mainForm, DatabaseNodeText);
            ClickMenu(mainForm, "UnregisterDatabase");
            // No leaves the web.config entry and the single node in place.
            AnswerMessageBox("No");
            Assert.Contains(DatabaseNodeText, File.ReadAllText(WebConfigPath));
            Assert.Single(ChildTexts(mainForm.trvObjects.Nodes[0]));

            // The database node is still selected, so the same menu item asks again.
            ClickMenu(mainForm, "UnregisterDatabase");
            AnswerMessageBox("Yes");
            Assert.DoesNotContain(DatabaseNodeText, File.ReadAllText(WebConfigPath));
            Assert.Empty(ChildTexts(mainForm.trvObjects.Nodes[0]));
        }
    }
}
