/*
 * Moves the items of the checked folders of an opened archive into a Gmail mailbox over IMAP. The
 * caller fills the public properties before the dialog is shown. Start then signs in with the
 * server, port and SSL flag read from the application settings. For each checked folder it picks
 * the folder's items from sourceFileListData, trims them under the demo plan and creates a
 * matching Gmail folder, then extracts the items with one shared OLMFileReader and appends each as
 * a MIME message. WithDetails first puts contact, appointment and task details at the top of the
 * body, so that they travel as mail. The IMAP session lasts one click and is disposed whether the
 * loop ends or fails.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Copies the checked folders of the opened archive into a Gmail mailbox over IMAP.
    /// </summary>
    public class GMailMigration : Form
    {
        private readonly TextBox textBoxEmail = new TextBox();
        private readonly TextBox textBoxPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly Button buttonStart = new Button { Text = "Start" };
        private readonly ProgressBar progressBar1 = new ProgressBar();
        private readonly Label labelStatus = new Label();

        /// <summary>
        /// Set by the caller before Start is pressed; tempPath, zipfile and olmfileInfo are copied
        /// into the OLMFileReader that extracts and reads the items.
        /// </summary>
        public string tempPath { get; set; }
        public TreeView treeView { get; set; }
        public string SoftwareAs { get; set; }
        public string SourceOLMPath { get; set; }
        /// <summary>
        /// Only entries whose TreeNode is checked are moved; each entry's FullPath selects its
        /// items and also names its Gmail folder.
        /// </summary>
        public List<TreeNodeCls> FolderList { get; set; }
        public List<xFileInfo> sourceFileListData { get; set; }
        public OLMFolderInfo currentFolderInfo { get; set; }
        public ProductData pd { get; set; }
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        public List<OLMFileInfo> olmfileInfo { get; set; }
        public SevenZipExtractor zipfile { get; set; }
        public string FileType { get; set; }
        public bool IgnoreMetafile { get; set; }
        /// <summary>
        /// Prefix of every Gmail folder created: with "Archive" here and a folder path
        /// "Inbox/Work", items go to "Archive/Inbox/Work".
        /// </summary>
        public string DestinationStoreName { get; set; }
        /// <summary>
        /// Under LicensePlan.Demo each folder is cut to Office365.DemoItemLimit items, and the
        /// closing message says so.
        /// </summary>
        public LicensePlan Plan { get; set; }

        /// <summary>
        /// Lays out the dialog: Gmail address, app password, Start, progress and status.
        /// </summary>
        public GMailMigration()
        {
            Text = "Gmail";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(400, 170);
            Controls.Add(new Label { Text = "Gmail address", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "App password", Location = new Point(12, 47), AutoSize = true });
            textBoxEmail.SetBounds(110, 12, 278, 20);
            textBoxPassword.SetBounds(110, 44, 278, 20);
            buttonStart.SetBounds(313, 76, 75, 25);
            progressBar1.SetBounds(12, 110, 376, 20);
            labelStatus.SetBounds(12, 136, 376, 30);
            buttonStart.Click += buttonStart_Click;
            Controls.AddRange(new Control[] { textBoxEmail, textBoxPassword, buttonStart, progressBar1, labelStatus });
            // Enter in either text box starts the move.
            AcceptButton = buttonStart;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // The address is trimmed, but the password is taken exactly as typed, spaces included,
            // both here and at sign-in.
            if (textBoxEmail.Text.Trim() == "" || textBoxPassword.Text == "")
            {
                MessageBox.Show(this, "Please enter the Gmail address and the app password.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<TreeNodeCls> folders = FolderList.FindAll(f => f.TreeNode.Checked);
            if (folders.Count == 0)
            {
                MessageBox.Show(this, "Please check the folders to move.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ImapClient client;
            try
            {
                // A missing or malformed port or SSL setting makes int.Parse or bool.Parse throw.
                // That lands in the same catch as a refused sign-in and ends the click before
                // anything is moved.
                client = new ImapClient(ConfigurationManager.AppSettings["gmail_imap_server"], int.Parse(ConfigurationManager.AppSettings["gmail_imap_port"]),
                    textBoxEmail.Text.Trim(), textBoxPassword.Text, bool.Parse(ConfigurationManager.AppSettings["gmail_imap_ssl"]));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not sign in to Gmail:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Disabled for the run because Application.DoEvents below lets further clicks through;
            // the finally block enables it again.
            buttonStart.Enabled = false;
            // Counts items across all folders, so after a failure it still holds the number
            // already appended.
            int moved = 0;
            OLMFileReader reader = new OLMFileReader { tempPath = tempPath, zipfile = zipfile, olmfileInfo = olmfileInfo };
            try
            {
                foreach (TreeNodeCls folder in folders)
                {
                    List<xFileInfo> items = ZimbraItems.FolderItems(sourceFileListData, folder.FullPath);
                    // For example, with a limit of 10, a folder of 25 items keeps items 0 to 9; a
                    // folder at or under the limit is left whole.
                    if (Plan == LicensePlan.Demo && items.Count > Office365.DemoItemLimit)
                    {
                        items = items.GetRange(0, Office365.DemoItemLimit);
                    }
                    string destination = DestinationStoreName + "/" + folder.FullPath;
                    client.CreateFolder(destination);
                    List<string> files = ZimbraItems.Extract(reader, items);
                    // At least 1, so an empty folder still gets a valid range and its bar is
                    // filled once the folder is done.
                    progressBar1.Maximum = Math.Max(files.Count, 1);
                    for (int i = 0; i < files.Count; i++)
                    {
                        labelStatus.Text = "Moving " + folder.FullPath + ": item " + (i + 1) + " of " + files.Count;
                        // Set before the append, so the bar shows items finished: for 3 files it
                        // reads 0, 1, 2, then 3 once the folder is done.
                        progressBar1.Value = i;
                        Application.DoEvents();
                        // Each item is read from its extracted file, given its details, turned
                        // into MIME and appended to the folder created above.
                        client.AppendMessage(destination, WithDetails(reader.LoadZimbraMessage(files[i])).ToMimeMessage());
                        moved++;
                    }
                    progressBar1.Value = progressBar1.Maximum;
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining items and folders; messages already appended
                // stay in Gmail.
                MessageBox.Show(this, "The move stopped:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                client.Dispose();
                buttonStart.Enabled = true;
            }
            // Runs after a failure too, so the summary reports the partial count.
            labelStatus.Text = moved + " items moved to Gmail.";
            if (Plan == LicensePlan.Demo)
            {
                labelStatus.Text += " The demo version moves only the first " + Office365.DemoItemLimit + " items of each folder.";
            }
            MessageBox.Show(this, labelStatus.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Puts the details of a contact, appointment or task at the top of its body, so that they travel as mail.
        /// </summary>
        private static MapiMessage WithDetails(MapiMessage message)
        {
            string details = null;
            // Each cast yields null unless the item is that kind, so at most one branch below
            // applies and plain mail gets no details.
            MapiContact contact = message.ToMapiMessageItem() as MapiContact;
            MapiCalendar appointment = message.ToMapiMessageItem() as MapiCalendar;
            MapiTask task = message.ToMapiMessageItem() as MapiTask;
            if (contact != null)
            {
                details = "Name: " + contact.NameInfo.DisplayName + "\r\nCompany: " + contact.ProfessionalInfo.CompanyName
                    + "\r\nE-mail: " + contact.ElectronicAddresses.Email1.EmailAddress + "\r\nMobile: " + contact.Telephones.MobileTelephoneNumber;
            }
            else if (appointment != null)
            {
                details = "Start: " + appointment.StartDate + "\r\nEnd: " + appointment.EndDate + "\r\nLocation: " + appointment.Location;
            }
            else if (task != null)
            {
                details = "Start: " + task.StartDate + "\r\nDue: " + task.DueDate;
            }
            if (details != null)
            {
                // Details come first, then a blank line, then the original text; the HTML body is
                // changed only when one exists, with each line break turned into <br>.
                message.Body = details + "\r\n\r\n" + message.Body;
                if (!string.IsNullOrEmpty(message.BodyHtml))
                {
                    message.BodyHtml = details.Replace("\r\n", "<br>") + "<br><br>" + message.BodyHtml;
                }
            }
            // The same instance comes back, changed in place.
            return message;
        }
    }
}
