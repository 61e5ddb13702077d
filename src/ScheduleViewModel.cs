/*
 * Wraps one schedule for a master/detail editor. It edits the schedule's name and category, keeps
 * a sorted list of event view models plus one detail entry being edited, tracks the chosen
 * playlist, and saves through the schedule repository. Changes raised by event view models arrive
 * in one handler, which updates both the visible list and the schedule's own event list and marks
 * the schedule dirty. Load, edit, delete and clone requests are not carried out here but raised as
 * ScheduleSelected, and delete and clone first pass through a modal dialog whose closed callback
 * decides.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Settings;
using GalteNix.Data.Library;
using GalteNix.Data.Scheduling;
using GalteNix.Core.Domain.Library;
using GalteNix.Client;
using GalteNix.Client.ViewModel.Scheduling;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;

/// <summary>
/// ViewModel for editing a schedule in a master/detail CRUD UI.
/// The IDataErrorInfo is exposed for use with WPF validation.
/// </summary>
public sealed class ScheduleViewModel : ClosableViewModel, IDataErrorInfo
{
    #region Fields

    /// <summary>
    /// Kept in a field so that the closed callback can close the same dialog it opened.
    /// </summary>
    private NotificationDialog _deleteConfirmationDialog;
    private InputDialogView _inputDialog;
    /// <summary>
    /// The event view model shown in the detail editor, replaced by a fresh empty one after each
    /// add or cancel.
    /// </summary>
    private ScheduleEventViewModel _scheduleEvent;
    private PlaylistMediaViewModel _currentPlaylistDetailViewModel;
    private readonly IScheduleRepository _scheduleRepository;
    private readonly ILibraryRepository _libRepository;
    private readonly ISettingsRepository _settings;
    private readonly Schedule _schedule;
    /// <summary>
    /// Refilled from the repository on every Categories read.
    /// </summary>
    private IList<string> _categories;
    private ICommand _saveCommand;
    private ICommand _editCommand;
    private ICommand _loadCommand;
    private ICommand _deleteCommand;
    private ICommand _cloneCommand;

    private bool _isSelected;

    private string _playlistName;
    /// <summary>
    /// Raised for load, edit, delete and add requests, with handlers managed through the
    /// synchronized add and remove methods.
    /// </summary>
    private EventHandler<ScheduleSelectedEventArgs> ScheduleSelected;
    private ObservableCollection<string> _playlistNames;

    #endregion // Fields
    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    public ScheduleViewModel(Schedule schedule, IScheduleRepository scheduleRepo, ILibraryRepository libRepo, ISettingsRepository settings)
    {
        // The schedule and the schedule repository are required. The library repository and the
        // settings may be null, but a null library repository leaves the playlist names and the
        // current playlist unset.
        if (schedule == null) throw new ArgumentNullException("schedule");
        if (scheduleRepo == null) throw new ArgumentNullException("scheduleRepo");

        _schedule = schedule;
        _scheduleRepository = scheduleRepo;
        _libRepository = libRepo;
        _settings = settings;

        // setup first empty entry
        SetSelectedScheduleEvent(new ScheduleEventViewModel(ScheduleEvent.Create(), libRepo, settings));
        // The detail entry needs the parent schedule's name and the shared handler, so that its
        // changes reach this view model.
        _scheduleEvent.ParentSchedule = _schedule.Name;
        _scheduleEvent.ScheduleEventCollectionChanged += new EventHandler<ScheduleEventChangedEventArgs>(ScheduleEvents_CollectionChanged);

        if (_libRepository != null)
        {
            SetPlaylistNames(new ObservableCollection<string>(_libRepository.GetPlaylistNames()));
            // Setting the default playlist name also builds the playlist view model for it.
            SetPlaylistName(Strings.LocalizedText33());
        }

        // Builds ScheduleEvents from the schedule's stored events, sorted by alarm time.
        this.UpdateScheduleEvents();
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the schedule's name.
    /// </summary>
    public string Name
    {
        get
        {
            return _schedule.Name;
        }
        set
        {
            if (value == _schedule.Name) return;

            _schedule.Name = value;
            // A rename marks the schedule dirty and is copied onto the detail entry, so a new
            // event carries the current name.
            _schedule.IsDirty = true;
            _scheduleEvent.ParentSchedule = value;

            OnPropertyChanged("Name");
        }
    }

    /// <summary>
    /// Returns the schedule's category.
    /// </summary>
    public string Category
    {
        get
        {
            return _schedule.Category;
        }
        set
        {
            // A null or empty category is ignored and the previous category is kept.
            if (value == _schedule.Category || string.IsNullOrEmpty(value) == true) return;

            _schedule.Category = value;
            _schedule.IsDirty = true;

            OnPropertyChanged("Category");
        }
    }


    /// <summary>
    /// The visible list of event view models, with new additions placed at index 0.
    /// </summary>
    public ObservableCollection<ScheduleEventViewModel> ScheduleEvents { get; private set; }

    private void ScheduleEvents_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {

        // Add in PropertyChanged handlers.
        if (e.NewItems != null && e.NewItems.Count != 0)
        {
            foreach (ScheduleEventViewModel scheduleEvent in e.NewItems)
                scheduleEvent.PropertyChanged += new PropertyChangedEventHandler(ChildViewModel_PropertyChanged);
        }

        // Remove PropertyChanged handlers.
        if (e.OldItems != null && e.OldItems.Count != 0)
        {
            foreach (ScheduleEventViewModel comp in e.OldItems)
                comp.PropertyChanged -= new PropertyChangedEventHandler(ChildViewModel_PropertyChanged);
        }
    }

    void ChildViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }

    /// <summary>
    /// Handles a change of a schedule event.
    /// </summary>
    void ScheduleEvents_CollectionChanged(object sender, ScheduleEventChangedEventArgs e)
    {
        // Creates the list if it is not set yet, so this handler can run before
        // UpdateScheduleEvents has filled it.
        if (ScheduleEvents == null)
            ScheduleEvents = new ObservableCollection<ScheduleEventViewModel>();

        // The sender is the event view model that raised the change, and any other sender type
        // throws InvalidCastException.
        ScheduleEventViewModel scheduleEvent = (ScheduleEventViewModel)sender;

        if (e.Action == ScheduleEventChangedAction.Add)
        {
            // Only an entry in New mode is added to the lists, while an Add from an existing entry
            // just replaces the detail entry. New entries go to the top of the visible list but
            // are appended to the schedule's own list.
            if (scheduleEvent.CurrentMode == ScheduleEventEditMode.New)
            {
                ScheduleEvents.Insert(0, scheduleEvent);
                _schedule.ScheduleEvents.Add(scheduleEvent.GetScheduleEvent());
            }

            // Create a new item to be edited.
            SetSelectedScheduleEvent(new ScheduleEventViewModel(ScheduleEvent.Create(), _libRepository, _settings));
            // Each fresh detail entry gets the schedule name and the handler again, because the
            // handler is attached per instance.
            _scheduleEvent.ParentSchedule = _schedule.Name;
            _scheduleEvent.ScheduleEventCollectionChanged += new EventHandler<ScheduleEventChangedEventArgs>(ScheduleEvents_CollectionChanged);

        }

        // edit item
        if (e.Action == ScheduleEventChangedAction.Edit)
        {
            // Edit shows the existing listed entry in the detail editor, and the entry stays in
            // both lists.
            SetSelectedScheduleEvent(scheduleEvent);
        }

        // delete item
        if (e.Action == ScheduleEventChangedAction.Delete)
        {
            // The entry is removed from both the visible list and the schedule's events, so the
            // two lists stay in step.
            ScheduleEvents.Remove(scheduleEvent);
            _schedule.ScheduleEvents.Remove(scheduleEvent.GetScheduleEvent());
        }

        if (e.Action == ScheduleEventChangedAction.CancelEdit)
        {
            // Create a new item to be edited.
            SetSelectedScheduleEvent(new ScheduleEventViewModel(ScheduleEvent.Create(), _libRepository, _settings));
            _scheduleEvent.ParentSchedule = _schedule.Name;
            _scheduleEvent.ScheduleEventCollectionChanged += new EventHandler<ScheduleEventChangedEventArgs>(ScheduleEvents_CollectionChanged);
        }

        // Every action, Edit and CancelEdit included, marks the schedule dirty and notifies
        // ScheduleEvents.
        _schedule.IsDirty = true;
        OnPropertyChanged("ScheduleEvents");
    }


    public ScheduleEventViewModel ScheduleEventDetail
    {
        get { return GetSelectedScheduleEvent(); }
    }

    /// <summary>
    /// Returns the Schedule Event detail.
    /// </summary>
    public ScheduleEventViewModel GetSelectedScheduleEvent()
    {
        return this._scheduleEvent;
    }

    public void SetSelectedScheduleEvent(ScheduleEventViewModel value)
    {
        // The same instance returns early, so no ScheduleEventDetail notification is raised.
        if (value == _scheduleEvent) return;

        _scheduleEvent = value;

        OnPropertyChanged("ScheduleEventDetail");
    }

    public IList<string> Categories
    {
        get { return GetCategories(); }
    }

    /// <summary>
    /// This is a list of loaded categories.
    /// </summary>
    /// <returns></returns>
    public IList<string> GetCategories()
    {
        // Queries the repository on each call, and a null result is replaced by a one-item list
        // holding a localized default entry.
        _categories = _scheduleRepository.GetCategories();
        if (_categories == null)
        {
            _categories = new List<string>();
            _categories.Add(Strings.LocalizedText17());
        }
        return _categories;
    }

    /// <summary>
    /// Returns the name to display for the schedule.
    /// </summary>
    public override string DisplayName
    {
        get
        {
            // A schedule not yet in the repository shows a localized placeholder while its name is
            // empty. A stored schedule shows its name as it is, even when that name is empty.
            if (this.IsValidForAdd() == true)
            {
                if (string.IsNullOrEmpty(_schedule.Name) == true)
                    return Strings.LocalizedText82();
                else
                    return _schedule.Name;
            }
            else
                return _schedule.Name;
        }
    }

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            if (value == _isSelected)
                return;

            _isSelected = value;

            OnPropertyChanged("IsSelected");
        }
    }


    public string PlaylistName
    {
        get { return GetPlaylistName(); }
        set { SetPlaylistName(value); }
    }

    public PlaylistMediaViewModel CurrentPlaylist
    {
        get { return GetPlaylistViewModel(); }
    }

    public ObservableCollection<string> PlaylistNames
    {
        get { return GetPlaylistNames(); }
    }

    public string GetPlaylistName()
    {
        return _playlistName;
    }

    public void SetPlaylistName(string name)
    {
        // A repeated name returns before any lookup. A null or empty name falls back to the
        // localized default, which is then looked up in the library repository (it must not be
        // null here) and wrapped in a new playlist view model.
        if (name == _playlistName) return;

        if (string.IsNullOrEmpty(name))
            name = Strings.LocalizedText33();

        _playlistName = name;
        Playlist playlist = _libRepository.GetPlaylistByName(name);
        // This call and the line after both raise CurrentPlaylist, but the set method notifies
        // only when the view model instance changes.
        SetPlaylistViewModel(new PlaylistMediaViewModel(playlist, null, _libRepository, _settings));

        OnPropertyChanged("CurrentPlaylist");
    }

    public PlaylistMediaViewModel GetPlaylistViewModel()
    {
        return this._currentPlaylistDetailViewModel;
    }

    public void SetPlaylistViewModel(PlaylistMediaViewModel value)
    {
        if (value == _currentPlaylistDetailViewModel) return;

        _currentPlaylistDetailViewModel = value;

        OnPropertyChanged("CurrentPlaylist");
    }

    public ObservableCollection<string> GetPlaylistNames()
    {
        return this._playlistNames;
    }

    /// <summary>
    /// Stores the list without raising a change notification.
    /// </summary>
    public void SetPlaylistNames(ObservableCollection<string> value)
    {
        _playlistNames = value;
    }

    #endregion

    #region Commands

    /// <summary>
    /// Returns the command that, when invoked, saves the schedule.
    /// </summary>
    public ICommand SaveCommand
    {
        get
        {
            if (_saveCommand == null)
            {
                // CanExecute follows the schedule's IsValid and is re-queried when the
                // IDataErrorInfo indexer calls InvalidateRequerySuggested.
                _saveCommand = new RelayCommand(
                    param => this.SaveSchedule(),
                    param => this.IsValid()
                    );
            }
            return _saveCommand;
        }
    }

    /// <summary>
    /// Returns the command that, when invoked, requests loading the schedule.
    /// </summary>
    public ICommand LoadCommand
    {
        get
        {
            if (_loadCommand == null)
            {
                _loadCommand = new RelayCommand(
                    param => this.RequestLoad()                       
                    );

            }
            return _loadCommand;
        }
    }

    /// <summary>
    /// Returns the command that, when invoked, requests editing the schedule.
    /// </summary>
    public ICommand EditCommand
    {
        get
        {
            if (_editCommand == null)
            {
                _editCommand = new RelayCommand(
                    param => this.RequestEdit()
                    );

            }
            return _editCommand;
        }
    }

    /// <summary>
    /// Returns the command that, when invoked, asks to confirm deletion of the schedule.
    /// </summary>
    public ICommand DeleteCommand
    {
        get
        {
            if (_deleteCommand == null)
            {
                _deleteCommand = new RelayCommand(
                    param => this.ConfirmDelete()
                    );
            }
            return _deleteCommand;
        }
    }

    /// <summary>
    /// Returns the command that, when invoked, asks for the name of a cloned schedule.
    /// </summary>
    public ICommand CloneCommand
    {
        get
        {
            if (_cloneCommand == null)
            {
                _cloneCommand = new RelayCommand(
                    param => this.ShowInputDialog()
                    );

            }
            return _cloneCommand;
        }
    }

    #endregion //Commands

    #region Public Methods
    public void SaveSchedule()
    {
        // An invalid schedule throws with a localized message and nothing is saved.
        if (!this._schedule.IsValid)
            throw new InvalidOperationException(Strings.LocalizedText83());

        // A schedule the repository does not yet contain is added first. In both cases the dirty
        // flag is cleared and the repository saves.
        if (this.IsValidForAdd() == true)
        {
            this._scheduleRepository.AddSchedule(this._schedule);
            this._schedule.IsDirty = false;
        }
        else
        {
            this._schedule.IsDirty = false;
        }

        this._scheduleRepository.Save();

        // Listeners get a PropertyChanged named Save after the repository save returns.
        OnPropertyChanged("Save");
    }

    /// <summary>
    /// Request loading of a schedule.
    /// </summary>
    public void RequestLoad()
    {
        // Nothing happens when no handler is registered.
        if (ScheduleSelected != null)
            ScheduleSelected(this, new ScheduleSelectedEventArgs(this._schedule, ScheduleSelectedAction.Load));
    }

    /// <summary>
    /// Edit a schedule.
    /// </summary>
    public void RequestEdit()
    {
        if (ScheduleSelected != null)
            ScheduleSelected(this, new ScheduleSelectedEventArgs(this._schedule, ScheduleSelectedAction.Edit));
    }

    /// <summary>
    /// Confirm deletion of a schedule.
    /// </summary>
    public void ConfirmDelete()
    {
        // A new dialog is built on each call, and the closed callback of its view model,
        // Delete_OnEvent, decides whether to request deletion.
        _deleteConfirmationDialog = new NotificationDialog();
        _deleteConfirmationDialog.Title = Strings.LocalizedText67();
        // The localized message is a format string that takes the schedule name as its first
        // argument.
        _deleteConfirmationDialog.Message.Text = string.Format(Strings.LocalizedText66(), _schedule.Name);

        NotificationDialogViewModel view = new NotificationDialogViewModel();
        view.AddClosedHandler(new EventHandler(Delete_OnEvent));
        _deleteConfirmationDialog.DataContext = view;

        // ShowDialog blocks until the dialog closes.
        _deleteConfirmationDialog.ShowDialog();
    }

    /// <summary>
    /// Notify that the schedule is to be removed.
    /// </summary>
    public void RequestDelete()
    {
        if (ScheduleSelected != null)
            ScheduleSelected(this, new ScheduleSelectedEventArgs(this._schedule, ScheduleSelectedAction.Delete));
    }

    /// <summary>
    /// Ask for the name of a cloned schedule.
    /// </summary>
    public void ShowInputDialog()
    {
        // A new input dialog is built on each call and kept in a field so that Clone_OnEvent can
        // close it.
        _inputDialog = new InputDialogView();
        _inputDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;


        InputDialogViewModel view = new InputDialogViewModel();
        // The entered name is read when the dialog closes, in Clone_OnEvent.
        view.AddClosedHandler(new EventHandler(Clone_OnEvent));

        view.Title = Strings.LocalizedText65();
        view.Message = Strings.LocalizedText64();

        _inputDialog.DataContext = view;
        _inputDialog.ShowDialog();
    }
    #endregion // Public Methods

    #region Private Helpers
    /// <summary>
    /// Updates the Schedule Event List.
    /// </summary>
    private void UpdateScheduleEvents()
    {
        // The view models are ordered by alarm time, while the schedule's own list keeps its
        // order.
        IList<ScheduleEvent> events = _schedule.ScheduleEvents;

        List<ScheduleEventViewModel> scheduleEvents
            = (from evt in events
               orderby evt.AlarmTime
               select new ScheduleEventViewModel(evt, _libRepository, _settings)).ToList<ScheduleEventViewModel>();

        // Listed entries raise Edit and Delete through the same handler as the editor entry.
        foreach (ScheduleEventViewModel scheduleEvent in scheduleEvents)
            scheduleEvent.ScheduleEventCollectionChanged += new EventHandler<ScheduleEventChangedEventArgs>(ScheduleEvents_CollectionChanged);

        ScheduleEvents = new ObservableCollection<ScheduleEventViewModel>(scheduleEvents);
    }

    /// <summary>
    /// Verify that the new record is in a valid state.
    /// </summary>        
    private bool IsValidForAdd()
    {
        // True when the repository does not yet contain this schedule, which means the schedule is
        // new.
        return !_scheduleRepository.ContainsSchedule(_schedule);
    }

    private bool IsValid()
    {
        if (this._schedule.IsValid)
            return true;

        return false;
    }

    #region IDataErrorInfo Members

    string IDataErrorInfo.Error
    {
        get { return (_schedule as IDataErrorInfo).Error; }
    }

    string IDataErrorInfo.this[string propertyName]
    {
        get
        {
            // The error text comes from the schedule's own IDataErrorInfo implementation.
            string error = (_schedule as IDataErrorInfo)[propertyName];

            // Ask the command manager to reevaluate the can-execute status.
            // This causes WPF to disable or enable the commands that are
            // bound to this collection, based on the new validation result.
            CommandManager.InvalidateRequerySuggested();

            return error;
        }
    }

    #endregion // IDataErrorInfo Members

    #endregion

    #region Event Handling
    private void Delete_OnEvent(object sender, EventArgs e)
    {
        NotificationDialogViewModel view = sender as NotificationDialogViewModel;
        // Unsubscribes first so that this handler runs once per dialog. A new delegate for the
        // same method and target matches the one registered.
        view.RemoveClosedHandler(new EventHandler(Delete_OnEvent));
        // Only a confirmed dialog leads to a delete request, and the dialog is closed in both
        // cases.
        if (view.GetIsConfirmed() == true)
            RequestDelete();

        _deleteConfirmationDialog.Close();
    }

    private void Clone_OnEvent(object sender, EventArgs e)
    {
        InputDialogViewModel view = sender as InputDialogViewModel;
        view.RemoveClosedHandler(new EventHandler(Clone_OnEvent));
        if (view.GetIsConfirmed() == true)
        {
            // The copy gets the entered name and is handed to listeners as an Add, and this class
            // neither stores nor saves it.
            Schedule schedule = (Schedule)_schedule.Clone();
            schedule.Name = view.Input;

            if (ScheduleSelected != null)
                ScheduleSelected(this, new ScheduleSelectedEventArgs(schedule, ScheduleSelectedAction.Add));
        }
        // The DataContext is cleared before the dialog closes, which detaches the view model from
        // the dialog.
        _inputDialog.DataContext = null;
        _inputDialog.Close();
    }
    #endregion

    #region Routed Events

    /// <summary>
    /// Synchronized locks on this instance, so concurrent handler changes are not lost.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddScheduleSelectedHandler(EventHandler<ScheduleSelectedEventArgs> handler)
    {
        ScheduleSelected += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveScheduleSelectedHandler(EventHandler<ScheduleSelectedEventArgs> handler)
    {
        ScheduleSelected -= handler;
    }
    #endregion //Routed Events

}
