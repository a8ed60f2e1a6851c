/*
 * Browses an online IMAP mailbox in a Windows Forms window. A login dialog hands over a connected
 * IMAP client, and the server's folders are built into a tree. Listing a folder turns its message
 * headers into rows. Choosing a row fetches that message in full and shows it in an embedded
 * browser. The steps are linked by shared fields: source_imap_client, tempMessageList and
 * currentFolderInfo. ShowImapFolder fills tempMessageList and gives each row its index into it,
 * and IMAPMailView uses that index to fetch the message by sequence number, so calls must come in
 * the order login, folder, message.
 */
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Paravit;
using SevenZip;

namespace NormeVo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Supplies icons for the attachment list. IMAPMailView passes it the path of each
        /// attachment file it writes to the temp directory and uses the return value as that list
        /// item's image.
        /// </summary>
        private IconListManager _iconListManager;
        private object access_paramiter;
        private bool connecting_thread;
        /// <summary>
        /// Describes the folder on display. ShowImapFolder replaces it with one whose MessageList
        /// is the current message list, and IMAPMailView checks that MessageList before fetching.
        /// </summary>
        private OLMFolderInfo currentFolderInfo = new OLMFolderInfo();
        private OLMFileReader CurrentSource;
        private string defaultusername;
        private string DestinationStoreName;
        private Aspose.Email.Clients.Exchange.WebService.IEWSClient exchange_client;
        private string FileType = "tgz";
        private string folderClass;
        private List<TreeNodeCls> FolderList = new List<TreeNodeCls>();
        private bool IgnoreMetafile;
        private LicenseData lc;
        /// <summary>
        /// Each mailbox tree built by a login. The login handler drops entries whose root node sits
        /// in treeView1 before adding the new one, so logging in again replaces the tree instead of
        /// adding a second one.
        /// </summary>
        private List<UserMailBox> MailBoxList = new List<UserMailBox>();
        private List<OLMFileInfo> olmfileInfo = new List<OLMFileInfo>();
        private string OLMFilePath;
        private List<OLMFolderInfo> olmfolderInfo = new List<OLMFolderInfo>();
        private OLMFileReader olmreader;
        private ProductData pd;
        /// <summary>
        /// Display name of the folder last chosen. ShowImapFolder sets it before any server call,
        /// so it changes even when listing fails.
        /// </summary>
        private string SelectedFolder;
        private string SoftwareAs = "Zimbra";
        /// <summary>
        /// Connected IMAP client taken over from the login dialog. Every folder selection and
        /// message fetch goes through it, so it must be set before ShowImapFolder or IMAPMailView
        /// runs. The form disposes it when a later login succeeds.
        /// </summary>
        private ImapClient source_imap_client;
        private List<xFileInfo> sourceFileListData;
        private bool stop_process;
        /// <summary>
        /// Messages of the folder last listed, in the order the server returned them. Row numbers
        /// in the list view are indexes into this list, so it must not change between listing a
        /// folder and viewing one of its rows.
        /// </summary>
        private List<ImapMessageInfo> tempMessageList = new List<ImapMessageInfo>();
        /// <summary>
        /// Directory prefix for the left.html and main.html pages used for contacts, appointments
        /// and tasks. File names are added by plain concatenation, so the value must end with a
        /// path separator.
        /// </summary>
        private string tempPath;
        private string usertype;
        private SevenZipExtractor zipfile;

        /// <summary>
        /// Creates the main window.
        /// </summary>
        public Form1()
        {
            // Creates the designer's controls. It must run before any handler here touches
            // treeView1, objectListView1, listView1 or webBrowser1.
            InitializeComponent();
        }

        /// <summary>
        /// Logs in to the online mailbox and rebuilds its folder tree. Nothing changes if the
        /// dialog is cancelled. Otherwise the old client is disposed, earlier mailbox trees in
        /// treeView1 are removed, and each folder from the server is placed under its parent node
        /// or under the account root.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            LoginZimbra loginZimbra = new LoginZimbra { Owner = this, StartPosition = FormStartPosition.CenterParent };
            if (loginZimbra.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The previous connection is disposed only after a successful login, so cancelling the
            // dialog keeps the current session usable.
            if (this.source_imap_client != null)
            {
                this.source_imap_client.Dispose();
            }
            // A null list is replaced with an empty one so that the FindAll below can run.
            this.MailBoxList = this.MailBoxList ?? new List<UserMailBox>();
            // FindAll returns a separate list, so removing entries from MailBoxList inside this
            // loop does not disturb the enumeration. Only mailboxes whose root node is in
            // treeView1 are dropped; entries with no root node, or with a root in another tree,
            // stay.
            foreach (UserMailBox oldMailBox in this.MailBoxList.FindAll(m => m.RootNode != null && m.RootNode.TreeView == this.treeView1))
            {
                // The node is detached from the tree and the entry is removed from the list
                // together, so the tree and MailBoxList stay in step.
                oldMailBox.RootNode.Remove();
                this.MailBoxList.Remove(oldMailBox);
            }
            // Takes over the dialog's connected client. From here on this form disposes it on the
            // next successful login.
            this.source_imap_client = loginZimbra.imap_client;
            // The root node is labelled with the user name, and every top-level folder goes under
            // it.
            UserMailBox mailBox = new UserMailBox { username = loginZimbra.username, RootNode = new TreeNode(loginZimbra.username), folderList = new List<UserMailBoxFolder>() };
            // Folders are handled in the order the server lists them. A folder can find its parent
            // only if the parent was added earlier in this loop.
            foreach (ImapFolderInfo folder in this.source_imap_client.ListFolders())
            {
                // Finds the last separator to get the parent path. With separator '/' and the name
                // "Inbox/Projects/2", the index is 14 and the parent path is "Inbox/Projects", so
                // the folder goes under that node. A name without a separator gives -1 and goes
                // under the root.
                int separator = folder.Name.LastIndexOf(folder.Separator);
                // Find returns null when no folder with the parent path has been added yet. Such a
                // folder goes under the account root instead of being dropped.
                UserMailBoxFolder parent = separator < 0 ? null : mailBox.folderList.Find(f => f.FolderPath == folder.Name.Substring(0, separator));
                // The same key is used for the normal and the selected image, so the icon does not
                // change when the node is selected.
                string imageKey = FolderImageKey(folder.DisplayName);
                // Keeps the server folder object and its full path. Later selection uses
                // FolderPath, while the tree shows only DisplayName.
                UserMailBoxFolder mailBoxFolder = new UserMailBoxFolder { FolderPath = folder.Name, FolderName = folder.DisplayName, ItemsCount = folder.TotalMessageCount, folder = folder };
                // The label shows the total count at listing time, for example "Inbox (42)". The
                // Tag holds the folder entry, so a node can be mapped back to its folder.
                mailBoxFolder.FolderNode = new TreeNode(folder.DisplayName + " (" + folder.TotalMessageCount + ")") { Tag = mailBoxFolder, ImageKey = imageKey, SelectedImageKey = imageKey };
                (parent == null ? mailBox.RootNode : parent.FolderNode).Nodes.Add(mailBoxFolder.FolderNode);
                // Adds the folder to the lookup list so that folders listed after it can find it
                // as their parent.
                mailBox.folderList.Add(mailBoxFolder);
            }
            // The mailbox is registered in MailBoxList so that the next login finds its tree and
            // removes it.
            this.MailBoxList.Add(mailBox);
            this.treeView1.Nodes.Add(mailBox.RootNode);
            // The root is expanded so that the top-level folders are visible at once.
            mailBox.RootNode.Expand();
        }

        /// <summary>
        /// Lists the messages of a folder of the online mailbox, one row each.
        /// </summary>
        private void ShowImapFolder(UserMailBoxFolder mailBoxFolder)
        {
            // Set before the server calls, so it holds the new name even if the listing below
            // fails.
            this.SelectedFolder = mailBoxFolder.FolderName;
            // The folder is selected first because ListMessages works on the folder currently
            // selected on the connection. If either call throws, an error dialog is shown, and
            // tempMessageList and currentFolderInfo keep their earlier values.
            try
            {
                this.source_imap_client.SelectFolder(mailBoxFolder.FolderPath);
                this.tempMessageList = this.source_imap_client.ListMessages();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not read the folder:\n" + ex.Message, "Online Zimbra", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Points currentFolderInfo at the same list that the row numbers index into.
            // IMAPMailView relies on this pairing.
            this.currentFolderInfo = new OLMFolderInfo { MessageList = this.tempMessageList };
            List<clsMessageHeader> rows = new List<clsMessageHeader>();
            // Each row's no is its index i in tempMessageList. For example, the third message gets
            // no = 2, and viewing that row fetches tempMessageList[2].
            for (int i = 0; i < this.tempMessageList.Count; i++)
            {
                ImapMessageInfo message = this.tempMessageList[i];
                // The date is formatted with DateTime.ToString, so it follows the current culture.
                // From and Subject are copied as listed and are shown again later in the preview
                // labels.
                rows.Add(new clsMessageHeader { no = i, szFrom = message.From, szSubject = message.Subject, szDate = message.Date.ToString() });
            }
            // All rows are added in a single call.
            this.objectListView1.AddObjects(rows);
        }

        /// <summary>
        /// IMAP message display method
        /// </summary>
        /// <param name="tempobj"></param>
        private void IMAPMailView(clsMessageHeader tempobj)
        {
            // Builds the preview for one row. The row's number picks the message in
            // tempMessageList, and the full message is fetched by sequence number and converted to
            // a MAPI message. Headers and recipients then fill the labels, and attachments are
            // written to the temp directory for their icons. The body is shown in webBrowser1,
            // next to a details page for contacts, appointments and tasks. A null row does
            // nothing, and any exception is reported in one dialog.
            string no = "";
            if (tempobj != null)
            {
                no = tempobj.no.ToString();
                try
                {
                    // The row number goes through text and back, giving the same index. An index
                    // outside tempMessageList throws when the list is read, and the catch at the
                    // end reports it.
                    int no_int = int.Parse(no);

                    MapiMessage mapiMessage = null;
                    // Both branches fetch the same way: they take the entry at the row's index and
                    // fetch it by its sequence number.
                    if (currentFolderInfo.MessageList == null)
                    {
                        ImapMessageInfo tempMessageInfo = tempMessageList[no_int];
                        if (tempMessageInfo != null)
                        {
                            // FetchMessage works on the folder currently selected on the
                            // connection. The sequence number is therefore only valid while the
                            // folder listed by ShowImapFolder is still selected.
                            MailMessage mail_message = source_imap_client.FetchMessage(tempMessageInfo.SequenceNumber);
                            if (mail_message != null)
                            {
                                // Converting to MapiMessage gives one way to read recipients,
                                // attachments, body type and message class below.
                                mapiMessage = MapiMessage.FromMailMessage(mail_message);
                            }
                        }
                    }
                    else
                    {
                        ImapMessageInfo tempMessageInfo = tempMessageList[no_int];
                        if (tempMessageInfo != null)
                        {
                            MailMessage mail_message = source_imap_client.FetchMessage(tempMessageInfo.SequenceNumber);
                            if (mail_message != null)
                            {
                                mapiMessage = MapiMessage.FromMailMessage(mail_message);
                            }
                        }
                    }
                    // If no message was fetched, nothing on the form changes and the previous
                    // preview stays.
                    if (mapiMessage != null)
                    {
                        var szTo = "";
                        var szCc = "";
                        var szBcc = "";
                        try
                        {
                            // Each recipient is added as name<address> followed by a comma, so two
                            // To recipients give "Name1<addr1>,Name2<addr2>,". An error while
                            // reading recipients is swallowed and keeps whatever was collected up
                            // to that point.
                            foreach (MapiRecipient mr in mapiMessage.Recipients)
                            {
                                if (mr.RecipientType == MapiRecipientType.MAPI_TO)
                                {
                                    szTo = szTo + mr.DisplayName + "<" + mr.EmailAddress + ">,";
                                }
                                if (mr.RecipientType == MapiRecipientType.MAPI_CC)
                                {
                                    szCc = szCc + mr.DisplayName + "<" + mr.EmailAddress + ">,";
                                }
                                if (mr.RecipientType == MapiRecipientType.MAPI_BCC)
                                {
                                    szBcc = szBcc + mr.DisplayName + "<" + mr.EmailAddress + ">,";
                                }
                            }
                        }
                        catch
                        {
                        }

                        // The header labels take the values stored in the row when the folder was
                        // listed, not values from the fetched message.
                        LFrom.Text = tempobj.szFrom;
                        LSubject.Text = tempobj.szSubject;
                        LDate.Text = tempobj.szDate;
                        // Only the To and Cc strings are shown on the form.
                        textBoxszTo.Text = szTo;
                        textBoxszCc.Text = szCc;
                        // The list is cleared before adding, so it shows only this message's
                        // attachments.
                        listView1.Items.Clear();
                        if (mapiMessage.Attachments.Count > 0)
                        {
                            foreach (MapiAttachment ma in mapiMessage.Attachments)
                            {
                                // The name falls back to DisplayName when FileName is null or
                                // empty.
                                string temp_file_name = ma.FileName;
                                if (string.IsNullOrEmpty(temp_file_name))
                                {
                                    temp_file_name = ma.DisplayName;
                                }
                                try
                                {
                                    // Path.GetFileName removes any directory part from the name,
                                    // so the file goes directly into the temp directory.
                                    string temp_path = Path.GetTempPath() + Path.GetFileName(temp_file_name);
                                    ByteArrayToFile(temp_path, ma.BinaryData);
                                    // The file is written first because the icon comes from the
                                    // file's path on disk.
                                    listView1.Items.Add(temp_file_name, _iconListManager.AddFileIcon(temp_path));
                                }
                                catch
                                {
                                    // If writing the file or getting its icon fails, the
                                    // attachment is still listed by name, only without an icon.
                                    listView1.Items.Add(temp_file_name);
                                }
                            }
                        }

                        // Path.GetTempPath ends with a separator, so the names below are added
                        // directly. The same temp.html or temp.txt name is used for every message.
                        string file_path = Path.GetTempPath();

                        // The body type decides the file. HTML is written as is after
                        // MarkOfTheWeb, and plain text goes to a .txt file so the browser shows it
                        // as text.
                        if (mapiMessage.BodyType == BodyContentType.Html)
                        {
                            file_path = file_path + "temp.html";
                            File.WriteAllText(file_path, MarkOfTheWeb + mapiMessage.BodyHtml);
                        }
                        else if (mapiMessage.BodyType == BodyContentType.PlainText)
                        {
                            file_path = file_path + "temp.txt";
                            File.WriteAllText(file_path, mapiMessage.Body);
                        }
                        else
                        {
                            file_path = file_path + "temp.html";
                            // Any body type other than HTML and plain text is read from BodyRtf
                            // and converted to HTML, with the same MarkOfTheWeb prefix.
                            File.WriteAllText(file_path, MarkOfTheWeb + HTMLFromRtf(mapiMessage.BodyRtf));
                        }

                        // The message class is matched by substring, ignoring case, in the order
                        // contact, appointment, task, and the first match wins. For example,
                        // "IPM.Contact" takes this branch. Any other class shows only the body
                        // file.
                        if (mapiMessage.MessageClass.ToLower().Contains("contact"))
                        {
                            // Each contact field that has text becomes a bold label and a value
                            // followed by <br>. Null or empty fields are skipped, so the page
                            // lists only the fields that are filled.
                            string contact_str = "";
                            // The item is cast to the type the class name points to. If
                            // ToMapiMessageItem returns another type, the cast throws and the
                            // outer catch reports it.
                            MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                            string temp_str = mapiContact.NameInfo.DisplayName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>DisplayName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.CompanyName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>CompanyName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.DepartmentName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>DepartmentName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.ManagerName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>ManagerName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.OfficeLocation;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OfficeLocation : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.Profession;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Profession : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.Title;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Title : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ProfessionalInfo.Assistant;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Assistant : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PersonalInfo.PersonalHomePage;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>PersonalHomePage : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PersonalInfo.BusinessHomePage;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>BusinessHomePage : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PersonalInfo.SpouseName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>SpouseName : </b>" + temp_str + "<br>";
                            }
                            // The home, work and other addresses are read one part at a time. Each
                            // label starts with the address kind, for example HomeAddress_City or
                            // WorkAddress_Street.
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.Address;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_Address : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.City;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_City : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.Country;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_Country : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_CountryCode : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_PostalCode : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_PostOfficeBox : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_StateOrProvince : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.HomeAddress.Street;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeAddress_Street : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.Address;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_Address : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.City;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_City : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.Country;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_Country : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_CountryCode : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_PostalCode : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_PostOfficeBox : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_StateOrProvince : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.WorkAddress.Street;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>WorkAddress_Street : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.Address;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_Address : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.City;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_City : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.Country;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_Country : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_CountryCode : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_PostalCode : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_PostOfficeBox : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_StateOrProvince : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.PhysicalAddresses.OtherAddress.Street;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherAddress_Street : </b>" + temp_str + "<br>";
                            }
                            // Up to three e-mail entries are listed, each with its display name
                            // and address on separate lines.
                            temp_str = mapiContact.ElectronicAddresses.Email1.DisplayName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Email1_DisplayName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Email1_EmailAddress : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.Email2.DisplayName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Email2_DisplayName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Email2_EmailAddress : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.Email3.DisplayName;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Email3_DisplayName : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Email3_EmailAddress : </b>" + temp_str + "<br>";
                            }
                            // Telephone and fax numbers follow, each on its own line, in the fixed
                            // order written here.
                            temp_str = mapiContact.Telephones.AssistantTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>AssistantTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.Business2TelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Business2TelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.BusinessTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>BusinessTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.CallbackTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>CallbackTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeFax_FaxNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>BusinessFax_FaxNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.CarTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>CarTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.CompanyMainTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>CompanyMainTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.Home2TelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Home2TelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.HomeTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>HomeTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.IsdnNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>IsdnNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.MobileTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>MobileTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.OtherTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>OtherTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.PagerTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>PagerTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.PrimaryTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>PrimaryTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.RadioTelephoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>RadioTelephoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.TelexNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>TelexNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.Telephones.TtyTddPhoneNumber;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>TtyTddPhoneNumber : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.NameInfo.Initials;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Initials : </b>" + temp_str + "<br>";
                            }
                            temp_str = mapiContact.NameInfo.Nickname;
                            if (!string.IsNullOrEmpty(temp_str))
                            {
                                contact_str = contact_str + "<b>Nickname : </b>" + temp_str + "<br>";
                            }

                            // Any earlier copy of the details page is deleted before writing. This
                            // write is outside the inner try, so if it fails the outer catch
                            // reports it and the browser is not updated.
                            string temp_file_path = tempPath + "left.html";
                            if (File.Exists(temp_file_path))
                            {
                                File.Delete(temp_file_path);
                            }
                            using (StreamWriter sw = new StreamWriter(temp_file_path, false, System.Text.Encoding.UTF8))
                            {
                                sw.Write(MarkOfTheWeb + contact_str);
                                sw.Close();
                            }
                            string main_file_path = "";

                            // A two-column frameset puts the details page in the left half and the
                            // body file in the rest. The frame sources are the plain local paths
                            // built above.
                            string main_str = "<frameset cols=\"50%,*\">";
                            main_str = main_str + "<frame src=\"" + temp_file_path + "\">";
                            main_str = main_str + "<frame src=\"" + file_path + "\">";
                            main_str = main_str + "</frameset>";
                            // Errors while writing main.html are swallowed. The browser is sent
                            // there only if main.html exists afterwards; otherwise the previous
                            // page stays.
                            try
                            {
                                main_file_path = tempPath + "main.html";
                                if (File.Exists(main_file_path))
                                {
                                    File.Delete(main_file_path);
                                }
                                using (StreamWriter sw = new StreamWriter(main_file_path, false, System.Text.Encoding.UTF8))
                                {
                                    sw.Write(main_str);
                                    sw.Close();
                                }
                            }
                            catch
                            {
                            }

                            if (main_file_path != "" && File.Exists(main_file_path))
                            {
                                // A Uri built from an absolute local path is a file URI, so the
                                // browser loads the page from disk.
                                webBrowser1.Url = new Uri(main_file_path);
                            }
                        }
                        else if (mapiMessage.MessageClass.ToLower().Contains("appointment"))
                        {
                            string appointment_str = "";
                            // The item is cast to MapiCalendar. If it is another type, the cast
                            // throws and the outer catch reports it.
                            MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                            DateTime dt_temp;
                            // DateTime.ToString always gives non-empty text, so the StartDate and
                            // EndDate rows are always written, even for a default date.
                            dt_temp = mapiCalendar.StartDate;
                            string temp = dt_temp.ToString();
                            if (!string.IsNullOrEmpty(temp))
                            {
                                appointment_str = appointment_str + "<b>StartDate : </b>" + temp + "<br>";
                            }
                            dt_temp = mapiCalendar.EndDate;
                            temp = dt_temp.ToString();
                            if (!string.IsNullOrEmpty(temp))
                            {
                                appointment_str = appointment_str + "<b>EndDate : </b>" + temp + "<br>";
                            }
                            // Location and Subject are added only when they have text.
                            if (mapiCalendar.Location != null)
                            {
                                string temp_str = mapiCalendar.Location;
                                if (!string.IsNullOrEmpty(temp_str))
                                {
                                    appointment_str = appointment_str + "<b>Location : </b>" + temp_str + "<br>";
                                }
                            }
                            if (mapiCalendar.Subject != null)
                            {
                                string temp_str = mapiCalendar.Subject;
                                if (!string.IsNullOrEmpty(temp_str))
                                {
                                    appointment_str = appointment_str + "<b>Subject : </b>" + temp_str + "<br>";
                                }
                            }

                            // Uses the same left.html, main.html and frameset layout as the
                            // contact branch, so the appointment details sit next to its body.
                            string temp_file_path = tempPath + "left.html";
                            if (File.Exists(temp_file_path))
                            {
                                File.Delete(temp_file_path);
                            }
                            using (StreamWriter sw = new StreamWriter(temp_file_path, false, System.Text.Encoding.UTF8))
                            {
                                sw.Write(MarkOfTheWeb + appointment_str);
                                sw.Close();
                            }
                            string main_file_path = "";

                            string main_str = "<frameset cols=\"50%,*\">";
                            main_str = main_str + "<frame src=\"" + temp_file_path + "\">";
                            main_str = main_str + "<frame src=\"" + file_path + "\">";
                            main_str = main_str + "</frameset>";
                            try
                            {
                                main_file_path = tempPath + "main.html";
                                if (File.Exists(main_file_path))
                                {
                                    File.Delete(main_file_path);
                                }
                                using (StreamWriter sw = new StreamWriter(main_file_path, false, System.Text.Encoding.UTF8))
                                {
                                    sw.Write(main_str);
                                    sw.Close();
                                }
                            }
                            catch
                            {
                            }

                            if (main_file_path != "" && File.Exists(main_file_path))
                            {
                                webBrowser1.Url = new Uri(main_file_path);
                            }
                        }
                        else if (mapiMessage.MessageClass.ToLower().Contains("task"))
                        {
                            string task_str = "";
                            // The item is cast to MapiTask. If it is another type, the cast throws
                            // and the outer catch reports it.
                            MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                            DateTime dt_temp;
                            // As with appointments, DateTime.ToString is never empty, so the
                            // StartDate and DueDate rows are always present.
                            dt_temp = mapiTask.StartDate;
                            string temp = dt_temp.ToString();
                            if (!string.IsNullOrEmpty(temp))
                            {
                                task_str = task_str + "<b>StartDate : </b>" + temp + "<br>";
                            }
                            dt_temp = mapiTask.DueDate;
                            temp = dt_temp.ToString();
                            if (!string.IsNullOrEmpty(temp))
                            {
                                task_str = task_str + "<b>DueDate : </b>" + temp + "<br>";
                            }
                            // Subject is added only when it has text.
                            if (mapiTask.Subject != null)
                            {
                                string temp_str = mapiTask.Subject;
                                if (!string.IsNullOrEmpty(temp_str))
                                {
                                    task_str = task_str + "<b>Subject : </b>" + temp_str + "<br>";
                                }
                            }

                            // Uses the same left.html, main.html and frameset layout as the
                            // contact branch, so the task details sit next to its body.
                            string temp_file_path = tempPath + "left.html";
                            if (File.Exists(temp_file_path))
                            {
                                File.Delete(temp_file_path);
                            }
                            using (StreamWriter sw = new StreamWriter(temp_file_path, false, System.Text.Encoding.UTF8))
                            {
                                sw.Write(MarkOfTheWeb + task_str);
                                sw.Close();
                            }
                            string main_file_path = "";

                            string main_str = "<frameset cols=\"50%,*\">";
                            main_str = main_str + "<frame src=\"" + temp_file_path + "\">";
                            main_str = main_str + "<frame src=\"" + file_path + "\">";
                            main_str = main_str + "</frameset>";
                            try
                            {
                                main_file_path = tempPath + "main.html";
                                if (File.Exists(main_file_path))
                                {
                                    File.Delete(main_file_path);
                                }
                                using (StreamWriter sw = new StreamWriter(main_file_path, false, System.Text.Encoding.UTF8))
                                {
                                    sw.Write(main_str);
                                    sw.Close();
                                }
                            }
                            catch
                            {
                            }

                            if (main_file_path != "" && File.Exists(main_file_path))
                            {
                                webBrowser1.Url = new Uri(main_file_path);
                            }
                        }
                        else if (file_path != "" && File.Exists(file_path))
                        {
                            webBrowser1.Url = new Uri(file_path);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure above is shown in one dialog, for example a bad row index, a
                    // failed fetch, a wrong cast or a file write error. Labels that were already
                    // filled keep their new values.
                    MessageBox.Show(this, "Could not show the message:\n" + ex.Message, "Online Zimbra", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
