// Replacement for LumiSoft.Net.Mime's Mime, MimeEntity, AddressList and MailboxAddress (no registry here
// serves that library): the headers of a message written to an .eml file through MimeKit.
using System;
using System.Collections.Generic;
using MimeKit;

namespace NormeVo
{
    /// <summary>
    /// A MIME message made of one entity.
    /// </summary>
    public class Mime
    {
        /// <summary>
        /// Makes an empty message.
        /// </summary>
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        /// <summary>The message's headers.</summary>
        public MimeEntity MainEntity { get; private set; }

        /// <summary>
        /// Writes the message (its headers and an empty text body) to an .eml file.
        /// </summary>
        public void ToFile(string fileName)
        {
            MimeMessage message = new MimeMessage();
            AddAll(message.From, MainEntity.From);
            AddAll(message.To, MainEntity.To);
            AddAll(message.Cc, MainEntity.Cc);
            AddAll(message.Bcc, MainEntity.Bcc);
            if (MainEntity.Date.Year > 1601)
            {
                message.Date = new DateTimeOffset(MainEntity.Date);
            }
            else
            {
                message.Headers.Remove(HeaderId.Date);
            }
            message.Subject = MainEntity.Subject ?? "";
            message.Body = new TextPart("plain") { Text = "" };
            message.WriteTo(fileName);
        }

        private static void AddAll(InternetAddressList target, AddressList source)
        {
            if (source != null)
            {
                foreach (MailboxAddress address in source)
                {
                    target.Add(new MimeKit.MailboxAddress(address.DisplayName ?? "", address.EmailAddress ?? ""));
                }
            }
        }
    }

    /// <summary>
    /// The headers of a MIME message.
    /// </summary>
    public class MimeEntity
    {
        /// <summary>From.</summary>
        public AddressList From { get; set; }
        /// <summary>To.</summary>
        public AddressList To { get; set; }
        /// <summary>Cc.</summary>
        public AddressList Cc { get; set; }
        /// <summary>Bcc.</summary>
        public AddressList Bcc { get; set; }
        /// <summary>Date (none is written while it is unset).</summary>
        public DateTime Date { get; set; }
        /// <summary>Subject.</summary>
        public string Subject { get; set; }
    }

    /// <summary>
    /// A list of mailboxes.
    /// </summary>
    public class AddressList : List<MailboxAddress>
    {
    }

    /// <summary>
    /// A mailbox: display name and e-mail address.
    /// </summary>
    public class MailboxAddress
    {
        /// <summary>
        /// Makes a mailbox from its display name and address.
        /// </summary>
        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        /// <summary>The display name.</summary>
        public string DisplayName { get; private set; }
        /// <summary>The e-mail address.</summary>
        public string EmailAddress { get; private set; }
    }
}
