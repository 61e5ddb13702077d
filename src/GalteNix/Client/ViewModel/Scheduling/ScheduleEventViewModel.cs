/*
 * Presents one ScheduleEvent for editing and passes the user's list actions on to listeners. The
 * event's AlarmTime is split into Hour, Minute and IsPM text when the view model is made. Each
 * setter of those three rebuilds AlarmTime on the wrapped event, so an edit reaches the event at
 * once. The Add, Edit, Delete and CancelEdit commands change no list themselves; they only raise
 * ScheduleEventCollectionChanged with the matching action.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Library;
using GalteNix.Data.Settings;

namespace GalteNix.Client.ViewModel.Scheduling
{
    /// <summary>
    /// Whether the editor holds a new event or an existing one; CurrentMode starts at New.
    /// </summary>
    public enum ScheduleEventEditMode
    {
        New,
        Edit
    }

    /// <summary>
    /// The list action that a command asks of the handler of ScheduleEventCollectionChanged.
    /// </summary>
    public enum ScheduleEventChangedAction
    {
        Add,
        Edit,
        Delete,
        CancelEdit
    }

    public sealed class ScheduleEventChangedEventArgs : EventArgs
    {
        public ScheduleEventChangedEventArgs(ScheduleEventChangedAction action)
        {
            Action = action;
        }

        public ScheduleEventChangedAction Action { get; private set; }
    }

    /// <summary>
    /// One event of a schedule, as a row of the list or in the editor. The time is edited as a
    /// 12-hour Hour, a Minute and IsPM, and written through to the event's AlarmTime.
    /// </summary>
    public sealed class ScheduleEventViewModel : ViewModelBase
    {
        private readonly ScheduleEvent _scheduleEvent;
        private string _hour;
        private string _minute;
        private bool _isPM;
        private ICommand _addCommand;
        private ICommand _editCommand;
        private ICommand _deleteCommand;
        private ICommand _cancelEditCommand;

        public ScheduleEventViewModel(ScheduleEvent scheduleEvent, ILibraryRepository libraryRepository, ISettingsRepository settings)
        {
            if (scheduleEvent == null)
                throw new ArgumentNullException("scheduleEvent");

            _scheduleEvent = scheduleEvent;
            // For example, 13:30 gives Hour "1", Minute "30" and IsPM true, while 00:05 gives Hour
            // "12", Minute "05" and IsPM false, because hours 0 and 12 both show as 12.
            int hour = scheduleEvent.AlarmTime.Hour;
            _hour = (hour % 12 == 0 ? 12 : hour % 12).ToString();
            _minute = scheduleEvent.AlarmTime.Minute.ToString("00");
            _isPM = hour >= 12;
            // Without a library there is no playlist to offer.
            PlaylistNames = libraryRepository == null
                ? new ObservableCollection<string>()
                : new ObservableCollection<string>(libraryRepository.GetPlaylistNames());
        }

        public event EventHandler<ScheduleEventChangedEventArgs> ScheduleEventCollectionChanged;

        /// <summary>
        /// Only EditCommand sets this, to Edit; nothing here sets it back to New.
        /// </summary>
        public ScheduleEventEditMode CurrentMode { get; private set; }

        /// <summary>
        /// The name of the schedule the event belongs to.
        /// </summary>
        public string ParentSchedule
        {
            get { return _scheduleEvent.ScheduleName; }
            set { _scheduleEvent.ScheduleName = value; }
        }

        public DateTime AlarmTime
        {
            get { return _scheduleEvent.AlarmTime; }
        }

        public string Hour
        {
            get { return _hour; }
            set
            {
                // There is no equality check, so every set, even of the same text, rewrites
                // AlarmTime and raises both notifications.
                _hour = value;
                UpdateAlarmTime("Hour");
            }
        }

        public string Minute
        {
            get { return _minute; }
            set
            {
                _minute = value;
                UpdateAlarmTime("Minute");
            }
        }

        public bool IsPM
        {
            get { return _isPM; }
            set
            {
                _isPM = value;
                UpdateAlarmTime("IsPM");
            }
        }

        public ObservableCollection<string> PlaylistNames { get; private set; }

        public string PlaylistName
        {
            get { return _scheduleEvent.PlaylistName; }
            set
            {
                // Setting the same name again raises no notification.
                if (value == _scheduleEvent.PlaylistName) return;

                _scheduleEvent.PlaylistName = value;
                OnPropertyChanged("PlaylistName");
            }
        }

        public ICommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(o => Raise(ScheduleEventChangedAction.Add))); }
        }

        public ICommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(o =>
                {
                    // The mode is set before the event is raised, so a handler already sees Edit.
                    CurrentMode = ScheduleEventEditMode.Edit;
                    Raise(ScheduleEventChangedAction.Edit);
                }));
            }
        }

        public ICommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(o => Raise(ScheduleEventChangedAction.Delete))); }
        }

        public ICommand CancelEditCommand
        {
            get { return _cancelEditCommand ?? (_cancelEditCommand = new RelayCommand(o => Raise(ScheduleEventChangedAction.CancelEdit))); }
        }

        /// <summary>
        /// Returns the wrapped event itself, so changes made through this view model show in it.
        /// </summary>
        public ScheduleEvent GetScheduleEvent()
        {
            return _scheduleEvent;
        }

        /// <summary>
        /// Keeps the event's date; Hour is read as a 12-hour value with IsPM.
        /// </summary>
        private void UpdateAlarmTime(string propertyName)
        {
            // The time is rebuilt from midnight of the stored date. If the text is not a whole
            // number, int.Parse throws, and AlarmTime and the notifications stay unchanged.
            // Minutes over 59 carry into the hour, so Minute "75" adds one hour and fifteen
            // minutes.
            _scheduleEvent.AlarmTime = _scheduleEvent.AlarmTime.Date
                .AddHours(int.Parse(UiHelpers.FormatHour(_hour, _isPM)))
                .AddMinutes(int.Parse(_minute));
            // Both the edited property and AlarmTime are announced, because one change moves both.
            OnPropertyChanged(propertyName);
            OnPropertyChanged("AlarmTime");
        }

        private void Raise(ScheduleEventChangedAction action)
        {
            // Copied to a local so that a handler removed between the check and the call cannot
            // leave it null.
            EventHandler<ScheduleEventChangedEventArgs> handler = ScheduleEventCollectionChanged;
            if (handler != null)
            {
                handler(this, new ScheduleEventChangedEventArgs(action));
            }
        }
    }
}
