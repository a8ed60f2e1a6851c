// Replacement for Aspose.Email's IMAP client (paid library, not used here): the members the
// program calls, speaking real IMAP through MailKit.
using System;
using System.Collections.Generic;
using System.Linq;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients.Imap
{
    /// <summary>
    /// A signed-in IMAP session: lists folders and messages, fetches, creates and appends.
    /// </summary>
    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
        private IMailFolder selectedFolder;

        /// <summary>
        /// Connects to the server and signs in; throws when the server can't be reached or refuses.
        /// </summary>
        public ImapClient(string host, int port, string username, string password, bool useSsl)
        {
            client.Timeout = 30000;
            client.Connect(host, port, useSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
            client.Authenticate(username, password);
        }

        /// <summary>
        /// Every folder of the mailbox, parents before their sub-folders.
        /// </summary>
        public List<ImapFolderInfo> ListFolders()
        {
            List<ImapFolderInfo> folders = new List<ImapFolderInfo>();
            foreach (IMailFolder folder in client.GetFolders(client.PersonalNamespaces[0]).OrderBy(f => f.FullName))
            {
                if (folder.Attributes.HasFlag(FolderAttributes.NonExistent) || folder.Attributes.HasFlag(FolderAttributes.NoSelect))
                {
                    continue;
                }
                folder.Status(StatusItems.Count);
                folders.Add(new ImapFolderInfo { Name = folder.FullName, DisplayName = folder.Name, Separator = folder.DirectorySeparator, TotalMessageCount = folder.Count });
            }
            return folders;
        }

        /// <summary>
        /// Opens a folder for reading; the messages listed and fetched next are its own.
        /// </summary>
        public void SelectFolder(string folderName)
        {
            selectedFolder = client.GetFolder(folderName);
            selectedFolder.Open(FolderAccess.ReadOnly);
        }

        /// <summary>
        /// The messages of the selected folder, with their sequence numbers and headers.
        /// </summary>
        public List<ImapMessageInfo> ListMessages()
        {
            List<ImapMessageInfo> messages = new List<ImapMessageInfo>();
            if (selectedFolder.Count == 0)
            {
                return messages;
            }
            foreach (IMessageSummary summary in selectedFolder.Fetch(0, -1, MessageSummaryItems.Envelope))
            {
                messages.Add(new ImapMessageInfo
                {
                    SequenceNumber = summary.Index + 1,
                    Subject = summary.Envelope.Subject,
                    From = summary.Envelope.From.ToString(),
                    Date = summary.Envelope.Date.HasValue ? summary.Envelope.Date.Value.LocalDateTime : DateTime.MinValue
                });
            }
            return messages;
        }

        /// <summary>
        /// Fetches one message of the selected folder by its sequence number (1-based).
        /// </summary>
        public MailMessage FetchMessage(int sequenceNumber)
        {
            return new MailMessage(selectedFolder.GetMessage(sequenceNumber - 1));
        }

        /// <summary>
        /// Creates a folder by its full path (parts separated by '/'), with the missing parents.
        /// </summary>
        public void CreateFolder(string folderPath)
        {
            IMailFolder parent = client.GetFolder(client.PersonalNamespaces[0]);
            foreach (string part in folderPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                IMailFolder child = parent.GetSubfolders().FirstOrDefault(f => f.Name == part);
                parent = child ?? parent.Create(part, true);
            }
        }

        /// <summary>
        /// Appends a MIME message to the folder of the given full path (parts separated by '/').
        /// </summary>
        public void AppendMessage(string folderPath, MimeMessage message)
        {
            IMailFolder parent = client.GetFolder(client.PersonalNamespaces[0]);
            IMailFolder folder = client.GetFolder(string.Join(parent.DirectorySeparator.ToString(), folderPath.Split('/')));
            folder.Append(message, MessageFlags.Seen);
        }

        /// <summary>
        /// Signs out and closes the connection.
        /// </summary>
        public void Dispose()
        {
            if (client.IsConnected)
            {
                client.Disconnect(true);
            }
            client.Dispose();
        }
    }

    /// <summary>
    /// One message of a folder: its sequence number and its envelope.
    /// </summary>
    public class ImapMessageInfo
    {
        public int SequenceNumber { get; set; }
        public string Subject { get; set; }
        public string From { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// One folder of the mailbox: its full name, its own name, its separator and its message count.
    /// </summary>
    public class ImapFolderInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public char Separator { get; set; }
        public int TotalMessageCount { get; set; }
    }
}
