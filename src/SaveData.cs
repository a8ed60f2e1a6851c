using System.Collections.Generic;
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
    }
}
