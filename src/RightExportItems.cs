/*
 * Supplies ItemExporter with the rows selected in objectListView1. CollectItems puts the
 * emlfilepath of each selected clsMessageHeader into one file group, with one target:
 * DestinationStoreName combined with SelectedFolder. The reader it returns has only tempPath set,
 * not zipfile.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Exports the rows selected in the message list to MSG or EML files.
    /// </summary>
    public class RightExportItems : ItemExporter
    {
        public string tempPath { get; set; }
        public string folderClass { get; set; }
        public string SoftwareAs { get; set; }
        public string OLMFilePath { get; set; }
        public FastObjectListView objectListView1 { get; set; }
        public ProductData pd { get; set; }
        public string SelectedFolder { get; set; }
        public string DestinationStoreName { get; set; }

        /// <summary>
        /// Creates the dialog.
        /// </summary>
        public RightExportItems()
        {
            this.Name = "RightExportItems";
            this.Text = "Export List Items";
        }

        /// <summary>
        /// files and targets run in parallel, with files[i] going to targets[i]; this method adds
        /// exactly one entry to each. When nothing is selected, it shows a warning and returns null
        /// without adding anything.
        /// </summary>
        internal override OLMFileReader CollectItems(List<List<string>> files, List<string> targets)
        {
            List<string> items = new List<string>();
            foreach (clsMessageHeader header in this.objectListView1.SelectedObjects)
            {
                items.Add(header.emlfilepath);
            }
            if (items.Count == 0)
            {
                MessageBox.Show(this, "Select the items to export in the list first.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            files.Add(items);
            // For example, "D:\Out" and "Inbox" combine to "D:\Out\Inbox" on Windows.
            targets.Add(Path.Combine(this.DestinationStoreName, this.SelectedFolder));
            return new OLMFileReader { tempPath = this.tempPath };
        }
    }
}
