/*
 * Runs the Office365 and Exchange toolbar paths against the generated archive and checks the .msg
 * files that end up under the EWS client's MailboxFolder. Move arms FormHost.OnDialog to fill each
 * sign-in or migration form once and press its button, then calls the toolbar handler. It returns
 * the Office365 form it met, or null when none opened. Each run signs in with a new random user,
 * and the mailbox folder is deleted when the main form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mapi;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// The toolbar's Office365 and Exchange buttons sign in and move the checked folders into
    /// the stand-in mailbox (under ews_mailbox_folder of the tests' App.config).
    /// </summary>
    public class OfficeTests
    {
        [Fact]
        public void OfficeButtonMovesInboxIntoMailbox()
        {
            using (FormHost host = new FormHost())
            {
                Office365 office = Move(host, "toolStripButton1_Click", TestData.CreateZimbraArchive(), "Inbox", "secret");
                // Items are saved under the store name and folder path, here mailbox/Inbox, with
                // Projects as a sub-folder below it.
                string inbox = Path.Combine(office.exchange_client.MailboxFolder, "mailbox", "Inbox");
                string[] subjects = Directory.GetFiles(inbox, "*.msg").Select(f => MapiMessage.FromFile(f).Subject).OrderBy(s => s).ToArray();
                Assert.Equal(new[] { "Monthly report", "Welcome aboard" }, subjects);
                Assert.Single(Directory.GetFiles(Path.Combine(inbox, "Projects"), "*.msg"));
            }
        }

        [Fact]
        public void ExchangeButtonOpensOfficeFormWithExchangeClient()
        {
            using (FormHost host = new FormHost())
            {
                Office365 office = Move(host, "toolStripButtonExchange_Click", TestData.CreateZimbraArchive(), "Tasks", "secret");
                // The Exchange button hands the main form's own exchange_client object to the
                // Office365 form.
                Assert.Same(host.Get<IEWSClient>("exchange_client"), office.exchange_client);
                string task = Directory.GetFiles(Path.Combine(office.exchange_client.MailboxFolder, "mailbox", "Tasks")).Single();
                // The task is saved as a .msg whose message class starts with IPM.Task.
                Assert.StartsWith("IPM.Task", MapiMessage.FromFile(task).MessageClass);
            }
        }

        [Fact]
        public void EmptyPasswordOpensNothing()
        {
            using (FormHost host = new FormHost())
            {
                // With an empty password no Office365 form opens, so Move returns null.
                Assert.Null(Move(host, "toolStripButton1_Click", TestData.CreateZimbraArchive(), "Inbox", ""));
                // A dialog captioned Sign in was closed, and the form's connecting_thread flag
                // must be false afterwards.
                Assert.Contains("Sign in", host.Dialogs);
                Assert.False(host.Get<bool>("connecting_thread"));
            }
        }

        [Fact]
        public void DemoPlanMovesFirst25ItemsOfAFolder()
        {
            using (FormHost host = new FormHost())
            {
                Office365 office = Move(host, "toolStripButton1_Click", TestData.CreateBulkArchive("mailbox.tgz", "Inbox", 30), "Inbox", "secret");
                Assert.Equal(25, Directory.GetFiles(Path.Combine(office.exchange_client.MailboxFolder, "mailbox", "Inbox")).Length);
                // The Office365 form states the demo limit in one of its labels.
                Assert.Contains(office.Controls.OfType<Label>(), l => l.Text.Contains("first 25 items"));
            }
        }

        /// <summary>
        /// Opens the archive, checks the folder, presses the toolbar button, fills the sign-in dialog and
        /// presses Start on the Office365 form; gives that form, or null when none opened.
        /// </summary>
        private static Office365 Move(FormHost host, string button, string archive, string folder, string password)
        {
            host.Call("OpenZimbraArchive", archive);
            host.Get<List<TreeNodeCls>>("FolderList").Find(f => f.FullPath == folder).TreeNode.Checked = true;
            // Text boxes are filled from the end of this array. A form with three boxes gets the
            // URL, user and password; one with two boxes gets index 3 - 2 + i, so fields[1] and
            // fields[2]. The GUID gives each run a user name of its own.
            string[] fields = { "https://localhost/EWS/Exchange.asmx", "user-" + Guid.NewGuid().ToString("N") + "@example.org", password };
            HashSet<Form> seen = new HashSet<Form>();
            HashSet<Form> done = new HashSet<Form>();
            Office365 office = null;
            host.OnDialog = dialog =>
            {
                if (!(dialog is Office365 || dialog is LoginOffice365 || dialog is LoginExchangeServer))
                {
                    return true;
                }
                // A form that was already scripted is closed only after its posted click has run
                // and marked it done; until then it stays open.
                if (!seen.Add(dialog))
                {
                    return done.Contains(dialog);
                }
                TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
                for (int i = 0; i < boxes.Length; i++)
                {
                    boxes[i].Text = fields[fields.Length - boxes.Length + i];
                }
                // Keeps this dialog if it is the Office365 form, otherwise the one found earlier,
                // so a later sign-in form does not clear it.
                office = dialog as Office365 ?? office;
                // Office365 forms carry a Start button and sign-in forms a Sign In button.
                Button button = dialog.Controls.OfType<Button>().First(b => b.Text == "Start" || b.Text == "Sign In");
                dialog.BeginInvoke((Action)delegate
                {
                    button.PerformClick();
                    // Marked done only after PerformClick returns, so the form is not closed while
                    // its click is still running.
                    done.Add(dialog);
                });
                return false;
            };
            host.Call(button, null, EventArgs.Empty);
            if (office != null)
            {
                // FormHost.Dispose closes the main form at the end of each test's using block,
                // which removes this run's mailbox folder.
                host.Form.FormClosed += delegate { Directory.Delete(office.exchange_client.MailboxFolder, true); };
            }
            return office;
        }
    }
}
