using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using GalteNix.Client.View.About;
using GalteNix.Client.ViewModel.Scheduling;
using GalteNix.Core.Domain.Calendar;
using GalteNix.Core.Domain.Library;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Calendar;
using GalteNix.Data.Library;
using GalteNix.Data.Scheduling;
using GalteNix.Data.Settings;

namespace GalteNix.Client.ViewModel.Main
{
    /// <summary>
    /// The main window: its actions and its workspaces, the schedule browser and the library's
    /// playlist first, then the schedules and playlists opened from them.
    /// </summary>
    public sealed class MainWindowViewModel : ViewModelBase
    {
        private readonly IScheduleRepository _schedules;
        private readonly ILibraryRepository _library;
        private readonly ICalendarRepository _calendar;
        private readonly ISettingsRepository _settings;
        private readonly PlaylistMediaViewModel _libraryView;
        private EventHandler _exitRequested;
        private ClosableViewModel _selectedWorkspace;

        public MainWindowViewModel(IScheduleRepository schedules, ILibraryRepository library, ICalendarRepository calendar, ISettingsRepository settings)
        {
            _schedules = schedules;
            _library = library;
            _calendar = calendar;
            _settings = settings;

            Actions = new ObservableCollection<ActionItem>
            {
                new ActionItem("New schedule", new RelayCommand(o => OpenWorkspace(new ScheduleViewModel(new Schedule(), _schedules, _library, _settings)))),
                new ActionItem("Book", new RelayCommand(o => Book())),
                new ActionItem("About", new RelayCommand(o => ShowAbout())),
                new ActionItem("Exit", new RelayCommand(o => RequestExit()))
            };

            Workspaces = new ObservableCollection<ClosableViewModel>();
            ScheduleBrowserViewModel browser = new ScheduleBrowserViewModel(schedules, settings);
            browser.AddScheduleSelectedHandler(OnScheduleSelected);
            browser.AddScheduleActivatedHandler(OnScheduleSelected);
            OpenWorkspace(browser);

            _libraryView = new PlaylistMediaViewModel(library.GetPlaylistByName(Strings.LocalizedText33()), null, library, settings);
            _libraryView.AddMediaSelectedHandler(OnMediaSelected);
            OpenWorkspace(_libraryView);
            SelectedWorkspace = browser;
        }

        public ObservableCollection<ActionItem> Actions { get; private set; }

        public ObservableCollection<ClosableViewModel> Workspaces { get; private set; }

        /// <summary>
        /// The workspace shown; a workspace becomes it when it is opened.
        /// </summary>
        public ClosableViewModel SelectedWorkspace
        {
            get { return _selectedWorkspace; }
            set
            {
                if (value == _selectedWorkspace) return;

                _selectedWorkspace = value;
                OnPropertyChanged("SelectedWorkspace");
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddExitRequestHandler(EventHandler handler)
        {
            _exitRequested += handler;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveExitRequestHandler(EventHandler handler)
        {
            _exitRequested -= handler;
        }

        private void OpenWorkspace(ClosableViewModel workspace)
        {
            workspace.AddClosedHandler(OnWorkspaceClosed);
            Workspaces.Add(workspace);
            SelectedWorkspace = workspace;
        }

        private void OnWorkspaceClosed(object sender, EventArgs e)
        {
            ClosableViewModel workspace = (ClosableViewModel)sender;
            workspace.RemoveClosedHandler(OnWorkspaceClosed);
            Workspaces.Remove(workspace);
            workspace.Dispose();
        }

        /// <summary>
        /// Opens the schedule in its editor, with the library so its playlist shows; a schedule
        /// already open is shown again instead.
        /// </summary>
        private void OnScheduleSelected(object sender, ScheduleSelectedEventArgs e)
        {
            if (e.Schedule == null) return;

            ScheduleViewModel open = Workspaces.OfType<ScheduleViewModel>().FirstOrDefault(w => w.Name == e.Schedule.Name);
            if (open != null)
            {
                SelectedWorkspace = open;
                return;
            }

            OpenWorkspace(new ScheduleViewModel(e.Schedule, _schedules, _library, _settings));
        }

        /// <summary>
        /// Songs picked in the library go into a new playlist when asked, or when no other playlist
        /// is open; else into the playlist opened last. The library is saved after.
        /// </summary>
        private void OnMediaSelected(object sender, MediaSelectedEventArgs e)
        {
            PlaylistMediaViewModel target = Workspaces.OfType<PlaylistMediaViewModel>().LastOrDefault(w => w != _libraryView);
            if (e.IsNew || target == null)
            {
                // The songs go in before the view is made, as the view fills its rows from the
                // playlist it is given.
                Playlist playlist = _library.GetPlaylistByName(FreePlaylistName());
                playlist.SongList.AddRange(e.Songs);
                OpenWorkspace(new PlaylistMediaViewModel(playlist, null, _library, _settings));
            }
            else
            {
                foreach (var song in e.Songs)
                {
                    target.AddMusic(song);
                }
            }

            _library.Save();
        }

        private string FreePlaylistName()
        {
            var names = _library.GetPlaylistNames();
            int number = 1;
            while (names.Contains("Playlist " + number))
            {
                number++;
            }

            return "Playlist " + number;
        }

        /// <summary>
        /// A confirmed booking, with its times read from the schedule, is stored in the calendar.
        /// </summary>
        private void Book()
        {
            RecurrenceInfo booking = new RecurrenceInfo();
            RecurrenceFormViewModel form = new RecurrenceFormViewModel(booking, _schedules);
            RecurrenceDialog dialog = new RecurrenceDialog();
            EventHandler closed = null;
            closed = (sender, e) =>
            {
                form.RemoveClosedHandler(closed);
                if (form.GetIsConfirmed())
                {
                    // The booked times are read first, since reading them writes the schedule's raw
                    // times into the booking, then they are put into the booking.
                    DateTime startTime = form.RecurInfo.StartTime;
                    DateTime endTime = form.RecurInfo.EndTime;
                    booking.StartTime = startTime;
                    booking.EndTime = endTime;
                    _calendar.AddBooking(booking);
                    _calendar.Save();
                }

                dialog.Close();
            };
            form.AddClosedHandler(closed);
            dialog.DataContext = form;
            dialog.ShowDialog();
        }

        private void ShowAbout()
        {
            AboutView about = new AboutView();
            about.DataContext = new LicenseInfo();
            about.ShowDialog();
        }

        private void RequestExit()
        {
            EventHandler handler = _exitRequested;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
