/*
 * Copies the checked folders of an opened archive into a mailbox, all on the UI thread. When Start
 * is clicked, it reads each checked folder's items through ZimbraItems.ReadFolder, then appends
 * them one by one with exchange_client to a folder of the same path under DestinationStoreName.
 * The caller must set exchange_client, FolderList, sourceFileListData, zipfile and tempPath before
 * Start is clicked, because the click handler reads them directly. Application.DoEvents redraws
 * the progress bar and status between items. On the demo plan, each folder stops after
 * DemoItemLimit items, and the closing message says so.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mapi;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Copies the checked folders of the opened archive into an Office 365 or Exchange mailbox.
    /// </summary>
    public class Office365 : Form
    {
        public string tempPath { get; set; }
        public string SoftwareAs { get; set; }
        public string SourceOLMPath { get; set; }
        public List<TreeNodeCls> FolderList { get; set; }
        public List<xFileInfo> sourceFileListData { get; set; }
        public OLMFolderInfo currentFolderInfo { get; set; }
        public ProductData pd { get; set; }
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        public List<OLMFileInfo> olmfileInfo { get; set; }
        public SevenZipExtractor zipfile { get; set; }
        public string FileType { get; set; }
        public bool IgnoreMetafile { get; set; }
        public string DestinationStoreName { get; set; }
        public LicensePlan Plan { get; set; }
        public IEWSClient exchange_client { get; set; }
        public bool connecting_thread { get; set; }
        public List<UserMailBox> MailBoxList { get; set; }
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        public object _access_paramiter { get; set; }

        /// <summary>
        /// The most items of each folder that the demo plan moves.
        /// </summary>
        public const int DemoItemLimit = 25;

        private readonly Label labelMailbox = new Label { Location = new Point(12, 15), AutoSize = true };
        private readonly ProgressBar progressBar = new ProgressBar { Location = new Point(12, 45), Width = 396 };
        private readonly Label labelStatus = new Label { Location = new Point(12, 80), Width = 396, Height = 40 };
        private readonly Button buttonStart = new Button { Text = "Start", Location = new Point(333, 125) };

        /// <summary>
        /// Builds the dialog: the target mailbox, a progress bar, a status line and Start.
        /// </summary>
        public Office365()
        {
            Text = "Move to Office 365 / Exchange";
            ClientSize = new Size(420, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            buttonStart.Click += buttonStart_Click;
            Controls.Add(labelMailbox);
            Controls.Add(progressBar);
            Controls.Add(labelStatus);
            Controls.Add(buttonStart);
            // The label is filled on Load, not in the constructor, because defaultusername is a
            // property that is set after the constructor has run.
            Load += delegate
            {
                labelMailbox.Text = "Target mailbox: " + defaultusername;
                labelStatus.Text = "Check the folders to move, then press Start.";
            };
        }

        /// <summary>
        /// Moves every checked folder in FolderList order, keeping one running count of moved items
        /// across all folders. The first exception stops the whole move, including the folders not
        /// yet reached.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            // A null FolderList counts as empty, so the user gets the warning instead of an
            // exception.
            List<TreeNodeCls> folders = FolderList == null ? new List<TreeNodeCls>() : FolderList.FindAll(f => f.TreeNode.Checked);
            if (folders.Count == 0)
            {
                MessageBox.Show(this, "Please check the folders to move in the folder tree.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Start stays disabled while items are sent, so a click handled during
            // Application.DoEvents cannot begin a second pass over the same folders.
            buttonStart.Enabled = false;
            OLMFileReader reader = new OLMFileReader { tempPath = tempPath, zipfile = zipfile };
            int moved = 0;
            bool limited = false;
            try
            {
                foreach (TreeNodeCls folder in folders)
                {
                    // The target keeps the archive's '/'-separated folder path under the
                    // destination; for example, "Archive" plus "Inbox/Work" gives
                    // "Archive/Inbox/Work".
                    string target = DestinationStoreName + "/" + folder.FullPath;
                    exchange_client.CreateFolder(target);
                    labelStatus.Text = "Reading " + folder.FullPath + " ...";
                    Application.DoEvents();
                    List<MapiMessage> items = ZimbraItems.ReadFolder(reader, sourceFileListData, folder.FullPath);
                    int count = items.Count;
                    // For example, a folder of 40 items on the demo plan gets count 25, so items
                    // 26 to 40 are never appended, and limited is set for the closing message.
                    if (Plan == LicensePlan.Demo && count > DemoItemLimit)
                    {
                        count = DemoItemLimit;
                        limited = true;
                    }
                    // Math.Max keeps Maximum at least 1, so for an empty folder the loop is
                    // skipped and the bar shows empty at Value 0.
                    progressBar.Maximum = Math.Max(count, 1);
                    progressBar.Value = 0;
                    for (int i = 0; i < count; i++)
                    {
                        exchange_client.AppendMessage(target, items[i]);
                        moved++;
                        // Value runs from 1 to count, so it equals Maximum after the last item.
                        progressBar.Value = i + 1;
                        labelStatus.Text = folder.FullPath + ": item " + (i + 1) + " of " + count;
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                // moved holds the items appended before the failure, across all folders. Start is
                // enabled again, and a new Start runs every checked folder from its first item.
                labelStatus.Text = moved + " items moved, then an error.";
                MessageBox.Show(this, "The move stopped:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                buttonStart.Enabled = true;
                return;
            }
            labelStatus.Text = moved + " items moved to " + defaultusername + ".";
            if (limited)
            {
                // The note is added only when at least one folder had more than DemoItemLimit
                // items on the demo plan.
                labelStatus.Text += " The demo version moves only the first " + DemoItemLimit + " items of each folder; buy the full version to move them all.";
            }
            MessageBox.Show(this, labelStatus.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            buttonStart.Enabled = true;
        }
    }
}
