/*
 * Moves checked folders of a generated archive into the Gmail user's mailbox on the shared Dovecot
 * fixture and reads the result back over IMAP. Move opens the archive, checks the folders and
 * scripts the Gmail migration form through FormHost.OnDialog. Subjects then logs in separately as
 * the Gmail user to list a folder's subjects. On the server each folder is named by the store name
 * and folder path joined with dots, such as mailbox.Inbox.Projects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// The checked folders of an archive moved into a Gmail mailbox (the local Dovecot, which the
    /// tests' settings file names as the Gmail server).
    /// </summary>
    [Collection("Dovecot")]
    public class GmailTests
    {
        /// <summary>
        /// The fixture is shared by every test in the Dovecot collection, so its mailbox keeps what
        /// earlier tests moved. The two tests here write under different top folders, mailbox and
        /// bulk.
        /// </summary>
        private readonly Dovecot dovecot;

        public GmailTests(Dovecot dovecot)
        {
            this.dovecot = dovecot;
        }

        /// <summary>
        /// Opens the archive, checks the folders, moves them with the Gmail dialog; gives the dialog's status line.
        /// </summary>
        private string Move(string archive, params string[] folders)
        {
            using (FormHost host = new FormHost())
            {
                host.Call("OpenZimbraArchive", archive);
                foreach (string folder in folders)
                {
                    host.Get<List<TreeNodeCls>>("FolderList").Single(f => f.FullPath == folder).TreeNode.Checked = true;
                }
                Form gmail = null;
                host.OnDialog = dialog =>
                {
                    // Only the topmost open form is scripted. A Gmail form with another form above
                    // it, such as its own message, is left open, while any other dialog is closed
                    // and recorded at once.
                    if (!(dialog is GMailMigration) || Application.OpenForms[Application.OpenForms.Count - 1] != dialog)
                    {
                        return !(dialog is GMailMigration);
                    }
                    Button start = dialog.Controls.OfType<Button>().Single();
                    // On later ticks the form is closed only once its Start button is enabled
                    // again, which this test takes as the end of the move.
                    if (gmail != null)
                    {
                        return start.Enabled;
                    }
                    gmail = dialog;
                    TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = Dovecot.GmailUser;
                    boxes[1].Text = Dovecot.Password;
                    // Posted so the click runs after this tick returns, leaving the timer free to
                    // close message boxes raised during the move.
                    dialog.BeginInvoke((MethodInvoker)start.PerformClick);
                    return false;
                };
                // After the handler returns, gmail still refers to the closed form, so its last
                // label, the status line, can be read.
                host.Call("toolStripButtonBuyNow_Click", null, null);
                return gmail.Controls.OfType<Label>().Last().Text;
            }
        }

        private string[] Subjects(string folder)
        {
            using (ImapClient client = new ImapClient("127.0.0.1", dovecot.Port, Dovecot.GmailUser, Dovecot.Password, false))
            {
                client.SelectFolder(folder);
                return client.ListMessages().Select(m => m.Subject).OrderBy(s => s).ToArray();
            }
        }

        [Fact]
        public void MovingMailContactsAndCalendarLeavesTheirItemsInTheMailbox()
        {
            string status = Move(TestData.CreateZimbraArchive(), "Inbox", "Contacts", "Calendar");
            // Inbox (2), Projects (1), one contact and one appointment make the 5 items; Tasks was
            // not checked.
            Assert.StartsWith("5 items moved", status);
            Assert.Equal(new[] { "Monthly report", "Welcome aboard" }, Subjects("mailbox.Inbox"));
            Assert.Equal(new[] { "Project plan" }, Subjects("mailbox.Inbox.Projects"));
            using (ImapClient client = new ImapClient("127.0.0.1", dovecot.Port, Dovecot.GmailUser, Dovecot.Password, false))
            {
                client.SelectFolder("mailbox.Contacts");
                // Contacts and calendar items arrive as ordinary messages whose body text lists
                // their fields.
                Assert.Contains("Company: Acme", client.FetchMessage(1).Body);
                client.SelectFolder("mailbox.Calendar");
                Assert.Contains("Location: Room 4.12", client.FetchMessage(1).Body);
            }
        }

        [Fact]
        public void TheDemoMovesTheFirst25ItemsOfAFolderOf30()
        {
            // The bulk archive holds 30 generated items in one folder. With the demo plan the move
            // stops at 25 and says so in the status line.
            string status = Move(TestData.CreateBulkArchive("bulk.tgz", "Bulk", 30), "Bulk");
            Assert.Equal(25, Subjects("bulk.Bulk").Length);
            Assert.StartsWith("25 items moved", status);
            Assert.Contains("demo version moves only the first 25 items", status);
        }
    }
}
