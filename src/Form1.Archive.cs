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
        private void OLMMessagePreView(clsMessageHeader tempobj)
        {
            if (tempobj.entry.FileName != null || !string.IsNullOrEmpty(tempobj.cPath))
            {
                this.olmreader.olmfileInfo = this.olmfileInfo;
                MapiMessage mapiMessage = null;
                if (this.CurrentSource.isFolderSelectionOption)
                {
                    mapiMessage = this.olmreader.LoadZimbraMessage(tempobj.cPath);
                }
                else
                {
                    mapiMessage = this.olmreader.LoadZimbraMessage(tempobj.emlfilepath);
                }
                this.listView1.Items.Clear();
                if (mapiMessage != null)
                {
                    string text = "";
                    string text2 = "";
                    string text3 = "";
                    string text4 = "";
                    string text5 = "";
                    text5 = mapiMessage.SenderName;
                    if (!(mapiMessage.SenderEmailAddress == "") && mapiMessage.SenderEmailAddress != null)
                    {
                        text5 = text5 + "<" + mapiMessage.SenderEmailAddress + ">";
                    }
                    text4 = mapiMessage.Subject;
                    try
                    {
                        foreach (MapiRecipient mapiRecipient in mapiMessage.Recipients)
                        {
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_TO)
                            {
                                text = text + mapiRecipient.DisplayName + "<" + mapiRecipient.EmailAddress + ">,";
                            }
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_CC)
                            {
                                text2 = text2 + mapiRecipient.DisplayName + "<" + mapiRecipient.EmailAddress + ">,";
                            }
                            if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_BCC)
                            {
                                text3 = text3 + mapiRecipient.DisplayName + "<" + mapiRecipient.EmailAddress + ">,";
                            }
                        }
                    }
                    catch { }
                    this.LFrom.Text = text5;
                    this.LSubject.Text = text4;
                    this.LDate.Text = mapiMessage.DeliveryTime.ToString();
                    this.textBoxszTo.Text = text;
                    this.textBoxszCc.Text = text2;
                    if (mapiMessage.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment mapiAttachment in mapiMessage.Attachments)
                        {
                            string attachmentName = string.IsNullOrEmpty(mapiAttachment.FileName) ? mapiAttachment.DisplayName : mapiAttachment.FileName;
                            try
                            {
                                string text6 = string.Concat(new string[]
                                    {
                                    Path.GetTempPath(),
                                    Path.GetFileName(attachmentName)});
                                this.ByteArrayToFile(text6, mapiAttachment.BinaryData);
                                this.listView1.Items.Add(attachmentName, this._iconListManager.AddFileIcon(text6));
                            }
                            catch
                            {
                                this.listView1.Items.Add(attachmentName);
                            }
                        }
                    }
                    string text7 = Path.GetTempPath();
                    if (mapiMessage.BodyType == BodyContentType.Html)
                    {
                        text7 += "temp.html";
                        File.WriteAllText(text7, MarkOfTheWeb + mapiMessage.BodyHtml);
                    }
                    else if (mapiMessage.BodyType == BodyContentType.PlainText)
                    {
                        text7 += "temp.txt";
                        File.WriteAllText(text7, mapiMessage.Body);
                    }
                    else
                    {
                        text7 += "temp.html";
                        File.WriteAllText(text7, MarkOfTheWeb + this.HTMLFromRtf(mapiMessage.BodyRtf));
                    }
                    if (mapiMessage.MessageClass.ToLower().Contains("contact"))
                    {
                        string text8 = "";
                        new MapiContact();
                        MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        string displayName = mapiContact.NameInfo.DisplayName;
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            text8 = text8 + "<b>DisplayName : </b>" + displayName + "<br>";
                        }
                        string companyName = mapiContact.ProfessionalInfo.CompanyName;
                        if (!string.IsNullOrEmpty(companyName))
                        {
                            text8 = text8 + "<b>CompanyName : </b>" + companyName + "<br>";
                        }
                        string departmentName = mapiContact.ProfessionalInfo.DepartmentName;
                        if (!string.IsNullOrEmpty(departmentName))
                        {
                            text8 = text8 + "<b>DepartmentName : </b>" + departmentName + "<br>";
                        }
                        string managerName = mapiContact.ProfessionalInfo.ManagerName;
                        if (!string.IsNullOrEmpty(managerName))
                        {
                            text8 = text8 + "<b>ManagerName : </b>" + managerName + "<br>";
                        }
                        string officeLocation = mapiContact.ProfessionalInfo.OfficeLocation;
                        if (!string.IsNullOrEmpty(officeLocation))
                        {
                            text8 = text8 + "<b>OfficeLocation : </b>" + officeLocation + "<br>";
                        }
                        string profession = mapiContact.ProfessionalInfo.Profession;
                        if (!string.IsNullOrEmpty(profession))
                        {
                            text8 = text8 + "<b>Profession : </b>" + profession + "<br>";
                        }
                        string title = mapiContact.ProfessionalInfo.Title;
                        if (!string.IsNullOrEmpty(title))
                        {
                            text8 = text8 + "<b>Title : </b>" + title + "<br>";
                        }
                        string assistant = mapiContact.ProfessionalInfo.Assistant;
                        if (!string.IsNullOrEmpty(assistant))
                        {
                            text8 = text8 + "<b>Assistant : </b>" + assistant + "<br>";
                        }
                        string personalHomePage = mapiContact.PersonalInfo.PersonalHomePage;
                        if (!string.IsNullOrEmpty(personalHomePage))
                        {
                            text8 = text8 + "<b>PersonalHomePage : </b>" + personalHomePage + "<br>";
                        }
                        string businessHomePage = mapiContact.PersonalInfo.BusinessHomePage;
                        if (!string.IsNullOrEmpty(businessHomePage))
                        {
                            text8 = text8 + "<b>BusinessHomePage : </b>" + businessHomePage + "<br>";
                        }
                        string spouseName = mapiContact.PersonalInfo.SpouseName;
                        if (!string.IsNullOrEmpty(spouseName))
                        {
                            text8 = text8 + "<b>SpouseName : </b>" + spouseName + "<br>";
                        }
                        string address = mapiContact.PhysicalAddresses.HomeAddress.Address;
                        if (!string.IsNullOrEmpty(address))
                        {
                            text8 = text8 + "<b>HomeAddress_Address : </b>" + address + "<br>";
                        }
                        string city = mapiContact.PhysicalAddresses.HomeAddress.City;
                        if (!string.IsNullOrEmpty(city))
                        {
                            text8 = text8 + "<b>HomeAddress_City : </b>" + city + "<br>";
                        }
                        string country = mapiContact.PhysicalAddresses.HomeAddress.Country;
                        if (!string.IsNullOrEmpty(country))
                        {
                            text8 = text8 + "<b>HomeAddress_Country : </b>" + country + "<br>";
                        }
                        string countryCode = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                        if (!string.IsNullOrEmpty(countryCode))
                        {
                            text8 = text8 + "<b>HomeAddress_CountryCode : </b>" + countryCode + "<br>";
                        }
                        string postalCode = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                        if (!string.IsNullOrEmpty(postalCode))
                        {
                            text8 = text8 + "<b>HomeAddress_PostalCode : </b>" + postalCode + "<br>";
                        }
                        string postOfficeBox = mapiContact.PhysicalAddresses.HomeAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(postOfficeBox))
                        {
                            text8 = text8 + "<b>HomeAddress_PostOfficeBox : </b>" + postOfficeBox + "<br>";
                        }
                        string stateOrProvince = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(stateOrProvince))
                        {
                            text8 = text8 + "<b>HomeAddress_StateOrProvince : </b>" + stateOrProvince + "<br>";
                        }
                        string street = mapiContact.PhysicalAddresses.HomeAddress.Street;
                        if (!string.IsNullOrEmpty(street))
                        {
                            text8 = text8 + "<b>HomeAddress_Street : </b>" + street + "<br>";
                        }
                        string address2 = mapiContact.PhysicalAddresses.WorkAddress.Address;
                        if (!string.IsNullOrEmpty(address2))
                        {
                            text8 = text8 + "<b>WorkAddress_Address : </b>" + address2 + "<br>";
                        }
                        string city2 = mapiContact.PhysicalAddresses.WorkAddress.City;
                        if (!string.IsNullOrEmpty(city2))
                        {
                            text8 = text8 + "<b>WorkAddress_City : </b>" + city2 + "<br>";
                        }
                        string country2 = mapiContact.PhysicalAddresses.WorkAddress.Country;
                        if (!string.IsNullOrEmpty(country2))
                        {
                            text8 = text8 + "<b>WorkAddress_Country : </b>" + country2 + "<br>";
                        }
                        string countryCode2 = mapiContact.PhysicalAddresses.WorkAddress.CountryCode;
                        if (!string.IsNullOrEmpty(countryCode2))
                        {
                            text8 = text8 + "<b>WorkAddress_CountryCode : </b>" + countryCode2 + "<br>";
                        }
                        string postalCode2 = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                        if (!string.IsNullOrEmpty(postalCode2))
                        {
                            text8 = text8 + "<b>WorkAddress_PostalCode : </b>" + postalCode2 + "<br>";
                        }
                        string postOfficeBox2 = mapiContact.PhysicalAddresses.WorkAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(postOfficeBox2))
                        {
                            text8 = text8 + "<b>WorkAddress_PostOfficeBox : </b>" + postOfficeBox2 + "<br>";
                        }
                        string stateOrProvince2 = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(stateOrProvince2))
                        {
                            text8 = text8 + "<b>WorkAddress_StateOrProvince : </b>" + stateOrProvince2 + "<br>";
                        }
                        string street2 = mapiContact.PhysicalAddresses.WorkAddress.Street;
                        if (!string.IsNullOrEmpty(street2))
                        {
                            text8 = text8 + "<b>WorkAddress_Street : </b>" + street2 + "<br>";
                        }
                        string address3 = mapiContact.PhysicalAddresses.OtherAddress.Address;
                        if (!string.IsNullOrEmpty(address3))
                        {
                            text8 = text8 + "<b>OtherAddress_Address : </b>" + address3 + "<br>";
                        }
                        string city3 = mapiContact.PhysicalAddresses.OtherAddress.City;
                        if (!string.IsNullOrEmpty(city3))
                        {
                            text8 = text8 + "<b>OtherAddress_City : </b>" + city3 + "<br>";
                        }
                        string country3 = mapiContact.PhysicalAddresses.OtherAddress.Country;
                        if (!string.IsNullOrEmpty(country3))
                        {
                            text8 = text8 + "<b>OtherAddress_Country : </b>" + country3 + "<br>";
                        }
                        string countryCode3 = mapiContact.PhysicalAddresses.OtherAddress.CountryCode;
                        if (!string.IsNullOrEmpty(countryCode3))
                        {
                            text8 = text8 + "<b>OtherAddress_CountryCode : </b>" + countryCode3 + "<br>";
                        }
                        string postalCode3 = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                        if (!string.IsNullOrEmpty(postalCode3))
                        {
                            text8 = text8 + "<b>OtherAddress_PostalCode : </b>" + postalCode3 + "<br>";
                        }
                        string postOfficeBox3 = mapiContact.PhysicalAddresses.OtherAddress.PostOfficeBox;
                        if (!string.IsNullOrEmpty(postOfficeBox3))
                        {
                            text8 = text8 + "<b>OtherAddress_PostOfficeBox : </b>" + postOfficeBox3 + "<br>";
                        }
                        string stateOrProvince3 = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                        if (!string.IsNullOrEmpty(stateOrProvince3))
                        {
                            text8 = text8 + "<b>OtherAddress_StateOrProvince : </b>" + stateOrProvince3 + "<br>";
                        }
                        string street3 = mapiContact.PhysicalAddresses.OtherAddress.Street;
                        if (!string.IsNullOrEmpty(street3))
                        {
                            text8 = text8 + "<b>OtherAddress_Street : </b>" + street3 + "<br>";
                        }
                        string displayName2 = mapiContact.ElectronicAddresses.Email1.DisplayName;
                        if (!string.IsNullOrEmpty(displayName2))
                        {
                            text8 = text8 + "<b>Email1_DisplayName : </b>" + displayName2 + "<br>";
                        }
                        string emailAddress = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                        if (!string.IsNullOrEmpty(emailAddress))
                        {
                            text8 = text8 + "<b>Email1_EmailAddress : </b>" + emailAddress + "<br>";
                        }
                        string displayName3 = mapiContact.ElectronicAddresses.Email2.DisplayName;
                        if (!string.IsNullOrEmpty(displayName3))
                        {
                            text8 = text8 + "<b>Email2_DisplayName : </b>" + displayName3 + "<br>";
                        }
                        string emailAddress2 = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                        if (!string.IsNullOrEmpty(emailAddress2))
                        {
                            text8 = text8 + "<b>Email2_EmailAddress : </b>" + emailAddress2 + "<br>";
                        }
                        string displayName4 = mapiContact.ElectronicAddresses.Email3.DisplayName;
                        if (!string.IsNullOrEmpty(displayName4))
                        {
                            text8 = text8 + "<b>Email3_DisplayName : </b>" + displayName4 + "<br>";
                        }
                        string emailAddress3 = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                        if (!string.IsNullOrEmpty(emailAddress3))
                        {
                            text8 = text8 + "<b>Email3_EmailAddress : </b>" + emailAddress3 + "<br>";
                        }
                        string assistantTelephoneNumber = mapiContact.Telephones.AssistantTelephoneNumber;
                        if (!string.IsNullOrEmpty(assistantTelephoneNumber))
                        {
                            text8 = text8 + "<b>AssistantTelephoneNumber : </b>" + assistantTelephoneNumber + "<br>";
                        }
                        string business2TelephoneNumber = mapiContact.Telephones.Business2TelephoneNumber;
                        if (!string.IsNullOrEmpty(business2TelephoneNumber))
                        {
                            text8 = text8 + "<b>Business2TelephoneNumber : </b>" + business2TelephoneNumber + "<br>";
                        }
                        string businessTelephoneNumber = mapiContact.Telephones.BusinessTelephoneNumber;
                        if (!string.IsNullOrEmpty(businessTelephoneNumber))
                        {
                            text8 = text8 + "<b>BusinessTelephoneNumber : </b>" + businessTelephoneNumber + "<br>";
                        }
                        string callbackTelephoneNumber = mapiContact.Telephones.CallbackTelephoneNumber;
                        if (!string.IsNullOrEmpty(callbackTelephoneNumber))
                        {
                            text8 = text8 + "<b>CallbackTelephoneNumber : </b>" + callbackTelephoneNumber + "<br>";
                        }
                        string faxNumber = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                        if (!string.IsNullOrEmpty(faxNumber))
                        {
                            text8 = text8 + "<b>HomeFax_FaxNumber : </b>" + faxNumber + "<br>";
                        }
                        string faxNumber2 = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                        if (!string.IsNullOrEmpty(faxNumber2))
                        {
                            text8 = text8 + "<b>BusinessFax_FaxNumber : </b>" + faxNumber2 + "<br>";
                        }
                        string carTelephoneNumber = mapiContact.Telephones.CarTelephoneNumber;
                        if (!string.IsNullOrEmpty(carTelephoneNumber))
                        {
                            text8 = text8 + "<b>CarTelephoneNumber : </b>" + carTelephoneNumber + "<br>";
                        }
                        string companyMainTelephoneNumber = mapiContact.Telephones.CompanyMainTelephoneNumber;
                        if (!string.IsNullOrEmpty(companyMainTelephoneNumber))
                        {
                            text8 = text8 + "<b>CompanyMainTelephoneNumber : </b>" + companyMainTelephoneNumber + "<br>";
                        }
                        string home2TelephoneNumber = mapiContact.Telephones.Home2TelephoneNumber;
                        if (!string.IsNullOrEmpty(home2TelephoneNumber))
                        {
                            text8 = text8 + "<b>Home2TelephoneNumber : </b>" + home2TelephoneNumber + "<br>";
                        }
                        string homeTelephoneNumber = mapiContact.Telephones.HomeTelephoneNumber;
                        if (!string.IsNullOrEmpty(homeTelephoneNumber))
                        {
                            text8 = text8 + "<b>HomeTelephoneNumber : </b>" + homeTelephoneNumber + "<br>";
                        }
                        string isdnNumber = mapiContact.Telephones.IsdnNumber;
                        if (!string.IsNullOrEmpty(isdnNumber))
                        {
                            text8 = text8 + "<b>IsdnNumber : </b>" + isdnNumber + "<br>";
                        }
                        string mobileTelephoneNumber = mapiContact.Telephones.MobileTelephoneNumber;
                        if (!string.IsNullOrEmpty(mobileTelephoneNumber))
                        {
                            text8 = text8 + "<b>MobileTelephoneNumber : </b>" + mobileTelephoneNumber + "<br>";
                        }
                        string otherTelephoneNumber = mapiContact.Telephones.OtherTelephoneNumber;
                        if (!string.IsNullOrEmpty(otherTelephoneNumber))
                        {
                            text8 = text8 + "<b>OtherTelephoneNumber : </b>" + otherTelephoneNumber + "<br>";
                        }
                        string pagerTelephoneNumber = mapiContact.Telephones.PagerTelephoneNumber;
                        if (!string.IsNullOrEmpty(pagerTelephoneNumber))
                        {
                            text8 = text8 + "<b>PagerTelephoneNumber : </b>" + pagerTelephoneNumber + "<br>";
                        }
                        string primaryTelephoneNumber = mapiContact.Telephones.PrimaryTelephoneNumber;
                        if (!string.IsNullOrEmpty(primaryTelephoneNumber))
                        {
                            text8 = text8 + "<b>PrimaryTelephoneNumber : </b>" + primaryTelephoneNumber + "<br>";
                        }
                        string radioTelephoneNumber = mapiContact.Telephones.RadioTelephoneNumber;
                        if (!string.IsNullOrEmpty(radioTelephoneNumber))
                        {
                            text8 = text8 + "<b>RadioTelephoneNumber : </b>" + radioTelephoneNumber + "<br>";
                        }
                        string telexNumber = mapiContact.Telephones.TelexNumber;
                        if (!string.IsNullOrEmpty(telexNumber))
                        {
                            text8 = text8 + "<b>TelexNumber : </b>" + telexNumber + "<br>";
                        }
                        string ttyTddPhoneNumber = mapiContact.Telephones.TtyTddPhoneNumber;
                        if (!string.IsNullOrEmpty(ttyTddPhoneNumber))
                        {
                            text8 = text8 + "<b>TtyTddPhoneNumber : </b>" + ttyTddPhoneNumber + "<br>";
                        }
                        string initials = mapiContact.NameInfo.Initials;
                        if (!string.IsNullOrEmpty(initials))
                        {
                            text8 = text8 + "<b>Initials : </b>" + initials + "<br>";
                        }
                        string nickname = mapiContact.NameInfo.Nickname;
                        if (!string.IsNullOrEmpty(nickname))
                        {
                            text8 = text8 + "<b>Nickname : </b>" + nickname + "<br>";
                        }
                        string givenName = mapiContact.NameInfo.GivenName;
                        if (!string.IsNullOrEmpty(givenName))
                        {
                            text8 = text8 + "<b>First Name : </b>" + givenName + "<br>";
                        }
                        string middleName = mapiContact.NameInfo.MiddleName;
                        if (!string.IsNullOrEmpty(middleName))
                        {
                            text8 = text8 + "<b>Middle Name : </b>" + middleName + "<br>";
                        }
                        string surname = mapiContact.NameInfo.Surname;
                        if (!string.IsNullOrEmpty(surname))
                        {
                            text8 = text8 + "<b>Last Name : </b>" + surname + "<br>";
                        }
                        string text9 = tempPath + "left.html";
                        if (File.Exists(text9))
                        {
                            File.Delete(text9);
                        }
                        using (StreamWriter streamWriter = new StreamWriter(text9, false, Encoding.UTF8))
                        {
                            streamWriter.Write(MarkOfTheWeb + text8);
                            streamWriter.Close();
                        }
                        string text11 = ""; string text10 = "<frameset cols=\"50%,*\">";
                        text10 = text10 + "<frame src=\"" + text9 + "\">";
                        text10 = text10 + "<frame src=\"" + text7 + "\">";
                        text10 += "</frameset>";
                        try
                        {
                            text11 = tempPath + "main.html";
                            if (File.Exists(text11))
                            {
                                File.Delete(text11);
                            }
                            using (StreamWriter streamWriter2 = new StreamWriter(text11, false, Encoding.UTF8))
                            {
                                streamWriter2.Write(text10);
                                streamWriter2.Close();
                            }
                        }
                        catch { }
                        if (text11 != "" && File.Exists(text11))
                        {
                            this.webBrowser1.Url = new Uri(text11);
                            return;
                        }
                    }
                    else if (mapiMessage.MessageClass.ToLower().Contains("appointment"))
                    {
                        string text12 = "";
                        MapiCalendar mapiCalendar = new MapiCalendar();
                        mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                        DateTime startDate = mapiCalendar.StartDate;
                        string text13 = mapiCalendar.StartDate.ToString();
                        if (!string.IsNullOrEmpty(text13))
                        {
                            text12 = text12 + "<b>StartDate : </b>" + text13 + "<br>";
                        }
                        DateTime endDate = mapiCalendar.EndDate;
                        string text14 = mapiCalendar.EndDate.ToString();
                        if (!string.IsNullOrEmpty(text14))
                        {
                            text12 = text12 + "<b>EndDate : </b>" + text14 + "<br>";
                        }
                        if (mapiCalendar.Location != null)
                        {
                            string location = mapiCalendar.Location;
                            if (!string.IsNullOrEmpty(location))
                            {
                                text12 = text12 + "<b>Location : </b>" + location + "<br>";
                            }
                        }
                        if (mapiCalendar.Subject != null)
                        {
                            string subject = mapiCalendar.Subject;
                            if (!string.IsNullOrEmpty(subject))
                            {
                                text12 = text12 + "<b>Subject : </b>" + subject + "<br>";
                            }
                        }
                        string text15 = tempPath + "left.html";
                        if (File.Exists(text15))
                        {
                            File.Delete(text15);
                        }
                        using (StreamWriter streamWriter3 = new StreamWriter(text15, false, Encoding.UTF8))
                        {
                            streamWriter3.Write(MarkOfTheWeb + text12);
                            streamWriter3.Close();
                        }
                        string text17 = ""; string text16 = "<frameset cols=\"50%,*\">";
                        text16 = text16 + "<frame src=\"" + text15 + "\">";
                        text16 = text16 + "<frame src=\"" + text7 + "\">";
                        text16 += "</frameset>";
                        try
                        {
                            text17 = tempPath + "main.html";
                            if (File.Exists(text17))
                            {
                                File.Delete(text17);
                            }
                            using (StreamWriter streamWriter4 = new StreamWriter(text17, false, Encoding.UTF8))
                            {
                                streamWriter4.Write(text16);
                                streamWriter4.Close();
                            }
                        }
                        catch
                        {
                        }
                        if (text17 != "" && File.Exists(text17))
                        {
                            this.webBrowser1.Url = new Uri(text17);
                            return;
                        }
                    }
                    else if (mapiMessage.MessageClass.ToLower().Contains("task"))
                    {
                        string text18 = "";
                        MapiTask mapiTask = new MapiTask();
                        mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                        DateTime startDate2 = mapiTask.StartDate;
                        string text19 = mapiTask.StartDate.ToString();
                        if (!string.IsNullOrEmpty(text19))
                        {
                            text18 = text18 + "<b>StartDate : </b>" + text19 + "<br>";
                        }
                        DateTime dueDate = mapiTask.DueDate;
                        string text20 = mapiTask.DueDate.ToString();
                        if (!string.IsNullOrEmpty(text20))
                        {
                            text18 = text18 + "<b>DueDate : </b>" + text20 + "<br>";
                        }
                        if (mapiTask.Subject != null)
                        {
                            string subject2 = mapiTask.Subject;
                            if (!string.IsNullOrEmpty(subject2))
                            {
                                text18 = text18 + "<b>Subject : </b>" + subject2 + "<br>";
                            }
                        }
                        string text21 = tempPath + "left.html";
                        if (File.Exists(text21))
                        {
                            File.Delete(text21);
                        }
                        using (StreamWriter streamWriter5 = new StreamWriter(text21, false, Encoding.UTF8))
                        {
                            streamWriter5.Write(MarkOfTheWeb + text18);
                            streamWriter5.Close();
                        }
                        string text23 = ""; string text22 = "<frameset cols=\"50%,*\">";
                        text22 = text22 + "<frame src=\"" + text21 + "\">";
                        text22 = text22 + "<frame src=\"" + text7 + "\">";
                        text22 += "</frameset>";
                        try
                        {
                            text23 = tempPath + "main.html";
                            if (File.Exists(text23))
                            {
                                File.Delete(text23);
                            }
                            using (StreamWriter streamWriter6 = new StreamWriter(text23, false, Encoding.UTF8))
                            {
                                streamWriter6.Write(text22);
                                streamWriter6.Close();
                            }
                        }
                        catch
                        {
                        }
                        if (text23 != "" && File.Exists(text23))
                        {
                            this.webBrowser1.Url = new Uri(text23);
                            return;
                        }
                    }
                    else if (text7 != "" && File.Exists(text7))
                    {
                        this.webBrowser1.Url = new Uri(text7);
                    }
                }
            }
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            OpenAddress(this.pd.pd_about_url);
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            if (this.sourceFileListData != null && this.sourceFileListData.Count > 0)
            {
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
                saveData.ShowDialog();
            }
        }

        private void toolStripButtonBuyNow_Click(object sender, EventArgs e)
        {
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
            OpenAddress(this.pd.pd_support_url);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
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
            OpenAddress(this.pd.pd_buyurl);
        }

        private void softwareHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenAddress(this.pd.pd_helpurl);
        }

        private void ConnectToOffice365()
        {
            LoginOffice365 loginOffice365 = null;
            if (loginOffice365 == null)
            {
                loginOffice365 = new LoginOffice365();
                loginOffice365.Owner = this;
                loginOffice365.SERVER = "Office365";
                loginOffice365.StartPosition = FormStartPosition.CenterScreen;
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
                    loginOffice365 = null;
                };
                loginOffice365.ShowDialog();
            }
        }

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
            this.stop_process = true;
        }

        private void outlookBar1_Load(object sender, EventArgs e)
        {
        }

        private void exportListItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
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
            this.tempPath = Path.Combine(Path.GetTempPath(), "NormeVo") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(this.tempPath);
            this.olmreader = new OLMFileReader { tempPath = this.tempPath };
            this.CurrentSource = this.olmreader;
            this.pd = ProductData.Load();
            this.lc = new LicenseData();
            ImageList attachmentIcons = new ImageList { ImageSize = new System.Drawing.Size(16, 16) };
            this.listView1.SmallImageList = attachmentIcons;
            this.listView1.LargeImageList = attachmentIcons;
            this._iconListManager = new IconListManager(attachmentIcons);
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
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
                archive = new SevenZipExtractor(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The file is not a Zimbra archive:\n" + ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.zipfile = archive;
            this.olmreader.zipfile = archive;
            this.OLMFilePath = fileName;
            this.DestinationStoreName = Path.GetFileNameWithoutExtension(fileName);
            this.sourceFileListData = new List<xFileInfo>();
            this.olmfileInfo = new List<OLMFileInfo>();
            this.olmfolderInfo = new List<OLMFolderInfo>();
            this.FolderList = new List<TreeNodeCls>();
            this.objectListView1.ClearObjects();
            this.treeView1.BeginUpdate();
            this.treeView1.Nodes.Clear();
            this.treeView1.CheckBoxes = true;
            TreeNode root = new TreeNode(Path.GetFileName(fileName));
            this.treeView1.Nodes.Add(root);
            foreach (ArchiveFileInfo entry in archive.ArchiveFileData)
            {
                string entryPath = entry.FileName.Replace('\\', '/').Trim('/');
                string folderPath = entry.IsDirectory ? entryPath : Path.GetDirectoryName(entryPath.Replace('/', Path.DirectorySeparatorChar)).Replace(Path.DirectorySeparatorChar, '/');
                this.AddFolderNode(root, folderPath);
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
            if (string.IsNullOrEmpty(folderPath))
            {
                return root;
            }
            TreeNodeCls known = this.FolderList.Find(f => f.FullPath == folderPath);
            if (known != null)
            {
                return known.TreeNode;
            }
            int slash = folderPath.LastIndexOf('/');
            TreeNode parent = this.AddFolderNode(root, slash < 0 ? "" : folderPath.Substring(0, slash));
            string name = folderPath.Substring(slash + 1);
            string imageKey = FolderImageKey(name);
            TreeNode node = new TreeNode(name) { Tag = folderPath, ImageKey = imageKey, SelectedImageKey = imageKey };
            parent.Nodes.Add(node);
            this.FolderList.Add(new TreeNodeCls { FullPath = folderPath, TreeNode = node });
            this.olmfolderInfo.Add(new OLMFolderInfo());
            return node;
        }

        /// <summary>
        /// The icon of a folder in imageList1, chosen by the folder's name.
        /// </summary>
        private static string FolderImageKey(string folderName)
        {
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

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.objectListView1.ClearObjects();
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
            this.SelectedFolder = e.Node.Text;
            this.folderClass = folderPath;
            this.currentFolderInfo = new OLMFolderInfo();
            List<xFileInfo> itemFiles = ZimbraItems.FolderItems(this.sourceFileListData, folderPath);
            if (itemFiles.Count == 0)
            {
                return;
            }
            this.stop_process = false;
            this.Progresspanel6.Visible = true;
            this.button1Stop.Visible = true;
            this.loadingCircle.Active = true;
            this.treeView1.Capture = false;
            List<string> files = ZimbraItems.Extract(this.olmreader, itemFiles);
            for (int i = 0; i < itemFiles.Count && !this.stop_process; i++)
            {
                this.loadingStatus.Text = "Please wait ... Loading Message " + (i + 1) + " of " + itemFiles.Count;
                Application.DoEvents();
                string file = files[i];
                clsMessageHeader header = new clsMessageHeader { entry = itemFiles[i].entry, emlfilepath = file, no = i };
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
                        MetaParentNode metaData = this.olmreader.LoadZimbraMetaData(file);
                        header.szFrom = this.olmreader.GetDataMetaRootNode(metaData.Metadata, "sender");
                        header.szSubject = this.olmreader.GetDataMetaRootNode(metaData.Metadata, "subject");
                        string date = this.olmreader.GetDataMetaRootNode(metaData.Metadata, "date");
                        header.szDate = string.IsNullOrEmpty(date) ? "" : this.olmreader.FromUnixTime(long.Parse(date)).ToString();
                    }
                    catch
                    {
                    }
                }
                this.objectListView1.AddObjects(new[] { header });
            }
            this.loadingCircle.Active = false;
            this.button1Stop.Visible = false;
            this.Progresspanel6.Visible = false;
        }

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
                this.outlookBar1.Capture = false;
                this.treeView1.SelectedNode = folder.TreeNode;
            }
        }

        private void objectListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            clsMessageHeader header = this.objectListView1.SelectedObject as clsMessageHeader;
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
            File.WriteAllBytes(fileName, byteArray);
        }

        /// <summary>
        /// Turns an RTF body into HTML.
        /// </summary>
        private string HTMLFromRtf(string rtf)
        {
            return string.IsNullOrEmpty(rtf) ? "" : RtfPipe.Rtf.ToHtml(rtf);
        }
    }
}
