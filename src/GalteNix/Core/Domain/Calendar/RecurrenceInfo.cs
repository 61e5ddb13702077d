using System;

namespace GalteNix.Core.Domain.Calendar
{
    /// <summary>
    /// A booking of a schedule: once on a date, or weekly on some days, within a range.
    /// </summary>
    public class RecurrenceInfo
    {
        public RecurrenceInfo()
        {
            OnceRecurrencePattern = new OnceRecurrencePattern();
            WeeklyRecurrencePattern = new WeeklyRecurrencePattern();
        }

        public string Name { get; set; }

        public string ScheduleName { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public bool IsOncePattern { get; set; }

        public bool IsWeeklyPattern { get; set; }

        public OnceRecurrencePattern OnceRecurrencePattern { get; set; }

        public WeeklyRecurrencePattern WeeklyRecurrencePattern { get; set; }

        /// <summary>
        /// Null until the recurrence form sets it.
        /// </summary>
        public RecurrenceRange Range { get; set; }
    }

    /// <summary>
    /// How long a recurring booking lasts: without end, after a number of occurrences, or until a date.
    /// </summary>
    public class RecurrenceRange
    {
        public RecurrenceRange()
        {
            NoEndDate = true;
            StartOn = DateTime.Today;
        }

        public bool NoEndDate { get; set; }

        public bool EndAfter { get; set; }

        public bool EndBy { get; set; }

        public int Occurrences { get; set; }

        public DateTime StartOn { get; set; }

        public DateTime? EndByDate { get; set; }
    }
}
