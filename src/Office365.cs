using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;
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
        public object exchange_client { get; set; }
        public bool connecting_thread { get; set; }
        public List<UserMailBox> MailBoxList { get; set; }
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        public object _access_paramiter { get; set; }
    }
}
