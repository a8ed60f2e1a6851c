/*
 * Data holders for a mailbox shown in a WinForms tree: a user name, its root node and its folders.
 * Each folder links a tree node to its path, name, item count and IMAP folder info, with no logic
 * keeping these in step.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;

namespace NormeVo
{
    public class UserMailBox
    {
        public string username
        {
            get;
            set;
        }
        public TreeNode RootNode
        {
            get;
            set;
        }
        /// <summary>
        /// Null until assigned, because no initializer creates the list.
        /// </summary>
        public List<UserMailBoxFolder> folderList
        {
            get;
            set;
        }
    }
    public class UserMailBoxFolder
    {
        public TreeNode FolderNode
        {
            get;
            set;
        }
        public string FolderPath
        {
            get;
            set;
        }
        public string FolderName
        {
            get;
            set;
        }
        public int ItemsCount
        {
            get;
            set;
        }
        public ImapFolderInfo folder
        {
            get;
            set;
        }
    }
}
