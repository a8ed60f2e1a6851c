/*
 * Checks the preview filled when a row of the opened sample archive is selected. For a mail it
 * covers the header labels, the attachment list and the HTML body written to the temp folder; for
 * a contact, a separate details page. Select picks a top-level folder and the row with the given
 * subject, then pumps messages so the selection handlers have run before the asserts.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// Selecting a row of an opened archive previews the item.
    /// </summary>
    public class PreviewTests
    {
        private static void Select(FormHost host, string folder, string subject)
        {
            TreeView tree = host.Get<TreeView>("treeView1");
            // Only direct children of the archive root are searched, so folder must be a top-level
            // name.
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == folder);
            FastObjectListView list = host.Get<FastObjectListView>("objectListView1");
            list.Items.Cast<ListViewItem>().Single(i => ((clsMessageHeader)i.Tag).szSubject == subject).Selected = true;
            // Lets selection events queued on the message loop run before the test reads the
            // preview.
            Application.DoEvents();
        }

        [Fact]
        public void SelectingAMailFillsTheHeaderListsItsAttachmentAndWritesItsBody()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
                Select(host, "Inbox", "Welcome aboard");
                Assert.Equal("Alice Martin<alice@example.org>", host.Get<Label>("LFrom").Text);
                Assert.Equal("Welcome aboard", host.Get<Label>("LSubject").Text);
                // Each recipient is written as name<address> followed by a comma.
                Assert.Equal("Bob Stone<bob@example.org>,", host.Get<Label>("textBoxszTo").Text);
                Assert.Equal("Carol White<carol@example.org>,", host.Get<Label>("textBoxszCc").Text);
                Assert.Equal("notes.txt", host.Get<ListView>("listView1").Items.Cast<ListViewItem>().Single().Text);
                // The mail body is written to temp.html in the system temp folder.
                string body = File.ReadAllText(Path.Combine(Path.GetTempPath(), "temp.html"));
                Assert.Contains("Glad to have you with us.", body);
                // the mail's own HTML opens in the Internet zone, not with the rights of a local file
                Assert.StartsWith("<!-- saved from url=(0014)about:internet -->", body);
            }
        }

        [Fact]
        public void SelectingAContactWritesItsDetailsBesideTheBody()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
                Select(host, "Contacts", "Jane Doe");
                // Contact fields go into left.html under the form's tempPath, each field name in
                // bold before its value.
                string details = File.ReadAllText(host.Get<string>("tempPath") + "left.html");
                Assert.Contains("<b>DisplayName : </b>Jane Doe", details);
                Assert.Contains("<b>CompanyName : </b>Acme", details);
                Assert.Contains("jane@example.org", details);
                // main.html refers to left.html, which is how the details appear beside the body.
                Assert.Contains("left.html", File.ReadAllText(host.Get<string>("tempPath") + "main.html"));
            }
        }
    }
}
