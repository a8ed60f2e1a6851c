/*
 * Plain data holders with no logic: a message string, a SevenZip archive entry paired with a file
 * path, and a path paired with a WinForms tree node.
 */
using System.Windows.Forms;
using Aspose.Email;
using BrightIdeasSoftware;
using SevenZip;
using Aspose.Email.Mapi;
using System.Net.Mail;
using MRG.Controls.UI;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients;

namespace NormeVo {
    public class MessageInfo {
        public string MessageStr { get; set; }
    }
    public class xFileInfo
    {
        /// <summary>
        /// Null until assigned, and nothing here keeps it consistent with FilePath.
        /// </summary>
        public ArchiveFileInfo entry { get; set; }
        public string FilePath { get; set; }
    }
    public class TreeNodeCls
    {
        public string FullPath
        {
            get;
            set;
        }
        public TreeNode TreeNode
        {
            get;
            set;
        }
    }
}
