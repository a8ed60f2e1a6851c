// Replacement for Aspose.Email's MapiContact and its property sets (paid library, not used here):
// an Outlook contact saved as MSG with MsgKit and read back with MsgReader.
using System;
using System.Collections.Generic;
using System.Linq;
using MK = MsgKit;
using MR = MsgReader.Outlook;

namespace Aspose.Email.Mapi
{
    /// <summary>
    /// The file formats a contact can be saved in.
    /// </summary>
    public enum ContactSaveFormat
    {
        /// <summary>Outlook MSG.</summary>
        Msg
    }

    /// <summary>
    /// An Outlook contact (IPM.Contact). Its property sets are never null.
    /// </summary>
    public class MapiContact : MapiItemBase
    {
        /// <summary>Names.</summary>
        public MapiContactNamePropertySet NameInfo { get; private set; } = new MapiContactNamePropertySet();
        /// <summary>Company, department, title...</summary>
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; private set; } = new MapiContactProfessionalPropertySet();
        /// <summary>Home pages, spouse, children.</summary>
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; private set; } = new MapiContactPersonalInfoPropertySet();
        /// <summary>Home, work and other addresses.</summary>
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; private set; } = new MapiContactPhysicalAddressPropertySet();
        /// <summary>E-mail addresses and fax numbers.</summary>
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; private set; } = new MapiContactElectronicAddressPropertySet();
        /// <summary>Telephone numbers.</summary>
        public MapiContactTelephonePropertySet Telephones { get; private set; } = new MapiContactTelephonePropertySet();
        /// <summary>Birthday and anniversary.</summary>
        public MapiContactEventPropertySet Events { get; private set; } = new MapiContactEventPropertySet();

        /// <summary>
        /// Writes the contact as an Outlook MSG file.
        /// </summary>
        public void Save(string fileName, ContactSaveFormat format)
        {
            MapiContactNamePropertySet n = NameInfo;
            MapiContactProfessionalPropertySet p = ProfessionalInfo;
            MapiContactPhysicalAddressPropertySet a = PhysicalAddresses;
            MapiContactElectronicAddressPropertySet e = ElectronicAddresses;
            MapiContactTelephonePropertySet t = Telephones;
            // The format argument is ignored and MSG is always written, whereas Aspose.Email can
            // also save a contact as vCard.
            MK.Contact c = new MK.Contact(new MK.Sender("", ""), Subject ?? n.DisplayName ?? "", false, false);
            c.GivenName = n.GivenName;
            c.MiddleName = n.MiddleName;
            c.SurName = n.Surname;
            c.NickName = n.Nickname;
            c.Initials = n.Initials;
            c.CompanyMain = new MK.ContactCompanyMain { Name = p.CompanyName, TelephoneNumber = t.CompanyMainTelephoneNumber };
            c.DepartmentName = p.DepartmentName;
            c.ManagerName = p.ManagerName;
            c.OfficeLocation = p.OfficeLocation;
            c.Profession = p.Profession;
            c.Title = p.Title;
            c.Assistant = new MK.ContactAssistant { Name = p.Assistant, TelephoneNumber = t.AssistantTelephoneNumber };
            c.PersonalHomePage = PersonalInfo.PersonalHomePage;
            c.SpouseName = PersonalInfo.SpouseName;
            c.ChildrensNames = (PersonalInfo.Children ?? new string[0]).Where(x => !String.IsNullOrEmpty(x)).ToList();
            c.Business = new MK.ContactBusiness
            {
                Street = a.WorkAddress.Street, City = a.WorkAddress.City, State = a.WorkAddress.StateOrProvince,
                PostalCode = a.WorkAddress.PostalCode, Country = a.WorkAddress.Country,
                TelephoneNumber = t.BusinessTelephoneNumber, FaxNumber = e.BusinessFax.FaxNumber, HomePage = PersonalInfo.BusinessHomePage
            };
            c.Work = new MK.ContactWork
            {
                Address = a.WorkAddress.Address, Street = a.WorkAddress.Street, City = a.WorkAddress.City,
                PostalCode = a.WorkAddress.PostalCode, Country = a.WorkAddress.Country
            };
            c.Home = new MK.ContactHome
            {
                Address = a.HomeAddress.Address, Street = a.HomeAddress.Street, City = a.HomeAddress.City,
                PostalCode = a.HomeAddress.PostalCode, Country = a.HomeAddress.Country, FaxNumber = e.HomeFax.FaxNumber,
                TelephoneNumber = t.HomeTelephoneNumber, TelephoneNumber2 = t.Home2TelephoneNumber
            };
            c.Other = new MK.ContactOther
            {
                Address = a.OtherAddress.Address, Street = a.OtherAddress.Street, City = a.OtherAddress.City, State = a.OtherAddress.StateOrProvince,
                PostalCode = a.OtherAddress.PostalCode, Country = a.OtherAddress.Country, TelephoneNumber = t.OtherTelephoneNumber
            };
            c.Email1 = ToAddress(e.Email1);
            c.Email2 = ToAddress(e.Email2);
            c.Email3 = ToAddress(e.Email3);
            c.PrimaryFaxNumber = e.PrimaryFax.FaxNumber;
            c.OfficeTelephoneNumber = t.Business2TelephoneNumber;
            c.CallBackTelePhoneNumber = t.CallbackTelephoneNumber;
            c.CarTelePhoneNumber = t.CarTelephoneNumber;
            c.ISDNNumber = t.IsdnNumber;
            c.MobileTelephoneNumber = t.MobileTelephoneNumber;
            c.PagerTelephoneNumber = t.PagerTelephoneNumber;
            c.PrimaryTelephoneNumber = t.PrimaryTelephoneNumber;
            c.RadioTelephoneNumber = t.RadioTelephoneNumber;
            c.TelexNumber = t.TelexNumber;
            c.TTYTDDPhoneNumber = t.TtyTddPhoneNumber;
            c.BirthDay = MsgFile.ToUtc(Events.Birthday);
            c.WeddingAnniversary = MsgFile.ToUtc(Events.WeddingAnniversary);
            if (!String.IsNullOrEmpty(n.DisplayName))
            {
                c.AddProperty(MK.PropertyTags.PR_DISPLAY_NAME_W, n.DisplayName, MK.Enums.PropertyFlags.PROPATTR_READABLE | MK.Enums.PropertyFlags.PROPATTR_WRITABLE);
            }
            WriteBody(c);
            // MsgKit has no setter for these; PidTagDisplayNamePrefix, PidTagHomeAddressStateOrProvince and the three post office boxes
            Dictionary<ushort, string> extra = new Dictionary<ushort, string>
            {
                { 0x3A45, n.DisplayNamePrefix },
                { 0x3A5C, a.HomeAddress.StateOrProvince }, { 0x3A5E, a.HomeAddress.PostOfficeBox },
                { 0x3A64, a.OtherAddress.PostOfficeBox }, { 0x3A2B, a.WorkAddress.PostOfficeBox }
            };
            MsgFile.Save(c, fileName, extra);
        }

        internal static MapiContact Read(MR.Storage.Message msg)
        {
            MR.Storage.Contact c = msg.Contact;
            MapiContact contact = new MapiContact();
            contact.ReadBody(msg);
            if (c == null)
            {
                return contact;
            }
            MapiContactNamePropertySet n = contact.NameInfo;
            n.DisplayName = c.DisplayName;
            n.GivenName = c.GivenName;
            n.MiddleName = c.MiddleName;
            n.Surname = c.SurName;
            n.Initials = c.Initials;
            n.Nickname = MsgFile.Text(msg, "3A4F");
            n.DisplayNamePrefix = c.Prefix;
            MapiContactProfessionalPropertySet p = contact.ProfessionalInfo;
            p.CompanyName = c.Company;
            p.DepartmentName = c.Department;
            p.Title = c.Function;
            p.Profession = c.Profession;
            p.Assistant = c.AssistantName;
            p.ManagerName = MsgFile.Text(msg, "3A4E");
            p.OfficeLocation = MsgFile.Text(msg, "3A19");
            contact.PersonalInfo.BusinessHomePage = c.BusinessHomePage;
            contact.PersonalInfo.SpouseName = c.SpouseName;
            contact.PersonalInfo.PersonalHomePage = MsgFile.Text(msg, "3A50");
            object children = msg.GetMapiProperty("3A58");
            if (children is string)
            {
                contact.PersonalInfo.Children = new[] { (string)children };
            }
            else if (children is IEnumerable<string> && ((IEnumerable<string>)children).Any())
            {
                contact.PersonalInfo.Children = ((IEnumerable<string>)children).ToArray();
            }
            contact.PhysicalAddresses.WorkAddress = new MapiContactPhysicalAddress
            {
                Address = c.WorkAddress, Street = c.BusinessAddressStreet, City = c.BusinessAddressCity, StateOrProvince = c.BusinessAddressState,
                PostalCode = c.BusinessAddressPostalCode, Country = c.BusinessAddressCountry, PostOfficeBox = MsgFile.Text(msg, "3A2B")
            };
            contact.PhysicalAddresses.HomeAddress = new MapiContactPhysicalAddress
            {
                Address = c.HomeAddress, Street = c.HomeAddressStreet, City = c.HomeAddressCity, StateOrProvince = c.HomeAddressState ?? MsgFile.Text(msg, "3A5C"),
                PostalCode = c.HomeAddressPostalCode, Country = c.HomeAddressCountry, PostOfficeBox = MsgFile.Text(msg, "3A5E")
            };
            contact.PhysicalAddresses.OtherAddress = new MapiContactPhysicalAddress
            {
                Address = c.OtherAddress, Street = c.OtherAddressStreet, City = c.OtherAddressCity, StateOrProvince = c.OtherAddressState,
                PostalCode = c.OtherAddressPostalCode, Country = c.OtherAddressCountry, PostOfficeBox = MsgFile.Text(msg, "3A64")
            };
            MapiContactElectronicAddressPropertySet e = contact.ElectronicAddresses;
            e.Email1 = new MapiContactElectronicAddress { EmailAddress = c.Email1EmailAddress, DisplayName = c.Email1DisplayName };
            e.Email2 = new MapiContactElectronicAddress { EmailAddress = c.Email2EmailAddress, DisplayName = c.Email2DisplayName };
            e.Email3 = new MapiContactElectronicAddress { EmailAddress = c.Email3EmailAddress, DisplayName = c.Email3DisplayName };
            e.BusinessFax.FaxNumber = c.BusinessFaxNumber;
            e.HomeFax.FaxNumber = c.HomeFaxNumber;
            e.PrimaryFax.FaxNumber = c.PrimaryFaxNumber;
            MapiContactTelephonePropertySet t = contact.Telephones;
            t.AssistantTelephoneNumber = c.AssistantTelephoneNumber;
            t.BusinessTelephoneNumber = c.BusinessTelephoneNumber;
            t.Business2TelephoneNumber = c.BusinessTelephoneNumber2;
            t.CallbackTelephoneNumber = c.CallbackTelephoneNumber;
            t.CarTelephoneNumber = c.CarTelephoneNumber;
            t.CompanyMainTelephoneNumber = c.CompanyMainTelephoneNumber;
            t.HomeTelephoneNumber = c.HomeTelephoneNumber;
            t.Home2TelephoneNumber = c.HomeTelephoneNumber2;
            t.IsdnNumber = c.ISDNNumber;
            t.MobileTelephoneNumber = c.CellularTelephoneNumber;
            t.OtherTelephoneNumber = c.OtherTelephoneNumber;
            t.PagerTelephoneNumber = c.BeeperTelephoneNumber;
            t.PrimaryTelephoneNumber = c.PrimaryTelephoneNumber;
            t.RadioTelephoneNumber = c.RadioTelephoneNumber;
            t.TelexNumber = c.TelexNumber;
            t.TtyTddPhoneNumber = MsgFile.Text(msg, "3A4B");
            contact.Events.Birthday = MsgFile.ToLocal(c.Birthday);
            contact.Events.WeddingAnniversary = MsgFile.ToLocal(c.WeddingAnniversary);
            return contact;
        }

        private static MK.Address ToAddress(MapiContactElectronicAddress address)
        {
            return String.IsNullOrEmpty(address.EmailAddress) ? null
                : new MK.Address(address.EmailAddress, String.IsNullOrEmpty(address.DisplayName) ? address.EmailAddress : address.DisplayName, MK.Enums.AddressType.Smtp);
        }
    }

    /// <summary>
    /// A contact's names.
    /// </summary>
    public class MapiContactNamePropertySet
    {
        /// <summary>The full name as shown.</summary>
        public string DisplayName { get; set; }
        /// <summary>First name.</summary>
        public string GivenName { get; set; }
        /// <summary>Middle name.</summary>
        public string MiddleName { get; set; }
        /// <summary>Last name.</summary>
        public string Surname { get; set; }
        /// <summary>Initials.</summary>
        public string Initials { get; set; }
        /// <summary>Nickname.</summary>
        public string Nickname { get; set; }
        /// <summary>Title before the name (Mr., Dr.).</summary>
        public string DisplayNamePrefix { get; set; }
    }

    /// <summary>
    /// A contact's work details.
    /// </summary>
    public class MapiContactProfessionalPropertySet
    {
        /// <summary>Company.</summary>
        public string CompanyName { get; set; }
        /// <summary>Department.</summary>
        public string DepartmentName { get; set; }
        /// <summary>Job title.</summary>
        public string Title { get; set; }
        /// <summary>Profession.</summary>
        public string Profession { get; set; }
        /// <summary>Manager's name.</summary>
        public string ManagerName { get; set; }
        /// <summary>Assistant's name.</summary>
        public string Assistant { get; set; }
        /// <summary>Office.</summary>
        public string OfficeLocation { get; set; }
    }

    /// <summary>
    /// A contact's personal details.
    /// </summary>
    public class MapiContactPersonalInfoPropertySet
    {
        /// <summary>Business web page.</summary>
        public string BusinessHomePage { get; set; }
        /// <summary>Personal web page.</summary>
        public string PersonalHomePage { get; set; }
        /// <summary>Spouse's name.</summary>
        public string SpouseName { get; set; }
        /// <summary>Children's names.</summary>
        public string[] Children { get; set; }
    }

    /// <summary>
    /// A contact's three postal addresses (never null).
    /// </summary>
    public class MapiContactPhysicalAddressPropertySet
    {
        /// <summary>Home address.</summary>
        public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress();
        /// <summary>Business address.</summary>
        public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress();
        /// <summary>Other address.</summary>
        public MapiContactPhysicalAddress OtherAddress { get; set; } = new MapiContactPhysicalAddress();
    }

    /// <summary>
    /// A postal address.
    /// </summary>
    public class MapiContactPhysicalAddress
    {
        /// <summary>The whole address as one text.</summary>
        public string Address { get; set; }
        /// <summary>Street.</summary>
        public string Street { get; set; }
        /// <summary>City.</summary>
        public string City { get; set; }
        /// <summary>State or province.</summary>
        public string StateOrProvince { get; set; }
        /// <summary>Postal code.</summary>
        public string PostalCode { get; set; }
        /// <summary>Country.</summary>
        public string Country { get; set; }
        /// <summary>Country code (kept in memory only; not written to MSG).</summary>
        public string CountryCode { get; set; }
        /// <summary>Post office box.</summary>
        public string PostOfficeBox { get; set; }
    }

    /// <summary>
    /// A contact's e-mail addresses and fax numbers (never null).
    /// </summary>
    public class MapiContactElectronicAddressPropertySet
    {
        /// <summary>First e-mail address.</summary>
        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();
        /// <summary>Second e-mail address.</summary>
        public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress();
        /// <summary>Third e-mail address.</summary>
        public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress();
        /// <summary>Default address (kept in memory only; not written to MSG).</summary>
        public MapiContactElectronicAddress DefaultEmailAddress { get; set; } = new MapiContactElectronicAddress();
        /// <summary>Business fax.</summary>
        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();
        /// <summary>Home fax.</summary>
        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();
        /// <summary>Primary fax.</summary>
        public MapiContactElectronicAddress PrimaryFax { get; set; } = new MapiContactElectronicAddress();
    }

    /// <summary>
    /// An e-mail address or fax number of a contact.
    /// </summary>
    public class MapiContactElectronicAddress
    {
        /// <summary>The name shown for it.</summary>
        public string DisplayName { get; set; }
        /// <summary>The e-mail address.</summary>
        public string EmailAddress { get; set; }
        /// <summary>The fax number.</summary>
        public string FaxNumber { get; set; }

        /// <summary>
        /// An e-mail address given as text (also its display name).
        /// </summary>
        public static implicit operator MapiContactElectronicAddress(string emailAddress)
        {
            return new MapiContactElectronicAddress { EmailAddress = emailAddress, DisplayName = emailAddress };
        }
    }

    /// <summary>
    /// A contact's telephone numbers.
    /// </summary>
    public class MapiContactTelephonePropertySet
    {
        /// <summary>Assistant.</summary>
        public string AssistantTelephoneNumber { get; set; }
        /// <summary>Business.</summary>
        public string BusinessTelephoneNumber { get; set; }
        /// <summary>Business 2.</summary>
        public string Business2TelephoneNumber { get; set; }
        /// <summary>Callback.</summary>
        public string CallbackTelephoneNumber { get; set; }
        /// <summary>Car.</summary>
        public string CarTelephoneNumber { get; set; }
        /// <summary>Company main.</summary>
        public string CompanyMainTelephoneNumber { get; set; }
        /// <summary>Home.</summary>
        public string HomeTelephoneNumber { get; set; }
        /// <summary>Home 2.</summary>
        public string Home2TelephoneNumber { get; set; }
        /// <summary>ISDN.</summary>
        public string IsdnNumber { get; set; }
        /// <summary>Mobile.</summary>
        public string MobileTelephoneNumber { get; set; }
        /// <summary>Other.</summary>
        public string OtherTelephoneNumber { get; set; }
        /// <summary>Pager.</summary>
        public string PagerTelephoneNumber { get; set; }
        /// <summary>Primary.</summary>
        public string PrimaryTelephoneNumber { get; set; }
        /// <summary>Radio.</summary>
        public string RadioTelephoneNumber { get; set; }
        /// <summary>Telex.</summary>
        public string TelexNumber { get; set; }
        /// <summary>TTY/TDD.</summary>
        public string TtyTddPhoneNumber { get; set; }
    }

    /// <summary>
    /// A contact's dates.
    /// </summary>
    public class MapiContactEventPropertySet
    {
        /// <summary>Birthday (DateTime.MinValue when unset).</summary>
        public DateTime Birthday { get; set; }
        /// <summary>Wedding anniversary (DateTime.MinValue when unset).</summary>
        public DateTime WeddingAnniversary { get; set; }
    }
}
