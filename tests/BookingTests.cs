/*
 * Exercises the recurrence form against a schedule repository holding two schedules, Morning and
 * Brief, and a calendar repository that writes and rereads its own file. The first test drives a
 * weekly booking to confirmation, copies the form's times into the booking, then saves and reloads
 * it. The others check which pattern and range flags clear one another, how start and end times
 * are worked out with and without a schedule, and how a pattern with skip dates is read from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GalteNix.Core.Domain.Calendar;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Calendar;
using GalteNix.Data.Scheduling;
using Mindscape.WpfElements;
using Xunit;

/// <summary>
/// The recurrence form over the schedule repository, and the calendar that stores what it confirms.
/// </summary>
public class BookingTests : TempFolder
{
    private readonly ScheduleRepository _schedules;

    public BookingTests()
    {
        // The schedules are never saved; the form sees them in memory only, in the order they are
        // added here.
        _schedules = new ScheduleRepository(PathOf("schedules.xml"));
        Schedule morning = new Schedule { Name = "Morning" };
        // The 45 seconds here do not survive into the stored booking; see the final assertions.
        morning.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(8).AddMinutes(30).AddSeconds(45) });
        morning.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(18) });
        _schedules.AddSchedule(morning);
        Schedule brief = new Schedule { Name = "Brief" };
        brief.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(9) });
        // Brief spans only ten minutes, which the time test uses for the end that gets pushed.
        brief.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(9).AddMinutes(10) });
        _schedules.AddSchedule(brief);
    }

    [Fact]
    public void AConfirmedWeeklyBookingIsStoredWithItsScheduleTimes()
    {
        RecurrenceInfo booking = new RecurrenceInfo();
        RecurrenceFormViewModel form = new RecurrenceFormViewModel(booking, _schedules);
        // The options follow repository order.
        Assert.Equal(new[] { "Morning", "Brief" }, form.RecurInfo.scheduleNamesOptions);
        form.RecurInfo.Name = "Weekdays";
        form.RecurInfo.ScheduleName = "Morning";
        // The weekly pattern is chosen first, and its days, interval and range are filled in after
        // it.
        form.RecurInfo.BookWeeklyCommand.Execute(null);
        form.RecurInfo.WeekyRecurrence.Monday = true;
        form.RecurInfo.WeekyRecurrence.Friday = true;
        form.RecurInfo.WeekyRecurrence.Weekinterval = 2;
        form.Range.EndAfterCommand.Execute(null);
        form.Range.Occurrences = 10;
        form.RecurInfo.OnceRecurrence.StartDate = new DateTime(2027, 3, 1);
        Assert.True(form.IsValid);

        // As the main window does: on OK the booked times are read, put into the booking, and it is stored.
        bool closed = false;
        form.AddClosedHandler((s, e) => closed = true);
        form.OkCommand.Execute(null);
        // Both the closed event and confirmation are needed before the times are read.
        Assert.True(closed && form.GetIsConfirmed());
        DateTime startTime = form.RecurInfo.StartTime;
        DateTime endTime = form.RecurInfo.EndTime;
        booking.StartTime = startTime;
        booking.EndTime = endTime;
        CalendarRepository calendar = new CalendarRepository(PathOf("calendar.xml"));
        calendar.AddBooking(booking);
        calendar.Save();

        // A fresh repository reads the file again, so these assertions check what was serialized.
        RecurrenceInfo stored = new CalendarRepository(PathOf("calendar.xml")).GetBookings().Single();
        Assert.Equal("Weekdays", stored.Name);
        Assert.Equal("Morning", stored.ScheduleName);
        Assert.True(stored.IsWeeklyPattern);
        Assert.False(stored.IsOncePattern);
        Assert.Equal(new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Friday }, stored.WeeklyRecurrencePattern.DaysOfWeek);
        Assert.Equal(2, stored.WeeklyRecurrencePattern.WeekInterval);
        Assert.True(stored.Range.EndAfter);
        Assert.False(stored.Range.NoEndDate);
        Assert.Equal(10, stored.Range.Occurrences);
        // The expected time is 08:30:00, not 08:30:45: the seconds of Morning's first alarm are
        // dropped and the date is the form's start date.
        Assert.Equal(new DateTime(2027, 3, 1, 8, 30, 0), stored.StartTime);
        Assert.Equal(new DateTime(2027, 3, 1, 18, 0, 0), stored.EndTime);
    }

    [Fact]
    public void ChoosingOnePatternClearsTheOther()
    {
        RecurrenceFormViewModel form = new RecurrenceFormViewModel(null, _schedules);
        form.RecurInfo.Name = "Once";
        form.RecurInfo.ScheduleName = "Morning";
        // A name and a schedule are not enough until a pattern is chosen.
        Assert.False(form.IsValid);

        form.RecurInfo.BookOnceCommand.Execute(null);
        Assert.True(form.IsValid);
        Assert.False(form.RecurInfo.IsRecurring);

        // A weekly booking without days is not valid, whatever was chosen before.
        form.RecurInfo.BookWeeklyCommand.Execute(null);
        Assert.False(form.RecurInfo.IsOncePattern);
        Assert.True(form.RecurInfo.IsRecurring);
        Assert.False(form.IsValid);
        form.RecurInfo.WeekyRecurrence.Sunday = true;
        Assert.True(form.IsValid);
        form.RecurInfo.WeekyRecurrence.Sunday = false;
        // Clearing the last ticked day leaves an empty list, which is why the form was invalid
        // before any day was ticked.
        Assert.Empty(form.RecurInfo.WeekyRecurrence.GetDaysOfWeek());

        form.RecurInfo.BookOnceCommand.Execute(null);
        Assert.False(form.RecurInfo.IsWeeklyPattern);
        form.RecurInfo.Name = "";
        // An empty name invalidates the form even when the pattern is valid.
        Assert.False(form.IsValid);
    }

    [Fact]
    public void TimesFallBackWithoutAScheduleAndAShortEndIsPushedAnHour()
    {
        RecurrenceFormViewModel form = new RecurrenceFormViewModel(null, _schedules);
        form.RecurInfo.OnceRecurrence.StartDate = new DateTime(2027, 3, 3);
        // With no schedule, the booking runs from 9:00 to 17:00 on the start date.
        Assert.Equal(new DateTime(2027, 3, 3, 9, 0, 0), form.RecurInfo.StartTime);
        Assert.Equal(new DateTime(2027, 3, 3, 17, 0, 0), form.RecurInfo.EndTime);

        form.RecurInfo.ScheduleName = "Brief";
        Assert.Equal(new DateTime(2027, 3, 3, 9, 0, 0), form.RecurInfo.StartTime);
        // Brief ends at 09:10; that end is pushed an hour to 10:10, while the start stays at
        // 09:00.
        Assert.Equal(new DateTime(2027, 3, 3, 10, 10, 0), form.RecurInfo.EndTime);
    }

    [Fact]
    public void EachRangeModeClearsTheOthers()
    {
        RecurrenceFormViewModel form = new RecurrenceFormViewModel(null, _schedules);
        // A new form starts with no end date.
        Assert.True(form.Range.NoEndDate);
        form.Range.EndByDateCommand.Execute(null);
        Assert.True(form.Range.EndBy);
        Assert.False(form.Range.NoEndDate || form.Range.EndAfter);
        form.Range.NoEndDateCommand.Execute(null);
        Assert.True(form.Range.NoEndDate);
        Assert.False(form.Range.EndBy || form.Range.EndAfter);
    }

    [Fact]
    public void APatternIsReadWithItsSkipDates()
    {
        XElement pattern = XElement.Parse("<Pattern Kind=\"Weekly\" Interval=\"2\" Days=\"Monday Friday\" />");
        // Reads the pattern element first, then the text of each Skip element as a date.
        IRecurrencePattern parsed = pattern.ParseRecurrencePatternWithSkipDates(
            new[] { new XElement("Skip", "2026-12-24"), new XElement("Skip", "2026-12-31") });

        Assert.Equal(new[] { new DateTime(2026, 12, 24), new DateTime(2026, 12, 31) }, parsed.SkipDates);
        Mindscape.WpfElements.RecurrencePattern weekly = (Mindscape.WpfElements.RecurrencePattern)parsed;
        Assert.Equal(2, weekly.Interval);
        Assert.Equal(new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Friday }, weekly.Days);
    }

    [Fact]
    public void ABadSkipDateKeepsTheDatesBeforeItAndABadPatternThrows()
    {
        XElement pattern = XElement.Parse("<Pattern Kind=\"Once\" />");
        IRecurrencePattern parsed = pattern.ParseRecurrencePatternWithSkipDates(
            new[] { new XElement("Skip", "2026-12-24"), new XElement("Skip", "soon"), new XElement("Skip", "2026-12-31") });
        // 'soon' stops the reading: the date before it is kept, the one after it is not added, and
        // no exception reaches the caller.
        Assert.Equal(new[] { new DateTime(2026, 12, 24) }, parsed.SkipDates);

        // Hourly is not among Once, Daily and Weekly, so the kind check throws FormatException.
        Assert.Throws<FormatException>(() => XElement.Parse("<Pattern Kind=\"Hourly\" />").ParseRecurrencePatternWithSkipDates(null));
    }
}
