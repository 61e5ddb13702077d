/*
 * Holds the schedules read from one XML file in a list, and serves copies, look-ups by name and
 * values derived from it. Adding and deleting change only the in-memory list and raise
 * ScheduleAdded or ScheduleChanged; nothing reaches the file until Save writes the whole list
 * back. Name look-ups return the first match, so a schedule whose name repeats an earlier one is
 * never found by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteNix.Core.Domain.Scheduling;

namespace GalteNix.Data.Scheduling
{
    public interface IScheduleRepository
    {
        event EventHandler<ScheduleAddedEventArgs> ScheduleAdded;

        event EventHandler<ScheduleChangedEventArgs> ScheduleChanged;

        List<Schedule> GetSchedules();

        Schedule GetScheduleByName(string name);

        bool ContainsSchedule(Schedule schedule);

        void AddSchedule(Schedule schedule);

        void DeleteSchedule(Schedule schedule);

        void Save();

        IList<string> GetCategories();

        ScheduleTimeSpan GetScheduleTimeSpan(string name);
    }

    /// <summary>
    /// The schedules in schedules.xml.
    /// </summary>
    public sealed class ScheduleRepository : IScheduleRepository
    {
        private readonly string _path;
        /// <summary>
        /// Kept in file order, followed by later additions; GetSchedules returns them in this
        /// order.
        /// </summary>
        private readonly List<Schedule> _schedules;

        public ScheduleRepository(string path)
        {
            _path = path;
            _schedules = XmlStore.Load<List<Schedule>>(path);
        }

        public event EventHandler<ScheduleAddedEventArgs> ScheduleAdded;

        public event EventHandler<ScheduleChangedEventArgs> ScheduleChanged;

        public List<Schedule> GetSchedules()
        {
            // A shallow copy: callers may add or remove entries without touching the repository,
            // but the Schedule objects themselves are shared.
            return new List<Schedule>(_schedules);
        }

        public Schedule GetScheduleByName(string name)
        {
            // An exact, case-sensitive comparison; null when no schedule matches.
            return _schedules.FirstOrDefault(s => s.Name == name);
        }

        /// <summary>
        /// True when this very object is held.
        /// </summary>
        public bool ContainsSchedule(Schedule schedule)
        {
            return _schedules.Contains(schedule);
        }

        /// <summary>
        /// A schedule already held stays as it is and raises nothing.
        /// </summary>
        public void AddSchedule(Schedule schedule)
        {
            if (ContainsSchedule(schedule))
            {
                return;
            }

            _schedules.Add(schedule);
            // Raised only after the schedule is in the list, so handlers can already find it.
            EventHandler<ScheduleAddedEventArgs> handler = ScheduleAdded;
            if (handler != null)
            {
                handler(this, new ScheduleAddedEventArgs(schedule));
            }
        }

        public void DeleteSchedule(Schedule schedule)
        {
            _schedules.Remove(schedule);
            // The event is raised whether or not the schedule was held, and a Removed event
            // carries the same object as both previous and current.
            EventHandler<ScheduleChangedEventArgs> handler = ScheduleChanged;
            if (handler != null)
            {
                handler(this, new ScheduleChangedEventArgs(schedule, schedule, ScheduleChangedAction.Removed));
            }
        }

        public void Save()
        {
            XmlStore.Save(_path, _schedules);
        }

        /// <summary>
        /// The distinct categories in use; null when no schedule has one.
        /// </summary>
        public IList<string> GetCategories()
        {
            // Null, empty and whitespace categories are dropped, and Distinct compares ordinally
            // with case. For example, Work, null, blank, Work and work give the two entries Work
            // and work.
            List<string> categories = _schedules.Select(s => s.Category).Where(c => !string.IsNullOrWhiteSpace(c)).Distinct().ToList();
            // Callers must handle null rather than an empty list.
            return categories.Count == 0 ? null : categories;
        }

        /// <summary>
        /// The earliest and latest event of the named schedule; throws when there is no such
        /// schedule or it has no events.
        /// </summary>
        public ScheduleTimeSpan GetScheduleTimeSpan(string name)
        {
            Schedule schedule = GetScheduleByName(name);
            if (schedule == null)
            {
                throw new ArgumentException(string.Format("There is no schedule named '{0}'.", name), "name");
            }

            // Checked here because Min and Max would throw on an empty sequence.
            if (schedule.ScheduleEvents.Count == 0)
            {
                throw new InvalidOperationException(string.Format("The schedule '{0}' has no events.", name));
            }

            // Both ends come from AlarmTime alone, in any event order; events at 18:00 and
            // 08:30:45 give a start of 08:30:45 and an end of 18:00.
            return new ScheduleTimeSpan
            {
                StartTime = schedule.ScheduleEvents.Min(e => e.AlarmTime),
                EndTime = schedule.ScheduleEvents.Max(e => e.AlarmTime)
            };
        }
    }

    public sealed class ScheduleAddedEventArgs : EventArgs
    {
        public ScheduleAddedEventArgs(Schedule newSchedule)
        {
            NewSchedule = newSchedule;
        }

        public Schedule NewSchedule { get; private set; }
    }

    public enum ScheduleChangedAction
    {
        Renamed,
        Removed
    }

    public sealed class ScheduleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// For Removed, both schedules are the same object.
        /// </summary>
        public ScheduleChangedEventArgs(Schedule previousSchedule, Schedule currentSchedule, ScheduleChangedAction action)
        {
            PreviousSchedule = previousSchedule;
            CurrentSchedule = currentSchedule;
            Action = action;
        }

        public Schedule PreviousSchedule { get; private set; }

        public Schedule CurrentSchedule { get; private set; }

        public ScheduleChangedAction Action { get; private set; }
    }
}
