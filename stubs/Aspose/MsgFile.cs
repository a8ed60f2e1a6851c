// Part of the replacement for Aspose.Email's MAPI classes (paid library, not used here): what writing
// an Outlook MSG file with MsgKit and reading it with MsgReader share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OpenMcdf;
using MK = MsgKit;
using MR = MsgReader.Outlook;

namespace Aspose.Email.Mapi
{
    internal static class MsgFile
    {
        /// <summary>
        /// A time for MsgKit (which stores a time as UTC as it is given), or null when it is unset.
        /// </summary>
        internal static DateTime? ToUtc(DateTime value)
        {
            return value.Year > 1601 ? value.ToUniversalTime() : (DateTime?)null;
        }

        /// <summary>
        /// What an unset time is written as where MsgKit needs one: FILETIME 0.
        /// </summary>
        internal static readonly DateTime Unset = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// A time read by MsgReader, in local time; DateTime.MinValue when it is absent or unset.
        /// </summary>
        internal static DateTime ToLocal(DateTimeOffset? value)
        {
            return value.HasValue && value.Value.UtcDateTime.Year > 1601 ? value.Value.LocalDateTime : DateTime.MinValue;
        }

        internal static void WriteRecipients(MK.Email mail, IEnumerable<MapiRecipient> recipients)
        {
            foreach (MapiRecipient recipient in recipients)
            {
                string email = recipient.EmailAddress ?? "";
                string name = String.IsNullOrEmpty(recipient.DisplayName) ? email : recipient.DisplayName;
                if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                {
                    mail.Recipients.AddCc(email, name);
                }
                else if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                {
                    mail.Recipients.AddBcc(email, name);
                }
                else
                {
                    mail.Recipients.AddTo(email, name);
                }
            }
        }

        /// <summary>
        /// A string property of the MSG by its 4-digit hexadecimal tag, or null.
        /// </summary>
        internal static string Text(MR.Storage.Message msg, string tag)
        {
            object value = msg.GetMapiProperty(tag);
            return value is string ? (string)value : null;
        }

        /// <summary>
        /// Writes the item to fileName, adding the string properties (tag, value) that MsgKit has no setter for.
        /// </summary>
        internal static void Save(MK.Email mail, string fileName, IDictionary<ushort, string> extra)
        {
            byte[] bytes;
            using (MemoryStream stream = new MemoryStream())
            {
                // Contact, Appointment and Task hide Email.Save with their own
                if (mail is MK.Contact)
                {
                    ((MK.Contact)mail).Save(stream);
                }
                else if (mail is MK.Appointment)
                {
                    ((MK.Appointment)mail).Save(stream);
                }
                else if (mail is MK.Task)
                {
                    ((MK.Task)mail).Save(stream);
                }
                else
                {
                    mail.Save(stream);
                }
                bytes = stream.ToArray();
            }
            mail.Dispose();
            if (extra != null && extra.Any(e => !String.IsNullOrEmpty(e.Value)))
            {
                bytes = AddStrings(bytes, extra);
            }
            File.WriteAllBytes(fileName, bytes);
        }

        /// <summary>
        /// Adds top-level PT_UNICODE properties to an MSG file ([MS-OXMSG]: a 16-byte entry in
        /// __properties_version1.0 and a __substg1.0_XXXX001F stream holding the UTF-16 text).
        /// </summary>
        private static byte[] AddStrings(byte[] msg, IDictionary<ushort, string> values)
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(msg, 0, msg.Length);
            using (RootStorage root = RootStorage.Open(stream, StorageModeFlags.LeaveOpen))
            {
                CfbStream properties = root.OpenStream("__properties_version1.0");
                foreach (KeyValuePair<ushort, string> value in values)
                {
                    string name = "__substg1.0_" + value.Key.ToString("X4") + "001F";
                    if (String.IsNullOrEmpty(value.Value) || root.ContainsEntry(name))
                    {
                        continue;
                    }
                    byte[] text = Encoding.Unicode.GetBytes(value.Value);
                    using (CfbStream substream = root.CreateStream(name))
                    {
                        substream.Write(text, 0, text.Length);
                    }
                    byte[] entry = new byte[16];
                    BitConverter.GetBytes(((uint)value.Key << 16) | 0x001F).CopyTo(entry, 0);
                    BitConverter.GetBytes(6u).CopyTo(entry, 4); // readable | writable
                    BitConverter.GetBytes((uint)text.Length + 2).CopyTo(entry, 8);
                    properties.Seek(0, SeekOrigin.End);
                    properties.Write(entry, 0, entry.Length);
                }
                properties.Dispose();
                root.Flush(true);
            }
            return stream.ToArray();
        }
    }
}
