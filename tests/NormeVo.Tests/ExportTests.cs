/*
 * Drives the two export paths end to end. Checked tree folders go through the toolbar Export Now
 * handler, and selected list rows go through the Export List Items menu handler. Each test opens
 * the sample archive, marks folders or rows, and arms DriveExport so the export dialog is filled
 * in and submitted when the FormHost timer finds it. It then calls the handler and reads the
 * written files back with Aspose.Email to compare subjects, names and message classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using BrightIdeasSoftware;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// Export Now (checked folders) and Export List Items (selected rows), opened from
    /// the main window's handlers and driven through the dialog's own controls.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test writes into its own empty
        /// destination folder.
        /// </summary>
        private readonly string destination = TestData.NewFolder();

        private static FormHost OpenArchive()
        {
            FormHost host = new FormHost();
            host.Call("OpenZimbraArchive", TestData.CreateZimbraArchive());
            return host;
        }

        private static TreeNode Folder(FormHost host, string path)
        {
            // Looks the node up through the form's FolderList by full path, such as
            // "Inbox/Projects", instead of walking the tree. List.Find returns null for an unknown
            // path, so the TreeNode access would then throw.
            return host.Get<List<TreeNodeCls>>("FolderList").Find(f => f.FullPath == path).TreeNode;
        }

        /// <summary>
        /// When the export dialog opens: picks the format and destination and clicks Export; closes the
        /// dialog once its message has been closed.
        /// </summary>
        private void DriveExport(FormHost host, string format)
        {
            bool clicked = false;
            // Remembers how many dialogs were already recorded, so a message raised after this
            // click can be told apart from those closed during earlier exports in the same host.
            int messages = host.Dialogs.Count;
            host.OnDialog = dialog =>
            {
                // Any dialog other than the two export forms is closed and recorded at once. The
                // export form itself is closed only after it has been clicked and at least one new
                // dialog, the export's message, has been recorded since.
                if (!(dialog is SaveData || dialog is RightExportItems) || (clicked && host.Dialogs.Count > messages))
                {
                    return true;
                }
                if (!clicked)
                {
                    clicked = true;
                    dialog.Controls["textBoxDestination"].Text = destination;
                    ((RadioButton)dialog.Controls["radioButton" + format]).Checked = true;
                    // The click is posted to run after this timer tick returns, leaving later
                    // ticks free to close the message boxes the export raises.
                    dialog.BeginInvoke(new Action(((Button)dialog.Controls["buttonExport"]).PerformClick));
                }
                // False keeps the export form open; later ticks come back here until the closing
                // condition above holds.
                return false;
            };
        }

        [Fact]
        public void ExportNowWritesOneEmlPerItemOfTheCheckedFoldersOnly()
        {
            using (FormHost host = OpenArchive())
            {
                Folder(host, "Inbox").Checked = true;
                Folder(host, "Calendar").Checked = true;
                DriveExport(host, "Eml");
                host.Call("toolStripButtonExport_Click", null, EventArgs.Empty);
                string store = Path.Combine(destination, "mailbox");
                // Maps a folder path under the store folder to the sorted subjects of the .eml
                // files in that folder alone, not in its sub-folders.
                Func<string, string[]> subjects = folder => Directory.GetFiles(Path.Combine(store, folder), "*.eml").Select(f => MailMessage.Load(f).Subject).OrderBy(s => s).ToArray();
                Assert.Equal(new[] { "Monthly report", "Welcome aboard" }, subjects("Inbox"));
                Assert.Equal(new[] { "Project plan" }, subjects(Path.Combine("Inbox", "Projects")));
                Assert.Equal(new[] { "Quarterly review" }, subjects("Calendar"));
                // Contacts was never checked, so not even an empty folder may be created for it.
                Assert.False(Directory.Exists(Path.Combine(store, "Contacts")));
            }
        }

        [Fact]
        public void ExportListItemsWritesTheSelectedContactAsMsg()
        {
            using (FormHost host = OpenArchive())
            {
                host.Get<TreeView>("treeView1").SelectedNode = Folder(host, "Contacts");
                host.Get<FastObjectListView>("objectListView1").Items[0].Selected = true;
                DriveExport(host, "Msg");
                host.Call("exportListItemsToolStripMenuItem_Click", null, EventArgs.Empty);
                // The contact is written as a file named after its display name, inside a
                // mailbox/Contacts folder under the destination.
                MapiMessage contact = MapiMessage.FromFile(Path.Combine(destination, "mailbox", "Contacts", "Jane Doe.msg"));
                Assert.Equal("IPM.Contact", contact.MessageClass);
                Assert.Equal("Jane Doe", ((MapiContact)contact.ToMapiMessageItem()).NameInfo.DisplayName);
            }
        }

        [Fact]
        public void ExportNowTwiceKeepsBothFilesUnderUniqueNames()
        {
            using (FormHost host = OpenArchive())
            {
                Folder(host, "Inbox/Projects").Checked = true;
                // Runs the same export twice into the same destination. DriveExport is armed again
                // each time because its clicked flag and dialog count belong to one dialog.
                for (int i = 0; i < 2; i++)
                {
                    DriveExport(host, "Msg");
                    host.Call("toolStripButtonExport_Click", null, EventArgs.Empty);
                }
                string[] files = Directory.GetFiles(Path.Combine(destination, "mailbox", "Inbox", "Projects")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
                // The second run must not overwrite the first file: its copy gets " (2)" before
                // the extension.
                Assert.Equal(new[] { "Project plan (2).msg", "Project plan.msg" }, files);
            }
        }

        [Fact]
        public void ExportNowWithNoFolderCheckedWritesNothing()
        {
            using (FormHost host = OpenArchive())
            {
                DriveExport(host, "Msg");
                host.Call("toolStripButtonExport_Click", null, EventArgs.Empty);
                // Exactly two dialogs, both captioned Export Now, are closed along the way, and
                // the destination stays completely empty.
                Assert.Equal(new[] { "Export Now", "Export Now" }, host.Dialogs);
                Assert.Empty(Directory.GetFileSystemEntries(destination));
            }
        }
    }
}
