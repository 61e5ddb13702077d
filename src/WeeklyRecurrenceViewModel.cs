/*
 * Wraps a weekly recurrence pattern for WPF binding, passing each property read and write straight
 * through to the wrapped pattern object. Every setter raises PropertyChanged after writing, even
 * when the value has not changed, so bound views refresh on each assignment. The constructor
 * rejects null and casts the given RecurrencePattern to WeeklyRecurrencePattern, which throws if
 * the object is of another kind.
 */
using System;
using System.Collections.Generic;
using GalteNix.Core.Domain.Calendar;

/// <summary>
/// View model representing an weekly recurrence pattern.
/// </summary>
public sealed class WeeklyRecurrenceViewModel : ViewModelBase
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of <see cref="WeeklyRecurrenceViewModel"/> class.
    /// </summary>
    /// <param name="weeklyRecurrencePattern">The weekly recurrence pattern represented by this model container.</param>
    public WeeklyRecurrenceViewModel(RecurrencePattern weeklyRecurrencePattern)
    {
        if (weeklyRecurrencePattern == null)
        {
            throw new ArgumentNullException("weeklyRecurrencePattern");
        }

        this.weeklyRecurrencePattern = (WeeklyRecurrencePattern) weeklyRecurrencePattern;

        // A null skip-date list is replaced with an empty one here, so GetSkipDates returns a list
        // right after construction unless SetSkipDates later stores null.
        if (this.weeklyRecurrencePattern.SkipDates == null)
        {
            this.SetSkipDates(new List<DateTime>());
        }
    }

    #endregion Constructors
    
    #region Fields

    // This recurrence pattern state
    private WeeklyRecurrencePattern weeklyRecurrencePattern;

    #endregion Fields
        
    #region Properties

    /// <summary>
    /// No range check is made here; any integer, including zero or a negative one, goes straight to
    /// the pattern's WeekInterval.
    /// </summary>
    public int Weekinterval
    {
        get { return weeklyRecurrencePattern.WeekInterval; }

        set
        {
            weeklyRecurrencePattern.WeekInterval = value;
            OnPropertyChanged("Weekinterval");
        }
    }

    /// <summary>
    /// RecurrenceFormViewModel treats an empty result as an invalid weekly pattern, so at least one
    /// selected day is needed before OK is enabled.
    /// </summary>
    public List<DayOfWeek> GetDaysOfWeek()
    { return weeklyRecurrencePattern.DaysOfWeek; }

    /// <summary>
    /// Each day setter writes only its own flag and raises a change for its own name alone, so
    /// views bound to other members are not told.
    /// </summary>
    public Boolean Sunday
    {
        get { return weeklyRecurrencePattern.Sunday; }
        set
        {
            weeklyRecurrencePattern.Sunday = value;
            OnPropertyChanged("Sunday");
        }
    }

    public Boolean Monday
    {
        get { return weeklyRecurrencePattern.Monday; }
        set
        {
            weeklyRecurrencePattern.Monday = value;
            OnPropertyChanged("Monday");
        }
    }

    public Boolean Tuesday
    {
        get { return weeklyRecurrencePattern.Tuesday; }
        set
        {
            weeklyRecurrencePattern.Tuesday = value;
            OnPropertyChanged("Tuesday");
        }
    }

    public Boolean Wednesday
    {
        get { return weeklyRecurrencePattern.Wednesday; }
        set
        {
            weeklyRecurrencePattern.Wednesday = value;
            OnPropertyChanged("Wednesday");
        }
    }

    public Boolean Thursday
    {
        get { return weeklyRecurrencePattern.Thursday; }
        set
        {
            weeklyRecurrencePattern.Thursday = value;
            OnPropertyChanged("Thursday");
        }
    }

    public Boolean Friday
    {
        get { return weeklyRecurrencePattern.Friday; }
        set
        {
            weeklyRecurrencePattern.Friday = value;
            OnPropertyChanged("Friday");
        }
    }

    public Boolean Saturday
    {
        get { return weeklyRecurrencePattern.Saturday; }
        set
        {
            weeklyRecurrencePattern.Saturday = value;
            OnPropertyChanged("Saturday");
        }
    }

    public IList<DateTime> GetSkipDates()
    { return weeklyRecurrencePattern.SkipDates; }
    
    /// <summary>
    /// The list is stored as given with no null check, so passing null removes the empty default
    /// the constructor set.
    /// </summary>
    public void SetSkipDates(IList<DateTime> value)
    { weeklyRecurrencePattern.SkipDates = value; }

    #endregion
}
