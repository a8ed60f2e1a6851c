using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Exports the checked folders of the opened archive to MSG or EML files.
    /// </summary>
    public class SaveData : Form
    {
        private Label label1;
        private RadioButton radioButtonMsg;
        private RadioButton radioButtonEml;
        private Label label2;
        private TextBox textBoxDestination;
        private Button buttonBrowse;
        private ProgressBar progressBar1;
        private Button buttonExport;

        public string tempPath { get; set; }
        public TreeView treeView { get; set; }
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

        /// <summary>
        /// Creates the dialog: format (MSG or EML), destination folder, progress bar and Export button.
        /// </summary>
        public SaveData()
        {
            this.label1 = new Label();
            this.radioButtonMsg = new RadioButton();
            this.radioButtonEml = new RadioButton();
            this.label2 = new Label();
            this.textBoxDestination = new TextBox();
            this.buttonBrowse = new Button();
            this.progressBar1 = new ProgressBar();
            this.buttonExport = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Save as:";
            this.radioButtonMsg.Checked = true;
            this.radioButtonMsg.Location = new Point(100, 13);
            this.radioButtonMsg.Name = "radioButtonMsg";
            this.radioButtonMsg.Size = new Size(60, 20);
            this.radioButtonMsg.Text = "MSG";
            this.radioButtonEml.Location = new Point(170, 13);
            this.radioButtonEml.Name = "radioButtonEml";
            this.radioButtonEml.Size = new Size(60, 20);
            this.radioButtonEml.Text = "EML";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Text = "Destination folder:";
            this.textBoxDestination.Location = new Point(12, 68);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.Size = new Size(360, 20);
            this.buttonBrowse.Location = new Point(380, 66);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(80, 24);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            this.progressBar1.Location = new Point(12, 105);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(448, 20);
            this.buttonExport.Location = new Point(380, 140);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new Size(80, 24);
            this.buttonExport.Text = "Export";
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            this.ClientSize = new Size(472, 176);
            this.Controls.AddRange(new Control[] { this.label1, this.radioButtonMsg, this.radioButtonEml, this.label2, this.textBoxDestination, this.buttonBrowse, this.progressBar1, this.buttonExport });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveData";
            this.Text = "Export Now";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = "Choose the destination folder";
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.textBoxDestination.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            List<TreeNodeCls> folders = this.FolderList == null ? new List<TreeNodeCls>() : this.FolderList.FindAll(f => f.TreeNode.Checked);
            if (folders.Count == 0)
            {
                MessageBox.Show(this, "Check the folders to export in the tree first.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this.textBoxDestination.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Choose a destination folder.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OLMFileReader reader = new OLMFileReader { tempPath = this.tempPath, zipfile = this.zipfile };
            string store = Path.Combine(this.textBoxDestination.Text.Trim(), this.DestinationStoreName);
            List<List<string>> files = folders.ConvertAll(f => ZimbraItems.Extract(reader, ZimbraItems.FolderItems(this.sourceFileListData, f.FullPath)));
            List<string> targets = folders.ConvertAll(f => Path.Combine(store, f.FullPath.Replace('/', Path.DirectorySeparatorChar)));
            this.buttonExport.Enabled = false;
            ItemExporter.Export(this, reader, files, targets, this.radioButtonMsg.Checked, this.progressBar1);
            this.buttonExport.Enabled = true;
        }
    }
}
