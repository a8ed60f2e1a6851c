using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Paravit;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// Exports the rows selected in the message list to MSG or EML files.
    /// </summary>
    public class RightExportItems : Form
    {
        public string tempPath { get; set; }
        public string folderClass { get; set; }
        public string SoftwareAs { get; set; }
        public string OLMFilePath { get; set; }
        public FastObjectListView objectListView1 { get; set; }
        public ProductData pd { get; set; }
        public string SelectedFolder { get; set; }
        public string DestinationStoreName { get; set; }
    }
}
