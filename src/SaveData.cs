/*
 * Supplies ItemExporter with the folders checked in FolderList. For each one, CollectItems picks
 * that folder's items with ZimbraItems.FolderItems and extracts them with one shared reader. It
 * then adds the extracted file paths as one group, along with a matching target directory under
 * DestinationStoreName. All extraction is done before CollectItems returns.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Exports the checked folders of the opened archive to MSG or EML files.
    /// </summary>
    public class SaveData : ItemExporter
    {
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
        /// Creates the dialog.
        /// </summary>
        public SaveData()
        {
            this.Name = "SaveData";
            this.Text = "Export Now";
        }

        internal override OLMFileReader CollectItems(List<List<string>> files, List<string> targets)
        {
            // A null FolderList counts as empty, so the user gets the warning and null is
            // returned.
            List<TreeNodeCls> folders = this.FolderList == null ? new List<TreeNodeCls>() : this.FolderList.FindAll(f => f.TreeNode.Checked);
            if (folders.Count == 0)
            {
                MessageBox.Show(this, "Check the folders to export in the tree first.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // One reader, tied to zipfile and tempPath, serves every folder and is returned so the
            // caller works with the same extracted files.
            OLMFileReader reader = new OLMFileReader { tempPath = this.tempPath, zipfile = this.zipfile };
            files.AddRange(folders.ConvertAll(f => ZimbraItems.Extract(reader, ZimbraItems.FolderItems(this.sourceFileListData, f.FullPath))));
            // Both ConvertAll calls walk folders in the same order, which keeps files[i] paired
            // with targets[i]. Replacing '/' turns the archive path into a local one; for example,
            // "C:\Out" and "Inbox/Work" give "C:\Out\Inbox\Work" on Windows.
            targets.AddRange(folders.ConvertAll(f => Path.Combine(this.DestinationStoreName, f.FullPath.Replace('/', Path.DirectorySeparatorChar))));
            return reader;
        }
    }
}
