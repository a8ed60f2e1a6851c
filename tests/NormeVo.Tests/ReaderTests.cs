/*
 * Tests OLMFileReader on two inputs: Zimbra export items (.eml mails and JSON .meta items, read
 * from disk or pulled from a .tgz through SevenZipExtractor) and OLM XML items, which are parsed
 * into OLMMessageInfo and then turned into MAPI items by the Create methods. Each test gets a
 * reader whose tempPath is a fresh folder ending in a separator, because files are addressed as
 * tempPath plus a name. Archive extraction needs zipfile set before ExtractZimbraMessage is given
 * an entry. An OLM item must be copied under tempPath before ExtractOLMMessageNew is given its
 * bare name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;
using SevenZip;
using Xunit;

namespace NormeVo.Tests
{
    /// <summary>
    /// OLMFileReader: Zimbra items (.eml, .meta, out of the .tgz) and OLM XML items.
    /// </summary>
    public class ReaderTests
    {
        /// <summary>
        /// The relative part keeps its forward slashes, as in "Inbox/257-Welcome.eml", and file
        /// APIs accept these as separators.
        /// </summary>
        private static string Zimbra(string path)
        {
            return Path.Combine(TestData.DataFolder, "Zimbra", path);
        }

        private static OLMFileReader NewReader()
        {
            // The trailing separator is needed because paths are built as tempPath + name with no
            // separator between them, and a new folder per reader keeps tests from seeing each
            // other's temp files.
            return new OLMFileReader { tempPath = TestData.NewFolder() + Path.DirectorySeparatorChar };
        }

        private static string[] Recipients(MapiMessage mail)
        {
            return mail.Recipients.Select(r => r.DisplayName + " <" + r.EmailAddress + "> " + r.RecipientType).ToArray();
        }

        private static DateTime Utc(int month, int day, int hour)
        {
            // Builds an hour in 2024 as UTC and shifts it to local time. For example, Utc(1, 20,
            // 9) is 09:00 UTC on 20 January shown in the machine's zone. DateTime equality
            // compares ticks and ignores Kind, so only the shifted hour matters.
            return new DateTime(2024, month, day, hour, 0, 0, DateTimeKind.Utc).ToLocalTime();
        }

        [Fact]
        public void LoadZimbraMessageReadsAnEml()
        {
            // Reads the .eml straight from disk; no archive or zipfile is involved.
            MapiMessage mail = NewReader().LoadZimbraMessage(Zimbra("Inbox/257-Welcome.eml"));

            Assert.Equal("Alice Martin", mail.SenderName);
            Assert.Equal("alice@example.org", mail.SenderEmailAddress);
            Assert.Equal("Welcome aboard", mail.Subject);
            Assert.Equal(new DateTime(2024, 1, 15, 9, 30, 0, DateTimeKind.Utc).ToLocalTime(), mail.DeliveryTime);
            // To comes before Cc, in the order the recipients are stored.
            Assert.Equal(new[] { "Bob Stone <bob@example.org> MAPI_TO", "Carol White <carol@example.org> MAPI_CC" }, Recipients(mail));
            Assert.Equal(BodyContentType.Html, mail.BodyType);
            Assert.Contains("Glad to have you with us.", mail.BodyHtml);
            MapiAttachment attachment = Assert.Single(mail.Attachments);
            Assert.Equal("notes.txt", attachment.FileName);
            // Trim drops surrounding whitespace, so a trailing line break in the attached text
            // does not affect the comparison.
            Assert.Equal("First day notes.", Encoding.UTF8.GetString(attachment.BinaryData).Trim());
        }

        [Fact]
        public void LoadZimbraMessageReadsAMetaAsContactAppointmentOrTaskByItsType()
        {
            OLMFileReader reader = NewReader();

            // The same method takes .meta files; the item type inside the file, not the folder,
            // decides the message class checked next.
            MapiMessage contactMessage = reader.LoadZimbraMessage(Zimbra("Contacts/260-Jane Doe.meta"));
            Assert.Equal("IPM.Contact", contactMessage.MessageClass);
            Assert.Equal("Jane Doe", contactMessage.SenderName);
            // The contact's date is compared as a plain 10:00, with no UTC-to-local shift, unlike
            // the appointment and task dates below.
            Assert.Equal(new DateTime(2024, 1, 15, 10, 0, 0), contactMessage.DeliveryTime);
            // The cast fails with InvalidCastException if ToMapiMessageItem builds another item
            // kind, so it also checks the class.
            MapiContact contact = (MapiContact)contactMessage.ToMapiMessageItem();
            Assert.Equal("Jane Doe", contact.NameInfo.DisplayName);
            Assert.Equal("Acme", contact.ProfessionalInfo.CompanyName);
            Assert.Equal("jane@example.org", contact.ElectronicAddresses.Email1.EmailAddress);

            MapiMessage appointmentMessage = reader.LoadZimbraMessage(Zimbra("Calendar/261-Quarterly review.meta"));
            Assert.Equal("IPM.Appointment", appointmentMessage.MessageClass);
            MapiCalendar appointment = (MapiCalendar)appointmentMessage.ToMapiMessageItem();
            Assert.Equal("Quarterly review", appointment.Subject);
            Assert.Equal(Utc(1, 20, 9), appointment.StartDate);
            Assert.Equal(Utc(1, 20, 10), appointment.EndDate);
            Assert.Equal("Room 4.12", appointment.Location);
            Assert.Equal("Review of the quarter.", appointment.Body);

            MapiMessage taskMessage = reader.LoadZimbraMessage(Zimbra("Tasks/262-File taxes.meta"));
            Assert.Equal("IPM.Task", taskMessage.MessageClass);
            MapiTask task = (MapiTask)taskMessage.ToMapiMessageItem();
            Assert.Equal("File taxes", task.Subject);
            Assert.Equal(Utc(1, 22, 8), task.StartDate);
            Assert.Equal(Utc(1, 30, 17), task.DueDate);
            Assert.Equal("Before deadline.", task.Body);

            // a description that holds a key's name as its last words ("company") is read all the same
            string companyTask = reader.tempPath + "263-Report.meta";
            // In the metadata, each string is prefixed by its length: "desc" has 4 characters and
            // "Send it to the company." has 23. The type 15 is expected to give a task, as the
            // cast below requires.
            File.WriteAllText(companyTask, "{\"id\":263,\"type\":15,\"subject\":\"Report\",\"date\":1705831200,\"metadata\":\"d4:desc23:Send it to the company.\"}");
            Assert.Equal("Send it to the company.", ((MapiTask)reader.LoadZimbraMessage(companyTask).ToMapiMessageItem()).Body);
        }

        [Fact]
        public void ExtractZimbraMessageReadsItemsOutOfTheArchive()
        {
            OLMFileReader reader = NewReader();
            // The archive is built fresh from Data/Zimbra as a gzip tar and is disposed at the end
            // of the using block.
            using (SevenZipExtractor archive = new SevenZipExtractor(TestData.CreateZimbraArchive()))
            {
                // Must be set before ExtractZimbraMessage is called with an ArchiveFileInfo.
                reader.zipfile = archive;
                // Single throws if the entry is missing or duplicated. Entry names use forward
                // slashes, as CreateZimbraArchive writes them.
                ArchiveFileInfo mailEntry = archive.ArchiveFileData.Single(e => e.FileName == "Inbox/258-Report.eml");
                ArchiveFileInfo taskEntry = archive.ArchiveFileData.Single(e => e.FileName == "Tasks/262-File taxes.meta");
                string mailTemp;
                string taskTemp;

                // The out parameter receives the path of the extracted copy, which the following
                // asserts check against the source file.
                MapiMessage mail = reader.ExtractZimbraMessage(mailEntry, mailEntry.FileName, out mailTemp);
                MapiMessage taskMessage = reader.ExtractZimbraMessage(taskEntry, taskEntry.FileName, out taskTemp);

                Assert.Equal(File.ReadAllText(Zimbra("Inbox/258-Report.eml")), File.ReadAllText(mailTemp));
                // The extracted copy must land under the reader's own temp folder.
                Assert.StartsWith(reader.tempPath, mailTemp);
                Assert.Equal("Monthly report", mail.Subject);
                Assert.Equal("The report is ready.", mail.Body.Trim());
                Assert.Equal("IPM.Task", taskMessage.MessageClass);
                Assert.Equal("Before deadline.", ((MapiTask)taskMessage.ToMapiMessageItem()).Body);

                // a mail's own .eml.meta is no item: it is not read as a task
                ArchiveFileInfo mailMetaEntry = archive.ArchiveFileData.Single(e => e.FileName == "Inbox/258-Report.eml.meta");
                string mailMetaTemp;
                // Only rules out a task; no other class is required for the .eml.meta.
                Assert.NotEqual("IPM.Task", reader.ExtractZimbraMessage(mailMetaEntry, mailMetaEntry.FileName, out mailMetaTemp).MessageClass);
            }

            // an appointment with a plain description and no HTML one keeps its description
            string appointmentTemp;
            // This overload takes a path on disk and runs after the archive is disposed, so it
            // works without the archive.
            MapiMessage appointmentMessage = reader.ExtractZimbraMessage(Zimbra("Calendar/261-Quarterly review.meta"), out appointmentTemp);
            Assert.Equal(BodyContentType.PlainText, appointmentMessage.BodyType);
            Assert.Equal("Review of the quarter.", appointmentMessage.Body);
        }

        /// <summary>
        /// Copies the OLM item into a fresh temp folder (ExtractOLMMessageNew rewrites it) and parses it.
        /// </summary>
        private static OLMMessageInfo ExtractOlm(OLMFileReader reader, string name)
        {
            // File.Copy throws if the target exists, so each name can be copied only once per
            // reader; the test below uses four different names.
            File.Copy(Path.Combine(TestData.DataFolder, "OLM", name), reader.tempPath + name);
            return reader.ExtractOLMMessageNew(name);
        }

        [Fact]
        public void OlmEmailBecomesAMapiMessage()
        {
            string root = TestData.NewFolder();
            // The temp folder is root/temp, so root/outside.csv lies just outside it.
            OLMFileReader reader = new OLMFileReader { tempPath = Path.Combine(root, "temp") + Path.DirectorySeparatorChar };
            // Holds the file that the email's first attachment URL points to.
            Directory.CreateDirectory(reader.tempPath + "Attachments");
            File.WriteAllText(reader.tempPath + "Attachments/budget.csv", "q1,42");
            // The outside file does exist, so its absence from the attachments is due to its
            // location, not to a missing file.
            File.WriteAllText(Path.Combine(root, "outside.csv"), "no");
            OLMMessageInfo info = ExtractOlm(reader, "email.xml");

            MapiMessage mail = reader.CreateMapiMessage(info);

            Assert.Equal("email", info.messagetype);
            Assert.Equal("IPM.Note", mail.MessageClass);
            // The XML escape for "&" is expected to be decoded in the subject.
            Assert.Equal("Budget & plan", mail.Subject);
            Assert.Equal("Dan Reed", mail.SenderName);
            Assert.Equal("dan@example.org", mail.SenderEmailAddress);
            // Compared as written in the item, with no local-time shift.
            Assert.Equal(new DateTime(2024, 2, 1, 10, 15, 0), mail.DeliveryTime);
            Assert.Equal(new[] { "Eve Hart <eve@example.org> MAPI_TO", "Finn Lee <finn@example.org> MAPI_CC", "Gil Moss <gil@example.org> MAPI_BCC" }, Recipients(mail));
            Assert.Equal(BodyContentType.Html, mail.BodyType);
            Assert.Equal("<p>Figures attached.</p>", mail.BodyHtml);
            // the second attachment's URL leads out of the temp folder: it is left out
            MapiAttachment attachment = Assert.Single(mail.Attachments);
            Assert.Equal("budget.csv", attachment.FileName);
            Assert.Equal("q1,42", Encoding.UTF8.GetString(attachment.BinaryData));

            // HasHTML is a string flag. With "0", the same parsed info yields a plain-text body,
            // which shows CreateMapiMessage can be called again on one OLMMessageInfo.
            info.MessageInfo.HasHTML = "0";
            MapiMessage plain = reader.CreateMapiMessage(info);
            Assert.Equal(BodyContentType.PlainText, plain.BodyType);
            // The plain body is the HTML body's text without its tags.
            Assert.Equal("Figures attached.", plain.Body);
        }

        [Fact]
        public void OlmContactAppointmentTaskAndNoteBecomeTheirItems()
        {
            OLMFileReader reader = NewReader();

            // Each kind fills its own list on OLMMessageInfo, and Single asserts exactly one
            // parsed item.
            OLMMessageInfo contactInfo = ExtractOlm(reader, "contact.xml");
            Assert.Equal("contact", contactInfo.messagetype);
            MapiContact contact = reader.CreateMapiContact(contactInfo.ContactInfo.Single());
            Assert.Equal("Hana Ito", contact.NameInfo.DisplayName);
            Assert.Equal("Globex", contact.ProfessionalInfo.CompanyName);
            Assert.Equal("+1 555 0100", contact.Telephones.MobileTelephoneNumber);
            Assert.Equal(new DateTime(1990, 4, 12), contact.Events.Birthday);
            Assert.Equal("hana@example.org", contact.ElectronicAddresses.Email1.EmailAddress);
            Assert.Equal(new[] { "Kai" }, contact.PersonalInfo.Children);

            OLMMessageInfo appointmentInfo = ExtractOlm(reader, "appointment.xml");
            Assert.Equal("appointment", appointmentInfo.messagetype);
            MapiCalendar appointment = reader.CreateMapiAppointment(appointmentInfo.appointmentList.Single());
            Assert.Equal("Design review", appointment.Subject);
            Assert.Equal("Room 2", appointment.Location);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 0, 0), appointment.StartDate);
            Assert.Equal(new DateTime(2024, 3, 5, 15, 30, 0), appointment.EndDate);
            Assert.True(appointment.ReminderSet);
            Assert.Equal(15, appointment.ReminderDelta);

            OLMMessageInfo taskInfo = ExtractOlm(reader, "task.xml");
            Assert.Equal("task", taskInfo.messagetype);
            MapiTask task = reader.CreateMapiTask(taskInfo.taskList.Single());
            Assert.Equal("Renew licence", task.Subject);
            Assert.Equal("Office licence.", task.Body);
            Assert.Equal(new DateTime(2024, 4, 1, 9, 0, 0), task.StartDate);
            Assert.Equal(new DateTime(2024, 4, 10, 17, 0, 0), task.DueDate);

            OLMMessageInfo noteInfo = ExtractOlm(reader, "note.xml");
            Assert.Equal("note", noteInfo.messagetype);
            MapiNote note = reader.CreateMapiNote(noteInfo.noteList.Single());
            Assert.Equal("Wi-Fi", note.Subject);
            // The XML escape for "<" is expected to be decoded, leaving a literal "<" in the
            // note's body.
            Assert.Equal("Guest key: 4 < 5", note.Body);
        }
    }
}
