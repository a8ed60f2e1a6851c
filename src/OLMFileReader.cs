using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SevenZip;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Email.Calendar;
using System.Globalization;

namespace NormeVo
{
    /// <summary>
    /// An instance carries the run's settings (tempPath, zipfile, convert_date, selectedTimeZone),
    /// which the conversion methods read. It also carries the three MAPI item properties that both
    /// ExtractZimbraMessage overloads overwrite, and several methods reuse fixed temporary file
    /// names under tempPath. For these reasons, calls on one instance, or on instances that share a
    /// tempPath, must not overlap.
    /// </summary>
    class OLMFileReader
    {
        /// <summary>
        /// Pattern copied into dti's LongTimePattern each time convertStringToDateTime runs.
        /// Because the field is static, all instances share the value.
        /// </summary>
        static string dateFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Static formatting object whose LongTimePattern is reassigned on every
        /// convertStringToDateTime call, so every instance and thread writes to the same object.
        /// </summary>
        static DateTimeFormatInfo dti = new DateTimeFormatInfo();

        /// <summary>
        /// no longer used
        /// </summary>
        public bool isFolderSelectionOption { get; set; }
        /// <summary>
        /// decide to convert the date
        /// </summary>
        public bool convert_date { get; set; }
        /// <summary>
        /// get if the abort proces is set
        /// </summary>
        public bool abort_process { get; set; }
        /// <summary>
        /// the temp path
        /// </summary>
        public string tempPath{ get; set; }
        /// <summary>
        /// no longer used
        /// </summary>
        public bool IgnoreMetafile { get; set; }
        /// <summary>
        /// the zipfile extractor
        /// </summary>
        public SevenZipExtractor zipfile{ get; set; }
        /// <summary>
        /// the olm archive folder info
        /// </summary>
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        /// <summary>
        /// the olm arcive file info
        /// </summary>
        public List<OLMFileInfo> olmfileInfo { get; set; }

        /// <summary>
        /// the converted mapi calendar object
        /// </summary>
        public MapiCalendar mapiCalendar { get; set; }

        /// <summary>
        /// the converted mapi task object
        /// </summary>
        public MapiTask mapiTask{ get; set; }
        /// <summary>
        /// the converted mapiContact Object
        /// </summary>
        public MapiContact mapiContact { get; set; }

        /// <summary>
        /// selected time zone from gui
        /// </summary>
        public TimeZoneInfo selectedTimeZone { get; set; }

        /// <summary>
        /// Create Mapi Note From the OLM Note Item
        /// </summary>
        /// <param name="noteInfoData">the note data object</param>
        /// <returns></returns>
        public MapiNote CreateMapiNote(NoteInfoData noteInfoData)
        {
            // A MapiNote is always returned. With null input it is empty, and if a conversion
            // fails only the fields set before the failure are filled.
            MapiNote MapiNoteObj = new MapiNote();
            if (noteInfoData != null)
            {
                // One try covers both fields in order, so an exception while restoring the title
                // leaves the body unset. The exception is dropped and the partly filled note is
                // still returned.
                try
                {
                    // String.IsNullOrEmpty is enough here because ParseNoteData already turns
                    // empty element text into null.
                    if (!String.IsNullOrEmpty(noteInfoData.OPFNoteCopyTitle))
                    {
                        // The text was escaped by RemoveUnSignedChar before XML parsing, so it is
                        // restored here. For example, a title stored in the file as "A &amp; B"
                        // was read as "A --AND--amp; B", becomes "A &amp; B" after the marker
                        // swap, and ends as "A & B".
                        MapiNoteObj.Subject = ReverseUnSignedChar(noteInfoData.OPFNoteCopyTitle);
                    }
                    if (!String.IsNullOrEmpty(noteInfoData.OPFNoteCopyText))
                    {
                        // The note body goes through the same restoring step as the title.
                        MapiNoteObj.Body = ReverseUnSignedChar(noteInfoData.OPFNoteCopyText);
                    }
                }
                catch
                {
                }
            }
            return MapiNoteObj;
        }

        /// <summary>
        /// Create Mapi Task From the OLM Task Item
        /// </summary>
        /// <param name="taskInfoData">the task data object</param>
        /// <returns></returns>
        public MapiTask CreateMapiTask(TaskInfoData taskInfoData)
        {
            // Returned even when taskInfoData is null. In that case callers get a MapiTask with no
            // fields set.
            MapiTask MapiTaskObj = new MapiTask();
            if (taskInfoData != null)
            {
                // A single try wraps all fields in this order: reminder, subject, note, plain
                // note, due date. When convertStringToDateTime throws on an unreadable reminder
                // text, nothing after it is assigned, so subject, body and due date stay empty
                // while the task itself is still returned.
                try
                {
                    if (!String.IsNullOrEmpty(taskInfoData.OPFTaskCopyReminderTime))
                    {
                        // The reminder timestamp also becomes StartDate. No separate start field
                        // of TaskInfoData is read here, so a task without a reminder gets no start
                        // date from this method.
                        MapiTaskObj.ReminderTime = convertStringToDateTime(taskInfoData.OPFTaskCopyReminderTime);
                        MapiTaskObj.StartDate = convertStringToDateTime(taskInfoData.OPFTaskCopyReminderTime);
                    }
                    if (!String.IsNullOrEmpty(taskInfoData.OPFTaskCopyName))
                    {
                        // The task name becomes the subject after the escape markers are reversed.
                        MapiTaskObj.Subject = ReverseUnSignedChar(taskInfoData.OPFTaskCopyName);
                    }
                    // Of the two note forms, the rich one is applied first.
                    if (!String.IsNullOrEmpty(taskInfoData.OPFTaskCopyNote))
                    {
                        MapiTaskObj.Body = ReverseUnSignedChar(taskInfoData.OPFTaskCopyNote);
                    }
                    if (!String.IsNullOrEmpty(taskInfoData.OPFTaskCopyNotePlain))
                    {
                        // Applied after OPFTaskCopyNote, so when both forms are present the plain
                        // text is the body that remains.
                        MapiTaskObj.Body = ReverseUnSignedChar(taskInfoData.OPFTaskCopyNotePlain);
                    }
                    if (!String.IsNullOrEmpty(taskInfoData.OPFTaskCopyDueDateTime))
                    {
                        // The due date is parsed by convertStringToDateTime, which replaces 'T'
                        // with a space and parses with the current culture. A failure here is
                        // caught below and loses only the due date, since it is the last field.
                        MapiTaskObj.DueDate = convertStringToDateTime(taskInfoData.OPFTaskCopyDueDateTime);
                    }
                }
                catch
                {
                }
            }
            return MapiTaskObj;
        }

        /// <summary>
        /// Create Mapi Appointment From the OLM Appointment Item
        /// </summary>
        /// <param name="appointmentInfoData">the appointment data object</param>
        /// <returns></returns>
        public MapiCalendar CreateMapiAppointment(AppointmentInfoData appointmentInfoData)
        {
            // Returned in every case. With null input it is an empty MapiCalendar, and after a
            // failure it holds only the fields assigned before it.
            MapiCalendar mapiCalendarObj = new MapiCalendar();
            if (appointmentInfoData != null)
            {
                // Fields are set in a fixed order: end time, reminder delta, start time, reminder
                // time, summary, has-reminder flag, location. The first exception ends the block,
                // and everything later in that order is left unset.
                try
                {
                    // The end time is parsed first, so an unreadable end time also prevents every
                    // other field from being set.
                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTime))
                    {
                        mapiCalendarObj.EndDate = convertStringToDateTime(appointmentInfoData.OPFCalendarEventCopyEndTime);
                    }

                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderDelta))
                    {
                        // Int32.Parse accepts only an integer string in the current culture. For
                        // example, "15" gives a ReminderDelta of 15, while "15.5" or text throws
                        // and, through the catch below, leaves start time, subject, reminder flag
                        // and location unset.
                        mapiCalendarObj.ReminderDelta = Int32.Parse(ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyReminderDelta));
                    }

                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTime))
                    {
                        // The start time uses the same conversion as the end time: every 'T'
                        // becomes a space, and the result is parsed by Convert.ToDateTime.
                        mapiCalendarObj.StartDate = convertStringToDateTime(appointmentInfoData.OPFCalendarEventCopyStartTime);
                    }

                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderTime))
                    {
                        // The reminder time is not parsed into a date. Its restored text is stored
                        // as-is in ReminderFileParameter.
                        mapiCalendarObj.ReminderFileParameter = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyReminderTime);
                    }

                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopySummary))
                    {
                        // The summary becomes the appointment subject after the escape markers are
                        // reversed.
                        mapiCalendarObj.Subject = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopySummary);
                    }

                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetHasReminder))
                    {
                        // Only the exact text "1" turns the reminder on. "0", "true" or any other
                        // non-empty value turns it off, and a missing element leaves ReminderSet
                        // at whatever the new MapiCalendar starts with.
                        if (ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventGetHasReminder) == "1")
                        {
                            mapiCalendarObj.ReminderSet = true;
                        }
                        else
                        {
                            mapiCalendarObj.ReminderSet = false;
                        }

                    }
                    if (!String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyLocation))
                    {
                        // The location is set last, so any earlier failure in the block leaves it
                        // empty.
                        mapiCalendarObj.Location = ReverseUnSignedChar(appointmentInfoData.OPFCalendarEventCopyLocation);
                    }
                }
                catch
                {
                }
            }
            return mapiCalendarObj;
        }

        /// <summary>
        /// Create Mapi Contact From the OLM Contact Item
        /// </summary>
        /// <param name="contactInfoData">the Contact data object</param>
        /// <returns></returns>
        public MapiContact CreateMapiContact(ContactInfoData contactInfoData)
        {
            // Unlike the other Create methods, there is no try around the whole body. Each of the
            // four address blocks guards itself, but the anniversary and birthday conversions can
            // throw out of this method and skip every later field.
            MapiContact mapiContactObj = new MapiContact();
            if (contactInfoData != null)
            {

                // A list is only considered when it is non-null. ParseContactData assigns the list
                // only when its element had children.
                if (contactInfoData.OPFContactCopyDefaultEmailAddress != null)
                {
                    // EmailAddressToString is used only as a presence test; its text is not
                    // stored. One blank entry gives "" and is skipped, but two blank entries give
                    // "," and pass the test.
                    if (!String.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyDefaultEmailAddress)))
                    {
                        try
                        {
                            // MapiEmailAddressToString drops entries whose MailAddress
                            // construction throws, so index 0 below is the first entry that
                            // converted. Any further addresses in the list are not used.
                            var defnextentryaddress = MapiEmailAddressToString(contactInfoData.OPFContactCopyDefaultEmailAddress);
                            if (defnextentryaddress != null && defnextentryaddress.Count > 0)
                            {
                                // The first converted entry of the default e-mail list fills the
                                // Email1 slot with both display name and address.
                                mapiContactObj.ElectronicAddresses.Email1.DisplayName = defnextentryaddress[0].DisplayName;
                                mapiContactObj.ElectronicAddresses.Email1.EmailAddress = defnextentryaddress[0].Address;
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (contactInfoData.OPFContactCopyDefaultIMAddress != null)
                {
                    // The IM address list follows the same presence test and first-entry rule as
                    // the default e-mail list above.
                    if (!String.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyDefaultIMAddress)))
                    {
                        try
                        {
                            var defnextentryaddress = MapiEmailAddressToString(contactInfoData.OPFContactCopyDefaultIMAddress);
                            if (defnextentryaddress != null && defnextentryaddress.Count > 0)
                            {
                                // The first IM entry is written into the DefaultEmailAddress slot.
                                mapiContactObj.ElectronicAddresses.DefaultEmailAddress.DisplayName = defnextentryaddress[0].DisplayName;
                                mapiContactObj.ElectronicAddresses.DefaultEmailAddress.EmailAddress = defnextentryaddress[0].Address;
                            }

                        }
                        catch
                        {

                        }
                    }
                }

                if (contactInfoData.OPFContactCopyEmailAddressList1 != null)
                {
                    // OPFContactCopyEmailAddressList1 is handled exactly like the default list but
                    // lands in Email2.
                    if (!String.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList1)))
                    {
                        try
                        {
                            var defnextentryaddress = MapiEmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList1);
                            if (defnextentryaddress != null && defnextentryaddress.Count > 0)
                            {
                                mapiContactObj.ElectronicAddresses.Email2.DisplayName = defnextentryaddress[0].DisplayName;
                                mapiContactObj.ElectronicAddresses.Email2.EmailAddress = defnextentryaddress[0].Address;
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (contactInfoData.OPFContactCopyEmailAddressList2 != null)
                {
                    // OPFContactCopyEmailAddressList2 lands in Email3. Each of the four blocks
                    // swallows its own errors, so one bad list does not stop the others.
                    if (!String.IsNullOrEmpty(EmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList2)))
                    {
                        try
                        {
                            var defnextentryaddress = MapiEmailAddressToString(contactInfoData.OPFContactCopyEmailAddressList2);
                            if (defnextentryaddress != null && defnextentryaddress.Count > 0)
                            {
                                mapiContactObj.ElectronicAddresses.Email3.DisplayName = defnextentryaddress[0].DisplayName;
                                mapiContactObj.ElectronicAddresses.Email3.EmailAddress = defnextentryaddress[0].Address;
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                // Dates go through convertStringToDateTime, which turns "1999-06-20T00:00:00" into
                // "1999-06-20 00:00:00" before parsing with the current culture. An unreadable
                // value throws out of this method, and no field after it is set.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyAnniversary))
                {
                    mapiContactObj.Events.WeddingAnniversary = convertStringToDateTime(contactInfoData.OPFContactCopyAnniversary);
                }
                // Assistant phone and business fax are the only values in this run of fields
                // passed through ReverseUnSignedChar. The fields that follow are copied exactly as
                // parsed.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyAssistantPhone))
                {
                    mapiContactObj.Telephones.AssistantTelephoneNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyAssistantPhone);

                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessFax))
                {
                    mapiContactObj.ElectronicAddresses.BusinessFax.FaxNumber = ReverseUnSignedChar(contactInfoData.OPFContactCopyBusinessFax);

                }
                // From here on, each non-empty parsed value is copied unchanged into one MAPI
                // property. Values that ParseContactData set to null leave the property as the new
                // contact had it.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessHomePage))
                {
                    mapiContactObj.PersonalInfo.BusinessHomePage = contactInfoData.OPFContactCopyBusinessHomePage;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessPhone2))
                {
                    mapiContactObj.Telephones.Business2TelephoneNumber = contactInfoData.OPFContactCopyBusinessPhone2;
                }
                // The birthday uses the same conversion and the same throw-out behaviour as the
                // anniversary above.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBirthday))
                {
                    mapiContactObj.Events.Birthday = convertStringToDateTime(contactInfoData.OPFContactCopyBirthday);
                }
                // Business city, country, state, street and postal code, from here and the lines
                // below, together fill the WorkAddress block.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCity))
                {
                    mapiContactObj.PhysicalAddresses.WorkAddress.City = contactInfoData.OPFContactCopyBusinessCity;
                }
                // Company, department, office and business title fill ProfessionalInfo.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCompany))
                {
                    mapiContactObj.ProfessionalInfo.CompanyName = contactInfoData.OPFContactCopyBusinessCompany;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessPhone))
                {
                    mapiContactObj.Telephones.BusinessTelephoneNumber = contactInfoData.OPFContactCopyBusinessPhone;
                }
                // The cell phone becomes the mobile number.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyCellPhone))
                {
                    mapiContactObj.Telephones.MobileTelephoneNumber = contactInfoData.OPFContactCopyCellPhone;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessCountry))
                {
                    mapiContactObj.PhysicalAddresses.WorkAddress.Country = contactInfoData.OPFContactCopyBusinessCountry;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessDepartment))
                {
                    mapiContactObj.ProfessionalInfo.DepartmentName = contactInfoData.OPFContactCopyBusinessDepartment;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessOffice))
                {
                    mapiContactObj.ProfessionalInfo.OfficeLocation = contactInfoData.OPFContactCopyBusinessOffice;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessState))
                {
                    mapiContactObj.PhysicalAddresses.WorkAddress.StateOrProvince = contactInfoData.OPFContactCopyBusinessState;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessStreetAddress))
                {
                    mapiContactObj.PhysicalAddresses.WorkAddress.Street = contactInfoData.OPFContactCopyBusinessStreetAddress;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessTitle))
                {
                    mapiContactObj.ProfessionalInfo.Title = contactInfoData.OPFContactCopyBusinessTitle;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyBusinessZip))
                {
                    mapiContactObj.PhysicalAddresses.WorkAddress.PostalCode = contactInfoData.OPFContactCopyBusinessZip;
                }
                // Display, first and last names fill NameInfo. Middle name and nickname follow
                // further down.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyDisplayName))
                {
                    mapiContactObj.NameInfo.DisplayName = contactInfoData.OPFContactCopyDisplayName;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyFirstName))
                {
                    mapiContactObj.NameInfo.GivenName = contactInfoData.OPFContactCopyFirstName;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyLastName))
                {
                    mapiContactObj.NameInfo.Surname = contactInfoData.OPFContactCopyLastName;
                }
                // The rich notes text is applied first.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyNotes))
                {
                    mapiContactObj.Body = contactInfoData.OPFContactCopyNotes;
                }
                // Applied after OPFContactCopyNotes, so the plain form wins when both are present.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyNotesPlain))
                {
                    mapiContactObj.Body = contactInfoData.OPFContactCopyNotesPlain;
                }
                // Home city, state, street and postal code fill HomeAddress.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeCity))
                {
                    mapiContactObj.PhysicalAddresses.HomeAddress.City = contactInfoData.OPFContactCopyHomeCity;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeState))
                {
                    mapiContactObj.PhysicalAddresses.HomeAddress.StateOrProvince = contactInfoData.OPFContactCopyHomeState;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeStreetAddress))
                {
                    mapiContactObj.PhysicalAddresses.HomeAddress.Street = contactInfoData.OPFContactCopyHomeStreetAddress;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeZip))
                {
                    mapiContactObj.PhysicalAddresses.HomeAddress.PostalCode = contactInfoData.OPFContactCopyHomeZip;
                }
                // Several children's names stay together as one array entry, because the parsed
                // value is a single string wrapped in a one-element array.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyChildren))
                {
                    mapiContactObj.PersonalInfo.Children = new string[] { contactInfoData.OPFContactCopyChildren };
                }
                // Home fax, home phones and home web page follow the same copy rule.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeFax))
                {
                    mapiContactObj.ElectronicAddresses.HomeFax.FaxNumber = contactInfoData.OPFContactCopyHomeFax;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomePhone))
                {
                    mapiContactObj.Telephones.HomeTelephoneNumber = contactInfoData.OPFContactCopyHomePhone;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomePhone2))
                {
                    mapiContactObj.Telephones.Home2TelephoneNumber = contactInfoData.OPFContactCopyHomePhone2;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyHomeWebPage))
                {
                    mapiContactObj.PersonalInfo.PersonalHomePage = contactInfoData.OPFContactCopyHomeWebPage;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyMiddleName))
                {
                    mapiContactObj.NameInfo.MiddleName = contactInfoData.OPFContactCopyMiddleName;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyNickName))
                {
                    mapiContactObj.NameInfo.Nickname = contactInfoData.OPFContactCopyNickName;
                }
                // Other city, country, street, state and postal code fill OtherAddress.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherCity))
                {
                    mapiContactObj.PhysicalAddresses.OtherAddress.City = contactInfoData.OPFContactCopyOtherCity;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherCountry))
                {
                    mapiContactObj.PhysicalAddresses.OtherAddress.Country = contactInfoData.OPFContactCopyOtherCountry;
                }
                // The other-fax value is written to the PrimaryFax slot.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherFax))
                {
                    mapiContactObj.ElectronicAddresses.PrimaryFax.FaxNumber = contactInfoData.OPFContactCopyOtherFax;
                }
                // The other-phone value is written to CompanyMainTelephoneNumber.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherPhone))
                {
                    mapiContactObj.Telephones.CompanyMainTelephoneNumber = contactInfoData.OPFContactCopyOtherPhone;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherState))
                {
                    mapiContactObj.PhysicalAddresses.OtherAddress.StateOrProvince = contactInfoData.OPFContactCopyOtherState;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherStreetAddress))
                {
                    mapiContactObj.PhysicalAddresses.OtherAddress.Street = contactInfoData.OPFContactCopyOtherStreetAddress;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyOtherZip))
                {
                    mapiContactObj.PhysicalAddresses.OtherAddress.PostalCode = contactInfoData.OPFContactCopyOtherZip;
                }
                // Pager and radio phone map one-to-one onto Telephones.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyPager))
                {
                    mapiContactObj.Telephones.PagerTelephoneNumber = contactInfoData.OPFContactCopyPager;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyRadioPhone))
                {
                    mapiContactObj.Telephones.RadioTelephoneNumber = contactInfoData.OPFContactCopyRadioPhone;
                }
                // The parsed OPFContactCopySetNameSuffix text is written into NameInfo.Initials.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopySetNameSuffix))
                {
                    mapiContactObj.NameInfo.Initials = contactInfoData.OPFContactCopySetNameSuffix;
                }
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopySpousesName))
                {
                    mapiContactObj.PersonalInfo.SpouseName = contactInfoData.OPFContactCopySpousesName;
                }
                // OPFContactCopyTitle is written into NameInfo.DisplayNamePrefix, which is
                // separate from the business title stored in ProfessionalInfo.
                if (!String.IsNullOrEmpty(contactInfoData.OPFContactCopyTitle))
                {
                    mapiContactObj.NameInfo.DisplayNamePrefix = contactInfoData.OPFContactCopyTitle;
                }

            }
            // A contact is returned even for null input, in which case no property is set.
            return mapiContactObj;
        }

        /// <summary>
        /// Creates an Email Object from the extracted fields (The fields are extracted in the ExtracOLMMessage function)
        /// </summary>
        /// <param name="emlpath">^file path to create the eml message in </param>
        /// <param name="emlfrom">^the email from data object </param>
        /// <param name="emlto">^the email to data object</param>
        /// <param name="emlbcc">^the email bcc data object</param>
        /// <param name="emailcc">^the email cc data object</param>
        /// <param name="emldate">^the email date data object</param>
        /// <param name="subject">^the email subject data object</param>
        /// <returns>^the eml file path</returns>
        String createeml(String emlpath, List<OLMEmailAddress> emlfrom, List<OLMEmailAddress> emlto, List<OLMEmailAddress> emlbcc, List<OLMEmailAddress> emailcc, String emldate, String subject)
        {
            // All the work sits in one try. If building or saving the MIME message fails, the
            // catch runs, and emlpath is still returned afterwards, so callers must not assume a
            // file exists at that path.
            try
            {
                // Only the top-level entity's headers are filled here, with no body.
                // CreateMapiMessage adds body and attachments after loading the saved file.
                Mime mimeMessage = new Mime();
                MimeEntity mainEntity = mimeMessage.MainEntity;

                // Setting "From" header
                mainEntity.From = new AddressList();
                // Every header list is created before filling, so From, To, Bcc and Cc are never
                // left null, even when the matching input list is null.
                if (emlfrom != null)
                {
                    // The try encloses the whole loop. The first address that MailboxAddress or
                    // Add rejects ends the loop, and later addresses in the same list are lost,
                    // while null entries are simply skipped.
                    try
                    {
                        foreach (var destfrom in emlfrom)
                        {
                            if (destfrom != null)
                            {
                                // Each entry contributes its display name and address. Empty
                                // values are passed through unchanged, and whatever MailboxAddress
                                // does with them decides the header text.
                                mainEntity.From.Add(new MailboxAddress(destfrom.Name, destfrom.Address));
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // Setting "To" header
                mainEntity.To = new AddressList();
                // The recipient list follows the same rule as From: one failing entry stops the
                // rest of the list, and null entries are skipped.
                if (emlto != null)
                {
                    try
                    {

                        foreach (var destfrom in emlto)
                        {
                            if (destfrom != null)
                            {
                                mainEntity.To.Add(new MailboxAddress(destfrom.Name, destfrom.Address));
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // Setting "BCC" header
                mainEntity.Bcc = new AddressList();

                // BCC recipients follow the same build-and-stop-on-error pattern.
                if (emlbcc != null)
                {
                    try
                    {
                        foreach (var destfrom in emlbcc)
                        {
                            if (destfrom != null)
                            {
                                mainEntity.Bcc.Add(new MailboxAddress(destfrom.Name, destfrom.Address));
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // Setting "CC" header
                mainEntity.Cc = new AddressList();
                // CC recipients follow the same pattern as the other lists.
                if (emailcc != null)
                {
                    try
                    {
                        foreach (var destfrom in emailcc)
                        {
                            if (destfrom != null)
                            {
                                mainEntity.Cc.Add(new MailboxAddress(destfrom.Name, destfrom.Address));
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // Setting "Date" header
                if (emldate != null && emldate != "")
                    try
                    {
                        // DateTime.Parse reads the text with the current culture. If it cannot
                        // read it, the Date header is simply not set and the message is still
                        // written.
                        mainEntity.Date = DateTime.Parse(emldate);
                    }
                    catch
                    {

                    }
                // setting subject header
                if (subject != null)
                {
                    // The subject arrives already restored by ReverseUnSignedChar in
                    // CreateMapiMessage. A null subject leaves the header unset.
                    mainEntity.Subject = subject;
                }

                // Save Mime Entity To File
                mimeMessage.ToFile(emlpath);
            }
            catch
            {
                // leave no earlier message's file for the caller to load in its place
                File.Delete(emlpath);
            }
            // Whether the write succeeded or the file was removed, the same path comes back.
            return emlpath;

        }

        /// <summary>
        /// create the mapiMessage
        /// </summary>
        /// <param name="TempMessage">the parsed OLM message</param>
        /// <returns>^Mapi Message</returns>
        public MapiMessage CreateMapiMessage(OLMMessageInfo TempMessage)
        {
            // The same file name under tempPath is reused for every message, so each call
            // overwrites the previous header file. Two conversions that share a tempPath therefore
            // cannot run at the same time.
            string name = PathCombine(tempPath, "empemail.eml");

            // TempMessage.MessageInfo must not be null. ParseOLMFile sets it only for an email
            // element, and nothing in this method catches the NullReferenceException that would
            // follow. The received time, not the sent time, becomes the Date header.
            createeml(name, TempMessage.MessageInfo.FromEmailAddress, TempMessage.MessageInfo.ToEmailAddress, TempMessage.MessageInfo.BCCEmailAddress, TempMessage.MessageInfo.CcEmailAddress, TempMessage.MessageInfo.ReceivedTime, ReverseUnSignedChar(TempMessage.MessageInfo.Subject));

            // Loading the header-only file gives a MailMessage whose addresses, date and subject
            // came through the MIME writer. Attachments and body are added to this object next.
            MailMessage msg = MailMessage.Load(name);
            if (TempMessage.MessageInfo.EmailAttachments != null)
            {
                if (TempMessage.MessageInfo.EmailAttachments.Count > 0)
                {
                    // Each attachment has its own try, so one failing attachment does not stop the
                    // others.
                    foreach (Attachments att in TempMessage.MessageInfo.EmailAttachments)
                    {
                        try
                        {

                            var outFilename = "";
                            var Url = "";
                            var attachmentPath = "";
                            // Attribute names are compared in lower case, so any capitalisation of
                            // opfattachmentname or opfattachmenturl matches. Other attributes are
                            // ignored, and a missing URL leaves Url empty.
                            foreach (NodeAttibute atnode in att.Attachment)
                            {
                                if (atnode.Name.ToLower().ToString() == "opfattachmentname")
                                {
                                    outFilename = atnode.Value.ToString();
                                }
                                else if (atnode.Name.ToLower().ToString() == "opfattachmenturl")
                                {
                                    // The URL is restored with ReverseUnSignedChar because it was
                                    // escaped with the rest of the file and is about to be used as
                                    // a path. The display name is used as parsed.
                                    Url = ReverseUnSignedChar(atnode.Value.ToString());
                                }
                            }
                            // PathCombine splits the URL on backslashes and drops empty parts, so
                            // "Attachments\a.pdf" resolves under tempPath. An empty URL yields
                            // tempPath itself, which File.Exists reports as absent because it is a
                            // directory.
                            attachmentPath = PathCombine(tempPath, Url);
                            // The attachment is added only when its full path starts with tempPath
                            // plus a separator and the file exists. For example, a URL of
                            // "..\x.txt" resolves beside tempPath rather than inside it and is
                            // skipped without any message.
                            if (IsInsideFolder(tempPath, attachmentPath) && System.IO.File.Exists(attachmentPath))
                            {
                                // The file is attached under the name from the attribute list. An
                                // empty name is passed through unchanged.
                                msg.Attachments.Add(new Attachment(attachmentPath, outFilename));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures are shown in a message box, one per attachment, and the
                            // loop then continues. The call blocks until the box is dismissed.
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
            }
            #region opfMessage
            // HasHTML and HasRichText are compared with the exact text "1". With HTML present only
            // HtmlBody is set, and in every other case, the rich-text branch included, the text
            // body is used.
            if (TempMessage.MessageInfo.HasHTML == "1" )
            {
                msg.HtmlBody = ReverseUnSignedChar(TempMessage.MessageInfo.HTMLBody);
            }
            else if (TempMessage.MessageInfo.HasRichText == "1")
            {
                msg.Body = ReverseUnSignedChar(TempMessage.MessageInfo.TextBody);
            }
            else
            {
                msg.Body = ReverseUnSignedChar(TempMessage.MessageInfo.TextBody);
            }

            // FromMailMessage turns the assembled mail into a MapiMessage. The class is then set
            // to IPM.Note, the standard class of an ordinary message.
            MapiMessage mapiMessageBase = MapiMessage.FromMailMessage(msg);
            mapiMessageBase.MessageClass = "IPM.Note";
            // Delivery and submit time both copy msg.Date, so both carry the received time that
            // createeml wrote as the Date header.
            mapiMessageBase.DeliveryTime = msg.Date;
            mapiMessageBase.ClientSubmitTime = msg.Date;
            #endregion
            return mapiMessageBase;
        }

        /// <summary>
        /// write the OLM attchment
        /// </summary>
        /// <param name="attachmentname">the full filename (including Extention)</param>
        /// <param name="attachmentArchivePath">the absolute path of the attachment in the archive</param>
        /// <param name="olmfileInfo">the OLMFileInfo containing the  manual read file info</param>
        /// <returns></returns>
        public string WriteOLMAttachment(string attachmentname, string attachmentArchivePath, List<OLMFileInfo> olmfileInfo)
        {
            // tempPath and the name are joined by plain concatenation, so tempPath needs a
            // trailing separator for the result to fall inside it. For example, "C:\tmp\" plus
            // "a.pdf" gives "C:\tmp\a.pdf", while "C:\tmp" gives "C:\tmpa.pdf".
            string filename = tempPath + attachmentname;
            try
            {


                // An older file at the target is removed first, so a file left from an earlier run
                // is not mistaken for the result of this call.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                // The list is only searched to confirm that the archive holds the given path. The
                // first exact, case-sensitive match triggers extraction, and the loop stops there
                // whether extraction succeeds or fails.
                foreach (var ov in olmfileInfo)
                {
                    if (ov.FullFilePath == attachmentArchivePath)
                    {
                        try
                        {
                            // SevenZipExtractor.ExtractFiles picks the entry by the name in
                            // attachmentname and writes it into tempPath. The matched ov entry is
                            // not passed in, so attachmentname must name the same archive entry as
                            // attachmentArchivePath.
                            zipfile.ExtractFiles(tempPath, attachmentname);

                            break;
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The path is returned even when nothing was extracted. Callers need File.Exists to
            // know whether the attachment is actually there.
            return filename;
        }

        /// <summary>
        /// convert a date time in string to an acceptable datetime format
        /// </summary>
        /// <param name="dateTimeInString"></param>
        /// <returns></returns>
        public DateTime convertStringToDateTime(string dateTimeInString)
        {
            // An empty or null value yields the current local time, so a missing date never throws
            // but quietly becomes the moment of conversion.
            if (!String.IsNullOrEmpty(dateTimeInString))
            {
                // Every 'T' in the string is replaced, not only the date-time separator. For
                // example, "2024-03-01T14:05:00" becomes "2024-03-01 14:05:00".
                dateTimeInString = dateTimeInString.Replace("T", " ");
                dti.LongTimePattern = dateFormat;
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read. The callers' try blocks decide which later fields that
                // skips.
                return Convert.ToDateTime(dateTimeInString);
            }
            else
            {
                return DateTime.Now;
            }
        }

        #region Extraction Of Parsed Values
        /// <summary>
        /// extract the attchment data from a given node
        /// </summary>
        /// <param name="node">the xml node element to search </param>
        /// <returns></returns>
        public List<Attachments> ExtactAttachmentData(XElement node)
        {
            // An empty list, never null, is returned when the node has no messageAttachment
            // children.
            List<Attachments> attachments = new List<Attachments>();
            foreach (var element in node.Elements())
            {

                // XName.ToString includes the namespace in braces for namespaced elements, so only
                // children named messageAttachment with no namespace match.
                string elementStr = element.Name.ToString();
                if (elementStr == "messageAttachment")
                {
                    // Each attachment is kept as its raw attribute list. CreateMapiMessage later
                    // picks the name and URL attributes out of it by lower-cased name.
                    List<NodeAttibute> nodeAttributes = ExtactAttributes(element);
                    Attachments attachment = new Attachments();
                    attachment.Attachment = nodeAttributes;
                    attachments.Add(attachment);
                }
            }
            return attachments;
        }

        /// <summary>
        /// extracts all attributes in a given node, all attributes are stored in a List, along with their
        /// respective names/types
        /// </summary>
        /// <param name="node">the xml element root node to parse</param>
        /// <returns>^List of all attribute information </returns>
        public List<NodeAttibute> ExtactAttributes(XElement node)
        {
            // Attribute names are stored by LocalName, dropping any namespace, and document order
            // is kept. An element with no attributes yields an empty list.
            List<NodeAttibute> attributes = new List<NodeAttibute>();
            foreach (XAttribute atr in node.Attributes())
            {
                var nodeAttribute = new NodeAttibute();
                nodeAttribute.Name = atr.Name.LocalName;
                nodeAttribute.Value = atr.Value;
                attributes.Add(nodeAttribute);
            }
            return attributes;
        }

        /// <summary>
        /// extract email address from the node(s)
        /// </summary>
        /// <param name="node">^the root xml element to search in</param>
        /// <returns>^the list of parsed OLMEmailAddress</returns>
        public List<OLMEmailAddress> ExtactEmailAddresses(XElement node)
        {
            // Only direct children named emailAddress or contactEmailAddress are read, and both
            // are handled identically. Any other child is skipped.
            List<OLMEmailAddress> EmailAddresses = new List<OLMEmailAddress>();
            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                if (elementStr == "emailAddress")
                {
                    List<NodeAttibute> nodeAttributes = ExtactAttributes(element);
                    // A new address object is made for every matching child, even one with none of
                    // the three attributes. Such an entry has unset fields, and
                    // EmailAddressToString renders it as an empty item.
                    OLMEmailAddress emailAddressObj = new OLMEmailAddress();
                    foreach (NodeAttibute attr in nodeAttributes)
                    {
                        // Attribute names must match exactly, case included. Unknown attributes
                        // are ignored, and a repeated attribute overwrites the earlier value.
                        if (attr.Name == "OPFContactEmailAddressType")
                        {
                            emailAddressObj.type = attr.Value;
                        }
                        else if (attr.Name == "OPFContactEmailAddressAddress")
                        {
                            emailAddressObj.Address = attr.Value;
                        }
                        else if (attr.Name == "OPFContactEmailAddressName")
                        {
                            emailAddressObj.Name = attr.Value;
                        }
                    }
                    EmailAddresses.Add(emailAddressObj);
                }
                else if (elementStr == "contactEmailAddress")
                {
                    List<NodeAttibute> nodeAttributes = ExtactAttributes(element);
                    OLMEmailAddress emailAddressObj = new OLMEmailAddress();
                    foreach (NodeAttibute attr in nodeAttributes)
                    {
                        if (attr.Name == "OPFContactEmailAddressType")
                        {
                            emailAddressObj.type = attr.Value;
                        }
                        else if (attr.Name == "OPFContactEmailAddressAddress")
                        {
                            emailAddressObj.Address = attr.Value;
                        }
                        else if (attr.Name == "OPFContactEmailAddressName")
                        {
                            emailAddressObj.Name = attr.Value;
                        }
                    }
                    EmailAddresses.Add(emailAddressObj);
                }
            }
            return EmailAddresses;
        }

        /// <summary>
        /// parse the email object
        /// </summary>
        /// <param name="node">^the root node to parse</param>
        /// <returns>^returns the parsed email object</returns>
        public EmailInfoData ParseEmailData(XElement node)
        {
            // The direct children are walked once. For each known name the element text is stored,
            // or, for address and attachment lists, the parsed child list. A repeated element
            // overwrites the earlier value, and unknown names fall to the default case.
            EmailInfoData emailInfo = new EmailInfoData();
            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                switch (elementStr)
                {
                    // Lists are only built when the element has children, so an empty list element
                    // leaves the property unassigned rather than holding an empty list.
                    case "OPFMessageCopyAttachmentList":
                        /** @EmailAttachments Attachment Node List*/
                        if (element.HasElements)
                        {
                            emailInfo.EmailAttachments = ExtactAttachmentData(element);
                        }
                        break;
                    // element.Value joins the text of all descendants. Body text still carries the
                    // RemoveUnSignedChar markers, which CreateMapiMessage reverses.
                    case "OPFMessageCopyBody":
                        /**@TextBody */
                        emailInfo.TextBody = element.Value;
                        break;
                    // Sender addresses become a list. createeml writes every entry into the From
                    // header.
                    case "OPFMessageCopyFromAddresses":
                        /** @FromEmailAddress Node List*/
                        if (element.HasElements)
                        {
                            emailInfo.FromEmailAddress = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFMessageCopyGetFlagStatus":
                        /** @FlagStatus */
                        emailInfo.FlagStatus = element.Value;
                        break;
                    // The HTML body is stored raw and used by CreateMapiMessage only when HasHTML
                    // is "1".
                    case "OPFMessageCopyHTMLBody":
                        /** @HTMLBody */
                        emailInfo.HTMLBody = element.Value;
                        break;
                    case "OPFMessageCopyModDate":
                        /** @ModDate*/
                        emailInfo.ModDate = element.Value;
                        break;
                    // Of the timestamps kept here, only ReceivedTime is used by createeml, as the
                    // Date header.
                    case "OPFMessageCopyReceivedTime":
                        /** @ReceivedTime*/
                        emailInfo.ReceivedTime = element.Value;
                        break;
                    case "OPFMessageCopySentTime":
                        /** @SentTime*/
                        emailInfo.SentTime = element.Value;
                        break;
                    case "OPFMessageCopyCompletedDateTime":
                        /** @CompletedDateTime*/
                        emailInfo.CompletedDateTime = element.Value;
                        break;
                    case "OPFMessageCopyDueDateTime":
                        /** @DueDateTime*/
                        emailInfo.DueDateTime = element.Value;
                        break;
                    case "OPFMessageCopyStartDateTime":
                        /** @StartDateTime*/
                        emailInfo.StartDateTime = element.Value;
                        break;
                    case "OPFMessageCopyReminderDateTime":
                        /** @ReminderDateTime*/
                        emailInfo.ReminderDateTime = element.Value;
                        break;
                    case "OPFMessageCopyReceivedRepresentingName":
                        /** @ReceivedRepresentingName*/
                        emailInfo.ReceivedRepresentingName = element.Value;
                        break;
                    // The subject stays escaped until CreateMapiMessage passes it through
                    // ReverseUnSignedChar.
                    case "OPFMessageCopySubject":
                        /** @Subject*/
                        emailInfo.Subject = element.Value;
                        break;
                    case "OPFMessageCopyThreadTopic":
                        /** @Topic*/
                        emailInfo.Topic = element.Value;
                        break;
                    // CC, To and BCC lists are each filled only when their element has children.
                    case "OPFMessageCopyCCAddresses":
                        /** @CcEmailAddress Node List*/
                        if (element.HasElements)
                        {
                            emailInfo.CcEmailAddress = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFMessageCopyToAddresses":
                        /** @ToEmailAddress Node List */
                        if (element.HasElements)
                        {
                            emailInfo.ToEmailAddress = ExtactEmailAddresses(element);

                        }
                        break;
                    // This case has no descriptive comment block but follows the same list rule as
                    // CC and To.
                    case "OPFMessageCopyBCCAddresses":
                        if (element.HasElements)
                        {
                            emailInfo.BCCEmailAddress = ExtactEmailAddresses(element);

                        }
                        break;
                    case "OPFMessageCopyReplyToAddresses":
                        /** @ReplyToAddresses Node List */
                        if (element.HasElements)
                        {
                            emailInfo.ReplyToAddresses = ExtactEmailAddresses(element);

                        }
                        break;
                    case "OPFMessageCopySenderAddress":
                        /** @SenderAddress Node List */
                        if (element.HasElements)
                        {
                            emailInfo.SenderAddress = ExtactEmailAddresses(element);

                        }
                        break;
                    case "OPFMessageGetCalendarAcceptStatus":
                        /** @CalendarAcceptStatus*/
                        emailInfo.CalendarAcceptStatus = element.Value;
                        break;
                    case "OPFMessageCopyInReplyTo":
                        /** @ReplyTo*/
                        emailInfo.ReplyTo = element.Value;
                        break;
                    // HasHTML and HasRichText are kept as text, and CreateMapiMessage compares
                    // them with "1".
                    case "OPFMessageGetHasHTML":
                        /** @HasHTML*/
                        emailInfo.HasHTML = element.Value;
                        break;
                    case "OPFMessageGetHasRichText":
                        /** @HasRichText*/
                        emailInfo.HasRichText = element.Value;
                        break;
                    case "OPFMessageGetIsRead":
                        /** @IsRead*/
                        emailInfo.IsRead = element.Value;
                        break;
                    // The encoding override, like the other flags from here down, is stored as
                    // text and not interpreted in this class.
                    case "OPFMessageGetOverrideEncoding":
                        /** @Encoding*/
                        emailInfo.Encoding = element.Value;
                        break;
                    case "OPFMessageGetPriority":
                        /** @Priority*/
                        emailInfo.Priority = element.Value;
                        break;
                    case "OPFMessageGetWasSent":
                        /** @WasSent*/
                        emailInfo.WasSent = element.Value;
                        break;
                    case "OPFMessageIsCalendarMessage":
                        /** @IsCalendarMessage*/
                        emailInfo.IsCalendarMessage = element.Value;
                        break;
                    case "OPFMessageIsMeeting":
                        /** @IsMeeting*/
                        emailInfo.IsMeeting = element.Value;
                        break;
                    case "OPFMessageIsOutgoing":
                        /** @IsOutgoing*/
                        emailInfo.IsOutgoing = element.Value;
                        break;
                    case "OPFMessageIsOutgoingMeetingResponse":
                        /** @IsOutgoingMeetingResponse*/
                        emailInfo.IsOutgoingMeetingResponse = element.Value;
                        break;
                    default:
                        break;
                }
            }
            return emailInfo;
        }

        /// <summary>
        /// extract the contact data from the node 
        /// </summary>
        /// <param name="node">the root node</param>
        /// <returns>^the extracted contact object</returns>
        public ContactInfoData ParseContactData(XElement node)
        {
            // Each recognised child is stored as text, and an empty string becomes null. Later
            // String.IsNullOrEmpty checks therefore treat an empty element and a missing one the
            // same.
            ContactInfoData contactInfo = new ContactInfoData();
            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                switch (elementStr)
                {
                    // The four address-list cases store a parsed list only when the element has
                    // children. CreateMapiContact reads the default e-mail, default IM, List1 and
                    // List2 lists.
                    case "OPFContactCopyDefaultEmailAddress":
                        /** @OPFContactCopyDefaultEmailAddress */
                        if (element.HasElements)
                        {
                            contactInfo.OPFContactCopyDefaultEmailAddress = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFContactCopyDefaultIMAddress":
                        /** @OPFContactCopyDefaultIMAddress*/
                        if (element.HasElements)
                        {
                            contactInfo.OPFContactCopyDefaultIMAddress = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFContactCopyEmailAddressList":
                        /** @OPFContactCopyEmailAddressList*/
                        if (element.HasElements)
                        {
                            contactInfo.OPFContactCopyEmailAddressList = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFContactCopyEmailAddressList1":
                        /** @OPFContactCopyEmailAddressList1*/
                        if (element.HasElements)
                        {
                            contactInfo.OPFContactCopyEmailAddressList1 = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFContactCopyEmailAddressList2":
                        /** @OPFContactCopyEmailAddressList2*/
                        if (element.HasElements)
                        {
                            contactInfo.OPFContactCopyEmailAddressList2 = ExtactEmailAddresses(element);
                        }
                        break;
                    case "OPFContactCopyIMAddressList":
                        /** @OPFContactCopyIMAddressList*/
                        if (element.HasElements)
                        {
                            contactInfo.OPFContactCopyIMAddressList = ExtactEmailAddresses(element);
                        }
                        break;
                    // The scalar cases below all follow one pattern: copy element.Value into the
                    // property of the same name, then reset it to null if it is empty.
                    case "OPFContactCopyDueDateTime":
                        /** @OPFContactCopyDueDateTime*/
                        contactInfo.OPFContactCopyDueDateTime = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyDueDateTime)) { contactInfo.OPFContactCopyDueDateTime = null; }
                        break;
                    case "OPFContactCopyStartDateTime":
                        /** @OPFContactCopyStartDateTime*/
                        contactInfo.OPFContactCopyStartDateTime = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyStartDateTime)) { contactInfo.OPFContactCopyStartDateTime = null; }
                        break;
                    case "OPFContactCopyAnniversary":
                        /** @OPFContactCopyAnniversary*/
                        contactInfo.OPFContactCopyAnniversary = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyAnniversary)) { contactInfo.OPFContactCopyAnniversary = null; }
                        break;
                    case "OPFContactCopyAssistantPhone":
                        /** @OPFContactCopyAssistantPhone*/
                        contactInfo.OPFContactCopyAssistantPhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyAssistantPhone)) { contactInfo.OPFContactCopyAssistantPhone = null; }
                        break;
                    case "OPFContactCopyAstrologySign":
                        /** @OPFContactCopyAstrologySign*/
                        contactInfo.OPFContactCopyAstrologySign = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyAstrologySign)) { contactInfo.OPFContactCopyAstrologySign = null; }
                        break;
                    case "OPFContactCopyBloodType":
                        /** @OPFContactCopyBloodType*/
                        contactInfo.OPFContactCopyBloodType = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBloodType)) { contactInfo.OPFContactCopyBloodType = null; }
                        break;
                    case "OPFContactCopyBusinessFax":
                        /** @OPFContactCopyBusinessFax*/
                        contactInfo.OPFContactCopyBusinessFax = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessFax)) { contactInfo.OPFContactCopyBusinessFax = null; }
                        break;
                    case "OPFContactCopyBusinessHomePage":
                        /** @OPFContactCopyBusinessHomePage*/
                        contactInfo.OPFContactCopyBusinessHomePage = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessHomePage)) { contactInfo.OPFContactCopyBusinessHomePage = null; }
                        break;
                    case "OPFContactCopyBusinessPhone2":
                        /** @OPFContactCopyBusinessPhone2*/
                        contactInfo.OPFContactCopyBusinessPhone2 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessPhone2)) { contactInfo.OPFContactCopyBusinessPhone2 = null; }
                        break;
                    case "OPFContactCanDelete":
                        /** @OPFContactCanDelete*/
                        contactInfo.OPFContactCanDelete = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCanDelete)) { contactInfo.OPFContactCanDelete = null; }
                        break;
                    case "OPFContactCanEdit":
                        /** @OPFContactCanEdit*/
                        contactInfo.OPFContactCanEdit = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCanEdit)) { contactInfo.OPFContactCanEdit = null; }
                        break;
                    case "OPFContactCopyAge":
                        /** @OPFContactCopyAge*/
                        contactInfo.OPFContactCopyAge = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyAge)) { contactInfo.OPFContactCopyAge = null; }
                        break;
                    // The birthday stays as text here. CreateMapiContact converts it with
                    // convertStringToDateTime, which may throw on unusual formats.
                    case "OPFContactCopyBirthday":
                        /** @OPFContactCopyBirthday*/
                        contactInfo.OPFContactCopyBirthday = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBirthday)) { contactInfo.OPFContactCopyBirthday = null; }
                        break;
                    case "OPFContactCopyBusinessCity":
                        /** @OPFContactCopyBusinessCity*/
                        contactInfo.OPFContactCopyBusinessCity = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCity)) { contactInfo.OPFContactCopyBusinessCity = null; }
                        break;
                    case "OPFContactCopyBusinessCompany":
                        /** @OPFContactCopyBusinessCompany*/
                        contactInfo.OPFContactCopyBusinessCompany = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCompany)) { contactInfo.OPFContactCopyBusinessCompany = null; }
                        break;
                    case "OPFContactCopyBusinessPhone":
                        /** @OPFContactCopyBusinessPhone*/
                        contactInfo.OPFContactCopyBusinessPhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessPhone)) { contactInfo.OPFContactCopyBusinessPhone = null; }
                        break;
                    case "OPFContactCopyCellPhone":
                        /** @OPFContactCopyCellPhone*/
                        contactInfo.OPFContactCopyCellPhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCellPhone)) { contactInfo.OPFContactCopyCellPhone = null; }
                        break;
                    case "OPFContactCopyBusinessCountry":
                        /** @OPFContactCopyBusinessCountry*/
                        contactInfo.OPFContactCopyBusinessCountry = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessCountry)) { contactInfo.OPFContactCopyBusinessCountry = null; }
                        break;
                    case "OPFContactCopyBusinessDepartment":
                        /** @OPFContactCopyBusinessDepartment*/
                        contactInfo.OPFContactCopyBusinessDepartment = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessDepartment)) { contactInfo.OPFContactCopyBusinessDepartment = null; }
                        break;
                    case "OPFContactCopyBusinessOffice":
                        /** @OPFContactCopyBusinessOffice*/
                        contactInfo.OPFContactCopyBusinessOffice = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessOffice)) { contactInfo.OPFContactCopyBusinessOffice = null; }
                        break;
                    case "OPFContactCopyBusinessState":
                        /** @OPFContactCopyBusinessState*/
                        contactInfo.OPFContactCopyBusinessState = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessState)) { contactInfo.OPFContactCopyBusinessState = null; }
                        break;
                    case "OPFContactCopyBusinessStreetAddress":
                        /** @OPFContactCopyBusinessStreetAddress*/
                        contactInfo.OPFContactCopyBusinessStreetAddress = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessStreetAddress)) { contactInfo.OPFContactCopyBusinessStreetAddress = null; }
                        break;
                    case "OPFContactCopyBusinessTitle":
                        /** @OPFContactCopyBusinessTitle*/
                        contactInfo.OPFContactCopyBusinessTitle = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessTitle)) { contactInfo.OPFContactCopyBusinessTitle = null; }
                        break;
                    case "OPFContactCopyBusinessZip":
                        /** @OPFContactCopyBusinessZip*/
                        contactInfo.OPFContactCopyBusinessZip = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyBusinessZip)) { contactInfo.OPFContactCopyBusinessZip = null; }
                        break;
                    // The image element's text content is stored as a string; no decoding happens
                    // here.
                    case "OPFContactCopyContactImage":
                        /** @OPFContactCopyContactImage*/
                        contactInfo.OPFContactCopyContactImage = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyContactImage)) { contactInfo.OPFContactCopyContactImage = null; }
                        break;
                    case "OPFContactCopyDisplayName":
                        /** @OPFContactCopyDisplayName*/
                        contactInfo.OPFContactCopyDisplayName = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyDisplayName)) { contactInfo.OPFContactCopyDisplayName = null; }
                        break;
                    case "OPFContactCopyFirstName":
                        /** @OPFContactCopyFirstName*/
                        contactInfo.OPFContactCopyFirstName = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyFirstName)) { contactInfo.OPFContactCopyFirstName = null; }
                        break;
                    case "OPFContactCopyLastName":
                        /** @OPFContactCopyLastName*/
                        contactInfo.OPFContactCopyLastName = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyLastName)) { contactInfo.OPFContactCopyLastName = null; }
                        break;
                    case "OPFContactCopyModDate":
                        /** @OPFContactCopyModDate*/
                        contactInfo.OPFContactCopyModDate = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyModDate)) { contactInfo.OPFContactCopyModDate = null; }
                        break;
                    // Both notes forms are kept, and CreateMapiContact lets the plain form
                    // overwrite the rich one.
                    case "OPFContactCopyNotes":
                        /** @OPFContactCopyNotes*/
                        contactInfo.OPFContactCopyNotes = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyNotes)) { contactInfo.OPFContactCopyNotes = null; }
                        break;
                    case "OPFContactCopyNotesPlain":
                        /** @OPFContactCopyNotesPlain*/
                        contactInfo.OPFContactCopyNotesPlain = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyNotesPlain)) { contactInfo.OPFContactCopyNotesPlain = null; }
                        break;
                    case "OPFContactGetFlagStatus":
                        /** @OPFContactGetFlagStatus*/
                        contactInfo.OPFContactGetFlagStatus = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactGetFlagStatus)) { contactInfo.OPFContactGetFlagStatus = null; }
                        break;
                    case "OPFContactIsJapaneseContact":
                        /** @OPFContactIsJapaneseContact*/
                        contactInfo.OPFContactIsJapaneseContact = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactIsJapaneseContact)) { contactInfo.OPFContactIsJapaneseContact = null; }
                        break;
                    case "OPFContactType":
                        /** @OPFContactType*/
                        contactInfo.OPFContactType = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactType)) { contactInfo.OPFContactType = null; }
                        break;
                    case "OPFContactCopyHomeCity":
                        /** @OPFContactCopyHomeCity*/
                        contactInfo.OPFContactCopyHomeCity = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeCity)) { contactInfo.OPFContactCopyHomeCity = null; }
                        break;
                    case "OPFContactCopyHomeCountry":
                        /** @OPFContactCopyHomeCountry*/
                        contactInfo.OPFContactCopyHomeCountry = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeCountry)) { contactInfo.OPFContactCopyHomeCountry = null; }
                        break;
                    case "OPFContactCopyHomeState":
                        /** @OPFContactCopyHomeState*/
                        contactInfo.OPFContactCopyHomeState = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeState)) { contactInfo.OPFContactCopyHomeState = null; }
                        break;
                    case "OPFContactCopyHomeStreetAddress":
                        /** @OPFContactCopyHomeStreetAddress*/
                        contactInfo.OPFContactCopyHomeStreetAddress = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeStreetAddress)) { contactInfo.OPFContactCopyHomeStreetAddress = null; }
                        break;
                    case "OPFContactCopyHomeZip":
                        /** @OPFContactCopyHomeZip*/
                        contactInfo.OPFContactCopyHomeZip = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeZip)) { contactInfo.OPFContactCopyHomeZip = null; }
                        break;
                    // The children's names are kept as one string. CreateMapiContact wraps it in a
                    // one-element array, so several names stay together in a single entry.
                    case "OPFContactCopyChildren":
                        /** @OPFContactCopyChildren*/
                        contactInfo.OPFContactCopyChildren = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyChildren)) { contactInfo.OPFContactCopyChildren = null; }
                        break;
                    case "OPFContactCopyCustom1Data":
                        /** @OPFContactCopyCustom1Data*/
                        contactInfo.OPFContactCopyCustom1Data = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustom1Data)) { contactInfo.OPFContactCopyCustom1Data = null; }
                        break;
                    case "OPFContactCopyCustom2Data":
                        /** @OPFContactCopyCustom2Data*/
                        contactInfo.OPFContactCopyCustom2Data = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustom2Data)) { contactInfo.OPFContactCopyCustom2Data = null; }
                        break;
                    case "OPFContactCopyCustom3Data":
                        /** @OPFContactCopyCustom3Data*/
                        contactInfo.OPFContactCopyCustom3Data = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustom3Data)) { contactInfo.OPFContactCopyCustom3Data = null; }
                        break;
                    case "OPFContactCopyCustom4Data":
                        /** @OPFContactCopyCustom4Data*/
                        contactInfo.OPFContactCopyCustom4Data = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustom4Data)) { contactInfo.OPFContactCopyCustom4Data = null; }
                        break;
                    case "OPFContactCopyCustom5Data":
                        /** @OPFContactCopyCustom5Data*/
                        contactInfo.OPFContactCopyCustom5Data = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustom5Data)) { contactInfo.OPFContactCopyCustom5Data = null; }
                        break;
                    case "OPFContactCopyCustomDate1":
                        /** @OPFContactCopyCustomDate1*/
                        contactInfo.OPFContactCopyCustomDate1 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomDate1)) { contactInfo.OPFContactCopyCustomDate1 = null; }
                        break;
                    case "OPFContactCopyCustomDate2":
                        /** @OPFContactCopyCustomDate2*/
                        contactInfo.OPFContactCopyCustomDate2 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomDate2)) { contactInfo.OPFContactCopyCustomDate2 = null; }
                        break;
                    case "OPFContactCopyCustomDate3":
                        /** @OPFContactCopyCustomDate3*/
                        contactInfo.OPFContactCopyCustomDate3 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomDate3)) { contactInfo.OPFContactCopyCustomDate3 = null; }
                        break;
                    case "OPFContactCopyCustomPhone1":
                        /** @OPFContactCopyCustomPhone1*/
                        contactInfo.OPFContactCopyCustomPhone1 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone1)) { contactInfo.OPFContactCopyCustomPhone1 = null; }
                        break;
                    case "OPFContactCopyCustomPhone2":
                        /** @OPFContactCopyCustomPhone2*/
                        contactInfo.OPFContactCopyCustomPhone2 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone2)) { contactInfo.OPFContactCopyCustomPhone2 = null; }
                        break;
                    case "OPFContactCopyCustomPhone3":
                        /** @OPFContactCopyCustomPhone3*/
                        contactInfo.OPFContactCopyCustomPhone3 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone3)) { contactInfo.OPFContactCopyCustomPhone3 = null; }
                        break;
                    case "OPFContactCopyCustomPhone4":
                        /** @OPFContactCopyCustomPhone4*/
                        contactInfo.OPFContactCopyCustomPhone4 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyCustomPhone4)) { contactInfo.OPFContactCopyCustomPhone4 = null; }
                        break;
                    case "OPFContactCopyFuriganaChildrensNames":
                        /** @OPFContactCopyFuriganaChildrensNames*/
                        contactInfo.OPFContactCopyFuriganaChildrensNames = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyFuriganaChildrensNames)) { contactInfo.OPFContactCopyFuriganaChildrensNames = null; }
                        break;
                    case "OPFContactCopyHomeFax":
                        /** @OPFContactCopyHomeFax*/
                        contactInfo.OPFContactCopyHomeFax = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeFax)) { contactInfo.OPFContactCopyHomeFax = null; }
                        break;
                    case "OPFContactCopyHomePhone":
                        /** @OPFContactCopyHomePhone*/
                        contactInfo.OPFContactCopyHomePhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomePhone)) { contactInfo.OPFContactCopyHomePhone = null; }
                        break;
                    case "OPFContactCopyHomePhone2":
                        /** @OPFContactCopyHomePhone2*/
                        contactInfo.OPFContactCopyHomePhone2 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomePhone2)) { contactInfo.OPFContactCopyHomePhone2 = null; }
                        break;
                    case "OPFContactCopyHomeWebPage":
                        /** @OPFContactCopyHomeWebPage*/
                        contactInfo.OPFContactCopyHomeWebPage = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyHomeWebPage)) { contactInfo.OPFContactCopyHomeWebPage = null; }
                        break;
                    case "OPFContactCopyInterests":
                        /** @OPFContactCopyInterests*/
                        contactInfo.OPFContactCopyInterests = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyInterests)) { contactInfo.OPFContactCopyInterests = null; }
                        break;
                    case "OPFContactCopyMiddleName":
                        /** @OPFContactCopyMiddleName*/
                        contactInfo.OPFContactCopyMiddleName = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyMiddleName)) { contactInfo.OPFContactCopyMiddleName = null; }
                        break;
                    case "OPFContactCopyNickName":
                        /** @OPFContactCopyNickName*/
                        contactInfo.OPFContactCopyNickName = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyNickName)) { contactInfo.OPFContactCopyNickName = null; }
                        break;
                    case "OPFContactCopyOtherCity":
                        /** @OPFContactCopyOtherCity*/
                        contactInfo.OPFContactCopyOtherCity = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherCity)) { contactInfo.OPFContactCopyOtherCity = null; }
                        break;
                    case "OPFContactCopyOtherCountry":
                        /** @OPFContactCopyOtherCountry*/
                        contactInfo.OPFContactCopyOtherCountry = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherCountry)) { contactInfo.OPFContactCopyOtherCountry = null; }
                        break;
                    case "OPFContactCopyOtherFax":
                        /** @OPFContactCopyOtherFax*/
                        contactInfo.OPFContactCopyOtherFax = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherFax)) { contactInfo.OPFContactCopyOtherFax = null; }
                        break;
                    case "OPFContactCopyOtherPhone":
                        /** @OPFContactCopyOtherPhone*/
                        contactInfo.OPFContactCopyOtherPhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherPhone)) { contactInfo.OPFContactCopyOtherPhone = null; }
                        break;
                    case "OPFContactCopyOtherState":
                        /** @OPFContactCopyOtherState*/
                        contactInfo.OPFContactCopyOtherState = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherState)) { contactInfo.OPFContactCopyOtherState = null; }
                        break;
                    case "OPFContactCopyOtherStreetAddress":
                        /** @OPFContactCopyOtherStreetAddress*/
                        contactInfo.OPFContactCopyOtherStreetAddress = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherStreetAddress)) { contactInfo.OPFContactCopyOtherStreetAddress = null; }
                        break;
                    case "OPFContactCopyOtherZip":
                        /** @OPFContactCopyOtherZip*/
                        contactInfo.OPFContactCopyOtherZip = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyOtherZip)) { contactInfo.OPFContactCopyOtherZip = null; }
                        break;
                    case "OPFContactCopyPager":
                        /** @OPFContactCopyPager*/
                        contactInfo.OPFContactCopyPager = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyPager)) { contactInfo.OPFContactCopyPager = null; }
                        break;
                    case "OPFContactCopyRadioPhone":
                        /** @OPFContactCopyRadioPhone*/
                        contactInfo.OPFContactCopyRadioPhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyRadioPhone)) { contactInfo.OPFContactCopyRadioPhone = null; }
                        break;
                    case "OPFContactCopySetNameSuffix":
                        /** @OPFContactCopySetNameSuffix*/
                        contactInfo.OPFContactCopySetNameSuffix = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopySetNameSuffix)) { contactInfo.OPFContactCopySetNameSuffix = null; }
                        break;
                    case "OPFContactCopySpousesName":
                        /** @OPFContactCopySpousesName*/
                        contactInfo.OPFContactCopySpousesName = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopySpousesName)) { contactInfo.OPFContactCopySpousesName = null; }
                        break;
                    case "OPFContactCopyTitle":
                        /** @OPFContactCopyTitle*/
                        contactInfo.OPFContactCopyTitle = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCopyTitle)) { contactInfo.OPFContactCopyTitle = null; }
                        break;
                    case "OPFContactCustomData5":
                        /** @OPFContactCustomData5*/
                        contactInfo.OPFContactCustomData5 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCustomData5)) { contactInfo.OPFContactCustomData5 = null; }
                        break;
                    case "OPFContactCustomData6":
                        /** @OPFContactCustomData6*/
                        contactInfo.OPFContactCustomData6 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCustomData6)) { contactInfo.OPFContactCustomData6 = null; }
                        break;
                    case "OPFContactCustomData7":
                        /** @OPFContactCustomData7*/
                        contactInfo.OPFContactCustomData7 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCustomData7)) { contactInfo.OPFContactCustomData7 = null; }
                        break;
                    case "OPFContactCustomData8":
                        /** @OPFContactCustomData8*/
                        contactInfo.OPFContactCustomData8 = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactCustomData8)) { contactInfo.OPFContactCustomData8 = null; }
                        break;
                    case "OPFContactMainPhone":
                        /** @OPFContactMainPhone*/
                        contactInfo.OPFContactMainPhone = element.Value; if (String.IsNullOrEmpty(contactInfo.OPFContactMainPhone)) { contactInfo.OPFContactMainPhone = null; }
                        break;
                    // Unknown contact element names are ignored without any notice.
                    default:
                        break;
                }
            }
            return contactInfo;
        }

        /// <summary>
        /// extract the appointment data from the node 
        /// </summary>
        /// <param name="node">the root node</param>
        /// <returns>^the extracted appointment object</returns>
        public AppointmentInfoData ParseAppointmentData(XElement node)
        {
            // The calendar element names use the same copy-then-null pattern as ParseContactData.
            // CreateMapiAppointment later reads end, start, reminder delta, reminder time,
            // summary, has-reminder and location from this object.
            AppointmentInfoData appointmentInfoData = new AppointmentInfoData();
            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                switch (elementStr)
                {
                    // This name is matched only to be ignored, so the break leaves the object
                    // unchanged.
                    case "OPFContactCopyDefaultEmailAddress":
                        break;
                    case "OPFContactMainPhone":
                        appointmentInfoData.InvitationsHaveBeenSent = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.InvitationsHaveBeenSent)) { appointmentInfoData.InvitationsHaveBeenSent = null; }
                        break;
                    case "OPFCalendarEventAllowNewTimeProposal":
                        appointmentInfoData.OPFCalendarEventAllowNewTimeProposal = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventAllowNewTimeProposal)) { appointmentInfoData.OPFCalendarEventAllowNewTimeProposal = null; }
                        break;
                    case "OPFCalendarEventCopyDismissTime":
                        appointmentInfoData.OPFCalendarEventCopyDismissTime = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyDismissTime)) { appointmentInfoData.OPFCalendarEventCopyDismissTime = null; }
                        break;
                    // Start and end times are kept as raw text until CreateMapiAppointment
                    // converts them.
                    case "OPFCalendarEventCopyEndTime":
                        appointmentInfoData.OPFCalendarEventCopyEndTime = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTime)) { appointmentInfoData.OPFCalendarEventCopyEndTime = null; }
                        break;
                    case "OPFCalendarEventCopyEndTimeZone":
                        appointmentInfoData.OPFCalendarEventCopyEndTimeZone = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyEndTimeZone)) { appointmentInfoData.OPFCalendarEventCopyEndTimeZone = null; }
                        break;
                    case "OPFCalendarEventCopyFreeBusyStatus":
                        appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus)) { appointmentInfoData.OPFCalendarEventCopyFreeBusyStatus = null; }
                        break;
                    case "OPFCalendarEventCopyModDate":
                        appointmentInfoData.OPFCalendarEventCopyModDate = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyModDate)) { appointmentInfoData.OPFCalendarEventCopyModDate = null; }
                        break;
                    // Stored as text. CreateMapiAppointment later runs Int32.Parse on it, so a
                    // non-integer value stops that conversion.
                    case "OPFCalendarEventCopyReminderDelta":
                        appointmentInfoData.OPFCalendarEventCopyReminderDelta = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderDelta)) { appointmentInfoData.OPFCalendarEventCopyReminderDelta = null; }
                        break;
                    case "OPFCalendarEventCopyStartTime":
                        appointmentInfoData.OPFCalendarEventCopyStartTime = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTime)) { appointmentInfoData.OPFCalendarEventCopyStartTime = null; }
                        break;
                    case "OPFCalendarEventCopyReminderTime":
                        appointmentInfoData.OPFCalendarEventCopyReminderTime = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyReminderTime)) { appointmentInfoData.OPFCalendarEventCopyReminderTime = null; }
                        break;
                    case "OPFCalendarEventCopySummary":
                        appointmentInfoData.OPFCalendarEventCopySummary = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopySummary)) { appointmentInfoData.OPFCalendarEventCopySummary = null; }
                        break;
                    case "OPFCalendarEventCopyTravelTime":
                        appointmentInfoData.OPFCalendarEventCopyTravelTime = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyTravelTime)) { appointmentInfoData.OPFCalendarEventCopyTravelTime = null; }
                        break;
                    case "OPFCalendarEventCopyUUID":
                        appointmentInfoData.OPFCalendarEventCopyUUID = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyUUID)) { appointmentInfoData.OPFCalendarEventCopyUUID = null; }
                        break;
                    case "OPFCalendarEventGetAcceptStatus":
                        appointmentInfoData.OPFCalendarEventGetAcceptStatus = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetAcceptStatus)) { appointmentInfoData.OPFCalendarEventGetAcceptStatus = null; }
                        break;
                    case "OPFCalendarEventGetEndTimeZoneSetToDefault":
                        appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault)) { appointmentInfoData.OPFCalendarEventGetEndTimeZoneSetToDefault = null; }
                        break;
                    // Stored as text. CreateMapiAppointment treats only "1" as an active reminder.
                    case "OPFCalendarEventGetHasReminder":
                        appointmentInfoData.OPFCalendarEventGetHasReminder = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetHasReminder)) { appointmentInfoData.OPFCalendarEventGetHasReminder = null; }
                        break;
                    case "OPFCalendarEventGetIsAllDayEvent":
                        appointmentInfoData.OPFCalendarEventGetIsAllDayEvent = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetIsAllDayEvent)) { appointmentInfoData.OPFCalendarEventGetIsAllDayEvent = null; }
                        break;
                    case "OPFCalendarEventGetIsPrivate":
                        appointmentInfoData.OPFCalendarEventGetIsPrivate = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetIsPrivate)) { appointmentInfoData.OPFCalendarEventGetIsPrivate = null; }
                        break;
                    // Time-zone data is carried as opaque text and is not applied to the parsed
                    // times in this class.
                    case "OPFCalendarEventGetStartTimeZoneICSData":
                        appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData)) { appointmentInfoData.OPFCalendarEventGetStartTimeZoneICSData = null; }
                        break;
                    case "OPFCalendarEventGetStartTimeZoneSetToDefault":
                        appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault)) { appointmentInfoData.OPFCalendarEventGetStartTimeZoneSetToDefault = null; }
                        break;
                    case "OPFCalendarEventIsRecurring":
                        appointmentInfoData.OPFCalendarEventIsRecurring = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventIsRecurring)) { appointmentInfoData.OPFCalendarEventIsRecurring = null; }
                        break;
                    case "OPFCalendarEventSetIsOwner":
                        appointmentInfoData.OPFCalendarEventSetIsOwner = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventSetIsOwner)) { appointmentInfoData.OPFCalendarEventSetIsOwner = null; }
                        break;
                    case "OPFCalendarEventCopyLocation":
                        appointmentInfoData.OPFCalendarEventCopyLocation = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyLocation)) { appointmentInfoData.OPFCalendarEventCopyLocation = null; }
                        break;
                    case "OPFCalendarEventCopyStartTimeZone":
                        appointmentInfoData.OPFCalendarEventCopyStartTimeZone = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyStartTimeZone)) { appointmentInfoData.OPFCalendarEventCopyStartTimeZone = null; }
                        break;
                    case "OPFCalendarEventCopyOriginalReminderTime":
                        appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime)) { appointmentInfoData.OPFCalendarEventCopyOriginalReminderTime = null; }
                        break;
                    case "OPFCalendarEventCopyRecurrence":
                        appointmentInfoData.OPFCalendarEventCopyRecurrence = element.Value; if (String.IsNullOrEmpty(appointmentInfoData.OPFCalendarEventCopyRecurrence)) { appointmentInfoData.OPFCalendarEventCopyRecurrence = null; }
                        break;
                    default:
                        break;
                }
            }
            return appointmentInfoData;
        }

        /// <summary>
        /// extract the task data 
        /// </summary>
        /// <param name="node">the root node</param>
        /// <returns>^ the parsed task data object</returns>
        public TaskInfoData ParseTaskData(XElement node)
        {
            // Task elements are copied the same way, and empty text again becomes null.
            // CreateMapiTask reads reminder time, name, both note forms and due date.
            TaskInfoData taskInfoData = new TaskInfoData();
            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                switch (elementStr)
                {
                    case "OPFTaskCopyReminderTime":
                        taskInfoData.OPFTaskCopyReminderTime = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyReminderTime)) { taskInfoData.OPFTaskCopyReminderTime = null; }
                        break;
                    case "OPFTaskCopyCompletedDateTime":
                        taskInfoData.OPFTaskCopyCompletedDateTime = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyCompletedDateTime)) { taskInfoData.OPFTaskCopyCompletedDateTime = null; }
                        break;
                    case "OPFTaskCopyModDate":
                        taskInfoData.OPFTaskCopyModDate = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyModDate)) { taskInfoData.OPFTaskCopyModDate = null; }
                        break;
                    case "OPFTaskCopyName":
                        taskInfoData.OPFTaskCopyName = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyName)) { taskInfoData.OPFTaskCopyName = null; }
                        break;
                    case "OPFTaskCopyNote":
                        taskInfoData.OPFTaskCopyNote = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyNote)) { taskInfoData.OPFTaskCopyNote = null; }
                        break;
                    case "OPFTaskCopyNotePlain":
                        taskInfoData.OPFTaskCopyNotePlain = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyNotePlain)) { taskInfoData.OPFTaskCopyNotePlain = null; }
                        break;
                    case "OPFTaskGetPriority":
                        taskInfoData.OPFTaskGetPriority = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskGetPriority)) { taskInfoData.OPFTaskGetPriority = null; }
                        break;
                    case "OPFTaskCopyDueDateTime":
                        taskInfoData.OPFTaskCopyDueDateTime = element.Value; if (String.IsNullOrEmpty(taskInfoData.OPFTaskCopyDueDateTime)) { taskInfoData.OPFTaskCopyDueDateTime = null; }
                        break;
                    default:
                        break;
                }
            }
            return taskInfoData;
        }

        /// <summary>
        /// extract the note data
        /// </summary>
        /// <param name="node">the root node</param>
        /// <returns>^the parsed note object</returns>
        public NoteInfoData ParseNoteData(XElement node)
        {
            // Note elements follow the same pattern. CreateMapiNote uses only the title and the
            // text.
            NoteInfoData noteInfoData = new NoteInfoData();
            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                switch (elementStr)
                {
                    case "OPFNoteCopyCreationDate":
                        noteInfoData.OPFNoteCopyCreationDate = element.Value; if (String.IsNullOrEmpty(noteInfoData.OPFNoteCopyCreationDate)) { noteInfoData.OPFNoteCopyCreationDate = null; }
                        break;
                    case "OPFNoteCopyModDate":
                        noteInfoData.OPFNoteCopyModDate = element.Value; if (String.IsNullOrEmpty(noteInfoData.OPFNoteCopyModDate)) { noteInfoData.OPFNoteCopyModDate = null; }
                        break;
                    case "OPFNoteCopyText":
                        noteInfoData.OPFNoteCopyText = element.Value; if (String.IsNullOrEmpty(noteInfoData.OPFNoteCopyText)) { noteInfoData.OPFNoteCopyText = null; }
                        break;
                    case "OPFNoteCopyTitle":
                        noteInfoData.OPFNoteCopyTitle = element.Value; if (String.IsNullOrEmpty(noteInfoData.OPFNoteCopyTitle)) { noteInfoData.OPFNoteCopyTitle = null; }
                        break;
                    default:
                        break;
                }
            }
            return noteInfoData;
        }

        /// <summary>
        /// convert the utc date time to the selected time zone
        /// </summary>
        /// <param name="x_date">the orig time</param>
        /// <returns>^converted date</returns>
        DateTime ConvertDateToSelectTimeZone(DateTime x_date)
        {

            try
            {
                // ConvertTimeFromUtc treats an Unspecified-kind value, which DateTime.ParseExact
                // returns in the callers, as UTC. A parsed "20240115 09:30" is therefore read as
                // 09:30 UTC and shifted, for example to 10:30 in a zone one hour ahead of UTC.
                x_date = TimeZoneInfo.ConvertTimeFromUtc(x_date, selectedTimeZone);
            }
            catch
            {
                // skip... invalid time range probly
            }
            // On any exception, such as a null selectedTimeZone or a Local-kind input, the
            // original value comes back unchanged.
            return x_date;
        }

        /// <summary>
        /// convert an olson time to time zone data in the system
        /// </summary>
        /// <param name="timeInfo">String passed from parsed value</param>
        /// <returns>^the time zone</returns>
        public string OlsonTimeZoneToTimeZoneInfo(string timeInfo)
        {
            // The argument is not read. The local system zone's Id is always returned, whatever
            // text was parsed.
            return TimeZoneInfo.Local.Id;
        }

        /// <summary>
        /// load the message from the stram and create an aspose email
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public MapiMessage LoadZimbraMessage(string FileName)
        {
            #region declaration

            // Starts as "contact", so a metadata file without a type entry is saved as a contact.
            string MessageType = "contact";

            #region start effective don

            // These locals only hold the latest value for their key and are passed straight into
            // the MAPI objects.
            string startdate, enddate, DescPlain;
            string DescHtml = "";
            string location, status;
            string company;
            string birthday;
            string middleName;
            string firstName;
            string homeCity;
            string homeCountry;
            string homePostalCode;
            string homeState;
            string homeStreet;
            string homeURL;
            string jobTitle;
            string lastName;
            string mobilePhone;
            string notesHtml;
            string otherCity;
            string otherCountry;
            string otherPostalCode;
            string otherState;
            string otherStreet;
            string workCity;
            string workCountry;
            string workPostalCode;
            string workState;
            string workStreet;
            // sender stays empty when no sender entry exists, and that empty string is then
            // written as the sender name.
            string sender = "";
            string email;
            string senderdate;
            string subject;
            // The current time is used when no date entry is present.
            DateTime messagedate = DateTime.Now;
            #endregion


            // Returned as-is when the file is missing, unreadable, or any step below throws.
            // Callers then get an empty MapiMessage rather than an exception.
            MapiMessage mapiMessageBase = new MapiMessage();
            #endregion
            if (FileName != null)
            {
                try
                {
                    string file = FileName;
                    // A path that does not exist skips all work and leaves the empty message.
                    if (File.Exists(file))
                    {
                        try
                        {
                            // The extension test uses the lower-cased name, so ".EML" and ".Appt"
                            // files are loaded directly as MIME with MailMessage.Load. Every other
                            // file is treated as JSON metadata.
                            if (Path.GetExtension(FileName.ToLower()) == ".eml" || Path.GetExtension(FileName.ToLower()) == ".appt")
                            {
                                mapiMessageBase = MapiMessage.FromMailMessage(MailMessage.Load(file));
                            }
                            else
                            {
                                // LoadZimbraMetaData throws on a file that is not a JSON object,
                                // and the catch further down then returns the empty message.
                                MetaParentNode RootNode = LoadZimbraMetaData(file);
                                // These locals shadow the class properties of the same names, so
                                // unlike ExtractZimbraMessage this method leaves the instance's
                                // mapiCalendar, mapiTask and mapiContact untouched. All three
                                // objects are filled in parallel because the item type may only be
                                // known after other keys have been read.
                                MapiCalendar mapiCalendar = new MapiCalendar();
                                MapiTask mapiTask = new MapiTask();
                                MapiContact mapiContact = new MapiContact();
                                // Exact date formats below are parsed with the invariant culture,
                                // so the machine's regional settings do not change how they are
                                // read.
                                CultureInfo invC = System.Globalization.CultureInfo.InvariantCulture;
                                if (RootNode != null)
                                {
                                    // GetDataMetaRootNode returns an empty string when there is no
                                    // TimeZone entry.
                                    var RootNodetimezone = GetDataMetaRootNode(RootNode.Metadata, "TimeZone");
                                    try
                                    {
                                        // The resolved zone id is only written to the console, and
                                        // a failed lookup is ignored. The dates below use
                                        // selectedTimeZone or the machine's zone, not this value.
                                        RootNodetimezone = OlsonTimeZoneToTimeZoneInfo(RootNodetimezone);
                                        Console.WriteLine(TimeZoneInfo.FindSystemTimeZoneById(RootNodetimezone).DisplayName);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // Entries are handled in the order LoadZimbraMetaData appended
                                    // them. Where several keys set the same target, the later
                                    // entry wins.
                                    foreach (var node in RootNode.Metadata)
                                    {
                                        if (node.key == "type")
                                        {
                                            var metavalue = node.value;
                                            // Type "6" selects a contact, "11" a calendar item,
                                            // and any other value a task. With several type
                                            // entries, the last one decides.
                                            if (metavalue == "6")
                                            {
                                                MessageType = "contact";
                                            }
                                            else if (metavalue == "11")
                                            {
                                                MessageType = "calendar";
                                            }
                                            else
                                            {
                                                MessageType = "task";
                                            }

                                        }
                                        if (node.key == "startdate")
                                        {
                                            // Dashes, slashes, backslashes and spaces are stripped
                                            // first. For example, "2024-01-15T093000" becomes
                                            // "20240115T093000".
                                            startdate = node.value;
                                            startdate = startdate.Replace("-", "");
                                            startdate = startdate.Replace(@"\", "");
                                            startdate = startdate.Replace(@"/", "");
                                            startdate = startdate.Replace(" ", "");
                                            // When a 'T' is present, GetDate normalises the date
                                            // half, and GetTime reformats the first six characters
                                            // of the time half, giving for example "20240115
                                            // 09:30". A time half shorter than six characters is
                                            // kept as-is, such as "0930", and the exact parse
                                            // below then fails and leaves the start unset.
                                            if (startdate.Contains("T"))
                                            {
                                                string datePart = startdate.Split('T')[0];
                                                try
                                                {
                                                    // GetDate returns "00010101" when the date half is
                                                    // not a valid yyyyMMdd value, and that string then
                                                    // parses to the first day of year 1.
                                                    datePart = GetDate(datePart);
                                                }
                                                catch
                                                {

                                                }
                                                // Only the text between the first and second 'T' is
                                                // used as the time half.
                                                string timePart = startdate.Split('T')[1];
                                                if (timePart.Length >= 6)
                                                {
                                                    timePart = timePart.Substring(0, 6);
                                                    timePart = GetTime(timePart);
                                                }
                                                startdate = datePart + " " + timePart;
                                            }
                                            try
                                            {
                                                // IsNumeric ignores spaces and colons, so "20240115
                                                // 09:30" passes. A value with a leftover letter,
                                                // such as a trailing "Z" in a short time part,
                                                // fails, and the start date is simply not set.
                                                if (IsNumeric(startdate))
                                                {
                                                    // The length decides the format. More than eight
                                                    // characters means date plus time ("yyyyMMdd
                                                    // HH:mm"); otherwise the value is a bare date
                                                    // ("yyyyMMdd").
                                                    if (startdate.Length > 8)
                                                    {
                                                        // With convert_date, the parsed value is treated as
                                                        // UTC and shifted into selectedTimeZone. Without it,
                                                        // ToLocalTime also treats the Unspecified value as
                                                        // UTC and shifts it into the machine's zone.
                                                        if (convert_date)
                                                        {
                                                            // Calendar start and task start receive the same
                                                            // value, so whichever object is finally saved
                                                            // carries it.
                                                            mapiCalendar.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC));
                                                            mapiTask.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC));
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC).ToLocalTime();
                                                            mapiTask.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC).ToLocalTime();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A bare date parses to midnight, and with
                                                        // convert_date that midnight is read as UTC. For
                                                        // example, "20240115" in a zone five hours behind
                                                        // UTC becomes 14 January 19:00.
                                                        if (convert_date)
                                                        {
                                                            mapiCalendar.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd", invC));
                                                            mapiTask.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd", invC));
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd", invC).ToLocalTime();
                                                            mapiTask.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd", invC).ToLocalTime();
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // The end date goes through the same cleaning as the
                                        // start, but fills the calendar EndDate and the task
                                        // DueDate.
                                        if (node.key == "enddate")
                                        {
                                            enddate = node.value;
                                            enddate = enddate.Replace("-", "");
                                            enddate = enddate.Replace(@"\", "");
                                            enddate = enddate.Replace(@"/", "");
                                            enddate = enddate.Replace(" ", "");
                                            // The same 'T' split, GetDate and GetTime steps apply,
                                            // with the same short-time-part behaviour.
                                            if (enddate.Contains("T"))
                                            {
                                                string datePart = enddate.Split('T')[0];
                                                try
                                                {
                                                    datePart = GetDate(datePart);
                                                }
                                                catch
                                                {

                                                }
                                                string timePart = enddate.Split('T')[1];
                                                if (timePart.Length >= 6)
                                                {
                                                    timePart = timePart.Substring(0, 6);
                                                    timePart = GetTime(timePart);
                                                }
                                                enddate = datePart + " " + timePart;
                                            }
                                            try
                                            {

                                                if (IsNumeric(enddate))
                                                {

                                                    // The nesting order differs from the start date, but
                                                    // every combination of convert_date and length gives
                                                    // the same pairing of format and shift as for the
                                                    // start date.
                                                    if (convert_date)
                                                    {
                                                        if (enddate.Length > 8)
                                                        {
                                                            mapiCalendar.EndDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC));
                                                            mapiTask.DueDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC));
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.EndDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd", invC));
                                                            mapiTask.DueDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd", invC));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (enddate.Length > 8)
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC).ToLocalTime();
                                                            mapiTask.DueDate = DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC).ToLocalTime();
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(enddate, "yyyyMMdd", invC).ToLocalTime();
                                                            mapiTask.DueDate = DateTime.ParseExact(enddate, "yyyyMMdd", invC).ToLocalTime();
                                                        }
                                                    }

                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        if (node.key == "desc")
                                        {
                                            // A one-character description is treated as empty. The
                                            // entry in the metadata list itself is overwritten
                                            // with "".
                                            if (node.value.Length == 1)
                                                node.value = "";
                                            DescPlain = node.value;
                                            // The same text is set on all three objects, because
                                            // the output type is only chosen after the loop.
                                            mapiCalendar.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                            mapiTask.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                            mapiContact.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                        }
                                        if (node.key == "descH")
                                        {
                                            if (node.value.Length == 1)
                                                node.value = "";
                                            DescHtml = node.value;

                                            // An HTML description replaces, on all three objects,
                                            // any body set from an earlier entry, since the last
                                            // body call for each object decides its body.
                                            mapiCalendar.SetBodyContent(DescHtml, BodyContentType.Html);
                                            mapiTask.SetBodyContent(DescHtml, BodyContentType.Html);
                                            mapiContact.SetBodyContent(DescHtml, BodyContentType.Html);
                                        }
                                        // Plain and HTML notes follow the same rule as desc and
                                        // descH: they are applied to all three objects, and the
                                        // later entry wins.
                                        if (node.key == "notes") { DescPlain = node.value; mapiCalendar.SetBodyContent(DescPlain, BodyContentType.PlainText); mapiTask.SetBodyContent(DescPlain, BodyContentType.PlainText); mapiContact.SetBodyContent(DescPlain, BodyContentType.PlainText); }
                                        if (node.key == "notesHtml") { DescHtml = node.value; mapiCalendar.SetBodyContent(DescHtml, BodyContentType.Html); mapiTask.SetBodyContent(DescHtml, BodyContentType.Html); mapiContact.SetBodyContent(DescHtml, BodyContentType.Html); }
                                        if (node.key == "location")
                                        {
                                            location = node.value;
                                            // The location is only used by the calendar object.
                                            mapiCalendar.Location = location;
                                        }
                                        if (node.key == "status")
                                        {
                                            status = node.value;
                                            try
                                            {
                                                // The text is compared exactly. "Busy", "Free",
                                                // "OutOfOffice" and "Tentative" map to their
                                                // matching status, and anything else, including
                                                // other capitalisations, becomes Free.
                                                if (status == "Busy")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                else if (status == "Free")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                                                else if (status == "OutOfOffice")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                                else if (status == "Tentative")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                                else mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (node.key == "company")
                                        {
                                            company = node.value;
                                            // The company name only affects the contact object.
                                            mapiContact.ProfessionalInfo.CompanyName = company;
                                        }
                                        if (node.key == "birthday")
                                        {
                                            birthday = node.value;
                                            birthday = birthday.Replace("-", "");
                                            birthday = birthday.Replace(@"\", "");
                                            birthday = birthday.Replace(@"/", "");
                                            birthday = birthday.Replace(" ", "");
                                            // Only the date part before the first 'T' is kept. For
                                            // example, "1980-05-17T00:00" becomes "19800517".
                                            if (birthday.Contains("T"))
                                            {
                                                birthday = birthday.Split('T')[0];
                                            }
                                            try
                                            {
                                                // Anything past eight characters is cut off before
                                                // the exact yyyyMMdd parse. A shorter or non-numeric
                                                // value makes the parse throw, and the birthday
                                                // stays unset.
                                                if (birthday.Length > 8)
                                                {
                                                    birthday = birthday.Substring(0, 8);
                                                }
                                                if (!String.IsNullOrEmpty(birthday))
                                                {
                                                    if (convert_date)
                                                    {
                                                        // Here, unlike in ExtractZimbraMessage, the birthday
                                                        // is shifted with convert_date. Its midnight is read
                                                        // as UTC, so in zones behind UTC it moves to the
                                                        // previous day.
                                                        mapiContact.Events.Birthday = ConvertDateToSelectTimeZone(DateTime.ParseExact(birthday, "yyyyMMdd", invC));
                                                    }
                                                    else
                                                    {
                                                        // Without convert_date, the birthday is kept as
                                                        // parsed, with Unspecified kind and no shift.
                                                        mapiContact.Events.Birthday = DateTime.ParseExact(birthday, "yyyyMMdd", invC);
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (node.key == "middleName")
                                        {
                                            middleName = node.value;
                                            // Name parts and home address fields from here on are
                                            // copied as given, without digit removal.
                                            mapiContact.NameInfo.MiddleName = middleName;
                                        }
                                        if (node.key == "firstName")
                                        {
                                            firstName = node.value;
                                            mapiContact.NameInfo.GivenName = firstName;
                                        }
                                        if (node.key == "homeCity")
                                        {
                                            homeCity = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.City = homeCity;
                                        }
                                        if (node.key == "homeCountry")
                                        {
                                            homeCountry = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                        }
                                        if (node.key == "homePostalCode")
                                        {
                                            homePostalCode = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                        }
                                        if (node.key == "homeState")
                                        {
                                            homeState = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                        }
                                        if (node.key == "homeStreet")
                                        {
                                            homeStreet = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                        }
                                        if (node.key == "homeURL")
                                        {
                                            homeURL = node.value;
                                            // All digits are removed from the home URL before it
                                            // is stored.
                                            homeURL = Regex.Replace(homeURL, "[0-9]", "");
                                            mapiContact.PersonalInfo.PersonalHomePage = homeURL;
                                        }
                                        if (node.key == "jobTitle")
                                        {
                                            jobTitle = node.value;
                                            // Digits are removed from the job title too. For
                                            // example, "Level 2 Engineer" becomes "Level
                                            // Engineer".
                                            jobTitle = Regex.Replace(jobTitle, "[0-9]", "");
                                            mapiContact.ProfessionalInfo.Title = jobTitle;
                                        }
                                        if (node.key == "lastName")
                                        {
                                            lastName = node.value;
                                            mapiContact.NameInfo.Surname = lastName;
                                        }
                                        if (node.key == "mobilePhone")
                                        {
                                            mobilePhone = node.value;
                                            mapiContact.Telephones.MobileTelephoneNumber = mobilePhone;
                                        }
                                        // This handler runs for the same entry as the notesHtml
                                        // handler above, and sets the contact's HTML body a second
                                        // time only when the text is non-empty.
                                        if (node.key == "notesHtml") { notesHtml = node.value; if (!String.IsNullOrEmpty(notesHtml)) mapiContact.SetBodyContent(notesHtml, BodyContentType.Html); }
                                        if (node.key == "otherCity")
                                        {
                                            otherCity = node.value;
                                            // City, country and state of the other and work
                                            // addresses lose all digits. Street and postal code
                                            // values are copied unchanged.
                                            otherCity = Regex.Replace(otherCity, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.OtherAddress.City = otherCity;
                                        }
                                        if (node.key == "otherCountry")
                                        {
                                            otherCountry = node.value;
                                            otherCountry = Regex.Replace(otherCountry, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.OtherAddress.Country = otherCountry;
                                        }
                                        if (node.key == "otherPostalCode")
                                        {
                                            otherPostalCode = node.value;
                                            mapiContact.PhysicalAddresses.OtherAddress.PostalCode = otherPostalCode;
                                        }
                                        if (node.key == "otherState")
                                        {
                                            otherState = node.value;
                                            otherState = Regex.Replace(otherState, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = otherState;
                                        }
                                        if (node.key == "otherStreet")
                                        {
                                            otherStreet = node.value;
                                            mapiContact.PhysicalAddresses.OtherAddress.Street = otherStreet;
                                        }
                                        if (node.key == "workCity")
                                        {
                                            workCity = node.value;
                                            workCity = Regex.Replace(workCity, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.WorkAddress.City = workCity;
                                        }
                                        if (node.key == "workCountry")
                                        {
                                            workCountry = node.value;
                                            workCountry = Regex.Replace(workCountry, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                        }
                                        if (node.key == "workPostalCode")
                                        {
                                            workPostalCode = node.value;
                                            mapiContact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                        }
                                        if (node.key == "workState")
                                        {
                                            workState = node.value;
                                            workState = Regex.Replace(workState, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                        }
                                        if (node.key == "workStreet")
                                        {
                                            workStreet = node.value;
                                            mapiContact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                        }
                                        if (node.key == "sender")
                                        {
                                            sender = node.value;
                                            // The sender text becomes the contact's display name.
                                            // After the loop it is also the SenderName of
                                            // whichever item is produced.
                                            mapiContact.NameInfo.DisplayName = sender;
                                        }
                                        if (node.key == "email")
                                        {
                                            email = node.value;
                                            // The raw value is assigned straight to Email1,
                                            // replacing that address slot as a whole.
                                            mapiContact.ElectronicAddresses.Email1 = email;
                                        }
                                        if (node.key == "senderdate")
                                        {
                                            senderdate = node.value;
                                        }
                                        if (node.key == "subject")
                                        {
                                            subject = node.value;
                                            // The subject is set on all three objects for the same
                                            // reason as the description.
                                            mapiContact.Subject = subject;
                                            mapiCalendar.Subject = subject;
                                            mapiTask.Subject = subject;
                                        }
                                        if (node.key == "date")
                                        {
                                            string date = node.value;
                                            // The value is read as seconds since the Unix epoch.
                                            // For example, "86400" gives 1970-01-02 00:00 UTC.
                                            // Non-numeric text throws, which abandons the whole
                                            // item and returns the empty message.
                                            messagedate = FromUnixTime(Int64.Parse(date));
                                        }
                                    }
                                    if (MessageType == "contact")
                                    {
                                        // All three item types use the same fixed temporary name
                                        // under tempPath, which is deleted after reading.
                                        string filename = PathCombine(tempPath, "testcontact.msg");
                                        // Saving and reloading turns the contact into a
                                        // MapiMessage. Sender name and delivery time are then set
                                        // on the reloaded message rather than on the contact.
                                        mapiContact.Save(filename, ContactSaveFormat.Msg);
                                        mapiMessageBase = MapiMessage.FromFile(filename);
                                        mapiMessageBase.SenderName = sender;
                                        mapiMessageBase.DeliveryTime = messagedate;
                                        File.Delete(filename);
                                    }
                                    else if (MessageType == "calendar")
                                    {
                                        string filename = PathCombine(tempPath, "testcontact.msg");
                                        try
                                        {
                                            // The sender is added as a To recipient and as an
                                            // attendee, and the attendee collections are created
                                            // when missing. A failure here is ignored, and the
                                            // item is still saved.
                                            mapiCalendar.Recipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                            if (mapiCalendar.Attendees == null)
                                            {
                                                mapiCalendar.Attendees = new MapiCalendarAttendees();
                                                mapiCalendar.Attendees.AppointmentRecipients = new MapiRecipientCollection();
                                            }
                                            mapiCalendar.Attendees.AppointmentRecipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                        }
                                        catch
                                        {

                                        }
                                        // The calendar item is saved and reloaded like the
                                        // contact, so the returned message carries its times,
                                        // location, status and body.
                                        mapiCalendar.Save(filename, AppointmentSaveFormat.Msg);
                                        mapiMessageBase = MapiMessage.FromFile(filename);
                                        mapiMessageBase.SenderName = sender;
                                        mapiMessageBase.DeliveryTime = messagedate;
                                        File.Delete(filename);
                                    }
                                    else
                                    {
                                        string filename = PathCombine(tempPath, "testcontact.msg");
                                        // Any type other than "6" or "11" ends here, producing a
                                        // task with the start and due dates gathered above.
                                        mapiTask.Save(filename, TaskSaveFormat.Msg);
                                        mapiMessageBase = MapiMessage.FromFile(filename);
                                        mapiMessageBase.SenderName = sender;
                                        mapiMessageBase.DeliveryTime = messagedate;
                                        File.Delete(filename);
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Either the converted item or the empty message created at the start of the method is
            // returned.
            return mapiMessageBase;
        }

        /// <summary>
        /// Convert from Unix time
        /// </summary>
        /// <param name="unixTime"></param>
        /// <returns></returns>
        public DateTime FromUnixTime(long unixTime)
        {
            // The epoch is built with Utc kind, so the result is UTC as well.
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Seconds, not milliseconds, are added. A value in milliseconds would land far in the
            // future, and one past DateTime's range throws ArgumentOutOfRangeException.
            return epoch.AddSeconds(unixTime);
        }

        public string GetDate(string string_date)
        {
            // date stays at DateTime.MinValue when parsing fails, so unreadable input comes back
            // as "00010101" instead of throwing.
            DateTime date = default(DateTime);
            try

            {
                var invC = System.Globalization.CultureInfo.CurrentCulture;
                // Exactly eight characters are parsed as year, month and day using the current
                // culture's calendar, and the result is formatted with the same pattern. A valid
                // value such as "20240115" therefore comes back in the same form.
                date = DateTime.ParseExact(string_date, "yyyyMMdd", invC);
            }
            catch
            {

            }
            return date.ToString("yyyyMMdd");
        }

        /// <summary>
        /// parse the string to usable time format
        /// </summary>
        /// <param name="string_time">the value parsed from the node element</param>
        /// <returns></returns>
        public string GetTime(string string_time)
        {
            // Stays empty when the input is shorter than four characters or a substring call
            // fails.
            string output_time = "";
            try

            {
                string minutes = "";
                // The first four characters are taken as hours and minutes, and the rest is
                // ignored. For example, "093045" gives "09:30". No range check is made, so "9930"
                // gives "99:30", which the later exact parse rejects.
                if (string_time.Length >= 4)
                {
                    string hours = string_time.Substring(0, 2);
                    minutes = string_time.Substring(2, 2);
                    output_time = hours + ":" + minutes;
                }
            }
            catch
            {

            }
            return output_time;
        }

        /// <summary>
        /// delete the given directory
        /// </summary>
        /// <param name="baseDir"></param>
        public void RecursiveDelete(DirectoryInfo baseDir)
        {
            // The directory's attributes are reset before its contents are removed.
            baseDir.Attributes = FileAttributes.Normal;
            // Files are deleted first, then each subdirectory through recursion, and finally the
            // emptied directory itself. Any exception, such as a file in use, propagates to the
            // caller.
            foreach (var childDir in baseDir.GetFiles())
            {
                childDir.Delete();
            }

            foreach (var childDir in baseDir.GetDirectories())
            {
                RecursiveDelete(childDir);
            }
            baseDir.Delete(true);
        }
        #region ExtractMessages

        /// <summary>
        /// extract all 7z zimbra file data (files after 7z is unzipped)
        /// </summary>
        /// <param name="FileList"></param>
        public void ExtractZimbraFileList(List<xFileInfo> FileList)
        {
            // Entries are written into the MessagePrivew folder under tempPath, and the folder is
            // created even when nothing ends up being extracted.
            string tempFolder = PathCombine(tempPath, "MessagePrivew");
            Directory.CreateDirectory(tempFolder);
            List<int> extractMsgIndex = new List<int>();
            foreach (xFileInfo entry in FileList)
            {
                // Entries with a null name are left out, and the rest are selected by their
                // archive index for ExtractFiles.
                if (entry.entry.FileName != null)
                {
                    extractMsgIndex.Add(entry.entry.Index);
                }
            }
            // All selected entries are extracted in one ExtractFiles call. Errors are swallowed,
            // so this method gives no sign of whether any file was written.
            try
            {
                if (extractMsgIndex.Count > 0)
                {
                    int[] extractMsgIndexArray = extractMsgIndex.ToArray();

                    string RealPath = tempFolder;
                    zipfile.ExtractFiles(RealPath, extractMsgIndexArray);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// extract all 7z zimbra file data (files after 7z is unzipped)
        /// </summary>
        /// <param name="FileList"></param>
        public void ExtractZimbraFileList(List<ArchiveFileInfo> FileList)
        {
            // This overload does the same extraction but takes the extractor's own ArchiveFileInfo
            // entries directly.
            string tempFolder = PathCombine(tempPath, "MessagePrivew");
            Directory.CreateDirectory(tempFolder);
            List<int> extractMsgIndex = new List<int>();
            foreach (ArchiveFileInfo entry in FileList)
            {
                if (entry.FileName != null)
                {
                    extractMsgIndex.Add(entry.Index);
                }
            }
            try
            {
                if (extractMsgIndex.Count > 0)
                {
                    int[] extractMsgIndexArray = extractMsgIndex.ToArray();

                    string RealPath = tempFolder;
                    // The same single-call extraction by index as the overload above, with errors
                    // swallowed in the same way.
                    zipfile.ExtractFiles(RealPath, extractMsgIndexArray);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// create a new guid name for the file in th emp foder
        /// </summary>
        /// <returns></returns>
        public string GetFormNumber()
        {
            // The four 32-bit words of a new GUID are XORed into one value, which is printed in
            // uppercase hex without padding. Names are therefore 1 to 8 characters long, for
            // example 0x00A1B2C3 gives "A1B2C3". Distinct GUIDs can fold to the same value.
            byte[] buffer = Guid.NewGuid().ToByteArray();
            uint bitOR = BitConverter.ToUInt32(buffer, 0) ^
                         BitConverter.ToUInt32(buffer, 4) ^
                         BitConverter.ToUInt32(buffer, 8) ^
                         BitConverter.ToUInt32(buffer, 12);
            string hexUpper = bitOR.ToString("X");
            return hexUpper;
        }

        /// <summary>
        ///  check if the given string is numeric
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsNumeric(string s)
        {
            // Spaces and colons are removed, then float.TryParse decides using the current
            // culture. For example, "20240115 09:30" becomes "202401150930" and passes, while
            // "20240115 0930Z" fails. A null argument throws.
            s = s.Replace(" ", "");
            s = s.Replace(":", "");
            float output;
            return float.TryParse(s, out output);
        }

        /// <summary>
        /// extract file for count total
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="tempName"></param>
        /// <returns></returns>
        public MapiMessage ExtractZimbraMessage(string FileName, out string tempName)
        {
            #region effective don

            // Runs the same conversion as LoadZimbraMessage, with these differences. The MAPI
            // objects go into the instance properties, and the time-zone entry is not read.
            // Unconverted dates skip ToLocalTime, and date-only starts and birthdays are never
            // zone-shifted. The sender is also stored as the sender e-mail address. For calendar
            // and task items, a non-empty HTML description is applied to the final message.
            string MessageType = "contact";

            #region declaration
            string startdate, enddate, DescPlain;
            string DescHtml = "";
            string location, status;
            string company;
            string birthday;
            string middleName;
            string firstName;
            string homeCity;
            string homeCountry;
            string homePostalCode;
            string homeState;
            string homeStreet;
            string homeURL;
            string jobTitle;
            string lastName;
            string mobilePhone;
            string notesHtml;
            string otherCity;
            string otherCountry;
            string otherPostalCode;
            string otherState;
            string otherStreet;
            string workCity;
            string workCountry;
            string workPostalCode;
            string workState;
            string workStreet;
            string sender = "";
            string email;
            string senderdate;
            string subject;
            // tempName is always left empty, because this overload reads FileName in place and
            // makes no copy.
            tempName = "";
            DateTime messagedate = DateTime.Now;
            #endregion


            // Returned unchanged when FileName is null, the file is missing, or any step throws.
            MapiMessage mapiMessageBase = new MapiMessage();

            #endregion
            if (FileName != null)
            {
                try
                {
                    string file = FileName;
                    if (File.Exists(file))
                    {
                        try
                        {
                            // The same extension test as in LoadZimbraMessage decides between
                            // direct MIME loading and JSON metadata parsing.
                            if (Path.GetExtension(FileName.ToLower()) == ".eml" || Path.GetExtension(FileName.ToLower()) == ".appt")
                            {
                                mapiMessageBase = MapiMessage.FromMailMessage(MailMessage.Load(file));
                            }
                            else
                            {
                                MetaParentNode RootNode = LoadZimbraMetaData(file);
                                // These assignments replace the instance's mapiCalendar, mapiTask
                                // and mapiContact. After the call those properties hold the
                                // objects built for this file, even when a later step fails.
                                mapiCalendar = new MapiCalendar();
                                mapiTask = new MapiTask();
                                mapiContact = new MapiContact();
                                CultureInfo invC = System.Globalization.CultureInfo.InvariantCulture;
                                if (RootNode != null)
                                {
                                    // The walk over the entries follows the one in
                                    // LoadZimbraMessage, and later entries override earlier ones
                                    // for the same target.
                                    foreach (var node in RootNode.Metadata)
                                    {
                                        if (node.key == "type")
                                        {
                                            var metavalue = node.value;
                                            if (metavalue == "6")
                                            {
                                                MessageType = "contact";
                                            }
                                            else if (metavalue == "11")
                                            {
                                                MessageType = "calendar";
                                            }
                                            else
                                            {
                                                MessageType = "task";
                                            }

                                        }
                                        if (node.key == "startdate")
                                        {
                                            startdate = node.value;
                                            startdate = startdate.Replace("-", "");
                                            startdate = startdate.Replace(@"\", "");
                                            startdate = startdate.Replace(@"/", "");
                                            startdate = startdate.Replace(" ", "");
                                            if (startdate.Contains("T"))
                                            {
                                                string datePart = startdate.Split('T')[0];
                                                try
                                                {
                                                    datePart = GetDate(datePart);
                                                }
                                                catch
                                                {

                                                }
                                                string timePart = startdate.Split('T')[1];
                                                if (timePart.Length >= 6)
                                                {
                                                    timePart = timePart.Substring(0, 6);
                                                    timePart = GetTime(timePart);
                                                }
                                                startdate = datePart + " " + timePart;
                                            }
                                            try
                                            {
                                                if (IsNumeric(startdate))
                                                {
                                                    if (startdate.Length > 8)
                                                    {
                                                        if (convert_date)
                                                        {
                                                            mapiCalendar.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC));
                                                            mapiTask.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC));
                                                        }
                                                        else
                                                        {
                                                            // Without convert_date, the parsed time is kept with
                                                            // Unspecified kind and no shift to local time.
                                                            mapiCalendar.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC);
                                                            mapiTask.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A bare start date is never zone-shifted here,
                                                        // whatever convert_date says. A bare end date below
                                                        // is shifted when convert_date is set.
                                                        mapiCalendar.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd", invC);
                                                        mapiTask.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd", invC);
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (node.key == "enddate")
                                        {
                                            enddate = node.value;
                                            enddate = enddate.Replace("-", "");
                                            enddate = enddate.Replace(@"\", "");
                                            enddate = enddate.Replace(@"/", "");
                                            enddate = enddate.Replace(" ", "");
                                            if (enddate.Contains("T"))
                                            {
                                                string datePart = enddate.Split('T')[0];
                                                try
                                                {
                                                    datePart = GetDate(datePart);
                                                }
                                                catch
                                                {

                                                }
                                                string timePart = enddate.Split('T')[1];
                                                if (timePart.Length >= 6)
                                                {
                                                    timePart = timePart.Substring(0, 6);
                                                    timePart = GetTime(timePart);
                                                }
                                                enddate = datePart + " " + timePart;
                                            }
                                            try
                                            {
                                                // The end date follows the same length rule as the
                                                // start. With convert_date it is shifted for both
                                                // the date-and-time and the date-only forms.
                                                if (IsNumeric(enddate))
                                                {
                                                    if (convert_date)
                                                    {
                                                        if (enddate.Length > 8)
                                                        {
                                                            mapiCalendar.EndDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC));
                                                            mapiTask.DueDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC));
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.EndDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd", invC));
                                                            mapiTask.DueDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd", invC));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (enddate.Length > 8)
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC);
                                                            mapiTask.DueDate = DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC);
                                                        }
                                                        else
                                                        {
                                                            mapiCalendar.EndDate = DateTime.ParseExact(enddate, "yyyyMMdd", invC);
                                                            mapiTask.DueDate = DateTime.ParseExact(enddate, "yyyyMMdd", invC);
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // Description handling matches LoadZimbraMessage: a
                                        // single-character value counts as empty, and the text
                                        // goes to all three objects.
                                        if (node.key == "desc")
                                        {
                                            if (node.value.Length == 1)
                                                node.value = "";
                                            DescPlain = node.value;
                                            mapiCalendar.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                            mapiTask.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                            mapiContact.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                        }
                                        if (node.key == "descH")
                                        {
                                            if (node.value.Length == 1)
                                                node.value = "";
                                            DescHtml = node.value;

                                            mapiCalendar.SetBodyContent(DescHtml, BodyContentType.Html);
                                            mapiTask.SetBodyContent(DescHtml, BodyContentType.Html);
                                            mapiContact.SetBodyContent(DescHtml, BodyContentType.Html);
                                        }
                                        if (node.key == "notes") { DescPlain = node.value; mapiCalendar.SetBodyContent(DescPlain, BodyContentType.PlainText); mapiTask.SetBodyContent(DescPlain, BodyContentType.PlainText); mapiContact.SetBodyContent(DescPlain, BodyContentType.PlainText); }
                                        if (node.key == "notesHtml") { DescHtml = node.value; mapiCalendar.SetBodyContent(DescHtml, BodyContentType.Html); mapiTask.SetBodyContent(DescHtml, BodyContentType.Html); mapiContact.SetBodyContent(DescHtml, BodyContentType.Html); }
                                        if (node.key == "location")
                                        {
                                            location = node.value;
                                            mapiCalendar.Location = location;
                                        }
                                        // Status text maps the same way as in LoadZimbraMessage,
                                        // and unknown values become Free.
                                        if (node.key == "status")
                                        {
                                            status = node.value;
                                            try
                                            {
                                                if (status == "Busy")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                else if (status == "Free")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                                                else if (status == "OutOfOffice")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                                else if (status == "Tentative")
                                                    mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                                else mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;

                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (node.key == "company")
                                        {
                                            company = node.value;
                                            mapiContact.ProfessionalInfo.CompanyName = company;
                                        }
                                        if (node.key == "birthday")
                                        {
                                            birthday = node.value;
                                            birthday = birthday.Replace("-", "");
                                            birthday = birthday.Replace(@"\", "");
                                            birthday = birthday.Replace(@"/", "");
                                            birthday = birthday.Replace(" ", "");
                                            if (birthday.Contains("T"))
                                            {
                                                birthday = birthday.Split('T')[0];
                                            }
                                            try
                                            {
                                                if (birthday.Length > 8)
                                                {
                                                    birthday = birthday.Substring(0, 8);
                                                }
                                                if (!String.IsNullOrEmpty(birthday))
                                                {
                                                    // The birthday is parsed as a bare date and stored
                                                    // without any zone shift.
                                                    mapiContact.Events.Birthday = DateTime.ParseExact(birthday, "yyyyMMdd", invC);
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (node.key == "middleName")
                                        {
                                            middleName = node.value;
                                            mapiContact.NameInfo.MiddleName = middleName;
                                        }
                                        if (node.key == "firstName")
                                        {
                                            firstName = node.value;
                                            mapiContact.NameInfo.GivenName = firstName;
                                        }
                                        if (node.key == "homeCity")
                                        {
                                            homeCity = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.City = homeCity;
                                        }
                                        if (node.key == "homeCountry")
                                        {
                                            homeCountry = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                        }
                                        if (node.key == "homePostalCode")
                                        {
                                            homePostalCode = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                        }
                                        if (node.key == "homeState")
                                        {
                                            homeState = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                        }
                                        if (node.key == "homeStreet")
                                        {
                                            homeStreet = node.value;
                                            mapiContact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                        }
                                        if (node.key == "homeURL")
                                        {
                                            homeURL = node.value;
                                            homeURL = Regex.Replace(homeURL, "[0-9]", "");
                                            mapiContact.PersonalInfo.PersonalHomePage = homeURL;
                                        }
                                        if (node.key == "jobTitle")
                                        {
                                            jobTitle = node.value;
                                            jobTitle = Regex.Replace(jobTitle, "[0-9]", "");
                                            mapiContact.ProfessionalInfo.Title = jobTitle;
                                        }
                                        if (node.key == "lastName")
                                        {
                                            lastName = node.value;
                                            mapiContact.NameInfo.Surname = lastName;
                                        }
                                        if (node.key == "mobilePhone")
                                        {
                                            mobilePhone = node.value;
                                            mapiContact.Telephones.MobileTelephoneNumber = mobilePhone;
                                        }
                                        // For an HTML notes entry, the contact's HTML body is set
                                        // a second time when the text is non-empty.
                                        if (node.key == "notesHtml") { notesHtml = node.value; if (!String.IsNullOrEmpty(notesHtml)) mapiContact.SetBodyContent(notesHtml, BodyContentType.Html); }
                                        // For a plain notes entry, the contact's plain body is set
                                        // a second time when the text is non-empty, after the
                                        // general notes handler has set it on all three objects.
                                        if (node.key == "notes") { notesHtml = node.value; if (!String.IsNullOrEmpty(notesHtml)) mapiContact.SetBodyContent(notesHtml, BodyContentType.PlainText); }
                                        if (node.key == "otherCity")
                                        {
                                            otherCity = node.value;
                                            otherCity = Regex.Replace(otherCity, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.OtherAddress.City = otherCity;
                                        }
                                        if (node.key == "otherCountry")
                                        {
                                            otherCountry = node.value;
                                            otherCountry = Regex.Replace(otherCountry, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.OtherAddress.Country = otherCountry;
                                        }
                                        if (node.key == "otherPostalCode")
                                        {
                                            otherPostalCode = node.value;
                                            mapiContact.PhysicalAddresses.OtherAddress.PostalCode = otherPostalCode;
                                        }
                                        if (node.key == "otherState")
                                        {
                                            otherState = node.value;
                                            otherState = Regex.Replace(otherState, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = otherState;
                                        }
                                        if (node.key == "otherStreet")
                                        {
                                            otherStreet = node.value;
                                            mapiContact.PhysicalAddresses.OtherAddress.Street = otherStreet;
                                        }
                                        if (node.key == "workCity")
                                        {
                                            workCity = node.value;
                                            workCity = Regex.Replace(workCity, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.WorkAddress.City = workCity;
                                        }
                                        if (node.key == "workCountry")
                                        {
                                            workCountry = node.value;
                                            workCountry = Regex.Replace(workCountry, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                        }
                                        if (node.key == "workPostalCode")
                                        {
                                            workPostalCode = node.value;
                                            mapiContact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                        }
                                        if (node.key == "workState")
                                        {
                                            workState = node.value;
                                            workState = Regex.Replace(workState, "[0-9]", "");
                                            mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                        }
                                        if (node.key == "workStreet")
                                        {
                                            workStreet = node.value;
                                            mapiContact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                        }
                                        if (node.key == "sender")
                                        {
                                            sender = node.value;
                                            mapiContact.NameInfo.DisplayName = sender;
                                        }
                                        if (node.key == "email")
                                        {
                                            email = node.value;
                                            mapiContact.ElectronicAddresses.Email1 = email;
                                        }
                                        if (node.key == "senderdate")
                                        {
                                            senderdate = node.value;
                                        }
                                        if (node.key == "subject")
                                        {
                                            subject = node.value;
                                            mapiContact.Subject = subject;
                                            mapiCalendar.Subject = subject;
                                            mapiTask.Subject = subject;
                                        }
                                        if (node.key == "date")
                                        {
                                            string date = node.value;
                                            messagedate = FromUnixTime(Int64.Parse(date));
                                        }
                                    }
                                    // MessageType, fixed by the type entry or left at its default
                                    // of "contact", selects which object is saved and returned.
                                    if (MessageType == "contact")
                                    {
                                        string filename = PathCombine(tempPath, "testcontact.msg");
                                        mapiContact.Save(filename, ContactSaveFormat.Msg);
                                        mapiMessageBase = MapiMessage.FromFile(filename);
                                        mapiMessageBase.SenderName = sender;
                                        // The sender text is stored both as the display name and
                                        // as the sender e-mail address, so an address-like sender
                                        // value shows in both fields.
                                        mapiMessageBase.SenderEmailAddress = sender;
                                        mapiMessageBase.DeliveryTime = messagedate;
                                        File.Delete(filename);
                                    }
                                    else if (MessageType == "calendar")
                                    {
                                        string filename = PathCombine(tempPath, "testcontact.msg");
                                        try
                                        {
                                            // The sender becomes a To recipient, and the Attendees
                                            // object and its recipient collection are each created
                                            // when missing before the sender is added as an
                                            // attendee.
                                            mapiCalendar.Recipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                            if (mapiCalendar.Attendees == null)
                                            {
                                                mapiCalendar.Attendees = new MapiCalendarAttendees();
                                            }
                                            if (mapiCalendar.Attendees.AppointmentRecipients == null)
                                            {
                                                mapiCalendar.Attendees.AppointmentRecipients = new MapiRecipientCollection();
                                            }
                                            mapiCalendar.Attendees.AppointmentRecipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                        }
                                        catch
                                        {

                                        }
                                        mapiCalendar.Save(filename, AppointmentSaveFormat.Msg);
                                        mapiMessageBase = MapiMessage.FromFile(filename);
                                        mapiMessageBase.SenderName = sender;
                                        mapiMessageBase.SenderEmailAddress = sender;
                                        mapiMessageBase.DeliveryTime = messagedate;
                                        // When an HTML description was read, it is set on the
                                        // reloaded message, so the final body is that HTML
                                        // whatever the saved item produced. Empty text keeps the
                                        // body from the file.
                                        if (!String.IsNullOrEmpty(DescHtml))
                                        {
                                            mapiMessageBase.SetBodyContent(DescHtml, BodyContentType.Html);
                                        }
                                        File.Delete(filename);
                                    }
                                    else
                                    {
                                        string filename = PathCombine(tempPath, "testcontact.msg");
                                        mapiTask.Save(filename, TaskSaveFormat.Msg);
                                        mapiMessageBase = MapiMessage.FromFile(filename);
                                        mapiMessageBase.SenderName = sender;
                                        mapiMessageBase.SenderEmailAddress = sender;
                                        mapiMessageBase.DeliveryTime = messagedate;
                                        // Tasks get the same HTML body override as calendar items.
                                        // Contacts keep the body from their saved file.
                                        if (!String.IsNullOrEmpty(DescHtml))
                                        {
                                            mapiMessageBase.SetBodyContent(DescHtml, BodyContentType.Html);
                                        }
                                        File.Delete(filename);
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // The converted message, or the empty one, goes back to the caller.
            return mapiMessageBase;
        }
        private static bool IsInsideFolder(string basePath, string path)
        {
            // The base path is made absolute, stripped of trailing separators and given exactly
            // one. "C:\tmp" and "C:\tmp\" therefore both become "C:\tmp\", and a sibling such as
            // "C:\tmp2\x" does not match. An empty base stands for the current directory.
            string baseFull = Path.GetFullPath(String.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves "." and ".." before the test. For example, "C:\tmp\a\..\..\x"
            // becomes "C:\x" and fails, and the base directory itself, lacking the trailing
            // separator, fails too.
            string full = Path.GetFullPath(path);
            // Case is ignored in the comparison, as Windows path names are not case-sensitive.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        private static string PathCombine(string sourcePath, string append)
        {
            // A null or empty append returns sourcePath unchanged.
            if (!String.IsNullOrEmpty(append))
            {
                // Only backslashes split the appended path, and empty parts are skipped.
                // "\a\\b.eml" therefore becomes sourcePath\a\b.eml rather than a rooted path,
                // while forward slashes stay inside a part.
                char[] delimiterChars = { '\\' };
                var appendarray = append.Split(delimiterChars);
                foreach (var appendpart in appendarray)
                {
                    if (!String.IsNullOrEmpty(appendpart))
                    {
                        // Parts are added one at a time with Path.Combine, which puts a separator
                        // between them when needed.
                        sourcePath = Path.Combine(sourcePath, appendpart);
                    }
                }
            }
            return sourcePath;
        }
        /// <summary>
        /// extract the given message data
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="FileName"></param>
        /// <param name="tempName"></param>
        /// <returns></returns>
        public MapiMessage ExtractZimbraMessage(ArchiveFileInfo entry, string FileName, out string tempName)
        {
            #region effective don

            // Extracts one archive entry to a randomly named file and converts it like the other
            // ExtractZimbraMessage overload, with these differences. A date-only start is
            // zone-shifted when convert_date is set. Notes are applied only by the general
            // handler. No HTML description is re-applied after reloading. The sender becomes an
            // attendee only when Attendees and its recipient list already exist.
            string MessageType = "contact";

            #region start effective don

            string startdate, enddate, DescPlain;
            string DescHtml = "";
            string location, status;
            string company;
            string birthday;
            string middleName;
            string firstName;
            string homeCity;
            string homeCountry;
            string homePostalCode;
            string homeState;
            string homeStreet;
            string homeURL;
            string jobTitle;
            string lastName;
            string mobilePhone;
            string otherCity;
            string otherCountry;
            string otherPostalCode;
            string otherState;
            string otherStreet;
            string workCity;
            string workCountry;
            string workPostalCode;
            string workState;
            string workStreet;
            string sender = "";
            string email;
            string senderdate;
            string subject;
            // Stays empty when FileName is null; otherwise it is replaced with the temporary file
            // path below.
            tempName = "";
            DateTime messagedate = DateTime.Now;
            #endregion


            MapiMessage mapiMessageBase = new MapiMessage();

            #endregion
            if (FileName != null)
            {
                try
                {
                    // The copy goes into the MessagePrivew folder under tempPath, and
                    // Directory.CreateDirectory does nothing when the folder already exists.
                    string tempFolder = PathCombine(tempPath, "MessagePrivew");
                    Directory.CreateDirectory(tempFolder);
                    // The copy takes a GetFormNumber name plus FileName's extension. The extension
                    // and type tests below read FileName, not this path.
                    string tempFile = PathCombine(tempFolder, GetFormNumber() + Path.GetExtension(FileName));
                    // tempName is set before extraction, so the caller learns the path even when
                    // extraction or conversion fails. The caller is responsible for deleting the
                    // file, since this method never does.
                    tempName = tempFile;
                    // When a file of that name already exists, no extraction happens, and the
                    // existing file is parsed instead.
                    if (!File.Exists(tempFile))
                    {
                        try
                        {
                            // FileMode.Create makes the file before extraction starts, so a failed
                            // extraction can leave an empty or partial file. That file then fails
                            // parsing and the empty message is returned. The using block closes
                            // the stream before the file is read.
                            using (FileStream tempStream = new FileStream(tempFile, System.IO.FileMode.Create))
                            {
                                // The entry is looked up by entry.FileName. The FileName argument
                                // is only used for the extension and the type tests.
                                zipfile.ExtractFile(entry.FileName, tempStream);
                            }
                        }
                        catch
                        {

                        }
                    }
                    if (File.Exists(tempFile))
                    {
                        try

                        {
                            // Names ending in ".eml.meta" are skipped entirely. The empty
                            // MapiMessage is returned, while the extracted copy stays at tempName.
                            if (!FileName.ToLower().EndsWith(".eml.meta"))
                            {
                                if (Path.GetExtension(FileName.ToLower()) == ".eml" || Path.GetExtension(FileName.ToLower()) == ".appt")
                                {
                                    mapiMessageBase = MapiMessage.FromMailMessage(MailMessage.Load(tempFile));
                                }
                                else
                                {


                                    // The metadata is read from the extracted copy rather than
                                    // from FileName.
                                    MetaParentNode RootNode = LoadZimbraMetaData(tempFile);
                                    mapiCalendar = new MapiCalendar();
                                    mapiTask = new MapiTask();
                                    mapiContact = new MapiContact();
                                    CultureInfo invC = System.Globalization.CultureInfo.InvariantCulture;
                                    if (RootNode != null)
                                    {
                                        foreach (var node in RootNode.Metadata)
                                        {
                                            if (node.key == "type")
                                            {
                                                var metavalue = node.value;
                                                if (metavalue == "6")
                                                {
                                                    MessageType = "contact";
                                                }
                                                else if (metavalue == "11")
                                                {
                                                    MessageType = "calendar";
                                                }
                                                else
                                                {
                                                    MessageType = "task";
                                                }

                                            }
                                            // Start-date cleaning, 'T' splitting and the IsNumeric
                                            // test are the same as in the other two conversion
                                            // methods.
                                            if (node.key == "startdate")
                                            {
                                                startdate = node.value;
                                                startdate = startdate.Replace("-", "");
                                                startdate = startdate.Replace(@"\", "");
                                                startdate = startdate.Replace(@"/", "");
                                                startdate = startdate.Replace(" ", "");
                                                if (startdate.Contains("T"))
                                                {
                                                    string datePart = startdate.Split('T')[0];
                                                    try
                                                    {
                                                        datePart = GetDate(datePart);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    string timePart = startdate.Split('T')[1];
                                                    if (timePart.Length >= 6)
                                                    {
                                                        timePart = timePart.Substring(0, 6);
                                                        timePart = GetTime(timePart);
                                                    }
                                                    startdate = datePart + " " + timePart;
                                                }
                                                try
                                                {
                                                    if (IsNumeric(startdate))
                                                    {
                                                        if (startdate.Length > 8)
                                                        {
                                                            if (convert_date)
                                                            {
                                                                mapiCalendar.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC));
                                                                mapiTask.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC));
                                                            }
                                                            else
                                                            {
                                                                mapiCalendar.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC);
                                                                mapiTask.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd HH:mm", invC);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A bare start date follows convert_date here, which
                                                            // differs from the string overload, where it is
                                                            // never shifted.
                                                            if (convert_date)
                                                            {
                                                                mapiCalendar.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd", invC));
                                                                mapiTask.StartDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(startdate, "yyyyMMdd", invC));
                                                            }
                                                            else
                                                            {
                                                                mapiCalendar.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd", invC);
                                                                mapiTask.StartDate = DateTime.ParseExact(startdate, "yyyyMMdd", invC);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (node.key == "enddate")
                                            {
                                                enddate = node.value;
                                                enddate = enddate.Replace("-", "");
                                                enddate = enddate.Replace(@"\", "");
                                                enddate = enddate.Replace(@"/", "");
                                                enddate = enddate.Replace(" ", "");
                                                if (enddate.Contains("T"))
                                                {
                                                    string datePart = enddate.Split('T')[0];
                                                    try
                                                    {
                                                        datePart = GetDate(datePart);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    string timePart = enddate.Split('T')[1];
                                                    if (timePart.Length >= 6)
                                                    {
                                                        timePart = timePart.Substring(0, 6);
                                                        timePart = GetTime(timePart);
                                                    }
                                                    enddate = datePart + " " + timePart;
                                                }
                                                try
                                                {
                                                    if (IsNumeric(enddate))
                                                    {
                                                        // End dates follow the same convert_date and length
                                                        // choices as in the string overload.
                                                        if (convert_date)
                                                        {
                                                            if (enddate.Length > 8)
                                                            {
                                                                mapiCalendar.EndDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC));
                                                                mapiTask.DueDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC));
                                                            }
                                                            else
                                                            {
                                                                mapiCalendar.EndDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd", invC));
                                                                mapiTask.DueDate = ConvertDateToSelectTimeZone(DateTime.ParseExact(enddate, "yyyyMMdd", invC));

                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (enddate.Length > 8)
                                                            {
                                                                mapiCalendar.EndDate = DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC);
                                                                mapiTask.DueDate = DateTime.ParseExact(enddate, "yyyyMMdd HH:mm", invC);

                                                            }
                                                            else
                                                            {
                                                                mapiCalendar.EndDate = DateTime.ParseExact(enddate, "yyyyMMdd", invC);
                                                                mapiTask.DueDate = DateTime.ParseExact(enddate, "yyyyMMdd", invC);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            if (node.key == "desc")
                                            {
                                                if (node.value.Length == 1)
                                                    node.value = "";
                                                DescPlain = node.value;
                                                mapiCalendar.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                                mapiTask.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                                mapiContact.SetBodyContent(DescPlain, BodyContentType.PlainText);
                                            }
                                            if (node.key == "descH")
                                            {
                                                if (node.value.Length == 1)
                                                    node.value = "";
                                                DescHtml = node.value;

                                                mapiCalendar.SetBodyContent(DescHtml, BodyContentType.Html);
                                                mapiTask.SetBodyContent(DescHtml, BodyContentType.Html);
                                                mapiContact.SetBodyContent(DescHtml, BodyContentType.Html);
                                            }
                                            // Notes and HTML notes are applied once, to all three
                                            // objects. No contact-only second pass follows in this
                                            // overload.
                                            if (node.key == "notes") { DescPlain = node.value; mapiCalendar.SetBodyContent(DescPlain, BodyContentType.PlainText); mapiTask.SetBodyContent(DescPlain, BodyContentType.PlainText); mapiContact.SetBodyContent(DescPlain, BodyContentType.PlainText); }
                                            if (node.key == "notesHtml") { DescHtml = node.value; mapiCalendar.SetBodyContent(DescHtml, BodyContentType.Html); mapiTask.SetBodyContent(DescHtml, BodyContentType.Html); mapiContact.SetBodyContent(DescHtml, BodyContentType.Html); }
                                            if (node.key == "location")
                                            {
                                                location = node.value;
                                                mapiCalendar.Location = location;
                                            }
                                            if (node.key == "status")
                                            {
                                                status = node.value;
                                                try
                                                {
                                                    if (status == "Busy")
                                                        mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                                    else if (status == "Free")
                                                        mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                                                    else if (status == "OutOfOffice")
                                                        mapiCalendar.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                                    else if (status == "Tentative")
                                                        mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                                    else mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (node.key == "company")
                                            {
                                                company = node.value;
                                                mapiContact.ProfessionalInfo.CompanyName = company;
                                            }
                                            if (node.key == "birthday")
                                            {
                                                birthday = node.value;
                                                birthday = birthday.Replace("-", "");
                                                birthday = birthday.Replace(@"\", "");
                                                birthday = birthday.Replace(@"/", "");
                                                birthday = birthday.Replace(" ", "");
                                                if (birthday.Contains("T"))
                                                {
                                                    birthday = birthday.Split('T')[0];
                                                }
                                                try
                                                {
                                                    if (birthday.Length > 8)
                                                    {
                                                        birthday = birthday.Substring(0, 8);
                                                    }
                                                    if (!String.IsNullOrEmpty(birthday))
                                                    {
                                                        // As in the string overload, the birthday is stored
                                                        // without a zone shift.
                                                        mapiContact.Events.Birthday = DateTime.ParseExact(birthday, "yyyyMMdd", invC);
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            if (node.key == "middleName")
                                            {
                                                middleName = node.value;
                                                mapiContact.NameInfo.MiddleName = middleName;
                                            }
                                            if (node.key == "firstName")
                                            {
                                                firstName = node.value;
                                                mapiContact.NameInfo.GivenName = firstName;
                                            }
                                            if (node.key == "homeCity")
                                            {
                                                homeCity = node.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.City = homeCity;
                                            }
                                            if (node.key == "homeCountry")
                                            {
                                                homeCountry = node.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.Country = homeCountry;
                                            }
                                            if (node.key == "homePostalCode")
                                            {
                                                homePostalCode = node.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.PostalCode = homePostalCode;
                                            }
                                            if (node.key == "homeState")
                                            {
                                                homeState = node.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = homeState;
                                            }
                                            if (node.key == "homeStreet")
                                            {
                                                homeStreet = node.value;
                                                mapiContact.PhysicalAddresses.HomeAddress.Street = homeStreet;
                                            }
                                            if (node.key == "homeURL")
                                            {
                                                homeURL = node.value;
                                                homeURL = Regex.Replace(homeURL, "[0-9]", "");
                                                mapiContact.PersonalInfo.PersonalHomePage = homeURL;
                                            }
                                            if (node.key == "jobTitle")
                                            {
                                                jobTitle = node.value;
                                                jobTitle = Regex.Replace(jobTitle, "[0-9]", "");
                                                mapiContact.ProfessionalInfo.Title = jobTitle;
                                            }
                                            if (node.key == "lastName")
                                            {
                                                lastName = node.value;
                                                mapiContact.NameInfo.Surname = lastName;
                                            }
                                            if (node.key == "mobilePhone")
                                            {
                                                mobilePhone = node.value;
                                                mapiContact.Telephones.MobileTelephoneNumber = mobilePhone;
                                            }
                                            if (node.key == "otherCity")
                                            {
                                                otherCity = node.value;
                                                otherCity = Regex.Replace(otherCity, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.City = otherCity;
                                            }
                                            if (node.key == "otherCountry")
                                            {
                                                otherCountry = node.value;
                                                otherCountry = Regex.Replace(otherCountry, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.Country = otherCountry;
                                            }
                                            if (node.key == "otherPostalCode")
                                            {
                                                otherPostalCode = node.value;
                                                mapiContact.PhysicalAddresses.OtherAddress.PostalCode = otherPostalCode;
                                            }
                                            if (node.key == "otherState")
                                            {
                                                otherState = node.value;
                                                otherState = Regex.Replace(otherState, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = otherState;
                                            }
                                            if (node.key == "otherStreet")
                                            {
                                                otherStreet = node.value;
                                                mapiContact.PhysicalAddresses.OtherAddress.Street = otherStreet;
                                            }
                                            if (node.key == "workCity")
                                            {
                                                workCity = node.value;
                                                workCity = Regex.Replace(workCity, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.City = workCity;
                                            }
                                            if (node.key == "workCountry")
                                            {
                                                workCountry = node.value;
                                                workCountry = Regex.Replace(workCountry, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.Country = workCountry;
                                            }
                                            if (node.key == "workPostalCode")
                                            {
                                                workPostalCode = node.value;
                                                mapiContact.PhysicalAddresses.WorkAddress.PostalCode = workPostalCode;
                                            }
                                            if (node.key == "workState")
                                            {
                                                workState = node.value;
                                                workState = Regex.Replace(workState, "[0-9]", "");
                                                mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = workState;
                                            }
                                            if (node.key == "workStreet")
                                            {
                                                workStreet = node.value;
                                                mapiContact.PhysicalAddresses.WorkAddress.Street = workStreet;
                                            }
                                            // The sender text becomes the contact's display name,
                                            // and after the loop also the sender name and sender
                                            // address of the result.
                                            if (node.key == "sender")
                                            {
                                                sender = node.value;
                                                mapiContact.NameInfo.DisplayName = sender;
                                            }
                                            if (node.key == "email")
                                            {
                                                email = node.value;
                                                mapiContact.ElectronicAddresses.Email1 = email;
                                            }
                                            if (node.key == "senderdate")
                                            {
                                                senderdate = node.value;
                                            }
                                            if (node.key == "subject")
                                            {
                                                subject = node.value;
                                                mapiContact.Subject = subject;
                                                mapiCalendar.Subject = subject;
                                                mapiTask.Subject = subject;
                                            }
                                            if (node.key == "date")
                                            {
                                                string date = node.value;
                                                messagedate = FromUnixTime(Int64.Parse(date));
                                            }
                                        }
                                        if (MessageType == "contact")
                                        {
                                            string filename = PathCombine(tempPath, "testcontact.msg");
                                            mapiContact.Save(filename, ContactSaveFormat.Msg);
                                            mapiMessageBase = MapiMessage.FromFile(filename);
                                            mapiMessageBase.SenderName = sender;
                                            mapiMessageBase.SenderEmailAddress = sender;
                                            mapiMessageBase.DeliveryTime = messagedate;
                                            File.Delete(filename);
                                        }
                                        else if (MessageType == "calendar")
                                        {
                                            string filename = PathCombine(tempPath, "testcontact.msg");

                                            try
                                            {
                                                mapiCalendar.Recipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                                // The sender is added as an attendee only when both
                                                // the Attendees object and its recipient collection
                                                // already exist. Nothing is created for it here.
                                                if (mapiCalendar.Attendees != null && mapiCalendar.Attendees.AppointmentRecipients != null)
                                                {
                                                    mapiCalendar.Attendees.AppointmentRecipients.Add(sender, sender, MapiRecipientType.MAPI_TO);
                                                }
                                            }
                                            catch
                                            {

                                            }
                                            // The calendar item is saved to the shared temporary
                                            // name, reloaded, stamped with sender and date, and
                                            // the file removed.
                                            mapiCalendar.Save(filename, AppointmentSaveFormat.Msg);
                                            mapiMessageBase = MapiMessage.FromFile(filename);
                                            mapiMessageBase.SenderName = sender;
                                            mapiMessageBase.SenderEmailAddress = sender;
                                            mapiMessageBase.DeliveryTime = messagedate;
                                            File.Delete(filename);
                                        }
                                        else
                                        {
                                            string filename = PathCombine(tempPath, "testcontact.msg");
                                            mapiTask.Save(filename, TaskSaveFormat.Msg);
                                            mapiMessageBase = MapiMessage.FromFile(filename);
                                            mapiMessageBase.SenderName = sender;
                                            mapiMessageBase.SenderEmailAddress = sender;
                                            mapiMessageBase.DeliveryTime = messagedate;
                                            File.Delete(filename);
                                        }
                                    }
                                }

                            }

                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // The result is returned while the extracted copy stays on disk at tempName.
            return mapiMessageBase;
        }

        /// <summary>
        /// parse a json node
        /// </summary>
        /// <param name="token"></param>
        /// <param name="nodes"></param>
        /// <param name="parentLocation"></param>
        /// <returns></returns>
        private bool ParseJson(JToken token, Dictionary<string, string> nodes, string parentLocation)
        {
            // Flattens a JSON tree into dotted paths and their leaf text. For example,
            // {"a":{"b":1,"c":[2,3]}} gives "a.b" = "1" and "a.c" = "2|3".
            if (token.HasValues)
            {
                foreach (JToken child in token.Children())
                {
                    // The test is on token, not on child. A property has exactly one child, its
                    // value, so each property level adds one name segment to the path.
                    if (token.Type == JTokenType.Property)
                    {
                        if (parentLocation == "")
                        {
                            // At the top level, the first property name starts the path with no
                            // leading dot.
                            parentLocation = ((JProperty)token).Name;
                        }
                        else
                        {
                            parentLocation += "." + ((JProperty)token).Name;
                        }
                    }
                    // Objects and arrays pass their path unchanged to their children, so array
                    // items share the array's path.
                    ParseJson(child, nodes, parentLocation);
                }
                // The method returns true for containers and false for leaves. The recursive calls
                // and LoadZimbraMetaData do not use the result.
                return true;
            }
            else if (nodes.ContainsKey(parentLocation))
            {
                // A repeated path, as produced by array items, collects its values joined by '|'
                // in document order.
                nodes[parentLocation] += "|" + token + "";
            }
            else
            {
                // The first value for a path is stored as the token's text. An empty object or
                // array is also treated as a leaf here, because HasValues is false.
                nodes.Add(parentLocation, token + "");
            }
            return false;
        }
        /// <summary>
        /// extract the text between the given start and end markers
        /// </summary>
        /// <param name="input"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        /// <returns></returns>
        string extractRegexData(string input, string first, string last)
        {
            string match = "";
            if (!String.IsNullOrEmpty(input))
            {

                // holder is the marker with a leading colon. The input is split on it to find
                // where the wanted text begins.
                string holder = ":" + first;//params as Zimbra falls has poor parsing capability and So we have to manually insert our params
                string text = input;
                string[] parts = text.Split(new string[] { holder }, StringSplitOptions.None);
                text = holder;
                // Only one or two occurrences of the marker are used. text becomes the marker,
                // then what followed the first occurrence, plus the second occurrence and its
                // tail. With no occurrence, or more than two, text is just the marker, nothing
                // matches below, and the empty result makes callers use their own fallback value.
                if (parts.Count() == 2)
                {
                    text += parts[1];
                }

                if (parts.Count() == 3)
                {
                    text += parts[1];
                    text += holder;
                    text += parts[2];
                }

                // text starts with ":" plus the marker, so fields[1] is everything from the marker
                // up to the next colon. That whole run becomes the key used in the pattern.
                string[] fields = text.Split(new string[] { ":" }, StringSplitOptions.None);
                if (parts.Count() > 1)
                {
                    first = fields[1];
                }

                // The greedy (.*) runs to the last occurrence of last on the line. Callers first
                // replace newlines with a marker so the whole text is one line for '.'. For
                // example, input "a:key7:body ENDOFF" with first "key" and last "ENDOFF" gives
                // text ":key7:body ENDOFF", key "key7", match "key7:body ENDOFF" and result "body
                // ".
                string pattern = first + ":" + "(.*)" + last;
                if (!String.IsNullOrEmpty(pattern))
                {
                    MatchCollection results = Regex.Matches(text, pattern);
                    try
                    {
                        if (results.Count > 0)
                        {
                            // All matches are concatenated. With newlines replaced by callers,
                            // there is normally a single match.
                            foreach (Match mat in results)
                            {
                                match += mat.Value;

                            }
                        }

                    }
                    catch
                    {

                    }
                }
            }
            string testnewout = first + ":";
            // The match is trimmed of the leading "key:" and of as many trailing characters as
            // last has, which removes the end marker.
            if (!String.IsNullOrEmpty(match) && match.Length > testnewout.Length)
            {
                match = match.Substring(testnewout.Length, match.Length - testnewout.Length - last.Length);
            }
            return match;
        }

        /// <summary>
        /// Load the zimbra archived metadata
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public MetaParentNode LoadZimbraMetaData(string filepath)
        {
            // Throws on unreadable files or JSON whose root is not an object, and callers catch
            // this. Otherwise it returns a MetaParentNode whose Node list holds every flattened
            // key and whose Metadata list holds the entries the conversion methods read.
            MetaParentNode metaData = null;
            using (StreamReader stream = new StreamReader(filepath))
            {
                // JObject.Load requires the document root to be an object.
                JObject jObject = JObject.Load(new JsonTextReader(stream));
                //get json object
                Dictionary<string, string> nodes = new Dictionary<string, string>();
                // After this call, nodes maps each dotted JSON path to its text, with repeated
                // paths joined by '|'.
                ParseJson(jObject, nodes, "");
                //MetaParentNode
                metaData = new MetaParentNode();

                //MetaRootNode
                List<MetaRootNode> MetaRootNodeholder = new List<MetaRootNode>();
                List<MetaRootNode> MetaRootNodeholder1 = new List<MetaRootNode>();
                // Every flattened key is copied into the Node list. Only the keys handled below
                // also produce Metadata entries.
                foreach (var node in nodes.Keys)
                {
                    MetaRootNode holderNode = new MetaRootNode();
                    holderNode.key = node.ToString();
                    holderNode.value = nodes[node];
                    MetaRootNodeholder.Add(holderNode);
                    // The value under the top-level "metadata" key is a single string of
                    // colon-separated tokens. It is cut apart here rather than parsed as JSON.
                    if (node == "metadata")
                    {
                        string metaString = nodes[node];
                        // The string is split on both "e1:" and ":", so every colon ends a segment
                        // and each "e1:" sequence disappears with it.
                        string[] arrayString = metaString.Split(new string[] { "e1:", ":" }, StringSplitOptions.None); //splitting the string in so far as to get s t key values
                        // numberIndex tracks the position of the current segment, so the branches
                        // below can reach the segments after it.
                        int numberIndex = 0;

                        foreach (var arrVal in arrayString)
                        {
                            // One MetaRootNode per segment is shared by all the tests below. Each
                            // matching test sets its key and value and appends it, so a segment
                            // that passes several tests adds the same object several times, all
                            // showing the last key and value written.
                            MetaRootNode RootNodeholder1 = new MetaRootNode();
                            string arrValstr = arrVal;
                            // arrValstr is the segment with all digits removed, and is used for
                            // the exact tests on et, st, frag, l and status. For example, "2st"
                            // gives "st".
                            arrValstr = Regex.Replace(arrValstr, "[0-9]", "");
                            // Empty segments, such as those between two adjacent colons, are
                            // skipped but still advance numberIndex.
                            if (!String.IsNullOrEmpty(arrVal))
                            {
                                // The stored segment loses its last character. The Contains tests
                                // below read this trimmed form, while the exact tests use
                                // arrValstr, built from the untrimmed one.
                                arrayString[numberIndex] = arrVal.Substring(0, arrVal.Length - 1); //splitting the string with and including the : in so far as to get s t key values
                                //time zone node name discovery
                                if (arrVal.Length > 4 && arrVal.Substring(0, 5) == "TZID=")
                                {
                                    // A segment beginning with TZID= yields a TimeZone entry
                                    // holding the rest of the segment, so "TZID=X" gives "X".
                                    // LoadZimbraMessage fetches it with GetDataMetaRootNode.
                                    RootNodeholder1.key = "TimeZone";
                                    RootNodeholder1.value = arrVal.Substring(5, arrVal.Length - 5);
                                    MetaRootNodeholder1.Add(RootNodeholder1);
                                }

                                //Exchange end date
                                if (arrValstr == "et")
                                {

                                    // et and st take their value from the segment two places ahead
                                    // and drop its last character. An index past the end of the
                                    // array skips the entry.
                                    int keyValIndex = numberIndex + 2;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        keyVal = keyVal.Substring(0, keyVal.Length - 1);
                                        RootNodeholder1.key = "enddate";
                                        RootNodeholder1.value = keyVal;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                //Exchange start Date
                                if (arrValstr == "st")
                                {

                                    // The start key works like et but produces a "startdate"
                                    // entry, which the conversion methods clean and parse.
                                    int keyValIndex = numberIndex + 2;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        keyVal = keyVal.Substring(0, keyVal.Length - 1);
                                        RootNodeholder1.key = "startdate";
                                        RootNodeholder1.value = keyVal;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                //Exchange Text body only
                                if (arrayString[numberIndex].Contains("desc"))
                                {

                                    // Because the test is Contains, any segment containing "desc",
                                    // including "descH", enters this branch.
                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyArrayVal = arrayString[keyValIndex].ToString();
                                        RootNodeholder1.key = "desc";
                                        // The text is cut from the whole metadata string rather
                                        // than from the next segment, so colons inside the
                                        // description do not cut it short.
                                        string holder = metaString;//Extract Content from raw Text
                                        // Newlines are swapped for a marker because '.' in the
                                        // pattern used by extractRegexData does not match '\n'.
                                        holder = holder.Replace("\n", "---NEWLINE---");
                                        // The "4:din" and ":din" replacements place an ENDOFF:
                                        // marker before the key that follows the description,
                                        // giving extractRegexData an end point.
                                        holder = holder.Replace("4:din", ":din");//end of :desc ==> :din
                                        holder = holder.Replace(":din", "ENDOFF:din");//end of :desc ==> :din
                                        // ":descH" has to be rewritten before ":desc"; otherwise
                                        // the HTML key would also become a text-start marker.
                                        holder = holder.Replace(":descH", " :HTMLSTART:");
                                        holder = holder.Replace(":desc", " :TEXTSTART");
                                        // When the TEXTSTART marker is found, the text between it
                                        // and the last "ENDOFF:" comes back. Otherwise the result
                                        // is empty, and the next segment is used as the value
                                        // instead.
                                        holder = extractRegexData(holder, "TEXTSTART", "ENDOFF:");
                                        if (!String.IsNullOrEmpty(holder))
                                        {
                                            holder = holder.Replace("---NEWLINE---", "\n");
                                            holder = holder.Replace("ENDOFF:", "");
                                        }
                                        else
                                        {
                                            holder = keyArrayVal;
                                        }
                                        RootNodeholder1.value = holder;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                //Exchange Html body only
                                if (arrayString[numberIndex].Contains("descH"))
                                {

                                    // The HTML description uses the same whole-string extraction,
                                    // with its own markers.
                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyArrayVal = arrayString[keyValIndex].ToString();
                                        RootNodeholder1.key = "descH";
                                        string holder = metaString; //Extract Content from raw Text
                                        holder = holder.Replace("\n", "---NEWLINE---");
                                        // The first replacement puts ENDOFF in front of the key.
                                        // The second then rewrites the ":descH" that remains, so
                                        // the sequence ends up as "ENDOFF :HTMLSTART".
                                        holder = holder.Replace(":descH", "ENDOFF:descH");
                                        holder = holder.Replace(":descH", " :HTMLSTART");
                                        // Closing html tags in either case are normalised to
                                        // </HTML> and followed by ENDOFF, so the greedy match can
                                        // end right after a closing tag.
                                        holder = holder.Replace("</html>", "</HTML>");
                                        holder = holder.Replace("</HTML>", "</HTML>ENDOFF");
                                        holder = extractRegexData(holder, "HTMLSTART", "ENDOFF");
                                        if (!String.IsNullOrEmpty(holder))
                                        {
                                            holder = holder.Replace("---NEWLINE---", "\n");
                                            holder = holder.Replace("ENDOFF:", "");
                                        }
                                        else
                                        {
                                            holder = keyArrayVal;
                                        }
                                        RootNodeholder1.value = holder;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }

                                // frag, l and status take the next segment minus its last
                                // character. l is stored under the key "location".
                                if (arrValstr == "frag")
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        keyVal = keyVal.Substring(0, keyVal.Length - 1);
                                        RootNodeholder1.key = "frag";
                                        RootNodeholder1.value = keyVal;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }

                                if (arrValstr == "l")
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        keyVal = keyVal.Substring(0, keyVal.Length - 1);
                                        RootNodeholder1.key = "location";
                                        RootNodeholder1.value = keyVal;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrValstr == "status")
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        keyVal = keyVal.Substring(0, keyVal.Length - 1);
                                        RootNodeholder1.key = "status";
                                        RootNodeholder1.value = keyVal;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                // The company test is a Contains match and trims one character
                                // from the next segment, like the exact tests above.
                                if (arrayString[numberIndex].Contains("company"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        keyVal = keyVal.Substring(0, keyVal.Length - 1);
                                        RootNodeholder1.key = "company";
                                        RootNodeholder1.value = keyVal;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                // The birthday value is the next segment unchanged. The conversion
                                // methods strip separators and cut it to eight characters.
                                if (arrayString[numberIndex].Contains("birthday"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "birthday";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                // For firstName and the home fields matched below, digits are
                                // stripped from the next segment, and the cleaned text is written
                                // back into arrayString before being stored.
                                if (arrayString[numberIndex].Contains("firstName"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = Regex.Replace(keyVal, "[0-9]", "");
                                        RootNodeholder1.key = "firstName";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("homeCity"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = Regex.Replace(keyVal, "[0-9]", "");
                                        RootNodeholder1.key = "homeCity";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("homeCountry"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = Regex.Replace(keyVal, "[0-9]", "");
                                        RootNodeholder1.key = "homeCountry";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("homePostalCode"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = Regex.Replace(keyVal, "[0-9]", "");
                                        RootNodeholder1.key = "homePostalCode";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("homeState"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = Regex.Replace(keyVal, "[0-9]", "");
                                        RootNodeholder1.key = "homeState";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }

                                if (arrayString[numberIndex].Contains("homeStreet"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = Regex.Replace(keyVal, "[0-9]", "");
                                        RootNodeholder1.key = "homeStreet";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                // From homeURL down to workStreet, the next segment is stored
                                // as-is. Assigning it back to arrayString leaves the array
                                // unchanged.
                                if (arrayString[numberIndex].Contains("homeURL"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "homeURL";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("jobTitle"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "jobTitle";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("middleName"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "middleName";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("lastName"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "lastName";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("mobilePhone"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "mobilePhone";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                // HTML notes are cut from the whole string up to the last closing
                                // html tag. When nothing is found, the next segment is used
                                // instead.
                                if (arrayString[numberIndex].Contains("notesHtml"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyArrayVal = arrayString[keyValIndex].ToString();
                                        RootNodeholder1.key = "notesHtml";
                                        string holder = metaString;//Extract Content from raw Text
                                        holder = holder.Replace("\n", "---NEWLINE---");
                                        holder = holder.Replace("</html>", "</HTML>");
                                        holder = holder.Replace("</HTML>", "</HTML>ENDOFF");
                                        holder = extractRegexData(holder, "notesHtml", "ENDOFF");
                                        if (!String.IsNullOrEmpty(holder))
                                        {
                                            holder = holder.Replace("---NEWLINE---", "\n");
                                            holder = holder.Replace("ENDOFF", "");
                                        }
                                        else
                                        {
                                            holder = keyArrayVal;
                                        }
                                        RootNodeholder1.value = holder;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                else if (arrayString[numberIndex].Contains("notes"))//comes here if notesHTML not existing
                                {

                                    // Reached only for segments containing "notes" but not
                                    // "notesHtml". The extraction ends at the marker placed before
                                    // the HTML notes key.
                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyArrayVal = arrayString[keyValIndex].ToString();
                                        RootNodeholder1.key = "notes";
                                        string holder = metaString;//Extract Content from raw Text
                                        holder = holder.Replace("\n", "---NEWLINE---");
                                        // The sequence "9:notesHtml" is turned into an end marker,
                                        // so plain notes stop where the HTML notes key begins.
                                        holder = holder.Replace("9:notesHtml", "ENDOFF:notesHtml");
                                        holder = extractRegexData(holder, "notes", "ENDOFF:");
                                        if (!String.IsNullOrEmpty(holder))
                                        {
                                            holder = holder.Replace("---NEWLINE---", "\n");
                                            holder = holder.Replace("ENDOFF:", "");
                                        }
                                        else
                                        {
                                            holder = keyArrayVal;
                                        }
                                        RootNodeholder1.value = holder;
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("otherCity"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "otherCity";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("otherCountry"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "otherCountry";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("otherPostalCode"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "otherPostalCode";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("otherState"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "otherState";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("otherStreet"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "otherStreet";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("workCity"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "workCity";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("workCountry"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "workCountry";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("workPostalCode"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "workPostalCode";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("workState"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "workState";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                                if (arrayString[numberIndex].Contains("workStreet"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "workStreet";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }

                                // Any segment containing "email" produces an email entry, and
                                // digits are removed from its value.
                                if (arrayString[numberIndex].Contains("email"))
                                {

                                    int keyValIndex = numberIndex + 1;
                                    if (keyValIndex < arrayString.Count())
                                    {
                                        string keyVal = arrayString[keyValIndex].ToString();
                                        arrayString[keyValIndex] = keyVal;
                                        RootNodeholder1.key = "email";
                                        RootNodeholder1.value = arrayString[keyValIndex];
                                        RootNodeholder1.value = Regex.Replace(RootNodeholder1.value, "[0-9]", "");
                                        MetaRootNodeholder1.Add(RootNodeholder1);
                                    }
                                }
                            }
                            numberIndex++;
                        }
                    }
                    else if (node == "sender")
                    {
                        // The top-level sender, date, type, subject and Path keys are copied into
                        // Metadata unchanged.
                        string metaString = nodes[node];
                        MetaRootNode RootNodeholder1 = new MetaRootNode();
                        RootNodeholder1.key = "sender";
                        RootNodeholder1.value = metaString;
                        MetaRootNodeholder1.Add(RootNodeholder1);
                    }
                    else if (node == "date")
                    {
                        string metaString = nodes[node];
                        MetaRootNode RootNodeholder1 = new MetaRootNode();
                        RootNodeholder1.key = "date";
                        RootNodeholder1.value = metaString;
                        MetaRootNodeholder1.Add(RootNodeholder1);
                    }
                    else if (node == "type")
                    {
                        string metaString = nodes[node];
                        MetaRootNode RootNodeholder1 = new MetaRootNode();
                        RootNodeholder1.key = "type";
                        RootNodeholder1.value = metaString;
                        MetaRootNodeholder1.Add(RootNodeholder1);
                    }
                    else if (node == "subject")
                    {
                        string metaString = nodes[node];
                        MetaRootNode RootNodeholder1 = new MetaRootNode();
                        RootNodeholder1.key = "subject";
                        RootNodeholder1.value = metaString;
                        MetaRootNodeholder1.Add(RootNodeholder1);
                    }
                    else if (node == "Path")
                    {
                        string metaString = nodes[node];
                        MetaRootNode RootNodeholder1 = new MetaRootNode();
                        RootNodeholder1.key = "Path";
                        RootNodeholder1.value = metaString;
                        MetaRootNodeholder1.Add(RootNodeholder1);
                    }
                }
                // Node keeps every flattened key, and Metadata keeps only the entries built above,
                // in the order they were appended.
                metaData.Node = MetaRootNodeholder;
                metaData.Metadata = MetaRootNodeholder1;
            }
            return metaData;
        }

        /// <summary>
        /// read the extracted OLM message file and parse it
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public OLMMessageInfo ExtractOLMMessageNew(string FileName)
        {
            OLMMessageInfo olmMessageResponse = new OLMMessageInfo();
            if (FileName != null)
            {
                try
                {
                    string olmtxt = "";
                    // The file is looked up under tempPath through PathCombine, so
                    // backslash-separated archive names resolve into subfolders.
                    string outfiltxt = PathCombine(tempPath, FileName);
                    if (File.Exists(outfiltxt))
                    {
                        // The file is read whole, escaped with RemoveUnSignedChar, and written
                        // back over itself before XML parsing, so the file on disk stays escaped
                        // afterwards.
                        StreamReader tempText = new StreamReader(outfiltxt);
                        olmtxt = tempText.ReadToEnd();
                        olmtxt = RemoveUnSignedChar(olmtxt);
                        tempText.Close();
                        File.WriteAllText(outfiltxt, olmtxt);
                        // XmlReader.Create with default settings prohibits DTDs. A document that
                        // declares one throws, and the empty response is returned.
                        using (XmlReader stream = XmlReader.Create(outfiltxt))
                        {
                            XDocument doc = XDocument.Load(stream);
                            // ParseOLMFile reads the root element's children, which determine
                            // messagetype and fill the item data.
                            olmMessageResponse = ParseOLMFile(doc.Root);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // On a missing file or any failure, an OLMMessageInfo that ParseOLMFile never filled
            // is returned.
            return olmMessageResponse;
        }

        /// <summary>
        /// no longer used
        /// </summary>
        /// <param name="entry">the archive entry</param>
        /// <returns></returns>
        public OLMMessageInfo ExtractOLMMessage(ArchiveFileInfo entry)
        {
            OLMMessageInfo olmMessageResponse = new OLMMessageInfo();
            try
            {

                string olmtxt = "";
                // The path is joined with a literal backslash instead of PathCombine, and the
                // file's existence is not checked first. A missing file throws inside the try and
                // gives the empty result.
                string outfiltxt = tempPath + "\\" + entry.FileName;
                StreamReader tempText = new StreamReader(outfiltxt);
                olmtxt = tempText.ReadToEnd();
                olmtxt = RemoveUnSignedChar(olmtxt);
                tempText.Close();
                File.WriteAllText(outfiltxt, olmtxt);
                using (XmlReader stream = XmlReader.Create(outfiltxt))
                {
                    XDocument doc = XDocument.Load(stream);
                    olmMessageResponse = ParseOLMFile(doc.Root);
                }
            }
            catch (Exception)
            {
            }
            return olmMessageResponse;
        }

        #endregion
        #endregion
        /// <summary>
        /// Parse OLMFile
        /// </summary>
        /// <param name="node">the root node</param>
        /// <returns></returns>
        public OLMMessageInfo ParseOLMFile(XElement node)
        {
            // Each direct child of the root is dispatched by name. messagetype ends as the kind of
            // the last recognised element.
            OLMMessageInfo olmMessageResponse = new OLMMessageInfo();
            List<ContactInfoData> contactInfoList = new List<ContactInfoData>();
            List<AppointmentInfoData> appointmentInfoList = new List<AppointmentInfoData>();
            List<TaskInfoData> taskInfoList = new List<TaskInfoData>();
            List<NoteInfoData> noteInfoList = new List<NoteInfoData>();

            foreach (var element in node.Elements())
            {
                string elementStr = element.Name.ToString();
                switch (elementStr)
                {
                    // For each email element, MessageInfo is replaced, so with several emails only
                    // the last one's data remains.
                    case "email":
                        olmMessageResponse.messagetype = "email";
                        // An element without children is recorded only through messagetype.
                        if (element.HasElements)
                        {
                            EmailInfoData emailInfo = ParseEmailData(element);
                            olmMessageResponse.MessageInfo = emailInfo;
                        }
                        break;
                    case "contact":
                        olmMessageResponse.messagetype = "contact";
                        if (element.HasElements)
                        {
                            ContactInfoData contactInfo = ParseContactData(element);
                            // Contacts, appointments, tasks and notes accumulate in lists, so one
                            // file can carry several of each.
                            contactInfoList.Add(contactInfo);
                        }
                        break;
                    case "appointment":
                        olmMessageResponse.messagetype = "appointment";
                        if (element.HasElements)
                        {
                            AppointmentInfoData appointmentinfo = ParseAppointmentData(element);
                            appointmentInfoList.Add(appointmentinfo);
                        }
                        break;
                    case "task":
                        olmMessageResponse.messagetype = "task";
                        if (element.HasElements)
                        {
                            TaskInfoData taskDataInfo = ParseTaskData(element);
                            taskInfoList.Add(taskDataInfo);
                        }
                        break;
                    case "note":
                        olmMessageResponse.messagetype = "note";
                        if (element.HasElements)
                        {
                            NoteInfoData noteinfo = ParseNoteData(element);
                            noteInfoList.Add(noteinfo);
                        }
                        break;
                    default:
                        // Unrecognised elements only produce a console line.
                        Console.WriteLine("TURNIP");
                        break;
                }
            }
            // The four lists are always assigned, and they may be empty.
            olmMessageResponse.ContactInfo = contactInfoList;
            olmMessageResponse.appointmentList = appointmentInfoList;
            olmMessageResponse.taskList = taskInfoList;
            olmMessageResponse.noteList = noteInfoList;

            return olmMessageResponse;
        }
        #region HelperFunction
        /// <summary>
        /// remove the unsigned characters from the given string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string RemoveUnSignedChar(string str)
        {
            // "&nbsp" has to be replaced before the general "&", or it would become "--AND--nbsp"
            // and lose its own marker.
            str = str.Replace("&nbsp", "--ANDSPACE--");//http://www.w3.org/TR/REC-xml/#NT-Reference 
            // Every ampersand becomes a marker, so XmlReader never sees an entity reference. For
            // example, "A &amp; B" becomes "A --AND--amp; B", which ReverseUnSignedChar turns back
            // into "&amp;" and then "&".
            str = str.Replace("&", "--AND--");//addresses the attribute key value pair parsing issue
            // Only these two spellings of the adv tag are turned into text, so the parser does not
            // see them as elements. Other capitalisations stay as tags.
            str = str.Replace("<adv>", "-lt-adv-gt-");
            str = str.Replace("<ADV>", "-lt-ADV-gt-");
            // Characters 0x00 to 0x09 and 0x10 become spaces before parsing. Other control
            // characters are left in the text.
            str = str.Replace((char)0x00, ' ');
            str = str.Replace((char)0x01, ' ');
            str = str.Replace((char)0x02, ' ');
            str = str.Replace((char)0x03, ' ');
            str = str.Replace((char)0x04, ' ');
            str = str.Replace((char)0x05, ' ');
            str = str.Replace((char)0x06, ' ');
            str = str.Replace((char)0x07, ' ');
            str = str.Replace((char)0x08, ' ');
            str = str.Replace((char)0x09, ' ');
            str = str.Replace((char)0x10, ' ');
            return str.Replace("\0", string.Empty);

        }

        /// <summary>
        /// hack to remove the ampersand from string, then reverse it
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string ReverseUnSignedChar(string str)
        {
            // Null or empty input returns "", never null.
            if (!String.IsNullOrEmpty(str))
            {
                // Markers are restored before entity decoding. For example,
                // "--AND--lt;b--AND--gt;" first becomes "&lt;b&gt;" and then "<b>".
                str = str.Replace("--ANDSPACE--", "&nbsp");
                str = str.Replace("-lt-adv-gt-", "<adv>");
                str = str.Replace("-lt-ADV-gt-", "<ADV>");
                str = str.Replace("--AND--", "&");
                // "&nbsp" is restored as entity text, not as a space, so "--ANDSPACE--;" ends as
                // "&nbsp;".
                str = str.Replace("&apos;", "'");
                str = str.Replace("&quot;", "\"");

                //HTML; ampersand-
                str = str.Replace("&amp;", "&");
                //HTML; less than-
                str = str.Replace("&lt;", "<");
                //HTML; greater than-
                str = str.Replace("&gt;", ">");
            }
            else
            {
                str = "";
            }

            return str;


        }
        #endregion

        #region Mapp/String Email
        /// <summary>
        /// convert an email address to a string
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public MailAddressCollection MapiEmailAddressToString(List<OLMEmailAddress> email)
        {
            // An empty collection is returned for a null list. Each entry is converted on its own.
            MailAddressCollection mailArr = new MailAddressCollection();
            if (email != null)
            {
                foreach (var address in email)
                {
                    try
                    {
                        // A missing name or address becomes an empty string before the MailAddress
                        // is built. If the constructor rejects the result, that entry is skipped
                        // and the rest continue.
                        string name = "";
                        string addy = "";

                        if (!String.IsNullOrEmpty(address.Name))
                        {
                            name = address.Name;
                        }

                        if (!String.IsNullOrEmpty(address.Address))
                        {
                            addy = address.Address;
                        }
                        MailAddress mailAddress = new MailAddress(addy, name);
                        mailArr.Add(mailAddress);
                    }
                    catch
                    {

                    }
                }

            }
            return mailArr;
        }
        public string EmailAddressToString(List<OLMEmailAddress> email)
        {

            // Empty string for a null list or a list with no entries.
            List<string> strArr = new List<string>();
            string str = "";
            if (email != null)
            {
                foreach (var address in email)
                {
                    // Name N and address A give "N [A]", an address alone gives "A [A]", a name
                    // alone gives "N", and neither gives "". Entries are joined with commas, so
                    // two blank entries still give ",".
                    string strval = "";
                    if (!String.IsNullOrEmpty(address.Name))
                    {
                        strval += address.Name;
                    }
                    else if (!String.IsNullOrEmpty(address.Address))
                    {
                        strval += address.Address;
                    }
                    if (!String.IsNullOrEmpty(address.Address))
                    {
                        strval = strval + " [" + address.Address + "]";
                    }
                    strArr.Add(strval);
                }
                str = String.Join(",", strArr.ToArray());

            }
            return str;
        }
        #endregion
        /// <summary>
        /// get the metadata
        /// </summary>
        /// <param name="metadata">the MetaRootNode List</param>
        /// <param name="node">the node str value</param>
        /// <returns></returns>
        public string GetDataMetaRootNode(List<MetaRootNode> metadata, string node)
        {
            // The first entry with a matching key wins, and an empty string comes back when there
            // is none.
            string metaValue = "";
            foreach (var nodeData in metadata)
            {
                if (nodeData.key == node)
                {
                    metaValue = nodeData.value;
                    break;
                }
            }
            return metaValue;
        }
    }
}
