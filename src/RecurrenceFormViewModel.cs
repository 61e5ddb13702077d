using System;
using System.Collections.Generic;

using GalteNix.Core.Domain.Calendar;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Factory;
using GalteNix.Data.Scheduling;

/// <summary>
/// View model for the recurrence form.
/// </summary>
public sealed class RecurrenceFormViewModel : ValidatedDialogViewModel
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of <see cref="RecurrenceFormViewModel"/> class.
    /// </summary>
    /// <param name="recurrencePattern">The recurrence pattern represented by this 
    /// container.</param>
    /// <param name="scheduleRepository">The schedule repository instance to use.</param>
    public RecurrenceFormViewModel(RecurrenceInfo recurrencePattern,
        IScheduleRepository scheduleRepository)
    {
        if (scheduleRepository == null)
        {
            throw new ArgumentNullException("scheduleRepository");
        }

        // A null pattern is replaced with an empty RecurrenceInfo, so the form can open with
        // nothing filled in.
        if (recurrencePattern == null)
        {
            recurrencePattern = new RecurrenceInfo();
        }

        // Initialize data
        recurrenceInfo = recurrencePattern;
        // The booking editor is built before Range is defaulted, but it does not read Range, so
        // this order is harmless.
        bookingEditor = new ScheduleBookingViewModel(recurrencePattern, scheduleRepository);
        // A RecurrenceRange is created and attached when missing, so the range editor always has a
        // non-null model.
        if (recurrenceInfo.Range == null)
        {
            recurrenceInfo.Range = new RecurrenceRange();
        }

        rangeEditor = new RecurrenceRangeViewModel(recurrenceInfo.Range);
    }

    #endregion Constructors

    #region Fields

    // This view's state
    private RecurrenceInfo recurrenceInfo;

    // View models for the child controls
    private RecurrenceRangeViewModel rangeEditor;

    private ScheduleBookingViewModel bookingEditor;

    #endregion Fields

    #region Public Properties

    /// <summary>
    /// Gets a value indicating whether the form is valid.
    /// </summary>
    public override bool IsValid
    {
        get
        {
            // The pattern is checked first, then the schedule name and the booking name; all three
            // must pass.
            bool isPatternValid = IsPatternValid();

            if (
                String.IsNullOrEmpty(bookingEditor.ScheduleName) ||
                String.IsNullOrEmpty(bookingEditor.Name) ||
                !isPatternValid)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Gets the recurring app's editor.
    /// </summary>
    public ScheduleBookingViewModel RecurInfo
    {
        get
        {
            return bookingEditor;
        }

        set
        {
            if (bookingEditor == null)
            {
                return;
            }

            bookingEditor = value;
            OnPropertyChanged("RecurInfo");
        }
    }

    /// <summary>
    /// Gets or sets range editor.
    /// </summary>
    public RecurrenceRangeViewModel Range
    {
        get
        {
            return rangeEditor;
        }

        set
        {
            if (rangeEditor == value)
            {
                return;
            }

            rangeEditor = value;
            OnPropertyChanged("Range");
        }
    }

    #endregion Public Properties

    #region Private Methods

    // Checks schedule pattern validity
    private bool IsPatternValid()
    {
        // If neither pattern flag is set, the result stays false and the form cannot be confirmed.
        bool isValid = false;

        if (bookingEditor.IsWeeklyPattern)
        {
            List<DayOfWeek> daysOfWeek = bookingEditor.WeekyRecurrence.GetDaysOfWeek();
            isValid = daysOfWeek.Count > 0;
        }

        // A once pattern is valid whatever the weekday selection.
        if (bookingEditor.IsOncePattern)
        {
            isValid = true;
        }

        return isValid;
    }

    #endregion Private Methods
}
