/*
 * Loads a Zimbra .tgz export through SevenZipExtractor and builds the folder tree from the
 * archive's entry paths. When a folder is selected, it fills the message list, reading each row's
 * header from an .eml file or from the item's metadata. Selecting a row writes the item into
 * temporary HTML files and points webBrowser1 at them; contacts, appointments and tasks also get a
 * side panel of their fields. Toolbar and menu handlers open modal dialogs for export, migration,
 * Office 365 and Exchange, handing them the form's shared state: the archive, the file and folder
 * lists, tempPath and product data. Form1_Load must run first, since it sets tempPath, olmreader,
 * CurrentSource, pd, lc and the attachment icon manager that the other methods use.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using OutlookStyleControls;
using SevenZip;
using Newtonsoft.Json;
using Paravit;

namespace NormeVo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows one list row in the preview area: header labels, attachment list and body in
        /// webBrowser1. The message is loaded again from disk, so the values shown come from the
        /// parsed message rather than from the list columns. Contacts, appointments and tasks get a
        /// two-frame page, with a generated field list on the left and the body on the right. Other
        /// items show the body file alone.
        /// </summary>
        private void OLMMessagePreView(clsMessageHeader tempobj)
        {
            // A row needs either an archive entry with a name or a non-empty cPath. With neither,
            // the preview is left exactly as it was, including the previous attachment list and
            // page.
            if (tempobj.entry.FileName != null || !string.IsNullOrEmpty(tempobj.cPath))
            {
                // Gives the reader the form's current file list before loading. OpenZimbraArchive
                // replaces that list on each open, so this keeps the two in step.
                this.olmreader.olmfileInfo = this.olmfileInfo;
                MapiMessage mapiMessage = null;
                // In folder-selection mode the item is a file on disk at cPath. Otherwise it is
                // the file that ZimbraItems.Extract wrote out for this row in
                // treeView1_AfterSelect, stored there as emlfilepath.
                if (this.CurrentSource.isFolderSelectionOption)
                {
                    mapiMessage = this.olmreader.LoadZimbraMessage(tempobj.cPath);
                }
                else
                {
                    mapiMessage = this.olmreader.LoadZimbraMessage(tempobj.emlfilepath);
                }
                // The list is cleared before the null check. A message that fails to load
                // therefore leaves an empty attachment list, while the labels and the page still
                // show the previous item.
                this.listView1.Items.Clear();
                if (mapiMessage != null)
                {
                    string szTo = "";
                    string szCc = "";
                    string szBcc = "";
                    // The sender is shown as Name<address> when an address exists, otherwise as
                    // the name alone. For example, name N with address A gives N<A>.
                    string szFrom = mapiMessage.SenderName;
                    if (mapiMessage.SenderEmailAddress != "" && mapiMessage.SenderEmailAddress != null)
                    {
                        szFrom = szFrom + "<" + mapiMessage.SenderEmailAddress + ">";
                    }
                    string szSubject = mapiMessage.Subject;
                    // Each recipient is appended as DisplayName<EmailAddress> followed by a comma,
                    // so two To recipients give D1<E1>,D2<E2>, ending in a comma. An exception
                    // while reading recipients is swallowed, keeping whatever was built up to that
                    // point.
                    try
                    {
                        foreach (MapiRecipient mapiRecipient in mapiMessage.Recipients)
                        {
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_TO)
                            {
                                szTo = szTo + mapiRecipient.DisplayName + "<" + mapiRecipient.EmailAddress + ">,";
                            }
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_CC)
                            {
                                szCc = szCc + mapiRecipient.DisplayName + "<" + mapiRecipient.EmailAddress + ">,";
                            }
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_BCC)
                            {
                                szBcc = szBcc + mapiRecipient.DisplayName + "<" + mapiRecipient.EmailAddress + ">,";
                            }
                        }
                    }
                    catch { }
                    this.LFrom.Text = szFrom;
                    this.LSubject.Text = szSubject;
                    // DeliveryTime is shown in its default ToString form.
                    this.LDate.Text = mapiMessage.DeliveryTime.ToString();
                    this.textBoxszTo.Text = szTo;
                    this.textBoxszCc.Text = szCc;
                    if (mapiMessage.Attachments.Count > 0)
                    {
                        // Each attachment is written to the system temp folder so that AddFileIcon
                        // gets a real file path to take an icon from.
                        foreach (MapiAttachment mapiAttachment in mapiMessage.Attachments)
                        {
                            // FileName is used when present, with DisplayName as the fallback; the
                            // chosen text is the list row's caption.
                            string attachmentName = string.IsNullOrEmpty(mapiAttachment.FileName) ? mapiAttachment.DisplayName : mapiAttachment.FileName;
                            try
                            {
                                // Path.GetFileName keeps only the last segment of the name, so a
                                // name carrying folder parts still lands directly in the temp
                                // folder. The name is reused as is, so a later attachment with the
                                // same name replaces the earlier file.
                                string temp_path = Path.GetTempPath() + Path.GetFileName(attachmentName);
                                this.ByteArrayToFile(temp_path, mapiAttachment.BinaryData);
                                this.listView1.Items.Add(attachmentName, this._iconListManager.AddFileIcon(temp_path));
                            }
                            catch
                            {
                                // If writing the file or getting the icon throws, the attachment
                                // still gets a row, just without an icon.
                                this.listView1.Items.Add(attachmentName);
                            }
                        }
                    }
                    // The body goes to the system temp folder itself, not to tempPath, under a
                    // fixed name. Each preview therefore overwrites the previous item's body file.
                    string file_path = Path.GetTempPath();
                    // HTML and RTF bodies become temp.html with MarkOfTheWeb in front. A
                    // plain-text body becomes temp.txt without it and is shown as text.
                    if (mapiMessage.BodyType == BodyContentType.Html)
                    {
                        file_path += "temp.html";
                        File.WriteAllText(file_path, MarkOfTheWeb + mapiMessage.BodyHtml);
                    }
                    else if (mapiMessage.BodyType == BodyContentType.PlainText)
                    {
                        file_path += "temp.txt";
                        File.WriteAllText(file_path, mapiMessage.Body);
                    }
                    else
                    {
                        // Any body type other than HTML or plain text is treated as RTF.
                        // HTMLFromRtf yields an empty page when BodyRtf is null or empty.
                        file_path += "temp.html";
                        File.WriteAllText(file_path, MarkOfTheWeb + this.HTMLFromRtf(mapiMessage.BodyRtf));
                    }
                    // The kind of item is chosen by a substring test on the lowercased
                    // MessageClass, tried in the order contact, appointment, task. A class such as
                    // IPM.Contact lowercases to ipm.contact and takes this branch. A class
                    // matching none of the three falls through to showing the body file alone.
                    if (mapiMessage.MessageClass.ToLower().Contains("contact"))
                    {
                        // The field list is built as HTML: each non-empty field adds a bold label
                        // and its value and ends with <br>, so empty fields leave no line. The
                        // order of the checks below is the order on screen: display name and work
                        // details, then postal addresses, e-mail, phones and finally name parts.
                        string contact_str = "";
                        // The result of ToMapiMessageItem is cast to MapiContact, and the cast
                        // throws if the item converts to another type.
                        MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        string displayName = mapiContact.NameInfo.DisplayName;
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            contact_str = contact_str + "<b>DisplayName : </b>" + displayName + "<br>";
                        }
                        string companyName = mapiContact.ProfessionalInfo.CompanyName;
                        if (!string.IsNullOrEmpty(companyName))
                        {
                            contact_str = contact_str + "<b>CompanyName : </b>" + companyName + "<br>";
                        }
                        string departmentName = mapiContact.ProfessionalInfo.DepartmentName;
                        if (!string.IsNullOrEmpty(departmentName))
                        {
                            contact_str = contact_str + "<b>DepartmentName : </b>" + departmentName + "<br>";
                        }
                        string managerName = mapiContact.ProfessionalInfo.ManagerName;
                        if (!string.IsNullOrEmpty(managerName))
                        {
                            contact_str = contact_str + "<b>ManagerName : </b>" + managerName + "<br>";
                        }
                        string officeLocation = mapiContact.ProfessionalInfo.OfficeLocation;
                        if (!string.IsNullOrEmpty(officeLocation))
                        {
                            contact_str = contact_str + "<b>OfficeLocation : </b>" + officeLocation + "<br>";
                        }
                        string profession = mapiContact.ProfessionalInfo.Profession;
                        if (!string.IsNullOrEmpty(profession))
                        {
                            contact_str = contact_str + "<b>Profession : </b>" + profession + "<br>";
                        }
                        string title = mapiContact.ProfessionalInfo.Title;
                        if (!string.IsNullOrEmpty(title))
                        {
                            contact_str = contact_str + "<b>Title : </b>" + title + "<br>";
                        }
                        string assistant = mapiContact.ProfessionalInfo.Assistant;
                        if (!string.IsNullOrEmpty(assistant))
                        {
                            contact_str = contact_str + "<b>Assistant : </b>" + assistant + "<br>";
                        }
                        string personalHomePage = mapiContact.PersonalInfo.PersonalHomePage;
                        if (!string.IsNullOrEmpty(personalHomePage))
                        {
                            contact_str = contact_str + "<b>PersonalHomePage : </b>" + personalHomePage + "<br>";
                        }
                        string businessHomePage = mapiContact.PersonalInfo.BusinessHomePage;
                        if (!string.IsNullOrEmpty(businessHomePage))
                        {
                            contact_str = contact_str + "<b>BusinessHomePage : </b>" + businessHomePage + "<br>";
                        }
                        string spouseName = mapiContact.PersonalInfo.SpouseName;
                        if (!string.IsNullOrEmpty(spouseName))
                        {
                            contact_str = contact_str + "<b>SpouseName : </b>" + spouseName + "<br>";
                        }
                        // Each of the three postal addresses is read field by field, with labels
                        // prefixed by their group, such as HomeAddress_City, so the same field of
                        // different addresses stays apart on screen.
                        string homeAddress = mapiContact.PhysicalAddresses.HomeAddress.Address;
                        if (!string.IsNullOrEmpty(homeAddress))
                        {
                            contact_str = contact_str + "<b>HomeAddress_Address : </b>" + homeAddress + "<br>";
                        }
                        string homeCity = mapiContact.PhysicalAddresses.HomeAddress.City;
                        if (!string.IsNullOrEmpty(homeCity))
                        {
                            contact_str = contact_str + "<b>HomeAddress_City : </b>" + homeCity + "<br>";
                        }
                        string homeCountry = mapiContact.PhysicalAddresses.HomeAddress.Country;
                        if (!string.IsNullOrEmpty(homeCountry))
                        {
                            contact_str = contact_str + "<b>HomeAddress_Country : </b>" + homeCountry + "<br>";
                        }
                        string homeCountryCode = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                        if (!string.IsNullOrEmpty(homeCountryCode))
                        {
                            contact_str = contact_str + "<b>HomeAddress_CountryCode : </b>" + homeCountryCode + "<br>";
                        }
                        string homePostalCode = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                        if (!string.IsNullOrEmpty(homePostalCode))
                        {
                            contact_str = contact_str + "<b>HomeAddress_PostalCode : </b>" + homePostalCode + "<br>";
                        }
                        string homePostOfficeBox = mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(homePostOfficeBox))
                        {
                            contact_str = contact_str + "<b>HomeAddress_PostOfficeBox : </b>" + homePostOfficeBox + "<br>";
                        }
                        string homeStateOrProvince = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(homeStateOrProvince))
                        {
                            contact_str = contact_str + "<b>HomeAddress_StateOrProvince : </b>" + homeStateOrProvince + "<br>";
                        }
                        string homeStreet = mapiContact.PhysicalAddresses.HomeAddress.Street;
                        if (!string.IsNullOrEmpty(homeStreet))
                        {
                            contact_str = contact_str + "<b>HomeAddress_Street : </b>" + homeStreet + "<br>";
                        }
                        string workAddress = mapiContact.PhysicalAddresses.WorkAddress.Address;
                        if (!string.IsNullOrEmpty(workAddress))
                        {
                            contact_str = contact_str + "<b>WorkAddress_Address : </b>" + workAddress + "<br>";
                        }
                        string workCity = mapiContact.PhysicalAddresses.WorkAddress.City;
                        if (!string.IsNullOrEmpty(workCity))
                        {
                            contact_str = contact_str + "<b>WorkAddress_City : </b>" + workCity + "<br>";
                        }
                        string workCountry = mapiContact.PhysicalAddresses.WorkAddress.Country;
                        if (!string.IsNullOrEmpty(workCountry))
                        {
                            contact_str = contact_str + "<b>WorkAddress_Country : </b>" + workCountry + "<br>";
                        }
                        string workCountryCode = mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                        if (!string.IsNullOrEmpty(workCountryCode))
                        {
                            contact_str = contact_str + "<b>WorkAddress_CountryCode : </b>" + workCountryCode + "<br>";
                        }
                        string workPostalCode = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                        if (!string.IsNullOrEmpty(workPostalCode))
                        {
                            contact_str = contact_str + "<b>WorkAddress_PostalCode : </b>" + workPostalCode + "<br>";
                        }
                        string workPostOfficeBox = mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(workPostOfficeBox))
                        {
                            contact_str = contact_str + "<b>WorkAddress_PostOfficeBox : </b>" + workPostOfficeBox + "<br>";
                        }
                        string workStateOrProvince = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(workStateOrProvince))
                        {
                            contact_str = contact_str + "<b>WorkAddress_StateOrProvince : </b>" + workStateOrProvince + "<br>";
                        }
                        string workStreet = mapiContact.PhysicalAddresses.WorkAddress.Street;
                        if (!string.IsNullOrEmpty(workStreet))
                        {
                            contact_str = contact_str + "<b>WorkAddress_Street : </b>" + workStreet + "<br>";
                        }
                        string otherAddress = mapiContact.PhysicalAddresses.OtherAddress.Address;
                        if (!string.IsNullOrEmpty(otherAddress))
                        {
                            contact_str = contact_str + "<b>OtherAddress_Address : </b>" + otherAddress + "<br>";
                        }
                        string otherCity = mapiContact.PhysicalAddresses.OtherAddress.City;
                        if (!string.IsNullOrEmpty(otherCity))
                        {
                            contact_str = contact_str + "<b>OtherAddress_City : </b>" + otherCity + "<br>";
                        }
                        string otherCountry = mapiContact.PhysicalAddresses.OtherAddress.Country;
                        if (!string.IsNullOrEmpty(otherCountry))
                        {
                            contact_str = contact_str + "<b>OtherAddress_Country : </b>" + otherCountry + "<br>";
                        }
                        string otherCountryCode = mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                        if (!string.IsNullOrEmpty(otherCountryCode))
                        {
                            contact_str = contact_str + "<b>OtherAddress_CountryCode : </b>" + otherCountryCode + "<br>";
                        }
                        string otherPostalCode = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                        if (!string.IsNullOrEmpty(otherPostalCode))
                        {
                            contact_str = contact_str + "<b>OtherAddress_PostalCode : </b>" + otherPostalCode + "<br>";
                        }
                        string otherPostOfficeBox = mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(otherPostOfficeBox))
                        {
                            contact_str = contact_str + "<b>OtherAddress_PostOfficeBox : </b>" + otherPostOfficeBox + "<br>";
                        }
                        string otherStateOrProvince = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(otherStateOrProvince))
                        {
                            contact_str = contact_str + "<b>OtherAddress_StateOrProvince : </b>" + otherStateOrProvince + "<br>";
                        }
                        string otherStreet = mapiContact.PhysicalAddresses.OtherAddress.Street;
                        if (!string.IsNullOrEmpty(otherStreet))
                        {
                            contact_str = contact_str + "<b>OtherAddress_Street : </b>" + otherStreet + "<br>";
                        }
                        // Up to three e-mail entries are listed, each as a display-name line and
                        // an address line, both only when filled.
                        string email1DisplayName = mapiContact.ElectronicAddresses.Email1.DisplayName;
                        if (!string.IsNullOrEmpty(email1DisplayName))
                        {
                            contact_str = contact_str + "<b>Email1_DisplayName : </b>" + email1DisplayName + "<br>";
                        }
                        string email1Address = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                        if (!string.IsNullOrEmpty(email1Address))
                        {
                            contact_str = contact_str + "<b>Email1_EmailAddress : </b>" + email1Address + "<br>";
                        }
                        string email2DisplayName = mapiContact.ElectronicAddresses.Email2.DisplayName;
                        if (!string.IsNullOrEmpty(email2DisplayName))
                        {
                            contact_str = contact_str + "<b>Email2_DisplayName : </b>" + email2DisplayName + "<br>";
                        }
                        string email2Address = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                        if (!string.IsNullOrEmpty(email2Address))
                        {
                            contact_str = contact_str + "<b>Email2_EmailAddress : </b>" + email2Address + "<br>";
                        }
                        string email3DisplayName = mapiContact.ElectronicAddresses.Email3.DisplayName;
                        if (!string.IsNullOrEmpty(email3DisplayName))
                        {
                            contact_str = contact_str + "<b>Email3_DisplayName : </b>" + email3DisplayName + "<br>";
                        }
                        string email3Address = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                        if (!string.IsNullOrEmpty(email3Address))
                        {
                            contact_str = contact_str + "<b>Email3_EmailAddress : </b>" + email3Address + "<br>";
                        }
                        string assistantTelephoneNumber = mapiContact.Telephones.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(assistantTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>AssistantTelephoneNumber : </b>" + assistantTelephoneNumber + "<br>";
                        }
                        string business2TelephoneNumber = mapiContact.Telephones.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(business2TelephoneNumber))
                        {
                            contact_str = contact_str + "<b>Business2TelephoneNumber : </b>" + business2TelephoneNumber + "<br>";
                        }
                        string businessTelephoneNumber = mapiContact.Telephones.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(businessTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>BusinessTelephoneNumber : </b>" + businessTelephoneNumber + "<br>";
                        }
                        string callbackTelephoneNumber = mapiContact.Telephones.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(callbackTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>CallbackTelephoneNumber : </b>" + callbackTelephoneNumber + "<br>";
                        }
                        // Fax numbers come from ElectronicAddresses rather than Telephones, but
                        // they are listed in among the phone numbers.
                        string homeFaxNumber = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                        if (!string.IsNullOrEmpty(homeFaxNumber))
                        {
                            contact_str = contact_str + "<b>HomeFax_FaxNumber : </b>" + homeFaxNumber + "<br>";
                        }
                        string businessFaxNumber = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                        if (!string.IsNullOrEmpty(businessFaxNumber))
                        {
                            contact_str = contact_str + "<b>BusinessFax_FaxNumber : </b>" + businessFaxNumber + "<br>";
                        }
                        string carTelephoneNumber = mapiContact.Telephones.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(carTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>CarTelephoneNumber : </b>" + carTelephoneNumber + "<br>";
                        }
                        string companyMainTelephoneNumber = mapiContact.Telephones.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(companyMainTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>CompanyMainTelephoneNumber : </b>" + companyMainTelephoneNumber + "<br>";
                        }
                        string home2TelephoneNumber = mapiContact.Telephones.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(home2TelephoneNumber))
                        {
                            contact_str = contact_str + "<b>Home2TelephoneNumber : </b>" + home2TelephoneNumber + "<br>";
                        }
                        string homeTelephoneNumber = mapiContact.Telephones.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(homeTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>HomeTelephoneNumber : </b>" + homeTelephoneNumber + "<br>";
                        }
                        string isdnNumber = mapiContact.Telephones.IsdnNumber;
                        if (!string.IsNullOrEmpty(isdnNumber))
                        {
                            contact_str = contact_str + "<b>IsdnNumber : </b>" + isdnNumber + "<br>";
                        }
                        string mobileTelephoneNumber = mapiContact.Telephones.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(mobileTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>MobileTelephoneNumber : </b>" + mobileTelephoneNumber + "<br>";
                        }
                        string otherTelephoneNumber = mapiContact.Telephones.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(otherTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>OtherTelephoneNumber : </b>" + otherTelephoneNumber + "<br>";
                        }
                        string pagerTelephoneNumber = mapiContact.Telephones.PagerTelephoneNumber;
                        if (!string.IsNullOrEmpty(pagerTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>PagerTelephoneNumber : </b>" + pagerTelephoneNumber + "<br>";
                        }
                        string primaryTelephoneNumber = mapiContact.Telephones.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(primaryTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>PrimaryTelephoneNumber : </b>" + primaryTelephoneNumber + "<br>";
                        }
                        string radioTelephoneNumber = mapiContact.Telephones.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(radioTelephoneNumber))
                        {
                            contact_str = contact_str + "<b>RadioTelephoneNumber : </b>" + radioTelephoneNumber + "<br>";
                        }
                        string telexNumber = mapiContact.Telephones.TelexNumber;
                        if (!string.IsNullOrEmpty(telexNumber))
                        {
                            contact_str = contact_str + "<b>TelexNumber : </b>" + telexNumber + "<br>";
                        }
                        string ttyTddPhoneNumber = mapiContact.Telephones.TtyTddPhoneNumber;
                        if (!string.IsNullOrEmpty(ttyTddPhoneNumber))
                        {
                            contact_str = contact_str + "<b>TtyTddPhoneNumber : </b>" + ttyTddPhoneNumber + "<br>";
                        }
                        // Name parts come last. GivenName, MiddleName and Surname appear under the
                        // labels First Name, Middle Name and Last Name.
                        string initials = mapiContact.NameInfo.Initials;
                        if (!string.IsNullOrEmpty(initials))
                        {
                            contact_str = contact_str + "<b>Initials : </b>" + initials + "<br>";
                        }
                        string nickname = mapiContact.NameInfo.Nickname;
                        if (!string.IsNullOrEmpty(nickname))
                        {
                            contact_str = contact_str + "<b>Nickname : </b>" + nickname + "<br>";
                        }
                        string givenName = mapiContact.NameInfo.GivenName;
                        if (!string.IsNullOrEmpty(givenName))
                        {
                            contact_str = contact_str + "<b>First Name : </b>" + givenName + "<br>";
                        }
                        string middleName = mapiContact.NameInfo.MiddleName;
                        if (!string.IsNullOrEmpty(middleName))
                        {
                            contact_str = contact_str + "<b>Middle Name : </b>" + middleName + "<br>";
                        }
                        string surname = mapiContact.NameInfo.Surname;
                        if (!string.IsNullOrEmpty(surname))
                        {
                            contact_str = contact_str + "<b>Last Name : </b>" + surname + "<br>";
                        }
                        // The field list goes to left.html in tempPath, the program's own temp
                        // folder. Form1_Load ends tempPath with a separator, so plain
                        // concatenation forms the path.
                        string temp_file_path = tempPath + "left.html";
                        // The old file is deleted and the writer opened with append set to false,
                        // so no text from a previous item is left behind.
                        if (File.Exists(temp_file_path))
                        {
                            File.Delete(temp_file_path);
                        }
                        // Written as UTF-8 with MarkOfTheWeb first, because this page holds the
                        // contact's own text.
                        using (StreamWriter sw = new StreamWriter(temp_file_path, false, Encoding.UTF8))
                        {
                            sw.Write(MarkOfTheWeb + contact_str);
                            sw.Close();
                        }
                        string main_file_path = "";
                        // The frameset splits the page into two columns: the left frame takes 50%
                        // and shows left.html, and the right frame takes the rest and shows the
                        // body file. Both frame sources are absolute paths, so the frames load
                        // even though main.html sits in tempPath and the body file in the system
                        // temp folder.
                        string main_str = "<frameset cols=\"50%,*\">";
                        main_str = main_str + "<frame src=\"" + temp_file_path + "\">";
                        main_str = main_str + "<frame src=\"" + file_path + "\">";
                        main_str += "</frameset>";
                        // A failure while writing main.html is swallowed. main_file_path may then
                        // be set while the file is missing, and the File.Exists check below keeps
                        // the browser from navigating.
                        try
                        {
                            main_file_path = tempPath + "main.html";
                            if (File.Exists(main_file_path))
                            {
                                File.Delete(main_file_path);
                            }
                            using (StreamWriter sw = new StreamWriter(main_file_path, false, Encoding.UTF8))
                            {
                                sw.Write(main_str);
                                sw.Close();
                            }
                        }
                        catch { }
                        // Navigation happens only when main.html exists. Otherwise nothing new is
                        // shown for the item and the browser keeps the previous page, because the
                        // body-only branch is the last else of this chain and does not run here.
                        if (main_file_path != "" && File.Exists(main_file_path))
                        {
                            this.webBrowser1.Url = new Uri(main_file_path);
                            return;
                        }
                    }
                    else if (mapiMessage.MessageClass.ToLower().Contains("appointment"))
                    {
                        // Appointments get a shorter field list: start, end, location and subject,
                        // each added only when not empty.
                        string appointment_str = "";
                        // The item must convert to a MapiCalendar, or the cast throws.
                        MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                        string startDate = mapiCalendar.StartDate.ToString();
                        if (!string.IsNullOrEmpty(startDate))
                        {
                            appointment_str = appointment_str + "<b>StartDate : </b>" + startDate + "<br>";
                        }
                        string endDate = mapiCalendar.EndDate.ToString();
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            appointment_str = appointment_str + "<b>EndDate : </b>" + endDate + "<br>";
                        }
                        if (mapiCalendar.Location != null)
                        {
                            string location = mapiCalendar.Location;
                            if (!string.IsNullOrEmpty(location))
                            {
                                appointment_str = appointment_str + "<b>Location : </b>" + location + "<br>";
                            }
                        }
                        if (mapiCalendar.Subject != null)
                        {
                            string subject = mapiCalendar.Subject;
                            if (!string.IsNullOrEmpty(subject))
                            {
                                appointment_str = appointment_str + "<b>Subject : </b>" + subject + "<br>";
                            }
                        }
                        // Uses the same two-file layout as the contact branch and shares left.html
                        // and main.html with it, so whichever item was previewed last owns both
                        // files.
                        string temp_file_path = tempPath + "left.html";
                        if (File.Exists(temp_file_path))
                        {
                            File.Delete(temp_file_path);
                        }
                        using (StreamWriter sw = new StreamWriter(temp_file_path, false, Encoding.UTF8))
                        {
                            sw.Write(MarkOfTheWeb + appointment_str);
                            sw.Close();
                        }
                        string main_file_path = "";
                        string main_str = "<frameset cols=\"50%,*\">";
                        main_str = main_str + "<frame src=\"" + temp_file_path + "\">";
                        main_str = main_str + "<frame src=\"" + file_path + "\">";
                        main_str += "</frameset>";
                        try
                        {
                            main_file_path = tempPath + "main.html";
                            if (File.Exists(main_file_path))
                            {
                                File.Delete(main_file_path);
                            }
                            using (StreamWriter sw = new StreamWriter(main_file_path, false, Encoding.UTF8))
                            {
                                sw.Write(main_str);
                                sw.Close();
                            }
                        }
                        catch
                        {
                        }
                        // As for contacts, the item is shown only if main.html was written.
                        if (main_file_path != "" && File.Exists(main_file_path))
                        {
                            this.webBrowser1.Url = new Uri(main_file_path);
                            return;
                        }
                    }
                    else if (mapiMessage.MessageClass.ToLower().Contains("task"))
                    {
                        // Tasks list start date, due date and subject, each only when not empty.
                        string task_str = "";
                        // The item must convert to a MapiTask, or the cast throws.
                        MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                        string startDate = mapiTask.StartDate.ToString();
                        if (!string.IsNullOrEmpty(startDate))
                        {
                            task_str = task_str + "<b>StartDate : </b>" + startDate + "<br>";
                        }
                        string dueDate = mapiTask.DueDate.ToString();
                        if (!string.IsNullOrEmpty(dueDate))
                        {
                            task_str = task_str + "<b>DueDate : </b>" + dueDate + "<br>";
                        }
                        if (mapiTask.Subject != null)
                        {
                            string subject = mapiTask.Subject;
                            if (!string.IsNullOrEmpty(subject))
                            {
                                task_str = task_str + "<b>Subject : </b>" + subject + "<br>";
                            }
                        }
                        // Reuses the same left.html and main.html as the contact and appointment
                        // branches.
                        string temp_file_path = tempPath + "left.html";
                        if (File.Exists(temp_file_path))
                        {
                            File.Delete(temp_file_path);
                        }
                        using (StreamWriter sw = new StreamWriter(temp_file_path, false, Encoding.UTF8))
                        {
                            sw.Write(MarkOfTheWeb + task_str);
                            sw.Close();
                        }
                        string main_file_path = "";
                        string main_str = "<frameset cols=\"50%,*\">";
                        main_str = main_str + "<frame src=\"" + temp_file_path + "\">";
                        main_str = main_str + "<frame src=\"" + file_path + "\">";
                        main_str += "</frameset>";
                        try
                        {
                            main_file_path = tempPath + "main.html";
                            if (File.Exists(main_file_path))
                            {
                                File.Delete(main_file_path);
                            }
                            using (StreamWriter sw = new StreamWriter(main_file_path, false, Encoding.UTF8))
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
                            this.webBrowser1.Url = new Uri(main_file_path);
                            return;
                        }
                    }
                    else if (file_path != "" && File.Exists(file_path))
                    {
                        this.webBrowser1.Url = new Uri(file_path);
                    }
                }
            }
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            // The About button and the About menu item open the same address taken from product
            // data.
            OpenAddress(this.pd.pd_about_url);
        }

        /// <summary>
        /// Export opens only when an archive has been opened and it listed at least one file. The
        /// dialog is modal and receives the archive, the file and folder lists, the current folder
        /// and the options it needs.
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            if (this.sourceFileListData != null && this.sourceFileListData.Count > 0)
            {
                // Lists and the archive object are object references, not copies, so the dialog
                // works on the same lists and extractor as this form.
                SaveData saveData = new SaveData
                {
                    Owner = this,
                    tempPath = this.tempPath,
                    treeView = this.treeView1,
                    SoftwareAs = this.SoftwareAs,
                    SourceOLMPath = this.OLMFilePath,
                    FolderList = this.FolderList,
                    sourceFileListData = this.sourceFileListData,
                    currentFolderInfo = this.currentFolderInfo,
                    pd = this.pd,
                    olmfolderInfo = this.olmfolderInfo,
                    olmfileInfo = this.olmfileInfo,
                    zipfile = this.zipfile,
                    FileType = this.FileType,
                    IgnoreMetafile = this.IgnoreMetafile,
                    DestinationStoreName = this.DestinationStoreName,
                    StartPosition = FormStartPosition.CenterParent
                };
                saveData.FormClosed += delegate (object _, FormClosedEventArgs arg)
                {
                };
                // ShowDialog blocks until the dialog closes, so the user cannot change the
                // selection or open another archive while it is up.
                saveData.ShowDialog();
            }
        }

        private void toolStripButtonBuyNow_Click(object sender, EventArgs e)
        {
            // This toolbar button opens GMailMigration with the same state as the export dialog
            // plus lc.Plan. It does nothing until the tree has nodes, that is, until an archive is
            // open.
            if (this.treeView1.Nodes.Count == 0)
            {
                return;
            }
            GMailMigration gMailMigration = new GMailMigration
            {
                Owner = this,
                tempPath = this.tempPath,
                treeView = this.treeView1,
                SoftwareAs = this.SoftwareAs,
                SourceOLMPath = this.OLMFilePath,
                FolderList = this.FolderList,
                sourceFileListData = this.sourceFileListData,
                currentFolderInfo = this.currentFolderInfo,
                pd = this.pd,
                Plan = this.lc.Plan,
                olmfolderInfo = this.olmfolderInfo,
                olmfileInfo = this.olmfileInfo,
                zipfile = this.zipfile,
                FileType = this.FileType,
                IgnoreMetafile = this.IgnoreMetafile,
                DestinationStoreName = this.DestinationStoreName,
                StartPosition = FormStartPosition.CenterParent
            };
            gMailMigration.FormClosed += delegate (object _, FormClosedEventArgs arg)
            {
            };
            gMailMigration.ShowDialog();
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // The Help button opens pd_support_url, while the Software Help menu item opens
            // pd_helpurl, a separate entry.
            OpenAddress(this.pd.pd_support_url);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu items reuse the toolbar handlers with null arguments; neither the open handler
            // nor the export handler reads its arguments.
            this.toolStripButtonOpen_Click(null, null);
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonExport_Click(null, null);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenAddress(this.pd.pd_about_url);
        }

        private void buyNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Buy Now menu item opens the purchase address, unlike
            // toolStripButtonBuyNow_Click, which opens the migration dialog.
            OpenAddress(this.pd.pd_buyurl);
        }

        private void softwareHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenAddress(this.pd.pd_helpurl);
        }

        /// <summary>
        /// Shows the Office 365 login modally and copies its connection results into the form when
        /// it closes. ShowDialog returns only after FormClosed has run, so callers can test
        /// connecting_thread right after this call.
        /// </summary>
        private void ConnectToOffice365()
        {
            LoginOffice365 loginOffice365 = null;
            if (loginOffice365 == null)
            {
                loginOffice365 = new LoginOffice365();
                loginOffice365.Owner = this;
                loginOffice365.SERVER = "Office365";
                loginOffice365.StartPosition = FormStartPosition.CenterScreen;
                // Copies the client, mailbox list, user type, user name, connected flag and
                // access_paramiter unconditionally. Whatever the dialog left in them, cancelled or
                // not, replaces the form's values.
                loginOffice365.FormClosed += delegate (object _, FormClosedEventArgs param)
                {
                    if (loginOffice365 != null)
                    {
                        this.exchange_client = loginOffice365.exchange_client;
                        this.MailBoxList = loginOffice365.MailBoxList;
                        this.usertype = loginOffice365.usertype;
                        this.defaultusername = loginOffice365.username;
                        this.connecting_thread = loginOffice365.connecting_thread;
                        this.MailBoxList = loginOffice365.MailBoxList;
                        this.access_paramiter = loginOffice365.access_paramiter;
                    }
                    // The captured variable is cleared so this handler no longer refers to the
                    // closed dialog.
                    loginOffice365 = null;
                };
                loginOffice365.ShowDialog();
            }
        }

        /// <summary>
        /// Works like ConnectToOffice365 but for the Exchange login. It copies the same fields
        /// except access_paramiter, which keeps its earlier value.
        /// </summary>
        private void ConnectToExchangeServer()
        {
            LoginExchangeServer loginExchangeServer = null;
            if (loginExchangeServer == null)
            {
                loginExchangeServer = new LoginExchangeServer();
                loginExchangeServer.Owner = this;
                loginExchangeServer.SERVER = "Exhange";
                loginExchangeServer.StartPosition = FormStartPosition.CenterScreen;
                loginExchangeServer.FormClosed += delegate (object _, FormClosedEventArgs param)
                {
                    if (loginExchangeServer != null)
                    {
                        this.exchange_client = loginExchangeServer.exchange_client;
                        this.MailBoxList = loginExchangeServer.MailBoxList;
                        this.usertype = loginExchangeServer.usertype;
                        this.defaultusername = loginExchangeServer.username;
                        this.connecting_thread = loginExchangeServer.connecting_thread;
                        this.MailBoxList = loginExchangeServer.MailBoxList;
                    }
                    loginExchangeServer = null;
                };
                loginExchangeServer.ShowDialog();
            }
        }

        /// <summary>
        /// Exchange is reached through the Office 365 export path. After a successful Exchange
        /// login, connecting_thread is true, so toolStripButton1_Click skips its own login and
        /// opens the Office365 dialog with the Exchange client just stored.
        /// </summary>
        private void toolStripButtonExchange_Click(object sender, EventArgs e)
        {
            if (this.treeView1.Nodes.Count == 0)
            {
                return;
            }
            this.ConnectToExchangeServer();
            if (!this.connecting_thread)
            {
                return;
            }
            this.toolStripButton1_Click(sender, e);
        }

        /// <summary>
        /// Opens the Office365 dialog, first asking for an Office 365 login only when no connection
        /// is recorded. Once connecting_thread is true, later clicks reuse the stored client and
        /// mailbox list without asking again.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (this.treeView1.Nodes.Count == 0)
            {
                return;
            }
            if (!this.connecting_thread)
            {
                this.ConnectToOffice365();
            }
            if (!this.connecting_thread)
            {
                return;
            }
            // The dialog receives the connection state as well as the archive state.
            // access_paramiter is passed under the name _access_paramiter.
            Office365 office365 = new Office365
            {
                Owner = this,
                tempPath = this.tempPath,
                SoftwareAs = this.SoftwareAs,
                SourceOLMPath = this.OLMFilePath,
                FolderList = this.FolderList,
                exchange_client = this.exchange_client,
                connecting_thread = this.connecting_thread,
                MailBoxList = this.MailBoxList,
                defaultusername = this.defaultusername,
                usertype = this.usertype,
                sourceFileListData = this.sourceFileListData,
                currentFolderInfo = this.currentFolderInfo,
                pd = this.pd,
                Plan = this.lc.Plan,
                olmfolderInfo = this.olmfolderInfo,
                olmfileInfo = this.olmfileInfo,
                zipfile = this.zipfile,
                FileType = this.FileType,
                IgnoreMetafile = this.IgnoreMetafile,
                _access_paramiter = this.access_paramiter,
                DestinationStoreName = this.DestinationStoreName,
                StartPosition = FormStartPosition.CenterParent
            };
            office365.FormClosed += delegate (object _, FormClosedEventArgs arg)
            {
            };
            office365.ShowDialog();
        }

        private void button1Stop_Click(object sender, EventArgs e)
        {
            // Only sets a flag. The loading loop in treeView1_AfterSelect checks it before each
            // item, and the click is seen mid-load because that loop calls Application.DoEvents.
            this.stop_process = true;
        }

        private void outlookBar1_Load(object sender, EventArgs e)
        {
        }

        private void exportListItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exports the rows now in the list and opens only when the list has rows. The dialog
            // gets the list control itself, the selected folder's node text as SelectedFolder and
            // its archive path as folderClass.
            if (this.objectListView1.Items.Count != 0)
            {
                RightExportItems rightExportItems = new RightExportItems
                {
                    Owner = this,
                    tempPath = this.tempPath,
                    folderClass = this.folderClass,
                    SoftwareAs = this.SoftwareAs,
                    OLMFilePath = this.OLMFilePath,
                    objectListView1 = this.objectListView1,
                    pd = this.pd,
                    SelectedFolder = this.SelectedFolder,
                    DestinationStoreName = this.DestinationStoreName,
                    StartPosition = FormStartPosition.CenterScreen
                };
                rightExportItems.FormClosed += delegate (object _, FormClosedEventArgs arg)
                {
                };
                rightExportItems.ShowDialog();
            }
        }

        private void addOfflineFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // tempPath is the NormeVo folder under the system temp folder. It ends with a
            // separator so other code can append file names directly, as in tempPath +
            // "main.html".
            this.tempPath = Path.Combine(Path.GetTempPath(), "NormeVo") + Path.DirectorySeparatorChar;
            // CreateDirectory does nothing when the folder already exists, so later starts reuse
            // it.
            Directory.CreateDirectory(this.tempPath);
            this.olmreader = new OLMFileReader { tempPath = this.tempPath };
            // The reader is also the current source; OLMMessagePreView reads
            // CurrentSource.isFolderSelectionOption to decide which path to load.
            this.CurrentSource = this.olmreader;
            this.pd = ProductData.Load();
            this.lc = new LicenseData();
            // One 16 by 16 image list serves both listView1 views, and IconListManager adds
            // attachment icons to it, so an icon added once shows in either view.
            ImageList attachmentIcons = new ImageList { ImageSize = new System.Drawing.Size(16, 16) };
            this.listView1.SmallImageList = attachmentIcons;
            this.listView1.LargeImageList = attachmentIcons;
            this._iconListManager = new IconListManager(attachmentIcons);
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The first filter entry is the default, so .tgz files are listed unless the user
                // picks All files.
                openFileDialog.Filter = "Zimbra export (*.tgz)|*.tgz|All files (*.*)|*.*";
                openFileDialog.Title = "Open a Zimbra export";
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.OpenZimbraArchive(openFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Opens a Zimbra .tgz export and shows its folders in the tree.
        /// </summary>
        /// <param name="fileName">the archive's path</param>
        private void OpenZimbraArchive(string fileName)
        {
            SevenZipExtractor archive;
            try
            {
                // The extractor is created before any form state changes, so a file it cannot open
                // leaves the current archive, tree and lists as they were.
                archive = new SevenZipExtractor(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The file is not a Zimbra archive:\n" + ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The same extractor is shared by the form, the reader and the dialogs opened later.
            // The archive name without its extension becomes DestinationStoreName.
            this.zipfile = archive;
            this.olmreader.zipfile = archive;
            this.OLMFilePath = fileName;
            this.DestinationStoreName = Path.GetFileNameWithoutExtension(fileName);
            // Fresh lists replace the old ones. sourceFileListData and olmfileInfo receive one
            // entry per file, in the same order; olmfolderInfo receives one per folder node, kept
            // in step with FolderList by AddFolderNode.
            this.sourceFileListData = new List<xFileInfo>();
            this.olmfileInfo = new List<OLMFileInfo>();
            this.olmfolderInfo = new List<OLMFolderInfo>();
            this.FolderList = new List<TreeNodeCls>();
            this.objectListView1.ClearObjects();
            // BeginUpdate holds repainting while nodes are added, and EndUpdate below redraws
            // once.
            this.treeView1.BeginUpdate();
            this.treeView1.Nodes.Clear();
            // Check boxes let folders be chosen; treeView1_AfterCheck carries a check down to
            // child folders.
            this.treeView1.CheckBoxes = true;
            // The root node shows the archive's file name and has no Tag, so selecting it loads no
            // items.
            TreeNode root = new TreeNode(Path.GetFileName(fileName));
            this.treeView1.Nodes.Add(root);
            foreach (ArchiveFileInfo entry in archive.ArchiveFileData)
            {
                // Entry names are normalised to forward slashes without leading or trailing
                // slashes: an entry named \Inbox\1.eml becomes Inbox/1.eml.
                string entryPath = entry.FileName.Replace('\\', '/').Trim('/');
                // A directory entry is its own folder. For a file, the folder is the part before
                // the last slash, found by converting to the platform separator for
                // Path.GetDirectoryName and back. Inbox/1.eml gives Inbox; a file at the top, such
                // as 1.eml, gives an empty string, and AddFolderNode then returns the root.
                string folderPath = entry.IsDirectory ? entryPath : Path.GetDirectoryName(entryPath.Replace('/', Path.DirectorySeparatorChar)).Replace(Path.DirectorySeparatorChar, '/');
                // Folders are added for files too, so a folder appears even when the archive has
                // no separate directory entry for it.
                this.AddFolderNode(root, folderPath);
                // Only files become items; directories exist only as tree nodes.
                if (!entry.IsDirectory)
                {
                    this.sourceFileListData.Add(new xFileInfo { entry = entry, FilePath = entryPath });
                    this.olmfileInfo.Add(new OLMFileInfo { FullFilePath = entryPath });
                }
            }
            root.Expand();
            this.treeView1.EndUpdate();
        }

        /// <summary>
        /// Finds or adds the node of an archive folder, with the nodes of its parents.
        /// </summary>
        private TreeNode AddFolderNode(TreeNode root, string folderPath)
        {
            // An empty path means the archive's top level, which is the root node. This also ends
            // the recursion over parent paths.
            if (string.IsNullOrEmpty(folderPath))
            {
                return root;
            }
            // Looking the path up first makes repeated calls for one folder return the same node,
            // so a folder named by many entries is added once.
            TreeNodeCls known = this.FolderList.Find(f => f.FullPath == folderPath);
            if (known != null)
            {
                return known.TreeNode;
            }
            // The parent path is everything before the last slash, and the parent node is made
            // first by recursion. For Inbox/Work, slash is 5, so the parent is Inbox; Inbox has no
            // slash, so its parent path is empty and it hangs under the root. The new node is
            // named Work.
            int slash = folderPath.LastIndexOf('/');
            TreeNode parent = this.AddFolderNode(root, slash < 0 ? "" : folderPath.Substring(0, slash));
            string name = folderPath.Substring(slash + 1);
            string imageKey = FolderImageKey(name);
            // The Tag holds the full folder path, which treeView1_AfterSelect reads as a string to
            // find the folder's items.
            TreeNode node = new TreeNode(name) { Tag = folderPath, ImageKey = imageKey, SelectedImageKey = imageKey };
            parent.Nodes.Add(node);
            this.FolderList.Add(new TreeNodeCls { FullPath = folderPath, TreeNode = node });
            // A blank folder record is added for each node so that olmfolderInfo has as many
            // entries as FolderList.
            this.olmfolderInfo.Add(new OLMFolderInfo());
            return node;
        }

        /// <summary>
        /// The icon of a folder in imageList1, chosen by the folder's name.
        /// </summary>
        private static string FolderImageKey(string folderName)
        {
            // Matches the folder's own name case-insensitively through ToLower, so Inbox and INBOX
            // both give INBOX.ico. A subfolder such as Inbox/Work is matched on Work and gets
            // personal.ico.
            switch (folderName.ToLower())
            {
                case "inbox": return "INBOX.ico";
                case "drafts": return "DRAFT.ico";
                case "junk": return "JUNKMAIL.ico";
                case "trash": return "DELETED.ico";
                case "contacts": return "CONTACTS.ico";
                case "calendar": return "CALENDAR.ico";
                case "tasks": return "TASK.ico";
                case "notes": return "NOTES.ico";
                case "journal": return "JOURNAL.ico";
                default: return "personal.ico";
            }
        }

        /// <summary>
        /// Pushes a parent's check state to its direct children. Setting a child's Checked raises
        /// AfterCheck for that child, so the change walks down the whole subtree. Children already
        /// in that state are left alone, so they and their subtrees raise no event.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
            {
                if (child.Checked != e.Node.Checked)
                {
                    child.Checked = e.Node.Checked;
                }
            }
        }

        /// <summary>
        /// Loads the items of the selected folder into objectListView1, one row per item.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.objectListView1.ClearObjects();
            // Nodes tagged with a UserMailBoxFolder are handled by ShowImapFolder. Archive folders
            // carry their path string as Tag, and nodes with neither, like the root, leave the
            // list empty.
            if (e.Node.Tag is UserMailBoxFolder)
            {
                this.ShowImapFolder((UserMailBoxFolder)e.Node.Tag);
                return;
            }
            string folderPath = e.Node.Tag as string;
            if (folderPath == null || this.sourceFileListData == null)
            {
                return;
            }
            // The node text, the folder path and a new folder record are stored for the
            // export-items dialog and for objectListView1_SelectedIndexChanged, which tests
            // currentFolderInfo.MessageList to pick the preview method.
            this.SelectedFolder = e.Node.Text;
            this.folderClass = folderPath;
            this.currentFolderInfo = new OLMFolderInfo();
            List<xFileInfo> itemFiles = ZimbraItems.FolderItems(this.sourceFileListData, folderPath);
            // When the folder holds no items, the list stays empty and the progress panel is never
            // shown.
            if (itemFiles.Count == 0)
            {
                return;
            }
            // The stop flag is reset for each load, so a Stop from an earlier load does not cut
            // this one short.
            this.stop_process = false;
            // The panel, the Stop button and the spinner are visible only while the loop below
            // runs.
            this.Progresspanel6.Visible = true;
            this.button1Stop.Visible = true;
            this.loadingCircle.Active = true;
            this.treeView1.Capture = false;
            // The loop pairs files[i] with itemFiles[i], so it needs Extract to return the files
            // in item order, at least one per item.
            List<string> files = ZimbraItems.Extract(this.olmreader, itemFiles);
            // The loop stops before the next item once stop_process is set; rows already added
            // stay in the list.
            for (int i = 0; i < itemFiles.Count && !this.stop_process; i++)
            {
                // i counts from zero, so the text shows i + 1: with 3 items it reads 1 of 3, 2 of
                // 3, then 3 of 3.
                this.loadingStatus.Text = "Please wait ... Loading Message " + (i + 1) + " of " + itemFiles.Count;
                // DoEvents lets the label repaint and lets a click on Stop run between items,
                // since this whole loop runs on the UI thread.
                Application.DoEvents();
                string file = files[i];
                // no keeps the item's position in the folder; emlfilepath is the extracted file
                // that OLMMessagePreView loads later.
                clsMessageHeader header = new clsMessageHeader { entry = itemFiles[i].entry, emlfilepath = file, no = i };
                // Files ending in .eml, in any letter case, are parsed as messages to fill the
                // From, Subject and Date columns; any other file is read as metadata.
                if (Path.GetExtension(file).ToLower() == ".eml")
                {
                    MapiMessage mapiMessage = this.olmreader.LoadZimbraMessage(file);
                    header.szFrom = string.IsNullOrEmpty(mapiMessage.SenderEmailAddress) ? mapiMessage.SenderName : mapiMessage.SenderName + "<" + mapiMessage.SenderEmailAddress + ">";
                    header.szSubject = mapiMessage.Subject;
                    header.szDate = mapiMessage.DeliveryTime.ToString();
                }
                else
                {
                    try
                    {
                        // For metadata items, the From, Subject and Date columns come from its
                        // sender, subject and date fields.
                        MetaParentNode metaData = this.olmreader.LoadZimbraMetaData(file);
                        header.szFrom = this.olmreader.GetDataMetaRootNode(metaData.Metadata, "sender");
                        header.szSubject = this.olmreader.GetDataMetaRootNode(metaData.Metadata, "subject");
                        string date = this.olmreader.GetDataMetaRootNode(metaData.Metadata, "date");
                        // The date field is parsed as a whole number for FromUnixTime, and an
                        // empty field gives an empty date. Any failure, such as a date that is not
                        // a whole number or metadata that does not load, leaves the row with
                        // whatever fields were set before it.
                        header.szDate = string.IsNullOrEmpty(date) ? "" : this.olmreader.FromUnixTime(long.Parse(date)).ToString();
                    }
                    catch
                    {
                    }
                }
                // Rows are added one at a time, so they appear while loading continues.
                this.objectListView1.AddObjects(new[] { header });
            }
            // The progress controls are hidden after the loop, whether it finished or was stopped.
            this.loadingCircle.Active = false;
            this.button1Stop.Visible = false;
            this.Progresspanel6.Visible = false;
        }

        /// <summary>
        /// Jumps to a folder from the outlook bar. The button text is mapped to the icon that
        /// FolderImageKey gives such folders, and the first folder with that icon, in creation
        /// order, is selected. That selection raises treeView1_AfterSelect, which loads the folder.
        /// A null button or unknown text maps to JOURNAL.ico; if no folder has the icon, nothing
        /// happens.
        /// </summary>
        private void outlookBar1_Click(object sender, OutlookBar.ButtonClickEventArgs e)
        {
            string imageKey;
            switch (e.Button == null ? "" : e.Button.Text)
            {
                case "Mails": imageKey = "INBOX.ico"; break;
                case "Contacts": imageKey = "CONTACTS.ico"; break;
                case "Calendar": imageKey = "CALENDAR.ico"; break;
                case "Tasks": imageKey = "TASK.ico"; break;
                case "Notes": imageKey = "NOTES.ico"; break;
                default: imageKey = "JOURNAL.ico"; break;
            }
            TreeNodeCls folder = this.FolderList.Find(f => f.TreeNode.ImageKey == imageKey);
            if (folder != null)
            {
                // Mouse capture on the bar is released before the selection change starts the
                // folder load.
                this.outlookBar1.Capture = false;
                this.treeView1.SelectedNode = folder.TreeNode;
            }
        }

        /// <summary>
        /// Shows the clicked row: rows from an IMAP folder go to IMAPMailView, rows from the
        /// archive to OLMMessagePreView. The choice reads currentFolderInfo.MessageList, so
        /// currentFolderInfo must be set, as treeView1_AfterSelect does for archive folders.
        /// </summary>
        private void objectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            clsMessageHeader header = this.objectListView1.SelectedObject as clsMessageHeader;
            // When no row is selected, for example after the list was cleared, there is nothing to
            // show.
            if (header == null)
            {
                return;
            }
            if (this.currentFolderInfo.MessageList != null)
            {
                this.IMAPMailView(header);
            }
            else
            {
                this.OLMMessagePreView(header);
            }
        }

        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            // using disposes the registration dialog once ShowDialog returns.
            using (Registration registration = new Registration { lc = this.lc, Owner = this, StartPosition = FormStartPosition.CenterParent })
            {
                registration.ShowDialog();
            }
        }

        /// <summary>
        /// Opens an address in the default browser; under Linux through xdg-open, since Mono's
        /// shell execute does not open addresses there.
        /// </summary>
        private static void OpenAddress(string address)
        {
            // The runtime reports PlatformID.Unix there; on Windows the address goes straight to
            // Process.Start.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", address);
            }
            else
            {
                Process.Start(address);
            }
        }

        private void toolStripButtonExit_Click(object sender, EventArgs e)
        {
            // The Exit button and the Exit menu item both close the form.
            Close();
        }

        /// <summary>
        /// Put at the top of each preview page that holds the item's own text, so that the browser opens
        /// the page in the Internet zone, not with the rights of a file of this machine.
        /// </summary>
        private const string MarkOfTheWeb = "<!-- saved from url=(0014)about:internet -->\r\n";

        /// <summary>
        /// Writes an attachment's bytes to a file.
        /// </summary>
        private void ByteArrayToFile(string fileName, byte[] byteArray)
        {
            // WriteAllBytes creates the file or replaces an existing one, and it throws on a null
            // array or a bad path. OLMMessagePreView catches that and lists the attachment without
            // an icon.
            File.WriteAllBytes(fileName, byteArray);
        }

        /// <summary>
        /// Turns an RTF body into HTML.
        /// </summary>
        private string HTMLFromRtf(string rtf)
        {
            // Null or empty RTF gives an empty string without calling RtfPipe, so the preview
            // still writes a page.
            return string.IsNullOrEmpty(rtf) ? "" : RtfPipe.Rtf.ToHtml(rtf);
        }
    }
}
