using System;
using System.Windows.Input;

using GalteNix.Core.Domain.Calendar;

/// <summary>
/// View model for a recurrence range.
/// </summary>
public sealed class RecurrenceRangeViewModel : ViewModelBase
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of <see cref="RecurrenceRangeViewModel"/> class.
    /// </summary>
    /// <param name="recurrenceRange">The recurrence range represented by this model container.</param>
    /// <exception cref="ArgumentNullException">if <paramref name="recurrenceRange"/> is null</exception>
    public RecurrenceRangeViewModel(RecurrenceRange recurrenceRange)
    {
        // The range is held by reference, so every setter below mutates the caller's
        // RecurrenceRange directly.
        if (recurrenceRange == null)
        {
            throw new ArgumentNullException("recurrenceRange");
        }

        this.recurrenceRange = recurrenceRange;
    }

    #endregion Constructors

    #region Fields

    // This recurrence range's state
    private RecurrenceRange recurrenceRange;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether end date has been specified.
    /// </summary>
    public Boolean NoEndDate
    {
        get { return recurrenceRange.NoEndDate; }

        // The equality guard avoids redundant notifications when the radio commands reset flags
        // that are already false.
        set
        {
            // Don't do anything if value stays the same
            if (recurrenceRange.NoEndDate == value)
            {
                return;
            }

            recurrenceRange.NoEndDate = value;
            OnPropertyChanged("NoEndDate");
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether end date should end after a certain number of occurrences.
    /// </summary>
    public Boolean EndAfter
    {
        get { return recurrenceRange.EndAfter; }

        set
        {
            // Don't do anything if value stays the same
            if (recurrenceRange.EndAfter == value)
            {
                return;
            }

            recurrenceRange.EndAfter = value;
            OnPropertyChanged("EndAfter");
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether end date has been specified by a specific DateTime.
    /// </summary>
    public Boolean EndBy
    {
        get { return recurrenceRange.EndBy; }

        set
        {
            // Don't do anything if value stays the same
            if (recurrenceRange.EndBy == value)
            {
                return;
            }

            recurrenceRange.EndBy = value;
            OnPropertyChanged("EndBy");
        }
    }

    /// <summary>
    /// Gets or sets end date occurrences.
    /// </summary>
    public Int32 Occurrences
    {
        // No range check is applied; zero or negative counts are stored as given.
        get { return recurrenceRange.Occurrences; }

        set
        {
            // Don't do anything if value stays the same
            if (recurrenceRange.Occurrences == value)
            {
                return;
            }

            recurrenceRange.Occurrences = value;
            OnPropertyChanged("Occurrences");
        }
    }

    /// <summary>
    /// Gets or sets range start on DateTime.
    /// </summary>
    public DateTime StartOn
    {
        get { return recurrenceRange.StartOn; }

        set
        {
            // Don't do anything if value stays the same
            if (recurrenceRange.StartOn == value)
            {
                return;
            }

            recurrenceRange.StartOn = value;
            OnPropertyChanged("StartOn");
        }
    }

    /// <summary>
    /// Gets or sets range end by DateTime.
    /// </summary>
    public DateTime? EndByDate
    {
        // Nullable comparison: null equals null, so clearing an already empty end date raises no
        // notification.
        get { return recurrenceRange.EndByDate; }

        set
        {
            // Don't do anything if value stays the same
            if (recurrenceRange.EndByDate == value)
            {
                return;
            }

            recurrenceRange.EndByDate = value;
            OnPropertyChanged("EndByDate");
        }
    }

    #endregion Properties

    #region Commands

    private ICommand noEndDateCommand;

    /// <summary>
    /// Gets the command used to set range end date to no end date.
    /// </summary>
    public ICommand NoEndDateCommand
    {
        get
        {
            // The command is created lazily once and cached, so bindings always see the same
            // instance.
            return noEndDateCommand ?? (noEndDateCommand = new RelayCommand(o => SetNoEndDate()));
        }
    }

    private ICommand endAfterCommand;

    /// <summary>
    /// Gets the command used to set range end date to occurrece count.
    /// </summary>
    public ICommand EndAfterCommand
    {
        get
        {
            return endAfterCommand ?? (endAfterCommand = new RelayCommand(o => SetEndAfter()));
        }
    }

    private ICommand endByDateCommand;

    /// <summary>
    /// Gets the command used to set range end to specific end date.
    /// </summary>
    public ICommand EndByDateCommand
    {
        get
        {
            return endByDateCommand ?? (endByDateCommand = new RelayCommand(o => SetEndByDate()));
        }
    }

    // Set do not end command
    private void SetNoEndDate()
    {
        // The chosen flag is set first so that no observer sees a moment with every mode false.
        NoEndDate = true;
        EndAfter = false;
        EndBy = false;
    }

    // Set end after command
    private void SetEndAfter()
    {
        // Same ordering rule as SetNoEndDate: the selected mode goes true before the others are
        // cleared.
        EndAfter = true;
        NoEndDate = false;
        EndBy = false;
    }

    // Set end by date command
    private void SetEndByDate()
    {
        // Same ordering rule as SetNoEndDate: the selected mode goes true before the others are
        // cleared.
        EndBy = true;
        EndAfter = false;
        NoEndDate = false;
    }

    #endregion Commands
}
