/*
 * Holds the bookings in memory, loaded once when the repository is made. AddBooking changes only
 * memory until Save writes the whole list back to the same file.
 */
using System.Collections.Generic;
using GalteNix.Core.Domain.Calendar;

namespace GalteNix.Data.Calendar
{
    public interface ICalendarRepository
    {
        IList<RecurrenceInfo> GetBookings();

        void AddBooking(RecurrenceInfo booking);

        void Save();
    }

    /// <summary>
    /// The bookings in calendar.xml.
    /// </summary>
    public sealed class CalendarRepository : ICalendarRepository
    {
        private readonly string _path;
        private readonly List<RecurrenceInfo> _bookings;

        public CalendarRepository(string path)
        {
            _path = path;
            _bookings = XmlStore.Load<List<RecurrenceInfo>>(path);
        }

        public IList<RecurrenceInfo> GetBookings()
        {
            // A read-only wrapper over the live list: callers see later additions but can add only
            // through AddBooking.
            return _bookings.AsReadOnly();
        }

        public void AddBooking(RecurrenceInfo booking)
        {
            _bookings.Add(booking);
        }

        public void Save()
        {
            XmlStore.Save(_path, _bookings);
        }
    }
}
