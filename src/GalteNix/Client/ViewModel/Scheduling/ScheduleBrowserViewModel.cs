/*
 * Presents the schedules held by an IScheduleRepository as a collection of ScheduleViewModel
 * proxies and relays what those proxies report. At construction it subscribes to the repository's
 * added and changed events and wraps each schedule from GetSchedules in a proxy, hooking that
 * proxy's PropertyChanged and selected-event handlers. Actions reported by a proxy are either
 * forwarded to the two handler lists registered through the Add/Remove methods or turned into
 * repository deletes and adds followed by Save. A Name change on a proxy makes it the selected
 * schedule, which LoadCommand then loads by name, and OnDispose undoes all the subscriptions.
 */
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GalteNix.Data.Scheduling;

namespace GalteNix.Client.ViewModel.Scheduling
{
    /// <summary>ViewModel for browsing schedules.</summary>
    public sealed class ScheduleBrowserViewModel : ClosableViewModel
    {
        /// <summary>Creates a new <see cref="ScheduleBrowserViewModel"/> instance.</summary>
        /// <param name="scheduleData">The viewmodel wraps around this data</param>
        /// <param name="settingsData">A settings data repository</param>
        public ScheduleBrowserViewModel(IScheduleRepository scheduleData, ISettingsRepository settingsData)
        {
            // Only the schedule repository is checked; settingsData may be null and is passed
            // unchanged to every proxy.
            if (scheduleData == null)
                throw new ArgumentNullException("scheduleData");

            m_schedules = scheduleData;
            m_settingsData = settingsData;
            // Subscribing before Load means schedules added later also get proxies, and Load runs
            // here so AllSchedules is never null after construction.
            m_schedules.ScheduleAdded += OnAddSchedule;
            m_schedules.ScheduleChanged += OnChangeSchedule;
            SetDisplayName(Strings.LocalizedText04());
            Load();
        }

        /// <summary>Adds a handler that gets notified when a schedule is loaded</summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddScheduleSelectedHandler(EventHandler<ScheduleSelectedEventArgs> handler)
        {
            // Handlers added here go to m_scheduleLoaded, which is raised for Load actions from a
            // proxy and by DoLoad; the Synchronized attribute makes add and remove lock on this
            // instance.
            m_scheduleLoaded += handler;
        }

        /// <summary>Removes a handler that gets notified when a schedule is loaded</summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveScheduleSelectedHandler(EventHandler<ScheduleSelectedEventArgs> handler)
        {
            m_scheduleLoaded -= handler;
        }

        /// <summary>Adds a handler that gets notified when a schedule is selected</summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddScheduleActivatedHandler(EventHandler<ScheduleSelectedEventArgs> handler)
        {
            // Handlers added here go to m_scheduleSelected, which is raised for Select and Edit
            // actions from a proxy.
            m_scheduleSelected += handler;
        }

        /// <summary>Removes a handler that gets notified when a schedule is selected</summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RemoveScheduleActivatedHandler(EventHandler<ScheduleSelectedEventArgs> handler)
        {
            m_scheduleSelected -= handler;
        }

        /// <summary>Gets all schedules</summary>
        public ObservableCollection<ScheduleViewModel> AllSchedules
        {
            get { return m_allSchedules;  }
            private set { m_allSchedules = value; }
        }

        /// <summary>Gets the name of the currently selected schedule</summary>
        public String SelectedScheduleName
        {
            get { return GetSelectedScheduleName(); }
        }

        /// <summary>Gets the name of the currently selected schedule</summary>
        public String GetSelectedScheduleName()
        {
            return m_selectedScheduleName;
        }

        private void SetSelectedScheduleName(String value)
        {
            m_selectedScheduleName = value;
        }

        /// <summary>Gets the currently selected schedule</summary>
        public ScheduleViewModel SelectedSchedule 
        {
            get { return m_selectedSchedule; }
            private set { m_selectedSchedule = value; }
        }
        // Gets the command to be executed to load the selected schedule
        public ICommand LoadCommand
        {
            get
            {
                // The command is created on the first get and the same instance is returned
                // afterwards.
                if (m_loadCommand == null)
                {
                    m_loadCommand = new RelayCommand(param => this.DoLoad(),
                                                     param => this.CanLoad());
                }
                return m_loadCommand;
            }
        }

        private void ScheduleProxy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Name change selects a proxy; if the selected name is "A" and a proxy reports
            // the name "B", the stored name becomes "B", that proxy becomes SelectedSchedule and
            // SelectedScheduleName is announced.
            if(e.PropertyName == "Name")
            {
                ScheduleViewModel selected = sender as ScheduleViewModel;
                if (GetSelectedScheduleName() != selected.Name)
                {
                    SetSelectedScheduleName(selected.Name);
                    SelectedSchedule = selected;
                    OnPropertyChanged("SelectedScheduleName");
                }
            }
        }

        private void ScheduleProxy_ScheduleSelectedEvent(object sender, ScheduleSelectedEventArgs e)
        {
            // Load and Select/Edit are forwarded to the registered handlers with this viewmodel as
            // sender, while Remove/Delete and Update/Add change the repository and save it at
            // once; any other action is ignored.
            switch (e.Action)
            {
                case ScheduleSelectedAction.Load:
                    if (m_scheduleLoaded != null)
                    {
                        m_scheduleLoaded(this, e);
                    }
                    break;
                case ScheduleSelectedAction.Select:
                case ScheduleSelectedAction.Edit:
                    if (m_scheduleSelected != null)
                    {
                        m_scheduleSelected(this, e);
                    }
                    break;
                case ScheduleSelectedAction.Remove:
                case ScheduleSelectedAction.Delete:
                    m_schedules.DeleteSchedule(e.Schedule);
                    m_schedules.Save();
                    break;
                case ScheduleSelectedAction.Update:
                case ScheduleSelectedAction.Add:
                    m_schedules.AddSchedule(e.Schedule);
                    m_schedules.Save();
                    break;
                default:
                    break;
            }
        }

        private void OnAddSchedule(object sender, ScheduleAddedEventArgs e)
        {
            // The new proxy is wired the same way Load wires the initial ones, so it takes part in
            // selection and action relaying.
            ScheduleViewModel proxy = new ScheduleViewModel(e.NewSchedule, m_schedules, null, m_settingsData);
            proxy.PropertyChanged += ScheduleProxy_PropertyChanged;
            proxy.AddScheduleSelectedHandler(ScheduleProxy_ScheduleSelectedEvent);
            AllSchedules.Add(proxy);
        }

        private void OnChangeSchedule(object sender, ScheduleChangedEventArgs e)
        {
            ScheduleViewModel previous, current;
            current = new ScheduleViewModel(e.CurrentSchedule, m_schedules, null, m_settingsData);
            // The old proxy is found by its previous name; SingleOrDefault returns null when no
            // proxy matches and throws when more than one does.
            previous = AllSchedules.Where(proxy => proxy.Name == e.PreviousSchedule.Name).SingleOrDefault();
            // When no proxy has the previous name, nothing changes and the new proxy is dropped
            // without being wired.
            if (previous != null)
            {
                AllSchedules.Remove(previous);
                current.PropertyChanged += ScheduleProxy_PropertyChanged;
                current.AddScheduleSelectedHandler(ScheduleProxy_ScheduleSelectedEvent);
                // The previous proxy has already been removed, so only a Renamed change puts the
                // new proxy into the list and selects it; other actions leave the schedule out of
                // AllSchedules.
                switch (e.Action)
                {
                    case ScheduleChangedAction.Renamed:
                        AllSchedules.Add(current);
                        SelectedSchedule = current;
                        break;
                }
                OnPropertyChanged("OnAddSchedule");
            }
        }
        
        protected override void OnDispose()
        {
            // Repository events are detached first so no proxy is created while the existing ones
            // are being disposed.
            this.m_schedules.ScheduleAdded -= OnAddSchedule;
            this.m_schedules.ScheduleChanged -= OnChangeSchedule;

            foreach(ScheduleViewModel proxy in AllSchedules)
            {
                proxy.PropertyChanged -= ScheduleProxy_PropertyChanged;
                proxy.RemoveScheduleSelectedHandler(ScheduleProxy_ScheduleSelectedEvent);
                proxy.Dispose();
            }
            AllSchedules.Clear();
        }

        private ScheduleViewModel CreateScheduleProxy(Schedule s)
        {
            return new ScheduleViewModel(s, m_schedules, null, m_settingsData);
        }

        private void Load()
        {
            // Proxies are wired before the collection is built, then the whole collection is
            // replaced through the private setter.
            List<ScheduleViewModel> proxies = m_schedules.GetSchedules().Select(CreateScheduleProxy).ToList();
            foreach (ScheduleViewModel proxy in proxies)
            {
                proxy.PropertyChanged += ScheduleProxy_PropertyChanged;
                proxy.AddScheduleSelectedHandler(ScheduleProxy_ScheduleSelectedEvent);
            }
            AllSchedules = new ObservableCollection<ScheduleViewModel>(proxies);
        }

        private void DoLoad()
        {
            // Nothing happens unless a load handler is registered and a schedule is selected.
            if (m_scheduleLoaded != null && SelectedSchedule != null)
            {
                // The schedule is fetched again from the repository by the selected proxy's name,
                // so handlers get the repository's object rather than the proxy.
                Schedule selectedSch = m_schedules.GetScheduleByName(SelectedSchedule.Name);
                m_scheduleLoaded(this, new ScheduleSelectedEventArgs(selectedSch, ScheduleSelectedAction.Load));
                return;
            }
        }

        private bool CanLoad()
        {
            // The command is enabled whenever at least one schedule exists, even with no
            // selection; with 0 schedules it returns false.
            if (AllSchedules == null)
            {
                return false;
            }

            if (AllSchedules.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Source of all schedules and target of deletes, adds and saves made for proxy actions.
        /// </summary>
        private readonly IScheduleRepository m_schedules;
        private readonly ISettingsRepository m_settingsData;
        private ICommand m_loadCommand;
        private EventHandler<ScheduleSelectedEventArgs> m_scheduleLoaded;
        private EventHandler<ScheduleSelectedEventArgs> m_scheduleSelected;
        private ObservableCollection<ScheduleViewModel> m_allSchedules;
        /// <summary>
        /// Kept apart from SelectedSchedule and updated only when a proxy reports a Name change.
        /// </summary>
        private String m_selectedScheduleName;
        private ScheduleViewModel m_selectedSchedule;
    }
}
