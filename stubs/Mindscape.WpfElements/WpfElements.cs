// Stand-in for the parts of Mindscape WpfElements, a commercial WPF control suite that no package
// registry serves, that this program uses: the base of its calendar items, and the reading of a
// recurrence pattern from XML. Patterns are read from this stand-in's own plain format:
//   <Pattern Kind="Weekly" Interval="2" Days="Monday Friday" />
// where Kind is Once, Daily or Weekly, Interval defaults to 1 and Days to none.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Mindscape.WpfElements
{
    /// <summary>
    /// The base of the items shown in a schedule view.
    /// </summary>
    public class ScheduleItem
    {
    }

    public interface IRecurrencePattern
    {
        IList<DateTime> SkipDates { get; }
    }

    public sealed class RecurrencePattern : IRecurrencePattern
    {
        public RecurrencePattern(string kind, int interval, IList<DayOfWeek> days)
        {
            Kind = kind;
            Interval = interval;
            Days = days;
            SkipDates = new List<DateTime>();
        }

        public string Kind { get; private set; }

        public int Interval { get; private set; }

        public IList<DayOfWeek> Days { get; private set; }

        public IList<DateTime> SkipDates { get; private set; }
    }

    public static class RecurrencePatternXmlSerializer
    {
        private static readonly string[] Kinds = { "Once", "Daily", "Weekly" };

        /// <summary>
        /// Reads a pattern element; an unknown kind or a bad interval or day throws FormatException.
        /// </summary>
        public static IRecurrencePattern ParseRecurrencePattern(XElement element)
        {
            string kind = (string)element.Attribute("Kind");
            if (!Kinds.Contains(kind))
            {
                throw new FormatException(string.Format("Unknown recurrence kind '{0}'.", kind));
            }

            int interval = element.Attribute("Interval") == null ? 1 : (int)element.Attribute("Interval");
            string days = (string)element.Attribute("Days") ?? string.Empty;
            List<DayOfWeek> daysOfWeek = new List<DayOfWeek>();
            foreach (string day in days.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DayOfWeek dayOfWeek;
                if (!Enum.TryParse(day, out dayOfWeek) || !Enum.IsDefined(typeof(DayOfWeek), dayOfWeek))
                {
                    throw new FormatException(string.Format("Unknown day '{0}'.", day));
                }

                daysOfWeek.Add(dayOfWeek);
            }

            return new RecurrencePattern(kind, interval, daysOfWeek);
        }
    }
}
