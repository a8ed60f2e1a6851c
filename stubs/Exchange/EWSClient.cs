// Stand-in for the Office 365 / Exchange server and Aspose.Email's EWS client (a server can't be had
// here): each mailbox is kept in a local folder, under the root named by the setting
// "ews_mailbox_folder", one sub-folder per mailbox folder and one MSG file per item. Sign-in is not
// rebuilt: the credentials given are accepted.
using System;
using System.Configuration;
using System.IO;
using Aspose.Email.Mapi;

namespace Aspose.Email.Clients.Exchange.WebService
{
    /// <summary>
    /// A signed-in mailbox: creates folders and appends items.
    /// </summary>
    public interface IEWSClient : IDisposable
    {
        /// <summary>
        /// The local folder that holds the mailbox.
        /// </summary>
        string MailboxFolder { get; }

        /// <summary>
        /// Creates a folder by its path (parts separated by '/'), with the missing parents.
        /// </summary>
        void CreateFolder(string folderPath);

        /// <summary>
        /// Appends an item to the folder of the given path, keeping its message class.
        /// </summary>
        void AppendMessage(string folderPath, MapiMessage message);
    }

    /// <summary>
    /// Opens a mailbox.
    /// </summary>
    public static class EWSClient
    {
        /// <summary>
        /// Signs in to the mailbox of the given user at the given service address.
        /// </summary>
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            if (string.IsNullOrEmpty(mailboxUri) || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("The service address, user name and password are required.");
            }
            string root = ConfigurationManager.AppSettings["ews_mailbox_folder"] ?? "Mailboxes";
            return new LocalMailbox(Path.Combine(Path.GetFullPath(root), MakeSafe(username)));
        }

        internal static string MakeSafe(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        private class LocalMailbox : IEWSClient
        {
            public LocalMailbox(string folder)
            {
                MailboxFolder = folder;
                Directory.CreateDirectory(folder);
            }

            public string MailboxFolder { get; private set; }

            public void CreateFolder(string folderPath)
            {
                Directory.CreateDirectory(FolderOf(folderPath));
            }

            public void AppendMessage(string folderPath, MapiMessage message)
            {
                string folder = FolderOf(folderPath);
                Directory.CreateDirectory(folder);
                int number = Directory.GetFiles(folder, "*.msg").Length + 1;
                message.Save(Path.Combine(folder, number.ToString("D6") + ".msg"));
            }

            public void Dispose()
            {
            }

            private string FolderOf(string folderPath)
            {
                string folder = MailboxFolder;
                foreach (string part in folderPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    folder = Path.Combine(folder, MakeSafe(part));
                }
                return folder;
            }
        }
    }
}
