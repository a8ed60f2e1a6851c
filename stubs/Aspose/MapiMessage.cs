// Replacement for Aspose.Email's MapiMessage and its recipients and attachments (paid library, not used
// here): Outlook MSG files written with MsgKit and read with MsgReader, EML written with MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Calendar;
using MimeKit;
using MK = MsgKit;
using MR = MsgReader.Outlook;

namespace Aspose.Email.Mapi
{
    /// <summary>
    /// The kind of a body.
    /// </summary>
    public enum BodyContentType
    {
        /// <summary>Plain text.</summary>
        PlainText,
        /// <summary>HTML.</summary>
        Html,
        /// <summary>RTF.</summary>
        Rtf
    }

    /// <summary>
    /// An Outlook item: what MapiMessage.ToMapiMessageItem returns (a MapiContact, MapiCalendar, MapiTask,
    /// or the message itself).
    /// </summary>
    public interface IMapiMessageItem
    {
        /// <summary>The item's subject.</summary>
        string Subject { get; }
    }

    /// <summary>
    /// What every item has: a subject and a body in up to three forms.
    /// </summary>
    public abstract class MapiItemBase : IMapiMessageItem
    {
        /// <summary>The subject.</summary>
        public string Subject { get; set; }
        /// <summary>The plain text body.</summary>
        public string Body { get; set; }
        /// <summary>The HTML body.</summary>
        public string BodyHtml { get; set; }
        /// <summary>The RTF body.</summary>
        public string BodyRtf { get; set; }
        /// <summary>Which body is the one to show.</summary>
        public BodyContentType BodyType { get; set; }

        /// <summary>
        /// Sets the body of the given kind and makes it the one to show.
        /// </summary>
        public void SetBodyContent(string content, BodyContentType contentType)
        {
            if (contentType == BodyContentType.Html)
            {
                BodyHtml = content;
            }
            else if (contentType == BodyContentType.Rtf)
            {
                BodyRtf = content;
            }
            else
            {
                Body = content;
            }
            BodyType = contentType;
        }

        internal void CopyBody(MapiItemBase other)
        {
            Body = other.Body;
            BodyHtml = other.BodyHtml;
            BodyRtf = other.BodyRtf;
            BodyType = other.BodyType;
        }

        internal void WriteBody(MK.Email mail)
        {
            if (!String.IsNullOrEmpty(Body))
            {
                mail.BodyText = Body;
            }
            if (!String.IsNullOrEmpty(BodyHtml))
            {
                mail.BodyHtml = BodyHtml;
            }
            if (!String.IsNullOrEmpty(BodyRtf))
            {
                mail.BodyRtf = BodyRtf;
            }
        }

        internal void ReadBody(MR.Storage.Message msg)
        {
            Subject = msg.Subject;
            Body = msg.BodyText;
            BodyHtml = msg.BodyHtml;
            BodyRtf = msg.BodyRtf;
            BodyType = !String.IsNullOrEmpty(BodyHtml) ? BodyContentType.Html
                : String.IsNullOrEmpty(Body) && !String.IsNullOrEmpty(BodyRtf) ? BodyContentType.Rtf
                : BodyContentType.PlainText;
        }
    }

    /// <summary>
    /// An Outlook message of any class (IPM.Note, IPM.Contact, IPM.Appointment, IPM.Task).
    /// </summary>
    public class MapiMessage : MapiItemBase
    {
        private IMapiMessageItem item;

        /// <summary>
        /// Makes an empty IPM.Note.
        /// </summary>
        public MapiMessage()
        {
            MessageClass = "IPM.Note";
            Recipients = new MapiRecipientCollection();
            Attachments = new MapiAttachmentCollection();
        }

        /// <summary>The message class, e.g. IPM.Note or IPM.Contact.</summary>
        public string MessageClass { get; set; }
        /// <summary>The sender's display name.</summary>
        public string SenderName { get; set; }
        /// <summary>The sender's e-mail address.</summary>
        public string SenderEmailAddress { get; set; }
        /// <summary>When the message was delivered.</summary>
        public DateTime DeliveryTime { get; set; }
        /// <summary>When the message was sent.</summary>
        public DateTime ClientSubmitTime { get; set; }
        /// <summary>The To, Cc and Bcc recipients.</summary>
        public MapiRecipientCollection Recipients { get; private set; }
        /// <summary>The attachments.</summary>
        public MapiAttachmentCollection Attachments { get; private set; }

        /// <summary>
        /// Converts an e-mail into an IPM.Note.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message)
        {
            MapiMessage result = new MapiMessage();
            result.Subject = message.Subject;
            if (message.From != null)
            {
                result.SenderName = message.From.DisplayName;
                result.SenderEmailAddress = message.From.Address;
            }
            AddRecipients(result, message.To, MapiRecipientType.MAPI_TO);
            AddRecipients(result, message.CC, MapiRecipientType.MAPI_CC);
            AddRecipients(result, message.Bcc, MapiRecipientType.MAPI_BCC);
            result.DeliveryTime = message.Date;
            result.ClientSubmitTime = message.Date;
            result.Body = message.Body;
            result.BodyHtml = message.HtmlBody;
            result.BodyType = String.IsNullOrEmpty(message.HtmlBody) ? BodyContentType.PlainText : BodyContentType.Html;
            foreach (Attachment attachment in message.Attachments)
            {
                result.Attachments.Add(new MapiAttachment { FileName = attachment.Name, DisplayName = attachment.Name, BinaryData = attachment.Data });
            }
            return result;
        }

        /// <summary>
        /// Reads an Outlook MSG file; a contact, appointment or task keeps its details for ToMapiMessageItem.
        /// </summary>
        public static MapiMessage FromFile(string fileName)
        {
            MapiMessage result = new MapiMessage();
            using (MR.Storage.Message msg = new MR.Storage.Message(new MemoryStream(File.ReadAllBytes(fileName))))
            {
                result.MessageClass = msg.GetMapiProperty("001A") as string ?? "IPM.Note";
                result.ReadBody(msg);
                if (msg.Sender != null)
                {
                    result.SenderName = msg.Sender.DisplayName;
                    result.SenderEmailAddress = msg.Sender.Email;
                }
                result.DeliveryTime = MsgFile.ToLocal(msg.ReceivedOn ?? msg.SentOn);
                result.ClientSubmitTime = MsgFile.ToLocal(msg.SentOn);
                foreach (MR.Storage.Recipient recipient in msg.Recipients)
                {
                    result.Recipients.Add(recipient.Email, recipient.DisplayName,
                        recipient.Type == MR.RecipientType.Cc ? MapiRecipientType.MAPI_CC
                        : recipient.Type == MR.RecipientType.Bcc ? MapiRecipientType.MAPI_BCC : MapiRecipientType.MAPI_TO);
                }
                foreach (object attachment in msg.Attachments)
                {
                    MapiAttachment mapiAttachment = new MapiAttachment();
                    if (attachment is MR.Storage.Attachment)
                    {
                        mapiAttachment.FileName = ((MR.Storage.Attachment)attachment).FileName;
                        mapiAttachment.BinaryData = ((MR.Storage.Attachment)attachment).Data;
                    }
                    else
                    {
                        MR.Storage.Message embedded = (MR.Storage.Message)attachment;
                        MemoryStream data = new MemoryStream();
                        embedded.Save(data);
                        mapiAttachment.FileName = (embedded.Subject ?? "message") + ".msg";
                        mapiAttachment.BinaryData = data.ToArray();
                    }
                    mapiAttachment.DisplayName = mapiAttachment.FileName;
                    result.Attachments.Add(mapiAttachment);
                }
                string messageClass = result.MessageClass.ToUpperInvariant();
                if (messageClass.StartsWith("IPM.CONTACT"))
                {
                    result.item = MapiContact.Read(msg);
                }
                else if (messageClass.StartsWith("IPM.APPOINTMENT") || messageClass.StartsWith("IPM.SCHEDULE.MEETING"))
                {
                    result.item = MapiCalendar.Read(msg);
                }
                else if (messageClass.StartsWith("IPM.TASK"))
                {
                    result.item = MapiTask.Read(msg);
                }
            }
            return result;
        }

        /// <summary>
        /// The contact, appointment or task that this message holds (read by FromFile), else the message itself.
        /// </summary>
        public IMapiMessageItem ToMapiMessageItem()
        {
            return item ?? this;
        }

        /// <summary>
        /// Writes the message as an Outlook MSG file (a contact, appointment or task as that kind of item).
        /// </summary>
        public void Save(string fileName)
        {
            if (item is MapiItemBase)
            {
                ((MapiItemBase)item).CopyBody(this);
            }
            if (item is MapiContact)
            {
                ((MapiContact)item).Save(fileName, ContactSaveFormat.Msg);
            }
            else if (item is MapiCalendar)
            {
                ((MapiCalendar)item).Save(fileName, AppointmentSaveFormat.Msg);
            }
            else if (item is MapiTask)
            {
                ((MapiTask)item).Save(fileName, TaskSaveFormat.Msg);
            }
            else
            {
                MK.Email mail = new MK.Email(new MK.Sender(SenderEmailAddress ?? "", SenderName ?? ""), Subject ?? "", false, false, false);
                MsgFile.WriteRecipients(mail, Recipients);
                WriteBody(mail);
                mail.SentOn = MsgFile.ToUtc(ClientSubmitTime);
                mail.ReceivedOn = MsgFile.ToUtc(DeliveryTime);
                HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (MapiAttachment attachment in Attachments)
                {
                    // MsgKit refuses two attachments of the same name
                    string first = String.IsNullOrEmpty(attachment.FileName) ? attachment.DisplayName ?? "attachment" : attachment.FileName;
                    string name = first;
                    for (int i = 2; !names.Add(name); i++)
                    {
                        name = Path.GetFileNameWithoutExtension(first) + " (" + i + ")" + Path.GetExtension(first);
                    }
                    mail.Attachments.Add(new MemoryStream(attachment.BinaryData ?? new byte[0]), name);
                }
                MsgFile.Save(mail, fileName, null);
            }
        }

        /// <summary>
        /// Writes the message as a MIME (.eml) file.
        /// </summary>
        public void SaveAsEml(string fileName)
        {
            ToMimeMessage().WriteTo(fileName);
        }

        /// <summary>
        /// The message as a MIME message: sender, recipients, subject, date, bodies and attachments.
        /// </summary>
        public MimeMessage ToMimeMessage()
        {
            MimeMessage message = new MimeMessage();
            if (!String.IsNullOrEmpty(SenderName) || !String.IsNullOrEmpty(SenderEmailAddress))
            {
                message.From.Add(ToMailbox(SenderName, SenderEmailAddress));
            }
            foreach (MapiRecipient recipient in Recipients)
            {
                InternetAddressList list = recipient.RecipientType == MapiRecipientType.MAPI_CC ? message.Cc
                    : recipient.RecipientType == MapiRecipientType.MAPI_BCC ? message.Bcc : message.To;
                list.Add(ToMailbox(recipient.DisplayName, recipient.EmailAddress));
            }
            message.Subject = Subject ?? "";
            if (DeliveryTime.Year > 1601)
            {
                message.Date = new DateTimeOffset(DeliveryTime);
            }
            BodyBuilder builder = new BodyBuilder();
            builder.TextBody = String.IsNullOrEmpty(Body) ? null : Body;
            builder.HtmlBody = String.IsNullOrEmpty(BodyHtml) ? null : BodyHtml;
            if (builder.TextBody == null && builder.HtmlBody == null)
            {
                builder.TextBody = "";
            }
            foreach (MapiAttachment attachment in Attachments)
            {
                builder.Attachments.Add(String.IsNullOrEmpty(attachment.FileName) ? attachment.DisplayName ?? "attachment" : attachment.FileName,
                    attachment.BinaryData ?? new byte[0]);
            }
            message.Body = builder.ToMessageBody();
            return message;
        }

        /// <summary>
        /// A MIME mailbox; an address that is not one (e.g. an attendee's name) is kept as the name.
        /// </summary>
        private static MimeKit.MailboxAddress ToMailbox(string name, string address)
        {
            try
            {
                return new MimeKit.MailboxAddress(name ?? "", address ?? "");
            }
            catch (ParseException)
            {
                return new MimeKit.MailboxAddress(String.IsNullOrEmpty(name) ? address : name, "");
            }
        }

        private static void AddRecipients(MapiMessage message, MailAddressCollection addresses, MapiRecipientType type)
        {
            foreach (MailAddress address in addresses)
            {
                message.Recipients.Add(address.Address, address.DisplayName, type);
            }
        }
    }

    /// <summary>
    /// The kind of a recipient (values as in MAPI).
    /// </summary>
    public enum MapiRecipientType
    {
        /// <summary>To.</summary>
        MAPI_TO = 1,
        /// <summary>Cc.</summary>
        MAPI_CC = 2,
        /// <summary>Bcc.</summary>
        MAPI_BCC = 3
    }

    /// <summary>
    /// A recipient of a message or appointment.
    /// </summary>
    public class MapiRecipient
    {
        /// <summary>The e-mail address.</summary>
        public string EmailAddress { get; set; }
        /// <summary>The display name.</summary>
        public string DisplayName { get; set; }
        /// <summary>To, Cc or Bcc.</summary>
        public MapiRecipientType RecipientType { get; set; }
    }

    /// <summary>
    /// The recipients of a message or appointment.
    /// </summary>
    public class MapiRecipientCollection : List<MapiRecipient>
    {
        /// <summary>
        /// Adds a recipient and returns it.
        /// </summary>
        public MapiRecipient Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            MapiRecipient recipient = new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType };
            Add(recipient);
            return recipient;
        }
    }

    /// <summary>
    /// A file attached to a message.
    /// </summary>
    public class MapiAttachment
    {
        /// <summary>The file name.</summary>
        public string FileName { get; set; }
        /// <summary>The name shown for the attachment.</summary>
        public string DisplayName { get; set; }
        /// <summary>The content.</summary>
        public byte[] BinaryData { get; set; }
    }

    /// <summary>
    /// The attachments of a message.
    /// </summary>
    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }
}
