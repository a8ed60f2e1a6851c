/*
 * Checks how a Zimbra export archive opened through the form's OpenZimbraArchive appears in the
 * window. It covers the folder tree under a root node named after the archive file, the rows
 * listed for a selected folder, check marks spreading to sub-folders, and a non-archive file
 * leaving the earlier tree in place. Each test builds its own FormHost and a fresh sample archive
 * from TestData. Find walks the tree by slash-separated folder names below that root.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// Open a Zimbra export, see its folders, browse their items.
    /// </summary>
    public class BrowseTests
    {
        /// <summary>
        /// Starts at the first root node and descends one child per path segment, so
        /// "Inbox/Projects" gives the Projects node under Inbox. Single throws when a segment
        /// matches no child or more than one, which fails the test at that step.
        /// </summary>
        private static TreeNode Find(TreeView tree, string path)
        {
            TreeNode node = tree.Nodes[0];
            foreach (string name in path.Split('/'))
            {
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
            }
            return node;
        }

        [Fact]
        public void OpeningTheArchiveShowsItsFoldersWithTheirIcons()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
                TreeView tree = host.Get<TreeView>("treeView1");
                Assert.Equal("mailbox.tgz", tree.Nodes[0].Text);
                // Names are sorted so the check does not depend on the order the tree was filled.
                // The root has exactly these four direct children, and Projects sits only below
                // Inbox.
                Assert.Equal(new[] { "Calendar", "Contacts", "Inbox", "Tasks" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
                Assert.Equal("INBOX.ico", Find(tree, "Inbox").ImageKey);
                Assert.Equal("personal.ico", Find(tree, "Inbox/Projects").ImageKey);
                Assert.Equal("CONTACTS.ico", Find(tree, "Contacts").ImageKey);
                Assert.True(tree.CheckBoxes);
                // The destination store name the form keeps is expected to be the archive file
                // name without its extension, so "mailbox.tgz" gives "mailbox".
                Assert.Equal("mailbox", host.Get<string>("DestinationStoreName"));
            }
        }

        [Fact]
        public void SelectingAFolderListsItsItemsOnceEachWithFromSubjectAndDate()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
                TreeView tree = host.Get<TreeView>("treeView1");
                FastObjectListView list = host.Get<FastObjectListView>("objectListView1");
                tree.SelectedNode = Find(tree, "Inbox");
                // Rows are sorted by subject, so rows[1] is "Welcome aboard", the message whose
                // sender, date and extracted .eml file are checked next.
                clsMessageHeader[] rows = list.Objects.Cast<clsMessageHeader>().OrderBy(r => r.szSubject).ToArray();
                Assert.Equal(new[] { "Monthly report", "Welcome aboard" }, rows.Select(r => r.szSubject));
                Assert.Equal("Alice Martin<alice@example.org>", rows[1].szFrom);
                Assert.Contains("2024", rows[1].szDate);
                Assert.True(File.Exists(rows[1].emlfilepath));
                // The progress panel must be hidden again once the folder has been listed.
                Assert.False(host.Get<Panel>("Progresspanel6").Visible);

                tree.SelectedNode = Find(tree, "Contacts");
                // A contact folder gives a single row whose sender and subject columns both hold
                // the contact's name. Single also proves that no Inbox rows are left over from the
                // previous selection.
                clsMessageHeader contact = list.Objects.Cast<clsMessageHeader>().Single();
                Assert.Equal("Jane Doe", contact.szFrom);
                Assert.Equal("Jane Doe", contact.szSubject);

                // The archive's root node holds no items of its own, so selecting it must leave
                // the list empty.
                tree.SelectedNode = tree.Nodes[0];
                Assert.Empty(list.Items);
            }
        }

        [Fact]
        public void CheckingAFolderChecksItsSubFolders()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
                TreeView tree = host.Get<TreeView>("treeView1");
                tree.Nodes[0].Checked = true;
                Assert.True(Find(tree, "Inbox/Projects").Checked);
                // Unchecking Inbox clears its sub-folder but leaves the sibling Contacts checked,
                // so the cascade only runs downward.
                Find(tree, "Inbox").Checked = false;
                Assert.False(Find(tree, "Inbox/Projects").Checked);
                Assert.True(Find(tree, "Contacts").Checked);
            }
        }

        [Fact]
        public void AFileThatIsNotAnArchiveGivesAMessageAndLeavesTheTree()
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
                string notAnArchive = Path.Combine(TestData.NewFolder(), "notes.tgz");
                File.WriteAllText(notAnArchive, "just text");
                // Plain text saved under a .tgz name must raise exactly one dialog, which FormHost
                // closes and records, while the first archive's root node stays in the tree.
                host.Call("OpenZimbraArchive", notAnArchive);
                Assert.Single(host.Dialogs);
                Assert.Equal("mailbox.tgz", host.Get<TreeView>("treeView1").Nodes[0].Text);
            }
        }
    }
}
