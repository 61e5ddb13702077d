using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GalteNix.Core.Domain.Calendar
{
    /// <summary>
    /// Base of the booking patterns. The dialog has no way to enter skip dates, so they are not stored.
    /// </summary>
    public abstract class RecurrencePattern
    {
        [XmlIgnore]
        public IList<DateTime> SkipDates { get; set; }
    }

    /// <summary>
    /// A booking on one date.
    /// </summary>
    public class OnceRecurrencePattern : RecurrencePattern
    {
        public OnceRecurrencePattern()
        {
            StartDate = DateTime.Today;
        }

        public DateTime StartDate { get; set; }
    }

    /// <summary>
    /// A booking on some days of every WeekInterval-th week. Each day flag reads, adds or removes
    /// its day in DaysOfWeek.
    /// </summary>
    public class WeeklyRecurrencePattern : RecurrencePattern
    {
        public WeeklyRecurrencePattern()
        {
            WeekInterval = 1;
            DaysOfWeek = new List<DayOfWeek>();
        }

        public int WeekInterval { get; set; }

        public List<DayOfWeek> DaysOfWeek { get; set; }

        [XmlIgnore]
        public bool Sunday { get { return DaysOfWeek.Contains(DayOfWeek.Sunday); } set { SetDay(DayOfWeek.Sunday, value); } }

        [XmlIgnore]
        public bool Monday { get { return DaysOfWeek.Contains(DayOfWeek.Monday); } set { SetDay(DayOfWeek.Monday, value); } }

        [XmlIgnore]
        public bool Tuesday { get { return DaysOfWeek.Contains(DayOfWeek.Tuesday); } set { SetDay(DayOfWeek.Tuesday, value); } }

        [XmlIgnore]
        public bool Wednesday { get { return DaysOfWeek.Contains(DayOfWeek.Wednesday); } set { SetDay(DayOfWeek.Wednesday, value); } }

        [XmlIgnore]
        public bool Thursday { get { return DaysOfWeek.Contains(DayOfWeek.Thursday); } set { SetDay(DayOfWeek.Thursday, value); } }

        [XmlIgnore]
        public bool Friday { get { return DaysOfWeek.Contains(DayOfWeek.Friday); } set { SetDay(DayOfWeek.Friday, value); } }

        [XmlIgnore]
        public bool Saturday { get { return DaysOfWeek.Contains(DayOfWeek.Saturday); } set { SetDay(DayOfWeek.Saturday, value); } }

        private void SetDay(DayOfWeek day, bool isSet)
        {
            DaysOfWeek.Remove(day);
            if (isSet)
            {
                DaysOfWeek.Add(day);
            }
        }
    }
}
