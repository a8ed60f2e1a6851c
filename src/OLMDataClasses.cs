/*
 * Plain data holders with no logic: a row of the message list, an archive file, the folder shown,
 * and the parsed content of an OLM item split by kind. They also hold the e-mail, contact,
 * calendar, task and note fields read from the item's XML, its addresses, its attachments as raw
 * attribute lists, and the key/value pairs of a Zimbra .meta file. Apart from the list row's
 * archive entry and index and the folder's message list, every single-valued field is a string
 * holding the text as read. Dates, flags and numbers are therefore left for the code that uses
 * them to convert. Repeating values, such as recipients, attachments and items of each kind, are
 * lists.
 */
using System.Collections;
using System.Collections.Generic;
using SevenZip;

namespace NormeVo
{
    /// <summary>
    /// One row of the message list: the item's archive entry or file and the From, Subject and Date shown for it.
    /// </summary>
    public class clsMessageHeader
    {
        public string cPath { get; set; }
        public string emlfilepath { get; set; }
        /// <summary>
        /// A SevenZipSharp entry of the archive, kept apart from emlfilepath, which is a plain path
        /// string.
        /// </summary>
        public ArchiveFileInfo entry { get; set; }
        public int no { get; set; }
        /// <summary>
        /// From, subject and date as shown in the list; the date is text, so it appears in whatever
        /// form it was stored.
        /// </summary>
        public string szFrom { get; set; }
        public string szSubject { get; set; }
        public string szDate { get; set; }
    }
    /// <summary>
    /// One file of the opened archive, by its full path.
    /// </summary>
    public class OLMFileInfo
    {
        /// <summary>
        /// The file's full path inside the opened archive, as a string.
        /// </summary>
        public string FullFilePath { get; set; }
    }
    /// <summary>
    /// The folder being shown; MessageList holds its messages when they come from a live mailbox.
    /// </summary>
    public class OLMFolderInfo
    {
        /// <summary>
        /// A non-generic IList, so it can hold any kind of message object; nothing here fixes its
        /// element type.
        /// </summary>
        public IList MessageList { get; set; }
    }
    /// <summary>
    /// What ParseOLMFile read from one OLM item: its type and the parsed e-mail, contacts, appointments, tasks or notes.
    /// </summary>
    public class OLMMessageInfo
    {
        /// <summary>
        /// Calendar items, contacts, notes and tasks are lists while the e-mail is a single object;
        /// messagetype is free text naming which kind was read.
        /// </summary>
        public List<AppointmentInfoData> appointmentList { get; set; }
        public List<ContactInfoData> ContactInfo { get; set; }
        public EmailInfoData MessageInfo { get; set; }
        public string messagetype { get; set; }
        public List<NoteInfoData> noteList { get; set; }
        public List<TaskInfoData> taskList { get; set; }
    }
    /// <summary>
    /// The fields of an OLM e-mail item, as read from its XML.
    /// </summary>
    public class EmailInfoData
    {
        /// <summary>
        /// Every address field is a list of OLMEmailAddress, so From and Sender can hold more than
        /// one entry, just like To, Cc and Bcc.
        /// </summary>
        public List<OLMEmailAddress> BCCEmailAddress { get; set; }
        /// <summary>
        /// Status and yes/no fields such as IsRead, HasHTML and FlagStatus are kept as the XML's
        /// text, not as bool or enum.
        /// </summary>
        public string CalendarAcceptStatus { get; set; }
        public List<OLMEmailAddress> CcEmailAddress { get; set; }
        public string CompletedDateTime { get; set; }
        public string DueDateTime { get; set; }
        /// <summary>
        /// Each attachment keeps only its XML attributes; this class has no field for its content.
        /// </summary>
        public List<Attachments> EmailAttachments { get; set; }
        public string Encoding { get; set; }
        public string FlagStatus { get; set; }
        public List<OLMEmailAddress> FromEmailAddress { get; set; }
        public string HasHTML { get; set; }
        public string HasRichText { get; set; }
        /// <summary>
        /// Both the HTML and the text body are kept; HasHTML and HasRichText only record, as text,
        /// what the item stated.
        /// </summary>
        public string HTMLBody { get; set; }
        public string IsCalendarMessage { get; set; }
        public string IsMeeting { get; set; }
        public string IsOutgoing { get; set; }
        public string IsOutgoingMeetingResponse { get; set; }
        public string IsRead { get; set; }
        /// <summary>
        /// All times here, such as ModDate, ReceivedTime and SentTime, are strings left unparsed.
        /// </summary>
        public string ModDate { get; set; }
        public string Priority { get; set; }
        public string ReceivedRepresentingName { get; set; }
        public string ReceivedTime { get; set; }
        public string ReminderDateTime { get; set; }
        /// <summary>
        /// ReplyTo holds one string, while ReplyToAddresses holds a list of addresses.
        /// </summary>
        public string ReplyTo { get; set; }
        public List<OLMEmailAddress> ReplyToAddresses { get; set; }
        public List<OLMEmailAddress> SenderAddress { get; set; }
        public string SentTime { get; set; }
        public string StartDateTime { get; set; }
        public string Subject { get; set; }
        public string TextBody { get; set; }
        public List<OLMEmailAddress> ToEmailAddress { get; set; }
        public string Topic { get; set; }
        public string WasSent { get; set; }
    }
    /// <summary>
    /// The fields of an OLM contact item, as read from its XML.
    /// </summary>
    public class ContactInfoData
    {
        /// <summary>
        /// Each contact field is a string apart from the address lists; the names keep their
        /// OPFContact prefixes as they stand.
        /// </summary>
        public string OPFContactCanDelete { get; set; }
        public string OPFContactCanEdit { get; set; }
        public string OPFContactCopyAge { get; set; }
        public string OPFContactCopyAnniversary { get; set; }
        public string OPFContactCopyAssistantPhone { get; set; }
        public string OPFContactCopyAstrologySign { get; set; }
        public string OPFContactCopyBirthday { get; set; }
        public string OPFContactCopyBloodType { get; set; }
        public string OPFContactCopyBusinessCity { get; set; }
        public string OPFContactCopyBusinessCompany { get; set; }
        public string OPFContactCopyBusinessCountry { get; set; }
        public string OPFContactCopyBusinessDepartment { get; set; }
        public string OPFContactCopyBusinessFax { get; set; }
        public string OPFContactCopyBusinessHomePage { get; set; }
        public string OPFContactCopyBusinessOffice { get; set; }
        public string OPFContactCopyBusinessPhone { get; set; }
        public string OPFContactCopyBusinessPhone2 { get; set; }
        public string OPFContactCopyBusinessState { get; set; }
        public string OPFContactCopyBusinessStreetAddress { get; set; }
        public string OPFContactCopyBusinessTitle { get; set; }
        public string OPFContactCopyBusinessZip { get; set; }
        public string OPFContactCopyCellPhone { get; set; }
        public string OPFContactCopyChildren { get; set; }
        public string OPFContactCopyContactImage { get; set; }
        public string OPFContactCopyCustom1Data { get; set; }
        public string OPFContactCopyCustom2Data { get; set; }
        public string OPFContactCopyCustom3Data { get; set; }
        public string OPFContactCopyCustom4Data { get; set; }
        public string OPFContactCopyCustom5Data { get; set; }
        public string OPFContactCopyCustomDate1 { get; set; }
        public string OPFContactCopyCustomDate2 { get; set; }
        public string OPFContactCopyCustomDate3 { get; set; }
        public string OPFContactCopyCustomPhone1 { get; set; }
        public string OPFContactCopyCustomPhone2 { get; set; }
        public string OPFContactCopyCustomPhone3 { get; set; }
        public string OPFContactCopyCustomPhone4 { get; set; }
        /// <summary>
        /// The default e-mail and IM addresses are lists, as are the three e-mail address lists and
        /// the IM address list below.
        /// </summary>
        public List<OLMEmailAddress> OPFContactCopyDefaultEmailAddress { get; set; }
        public List<OLMEmailAddress> OPFContactCopyDefaultIMAddress { get; set; }
        public string OPFContactCopyDisplayName { get; set; }
        public string OPFContactCopyDueDateTime { get; set; }
        public List<OLMEmailAddress> OPFContactCopyEmailAddressList { get; set; }
        public List<OLMEmailAddress> OPFContactCopyEmailAddressList1 { get; set; }
        public List<OLMEmailAddress> OPFContactCopyEmailAddressList2 { get; set; }
        public string OPFContactCopyFirstName { get; set; }
        public string OPFContactCopyFuriganaChildrensNames { get; set; }
        public string OPFContactCopyHomeCity { get; set; }
        public string OPFContactCopyHomeCountry { get; set; }
        public string OPFContactCopyHomeFax { get; set; }
        public string OPFContactCopyHomePhone { get; set; }
        public string OPFContactCopyHomePhone2 { get; set; }
        public string OPFContactCopyHomeState { get; set; }
        public string OPFContactCopyHomeStreetAddress { get; set; }
        public string OPFContactCopyHomeWebPage { get; set; }
        public string OPFContactCopyHomeZip { get; set; }
        public List<OLMEmailAddress> OPFContactCopyIMAddressList { get; set; }
        public string OPFContactCopyInterests { get; set; }
        public string OPFContactCopyLastName { get; set; }
        public string OPFContactCopyMiddleName { get; set; }
        public string OPFContactCopyModDate { get; set; }
        public string OPFContactCopyNickName { get; set; }
        public string OPFContactCopyNotes { get; set; }
        public string OPFContactCopyNotesPlain { get; set; }
        public string OPFContactCopyOtherCity { get; set; }
        public string OPFContactCopyOtherCountry { get; set; }
        public string OPFContactCopyOtherFax { get; set; }
        public string OPFContactCopyOtherPhone { get; set; }
        public string OPFContactCopyOtherState { get; set; }
        public string OPFContactCopyOtherStreetAddress { get; set; }
        public string OPFContactCopyOtherZip { get; set; }
        public string OPFContactCopyPager { get; set; }
        public string OPFContactCopyRadioPhone { get; set; }
        public string OPFContactCopySetNameSuffix { get; set; }
        public string OPFContactCopySpousesName { get; set; }
        public string OPFContactCopyStartDateTime { get; set; }
        public string OPFContactCopyTitle { get; set; }
        public string OPFContactCustomData5 { get; set; }
        public string OPFContactCustomData6 { get; set; }
        public string OPFContactCustomData7 { get; set; }
        public string OPFContactCustomData8 { get; set; }
        public string OPFContactGetFlagStatus { get; set; }
        public string OPFContactIsJapaneseContact { get; set; }
        public string OPFContactMainPhone { get; set; }
        public string OPFContactType { get; set; }
    }
    /// <summary>
    /// The fields of an OLM calendar item, as read from its XML.
    /// </summary>
    public class AppointmentInfoData
    {
        /// <summary>
        /// Every calendar field is a string, including times, time zones, reminder values and the
        /// yes/no flags.
        /// </summary>
        public string InvitationsHaveBeenSent { get; set; }
        public string OPFCalendarEventAllowNewTimeProposal { get; set; }
        public string OPFCalendarEventCopyDismissTime { get; set; }
        public string OPFCalendarEventCopyEndTime { get; set; }
        /// <summary>
        /// Start and end times each have their own time zone field, so a time is read together with
        /// its zone.
        /// </summary>
        public string OPFCalendarEventCopyEndTimeZone { get; set; }
        public string OPFCalendarEventCopyFreeBusyStatus { get; set; }
        public string OPFCalendarEventCopyLocation { get; set; }
        public string OPFCalendarEventCopyModDate { get; set; }
        public string OPFCalendarEventCopyOriginalReminderTime { get; set; }
        /// <summary>
        /// Recurrence is kept as one string, not as a parsed pattern.
        /// </summary>
        public string OPFCalendarEventCopyRecurrence { get; set; }
        public string OPFCalendarEventCopyReminderDelta { get; set; }
        public string OPFCalendarEventCopyReminderTime { get; set; }
        public string OPFCalendarEventCopyStartTime { get; set; }
        public string OPFCalendarEventCopyStartTimeZone { get; set; }
        public string OPFCalendarEventCopySummary { get; set; }
        public string OPFCalendarEventCopyTravelTime { get; set; }
        public string OPFCalendarEventCopyUUID { get; set; }
        public string OPFCalendarEventGetAcceptStatus { get; set; }
        public string OPFCalendarEventGetEndTimeZoneSetToDefault { get; set; }
        public string OPFCalendarEventGetHasReminder { get; set; }
        public string OPFCalendarEventGetIsAllDayEvent { get; set; }
        public string OPFCalendarEventGetIsPrivate { get; set; }
        /// <summary>
        /// The start time zone's ICS data is held as text.
        /// </summary>
        public string OPFCalendarEventGetStartTimeZoneICSData { get; set; }
        public string OPFCalendarEventGetStartTimeZoneSetToDefault { get; set; }
        public string OPFCalendarEventIsRecurring { get; set; }
        public string OPFCalendarEventSetIsOwner { get; set; }
    }
    /// <summary>
    /// The fields of an OLM task item, as read from its XML.
    /// </summary>
    public class TaskInfoData
    {
        /// <summary>
        /// Task dates, priority, name and both note forms are strings, as read.
        /// </summary>
        public string OPFTaskCopyCompletedDateTime { get; set; }
        public string OPFTaskCopyDueDateTime { get; set; }
        public string OPFTaskCopyModDate { get; set; }
        public string OPFTaskCopyName { get; set; }
        public string OPFTaskCopyNote { get; set; }
        public string OPFTaskCopyNotePlain { get; set; }
        public string OPFTaskCopyReminderTime { get; set; }
        public string OPFTaskGetPriority { get; set; }
    }
    /// <summary>
    /// The fields of an OLM note item, as read from its XML.
    /// </summary>
    public class NoteInfoData
    {
        /// <summary>
        /// A note keeps its title, its text and two dates, all as strings.
        /// </summary>
        public string OPFNoteCopyCreationDate { get; set; }
        public string OPFNoteCopyModDate { get; set; }
        public string OPFNoteCopyText { get; set; }
        public string OPFNoteCopyTitle { get; set; }
    }
    /// <summary>
    /// One address of an OLM item: its address, display name and type.
    /// </summary>
    public class OLMEmailAddress
    {
        /// <summary>
        /// type is free text; no set of values is fixed here.
        /// </summary>
        public string Address { get; set; }
        public string Name { get; set; }
        public string type { get; set; }
    }
    /// <summary>
    /// One attachment of an OLM item, as the list of its XML attributes.
    /// </summary>
    public class Attachments
    {
        /// <summary>
        /// A list rather than a dictionary, so an attribute is found by scanning for its Name, and
        /// a repeated name keeps every occurrence.
        /// </summary>
        public List<NodeAttibute> Attachment { get; set; }
    }
    /// <summary>
    /// One XML attribute: its name and value.
    /// </summary>
    public class NodeAttibute
    {
        /// <summary>
        /// Both name and value are plain strings; no value is converted.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// A Zimbra .meta file read by LoadZimbraMetaData: every JSON node, and the key/value pairs the reader uses.
    /// </summary>
    public class MetaParentNode
    {
        /// <summary>
        /// Both lists use the same MetaRootNode pair type, so a nested JSON value can only be held
        /// as text in value.
        /// </summary>
        public List<MetaRootNode> Metadata { get; set; }
        public List<MetaRootNode> Node { get; set; }
    }
    /// <summary>
    /// One key/value pair of a Zimbra .meta file.
    /// </summary>
    public class MetaRootNode
    {
        /// <summary>
        /// Key and value are both strings; nothing here requires a key to be present or unique.
        /// </summary>
        public string key { get; set; }
        public string value { get; set; }
    }
}
