using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Mindscape.WpfElements;

using GalteNix.Data.Factory;

/// <summary>
/// Extensin methods for <see cref="XElement"/> class to provide an API for
/// parsing a valid recurrence pattern.
/// </summary>
public static class RecurrencePatternExtensions
{
    /// <summary>
    /// Parses the recurrence pattern of the element and adds the given skip dates to it.
    /// </summary>
    /// <param name="this">The element holding the recurrence pattern.</param>
    /// <param name="skipDates">Elements holding the dates to skip.</param>
    /// <returns>The parsed recurrence pattern.</returns>
    public static IRecurrencePattern ParseRecurrencePatternWithSkipDates(
        this XElement @this, System.Collections.IEnumerable skipDates)
    {
        // Parse failures are not caught here and reach the caller; only errors while adding skip
        // dates are logged.
        IRecurrencePattern recurrencePattern = RecurrencePatternXmlSerializer.ParseRecurrencePattern(@this);

        try
        {
            if (skipDates != null)
            {
                // Each item is cast to XElement, so any other item type throws. That exception is
                // logged, and the dates added before it remain.
                foreach (XElement skipDate in skipDates)
                {
                    // The explicit XElement-to-DateTime conversion throws FormatException on text
                    // that is not a valid date.
                    recurrencePattern.SkipDates.Add((DateTime)skipDate);
                }
            }
        }
        catch(Exception exception)
        {
            RepositoryFactory.GetLoggingInstance.LogException(exception);
        }

        return recurrencePattern;
    }
}
