using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace GalteNix.Core.Domain.Scheduling
{
    /// <summary>
    /// A named list of timed events. Only Name is validated: a schedule without a name is invalid.
    /// </summary>
    public class Schedule : IDataErrorInfo, ICloneable
    {
        public Schedule()
        {
            ScheduleEvents = new List<ScheduleEvent>();
        }

        public string Name { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// Set by the editor on every change and cleared on save; it is not stored.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty { get; set; }

        public bool IsValid
        {
            get { return this["Name"] == null; }
        }

        public List<ScheduleEvent> ScheduleEvents { get; set; }

        /// <summary>
        /// Copies the schedule with copies of its events, so editing the clone leaves this one as it is.
        /// </summary>
        public object Clone()
        {
            Schedule clone = (Schedule)MemberwiseClone();
            clone.ScheduleEvents = ScheduleEvents.Select(e => new ScheduleEvent
            {
                AlarmTime = e.AlarmTime,
                ScheduleName = e.ScheduleName,
                PlaylistName = e.PlaylistName
            }).ToList();
            return clone;
        }

        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        public string this[string propertyName]
        {
            get
            {
                if (propertyName == "Name" && string.IsNullOrWhiteSpace(Name))
                {
                    return "The schedule needs a name.";
                }

                return null;
            }
        }
    }

    /// <summary>
    /// One timed event of a schedule: at AlarmTime the playlist named PlaylistName plays.
    /// </summary>
    public class ScheduleEvent
    {
        /// <summary>
        /// A new event at 12:00 today.
        /// </summary>
        public static ScheduleEvent Create()
        {
            return new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(12) };
        }

        public DateTime AlarmTime { get; set; }

        public string ScheduleName { get; set; }

        public string PlaylistName { get; set; }
    }

    /// <summary>
    /// The earliest and the latest event time of a schedule.
    /// </summary>
    public class ScheduleTimeSpan
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
