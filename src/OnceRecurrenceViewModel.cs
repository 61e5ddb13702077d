/*
 * Edits the start date of a one-time recurrence pattern, writing straight to the pattern and
 * raising a StartDate change.
 */
using System;

using GalteNix.Core.Domain.Calendar;

public sealed class OnceRecurrenceViewModel : ViewModelBase
{
    OnceRecurrencePattern pattern;

    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    public OnceRecurrenceViewModel(RecurrencePattern recurrence)
    {
        if (recurrence == null)
            throw new ArgumentNullException("Error: recurrence cant be null.");

        // The cast throws InvalidCastException when the pattern passed in is not a once pattern.
        this.pattern = (OnceRecurrencePattern)recurrence;
    }
    #endregion


    #region Public Properties

    public DateTime StartDate
    {
        get
        {
            return pattern.StartDate;
        }
        set
        {
            pattern.StartDate = value;
            OnPropertyChanged("StartDate");
        }
    }
    #endregion // Public Properties

}
