/*
 * Checks the main window's layout right after FormHost shows it: the visible toolbar buttons and
 * their order, the number of list columns and the number of outlook bar buttons.
 */
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using OutlookStyleControls;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// The main window starts with its toolbar, tree, list and outlook bar.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowHoldsToolbarTreeListAndOutlookBar()
        {
            using (FormHost host = new FormHost())
            {
                // Only visible ToolStripButton items count, so hidden buttons and other item kinds
                // are skipped; texts are trimmed before they are compared.
                string[] buttons = host.Get<ToolStrip>("toolStrip1").Items.OfType<ToolStripButton>().Where(b => b.Visible).Select(b => b.Text.Trim()).ToArray();
                Assert.Equal(new[] { "Open TGZ", "Online Zimbra", "Export Now", "Office365", "Exchange", "Gmail", "Registration" }, buttons);
                Assert.NotNull(host.Get<TreeView>("treeView1"));
                Assert.Equal(6, host.Get<FastObjectListView>("objectListView1").Columns.Count);
                Assert.Equal(6, host.Get<OutlookBar>("outlookBar1").Buttons.Count);
            }
        }
    }
}
