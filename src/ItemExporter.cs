using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;

namespace NormeVo
{
    /// <summary>
    /// The export dialog of SaveData and RightExportItems: format (MSG or EML), destination folder,
    /// progress bar and Export button; it writes extracted archive items as MSG or EML files.
    /// </summary>
    public class ItemExporter : Form
    {
        private Label label1;
        private RadioButton radioButtonMsg;
        private RadioButton radioButtonEml;
        private Label label2;
        private TextBox textBoxDestination;
        private Button buttonBrowse;
        private ProgressBar progressBar1;
        private Button buttonExport;

        /// <summary>
        /// Creates the dialog's controls.
        /// </summary>
        public ItemExporter()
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
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Gives the items to export: for each folder its extracted item files and the folder to write
        /// them into, relative to the destination; null after telling the user that nothing is to be
        /// exported. Returns the reader that converts the files.
        /// </summary>
        internal virtual OLMFileReader CollectItems(List<List<string>> files, List<string> targets)
        {
            return null;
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
            List<List<string>> files = new List<List<string>>();
            List<string> targets = new List<string>();
            OLMFileReader reader = this.CollectItems(files, targets);
            if (reader == null)
            {
                return;
            }
            string destination = this.textBoxDestination.Text.Trim();
            if (destination.Length == 0)
            {
                MessageBox.Show(this, "Choose a destination folder.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.buttonExport.Enabled = false;
            Export(this, reader, files, targets.ConvertAll(target => Path.Combine(destination, target)), this.radioButtonMsg.Checked, this.progressBar1);
            this.buttonExport.Enabled = true;
        }

        /// <summary>
        /// Writes the items of each folder into its target folder, with progress, and tells the user how
        /// many items were written (or why the export stopped).
        /// </summary>
        /// <param name="dialog">the export dialog, owner of the messages</param>
        /// <param name="reader">the reader that converts the item files as the preview does</param>
        /// <param name="files">for each folder, its extracted item files (.eml or .meta)</param>
        /// <param name="targets">for each folder, the folder to write into; it is created</param>
        /// <param name="asMsg">true for .msg files, false for .eml files</param>
        /// <param name="progress">the dialog's progress bar</param>
        private static void Export(Form dialog, OLMFileReader reader, List<List<string>> files, List<string> targets, bool asMsg, ProgressBar progress)
        {
            progress.Value = 0;
            progress.Maximum = files.Sum(list => list.Count);
            int written = 0;
            try
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    Directory.CreateDirectory(targets[i]);
                    foreach (string file in files[i])
                    {
                        MapiMessage message = reader.LoadZimbraMessage(file);
                        string path = UniquePath(targets[i], message.Subject, asMsg ? ".msg" : ".eml");
                        if (asMsg)
                        {
                            message.Save(path);
                        }
                        else
                        {
                            message.SaveAsEml(path);
                        }
                        written++;
                        progress.Value = written;
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(dialog, "The export stopped after " + written + " items:\n" + ex.Message, dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(dialog, "Export done. Items written: " + written + ".", dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A path in the folder named after the subject, made safe for a file name, that no file has yet.
        /// </summary>
        private static string UniquePath(string folder, string subject, string extension)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in subject ?? "")
            {
                name.Append(c < ' ' || "\\/:*?\"<>|".IndexOf(c) >= 0 ? '_' : c);
            }
            string safe = name.ToString().Trim().TrimEnd('.');
            if (safe.Length > 100)
            {
                safe = safe.Substring(0, 100).Trim();
            }
            if (safe.Length == 0)
            {
                safe = "No Subject";
            }
            string path = Path.Combine(folder, safe + extension);
            for (int i = 2; File.Exists(path); i++)
            {
                path = Path.Combine(folder, safe + " (" + i + ")" + extension);
            }
            return path;
        }
    }
}
