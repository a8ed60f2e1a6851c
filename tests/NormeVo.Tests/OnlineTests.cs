/*
 * Signs in to the shared Dovecot fixture through the Online Zimbra sign-in form. It checks the
 * folder tree, message rows and preview that come from the live mailbox, and that an empty field
 * or a wrong password is refused. SignIn scripts the LoginZimbra dialog through FormHost.OnDialog,
 * using one password per attempt, and then calls the toolbar handler.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// Sign in to a live mailbox (the local Dovecot), browse its folders, preview a message.
    /// </summary>
    [Collection("Dovecot")]
    public class OnlineTests
    {
        private readonly Dovecot dovecot;

        public OnlineTests(Dovecot dovecot)
        {
            this.dovecot = dovecot;
        }

        /// <summary>
        /// Clicks "Online Zimbra", fills the sign-in dialog with each password in turn and clicks Sign in (after
        /// the timer's tick, so that its messages are closed by the next ticks), then closes it if still open.
        /// </summary>
        private void SignIn(FormHost host, params string[] passwords)
        {
            int tries = 0;
            host.OnDialog = dialog =>
            {
                if (!(dialog is LoginZimbra))
                {
                    return true;
                }
                // A sign-in form with another form above it, such as a message it raised, is left
                // open until that message has been closed.
                if (Application.OpenForms[Application.OpenForms.Count - 1] != dialog)
                {
                    return false;
                }
                // Once every password has been tried, the form is closed and recorded.
                if (tries == passwords.Length)
                {
                    return true;
                }
                TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "127.0.0.1";
                boxes[1].Text = dovecot.Port.ToString();
                dialog.Controls.OfType<CheckBox>().Single().Checked = false;
                boxes[2].Text = Dovecot.User;
                // tries advances so the next visit uses the next password; with "" and then
                // "wrong", the form is submitted twice before it is closed.
                boxes[3].Text = passwords[tries++];
                Button signIn = (Button)dialog.AcceptButton;
                dialog.BeginInvoke((MethodInvoker)signIn.PerformClick);
                return false;
            };
            host.Call("toolStripButton2_Click", null, null);
        }

        [Fact]
        public void SigningInShowsTheFoldersTheirMessagesAndAPreview()
        {
            using (FormHost host = new FormHost())
            {
                SignIn(host, Dovecot.Password);
                TreeNode root = host.Get<TreeView>("treeView1").Nodes.Cast<TreeNode>().Single();
                Assert.Equal(Dovecot.User, root.Text);
                // The root is named after the signed-in user, and each folder node shows its
                // message count in brackets.
                Assert.Equal(new[] { "Archive (1)", "INBOX (2)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));

                host.Get<TreeView>("treeView1").SelectedNode = root.Nodes[1];
                FastObjectListView list = host.Get<FastObjectListView>("objectListView1");
                clsMessageHeader[] rows = list.Objects.Cast<clsMessageHeader>().ToArray();
                Assert.Equal(new[] { "Welcome online", "Meeting notes" }, rows.Select(r => r.szSubject));
                // Rows keep the server's order, and no holds each row's zero-based position in the
                // folder.
                Assert.Equal(new[] { 0, 1 }, rows.Select(r => r.no));
                Assert.NotNull(host.Get<OLMFolderInfo>("currentFolderInfo").MessageList);

                // The old preview text file is removed so the read below sees only what selecting
                // row 1 writes.
                File.Delete(Path.Combine(Path.GetTempPath(), "temp.txt"));
                list.Items[1].Selected = true;
                Assert.Contains("dan@example.org", host.Get<Label>("LFrom").Text);
                Assert.Equal("Meeting notes", host.Get<Label>("LSubject").Text);
                Assert.Contains("carol@example.org", host.Get<Label>("textBoxszCc").Text);
                Assert.Contains("The notes of the meeting.", File.ReadAllText(Path.Combine(Path.GetTempPath(), "temp.txt")));

                // Row 1 is deselected first, so the attachment list then reflects row 0 alone.
                list.Items[1].Selected = false;
                list.Items[0].Selected = true;
                Assert.Equal("agenda.txt", host.Get<ListView>("listView1").Items.Cast<ListViewItem>().Single().Text);
            }
        }

        [Fact]
        public void AnEmptyFieldOrAWrongPasswordGivesAMessageAndNoTree()
        {
            using (FormHost host = new FormHost())
            {
                SignIn(host, "", "wrong");
                // Three dialogs captioned Online Zimbra are closed over the two failed attempts.
                Assert.Equal(new[] { "Online Zimbra", "Online Zimbra", "Online Zimbra" }, host.Dialogs);
                Assert.Empty(host.Get<TreeView>("treeView1").Nodes);
                // No IMAP client is kept on the form after a failed sign-in.
                Assert.Null(host.Get<object>("source_imap_client"));
            }
        }
    }
}
