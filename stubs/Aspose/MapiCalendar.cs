// Replacement for Aspose.Email's MapiCalendar, MapiTask and MapiNote (paid library, not used here):
// Outlook appointments and tasks saved as MSG with MsgKit and read back with MsgReader.
using System;
using System.Linq;
using Aspose.Email.Calendar;
using MK = MsgKit;
using MR = MsgReader.Outlook;

namespace Aspose.Email.Calendar
{
    /// <summary>
    /// The file formats an appointment can be saved in.
    /// </summary>
    public enum AppointmentSaveFormat
    {
        /// <summary>Outlook MSG.</summary>
        Msg
    }
}

namespace Aspose.Email.Mapi
{
    /// <summary>
    /// How an appointment shows its time in the calendar (values as in MAPI).
    /// </summary>
    public enum MapiCalendarBusyStatus
    {
        /// <summary>Free.</summary>
        Free = 0,
        /// <summary>Tentative.</summary>
        Tentative = 1,
        /// <summary>Busy.</summary>
        Busy = 2,
        /// <summary>Out of office.</summary>
        OutOfOffice = 3
    }

    /// <summary>
    /// The attendees of an appointment.
    /// </summary>
    public class MapiCalendarAttendees
    {
        /// <summary>The attendees.</summary>
        public MapiRecipientCollection AppointmentRecipients { get; set; } = new MapiRecipientCollection();
    }

    /// <summary>
    /// An Outlook appointment (IPM.Appointment).
    /// </summary>
    public class MapiCalendar : MapiItemBase
    {
        /// <summary>Start.</summary>
        public DateTime StartDate { get; set; }
        /// <summary>End.</summary>
        public DateTime EndDate { get; set; }
        /// <summary>Where.</summary>
        public string Location { get; set; }
        /// <summary>Free, busy...</summary>
        public MapiCalendarBusyStatus BusyStatus { get; set; } = MapiCalendarBusyStatus.Busy;
        /// <summary>Whether a reminder is set.</summary>
        public bool ReminderSet { get; set; }
        /// <summary>Minutes before the start that the reminder fires.</summary>
        public int ReminderDelta { get; set; }
        /// <summary>The reminder's sound file (kept in memory only).</summary>
        public string ReminderFileParameter { get; set; }
        /// <summary>The recipients.</summary>
        public MapiRecipientCollection Recipients { get; private set; } = new MapiRecipientCollection();
        /// <summary>The attendees.</summary>
        public MapiCalendarAttendees Attendees { get; set; } = new MapiCalendarAttendees();

        /// <summary>
        /// Writes the appointment as an Outlook MSG file; its recipients and attendees become its recipients.
        /// </summary>
        public void Save(string fileName, AppointmentSaveFormat format)
        {
            MK.Appointment appointment = new MK.Appointment(new MK.Sender("", ""), Subject ?? "", false);
            appointment.Location = Location;
            appointment.MeetingStart = MsgFile.ToUtc(StartDate) ?? MsgFile.Unset;
            appointment.MeetingEnd = MsgFile.ToUtc(EndDate) ?? MsgFile.Unset;
            MapiRecipientCollection all = new MapiRecipientCollection();
            all.AddRange(Recipients);
            if (Attendees != null && Attendees.AppointmentRecipients != null)
            {
                all.AddRange(Attendees.AppointmentRecipients.Where(r => !all.Any(x => x.EmailAddress == r.EmailAddress)));
            }
            MsgFile.WriteRecipients(appointment, all);
            appointment.AddProperty(MK.NamedPropertyTags.PidLidBusyStatus, (int)BusyStatus);
            appointment.AddProperty(MK.NamedPropertyTags.PidLidReminderSet, ReminderSet);
            appointment.AddProperty(MK.NamedPropertyTags.PidLidReminderDelta, ReminderDelta);
            WriteBody(appointment);
            MsgFile.Save(appointment, fileName, null);
        }

        internal static MapiCalendar Read(MR.Storage.Message msg)
        {
            MapiCalendar calendar = new MapiCalendar();
            calendar.ReadBody(msg);
            if (msg.Appointment != null)
            {
                calendar.StartDate = MsgFile.ToLocal(msg.Appointment.Start);
                calendar.EndDate = MsgFile.ToLocal(msg.Appointment.End);
                calendar.Location = msg.Appointment.Location;
            }
            foreach (MR.Storage.Recipient recipient in msg.Recipients)
            {
                MapiRecipientType type = recipient.Type == MR.RecipientType.Cc ? MapiRecipientType.MAPI_CC : MapiRecipientType.MAPI_TO;
                calendar.Recipients.Add(recipient.Email, recipient.DisplayName, type);
                calendar.Attendees.AppointmentRecipients.Add(recipient.Email, recipient.DisplayName, type);
            }
            return calendar;
        }
    }

    /// <summary>
    /// The file formats a task can be saved in.
    /// </summary>
    public enum TaskSaveFormat
    {
        /// <summary>Outlook MSG.</summary>
        Msg
    }

    /// <summary>
    /// An Outlook task (IPM.Task).
    /// </summary>
    public class MapiTask : MapiItemBase
    {
        /// <summary>Start.</summary>
        public DateTime StartDate { get; set; }
        /// <summary>Due.</summary>
        public DateTime DueDate { get; set; }
        /// <summary>When the reminder fires (DateTime.MinValue for none).</summary>
        public DateTime ReminderTime { get; set; }

        /// <summary>
        /// Writes the task as an Outlook MSG file.
        /// </summary>
        public void Save(string fileName, TaskSaveFormat format)
        {
            MK.Task task = new MK.Task(new MK.Sender("", ""), Subject ?? "", false);
            task.StartDate = MsgFile.ToUtc(StartDate);
            task.DueDate = MsgFile.ToUtc(DueDate);
            task.ReminderTime = MsgFile.ToUtc(ReminderTime);
            WriteBody(task);
            MsgFile.Save(task, fileName, null);
        }

        internal static MapiTask Read(MR.Storage.Message msg)
        {
            MapiTask task = new MapiTask();
            task.ReadBody(msg);
            // MsgReader 6.1.2 reads the task's dates only once its Appointment getter has mapped the named properties
            if (msg.Appointment != null || msg.Task != null)
            {
                task.StartDate = MsgFile.ToLocal(msg.Task.StartDate);
                task.DueDate = MsgFile.ToLocal(msg.Task.DueDate);
            }
            return task;
        }
    }

    /// <summary>
    /// An Outlook note (IPM.StickyNote): a subject and a text.
    /// </summary>
    public class MapiNote : MapiItemBase
    {
    }
}
