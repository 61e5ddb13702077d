using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using GalteNix.Core.Domain.Calendar;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Scheduling;

/// <summary>
/// View model for booking a recurring app against a schedule.
/// </summary>
public sealed class ScheduleBookingViewModel : ViewModelBase
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of <see cref="ScheduleBookingViewModel"/> class.
    /// </summary>
    /// <param name="recurrenceInfo">Recurring app model.</param>
    /// <param name="scheduleRepository">Schedule resource</param>
    /// <exception cref="ArgumentNullException"><paramref name="recurrenceInfo"/>is null.</exception>
    public ScheduleBookingViewModel(RecurrenceInfo recurrenceInfo, IScheduleRepository scheduleRepository)
    {
        // The weekly and once child view models wrap sub-patterns of this RecurrenceInfo, so edits
        // through either reach the same object.
        if (recurrenceInfo == null)
        {
            throw new ArgumentNullException("recurrenceInfo");
        }

        if (scheduleRepository == null)
        {
            throw new ArgumentNullException("scheduleRepository");
        }

        this.recurrenceInfo = recurrenceInfo;

        scheduleResource = scheduleRepository;

        weeklyRecurrence = new WeeklyRecurrenceViewModel(recurrenceInfo.WeeklyRecurrencePattern);

        once = new OnceRecurrenceViewModel(recurrenceInfo.OnceRecurrencePattern);
    }

    #endregion Constructors

    #region Fields

    // This view's state
    private RecurrenceInfo recurrenceInfo;

    private IScheduleRepository scheduleResource;

    /// <summary>
    /// Fallback times are fixed from the clock at construction, e.g. 09:00 and 17:00 on the day the
    /// view model was created.
    /// </summary>
    private readonly DateTime defaultStartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 0, 0);
    private readonly DateTime defaultEndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 0, 0);

    #endregion Fields

    #region Commands

    private ICommand onceCommand;

    /// <summary>
    /// Gets the command used to set recurring app type to once.
    /// </summary>
    public ICommand BookOnceCommand
    {
        get
        {
            return onceCommand ?? (onceCommand = new RelayCommand(o => SelectOncePattern()));
        }
    }

    private ICommand weeklyCommand;

    /// <summary>
    /// Gets the command used to set recurring app type to weekly.
    /// </summary>
    public ICommand BookWeeklyCommand
    {
        get
        {
            return weeklyCommand ?? (weeklyCommand = new RelayCommand(o => SelectWeeklyPattern()));
        }
    }

    // Set once command
    public void SelectOncePattern()
    {
        IsOncePattern = true;
        IsWeeklyPattern = false;
    }

    // Set weekly command
    public void SelectWeeklyPattern()
    {
        IsWeeklyPattern = true;
        IsOncePattern = false;
    }

    #endregion Commands

    #region Properties

    /// <summary>
    /// Name of the recurring app.
    /// </summary>
    public string Name
    {
        get { return recurrenceInfo.Name; }

        set
        {
            if (value == recurrenceInfo.Name)
            {
                return;
            }

            recurrenceInfo.Name = value;
            OnPropertyChanged("Name");
        }
    }

    /// <summary>
    /// Gets or sets the schdule name of the <see cref="Schedule"/>.
    /// </summary>
    public string ScheduleName
    {
        get { return recurrenceInfo.ScheduleName; }

        set
        {
            if (value == recurrenceInfo.ScheduleName)
            {
                return;
            }

            recurrenceInfo.ScheduleName = value;
            OnPropertyChanged("ScheduleName");
        }
    }
    
    /// <summary>
    /// Gets the start time of schedule.
    /// </summary>
    public DateTime StartTime
    {
        get 
        {
            // Only the date part is taken from the once pattern; hour and minute come from the
            // schedule or the defaults.
            DateTime scheduleTime = OnceRecurrence.StartDate;

            // Each read of this getter overwrites recurrenceInfo.StartTime as a side effect.
            if (String.IsNullOrEmpty(ScheduleName))
            {
                recurrenceInfo.StartTime = defaultEndTime;
            }

            // Any repository failure, including an unknown or empty schedule name, falls back to
            // 09:00.
            try
            {
                recurrenceInfo.StartTime = scheduleResource.GetScheduleTimeSpan(ScheduleName).StartTime;
            }
            catch
            {
                recurrenceInfo.StartTime = defaultStartTime;
            }

            // Seconds are dropped, e.g. a schedule start of 08:30:45 on a start date of 3 March
            // yields 3 March 08:30:00.
            return new DateTime(scheduleTime.Year, scheduleTime.Month, scheduleTime.Day, recurrenceInfo.StartTime.Hour,recurrenceInfo.StartTime.Minute, 0);
        }
    }

    /// <summary>
    /// Gets the end time of schedule.
    /// </summary>
    public DateTime EndTime
    {
        get 
        {
            DateTime scheduleTime = OnceRecurrence.StartDate;

            if (String.IsNullOrEmpty(ScheduleName))
            {
                recurrenceInfo.EndTime = defaultEndTime;
            }

            try
            {
                // Any repository failure falls back to 17:00.
                recurrenceInfo.EndTime = scheduleResource.GetScheduleTimeSpan(ScheduleName).EndTime;
            }
            catch
            {
                recurrenceInfo.EndTime = defaultEndTime;
            }

            var endTime = new DateTime(scheduleTime.Year, scheduleTime.Month, scheduleTime.Day, recurrenceInfo.EndTime.Hour, recurrenceInfo.EndTime.Minute, 0);

            // An end less than 15 minutes after the start is pushed one hour later, e.g. start
            // 09:00 with end 09:10 gives 10:10. This reads StartTime, which queries the repository
            // again.
            if (endTime.Subtract(TimeSpan.FromMinutes(15)) < StartTime)
            {
                endTime = endTime.AddHours(1);
            }

            return endTime;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this recurring app is a once type.
    /// </summary>
    public Boolean IsOncePattern
    {
        get { return recurrenceInfo.IsOncePattern; }

        // The select commands set one flag and clear the other, so only one pattern holds at a time.
        private set
        {
            recurrenceInfo.IsOncePattern = value;
            OnPropertyChanged("IsOncePattern");
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this recurring app is a week type.
    /// </summary>
    public bool IsWeeklyPattern
    {
        get { return recurrenceInfo.IsWeeklyPattern; }

        private set
        {
            recurrenceInfo.IsWeeklyPattern = value;
            OnPropertyChanged("IsWeeklyPattern");
        }
    }

    /// <summary>
    /// Gets a value indicating whether this recurring app's range is recurring.
    /// </summary>
    public Boolean IsRecurring
    {
        // Anything that is not a once pattern counts as recurring, including when neither pattern
        // flag is set.
        get
        {
            if (IsOncePattern)
            {
                return false;
            }

            return true;
        }
    }

    // View models for each recurrence pattern's editor
    private WeeklyRecurrenceViewModel weeklyRecurrence;

    /// <summary>
    /// Gets the view model for the Weekly pattern
    /// </summary>
    public WeeklyRecurrenceViewModel WeekyRecurrence
    {
        get
        {
            return weeklyRecurrence;
        }

        // The assignment is skipped only when the current value is null.
        set
        {
            if (weeklyRecurrence == null)
            {
                return;
            }

            weeklyRecurrence = value;
            OnPropertyChanged("WeekyRecurrence");
        }
    }

    private OnceRecurrenceViewModel once;

    /// <summary>
    /// Gets the view model for the Once pattern.
    /// </summary>
    public OnceRecurrenceViewModel OnceRecurrence
    {
        get
        {
            return once;
        }

        set
        {
            if (once == null)
            {
                return;
            }

            once = value;
            OnPropertyChanged("OnceRecurrence");
        }
    }

    /// <summary>
    /// Gets all schedule names 
    /// </summary>
    public ObservableCollection<string> scheduleNamesOptions
    {
        // Queries the repository on every read and returns a new collection, so bindings get a
        // fresh list each time.
        get
        {
            List<Schedule> schedules = scheduleResource.GetSchedules();

            IList<string> dropDowns = schedules.Select(s => s.Name).ToList();

            return new ObservableCollection<string>(dropDowns);
        }
    }

    #endregion
}
