// Replacement for Aspose.Email's MailMessage, Attachment and MailAddress (paid library, not used here):
// a MIME message read through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>
    /// An e-mail message: headers, bodies and attachments.
    /// </summary>
    public class MailMessage
    {
        /// <summary>
        /// Makes an empty message.
        /// </summary>
        public MailMessage()
        {
            To = new MailAddressCollection();
            CC = new MailAddressCollection();
            Bcc = new MailAddressCollection();
            Attachments = new AttachmentCollection();
        }

        /// <summary>
        /// Takes the fields of a MIME message.
        /// </summary>
        public MailMessage(MimeMessage message) : this()
        {
            Subject = message.Subject;
            MimeKit.MailboxAddress from = message.From.Mailboxes.FirstOrDefault();
            if (from != null)
            {
                From = new MailAddress(from.Address, from.Name);
            }
            AddAll(To, message.To);
            AddAll(CC, message.Cc);
            AddAll(Bcc, message.Bcc);
            Date = message.Date == DateTimeOffset.MinValue ? DateTime.MinValue : message.Date.LocalDateTime;
            Body = message.TextBody;
            HtmlBody = message.HtmlBody;
            if (Body == null && HtmlBody == null)
            {
                // e.g. a Zimbra .appt holding only a text/calendar part
                TextPart text = message.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment);
                Body = text != null ? text.Text : null;
            }
            foreach (MimeEntity entity in message.Attachments)
            {
                using (MemoryStream data = new MemoryStream())
                {
                    string name;
                    if (entity is MessagePart)
                    {
                        MessagePart part = (MessagePart)entity;
                        part.Message.WriteTo(data);
                        name = part.ContentDisposition != null && part.ContentDisposition.FileName != null
                            ? part.ContentDisposition.FileName : (part.Message.Subject ?? "message") + ".eml";
                    }
                    else
                    {
                        MimePart part = (MimePart)entity;
                        if (part.Content != null)
                        {
                            part.Content.DecodeTo(data);
                        }
                        name = part.FileName ?? "attachment";
                    }
                    Attachments.Add(new Attachment(name, data.ToArray()));
                }
            }
        }

        /// <summary>
        /// Reads a MIME file (.eml, or Zimbra's .appt).
        /// </summary>
        public static MailMessage Load(string fileName)
        {
            return new MailMessage(MimeMessage.Load(fileName));
        }

        /// <summary>The subject.</summary>
        public string Subject { get; set; }
        /// <summary>The sender, or null.</summary>
        public MailAddress From { get; set; }
        /// <summary>The To recipients.</summary>
        public MailAddressCollection To { get; private set; }
        /// <summary>The Cc recipients.</summary>
        public MailAddressCollection CC { get; private set; }
        /// <summary>The Bcc recipients.</summary>
        public MailAddressCollection Bcc { get; private set; }
        /// <summary>The Date header in local time; DateTime.MinValue when it has none.</summary>
        public DateTime Date { get; set; }
        /// <summary>The plain text body.</summary>
        public string Body { get; set; }
        /// <summary>The HTML body.</summary>
        public string HtmlBody { get; set; }
        /// <summary>The attachments.</summary>
        public AttachmentCollection Attachments { get; private set; }

        private static void AddAll(MailAddressCollection target, InternetAddressList source)
        {
            foreach (MimeKit.MailboxAddress mailbox in source.Mailboxes)
            {
                target.Add(new MailAddress(mailbox.Address, mailbox.Name));
            }
        }
    }

    /// <summary>
    /// The attachments of a MailMessage.
    /// </summary>
    public class AttachmentCollection : List<Attachment>
    {
    }

    /// <summary>
    /// A file attached to a MailMessage.
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Attaches the file at fileName under the given name (the file's own name when empty).
        /// </summary>
        public Attachment(string fileName, string name)
            : this(String.IsNullOrEmpty(name) ? Path.GetFileName(fileName) : name, File.ReadAllBytes(fileName))
        {
        }

        internal Attachment(string name, byte[] data)
        {
            Name = name;
            Data = data;
        }

        /// <summary>The attachment's file name.</summary>
        public string Name { get; private set; }
        /// <summary>The attachment's content.</summary>
        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// An e-mail address with its display name.
    /// </summary>
    public class MailAddress
    {
        /// <summary>
        /// Makes an address from its parts.
        /// </summary>
        public MailAddress(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName;
        }

        /// <summary>The address itself (user@host).</summary>
        public string Address { get; set; }
        /// <summary>The display name.</summary>
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// A list of e-mail addresses.
    /// </summary>
    public class MailAddressCollection : List<MailAddress>
    {
    }
}
