/*
 * Drives the WPF application's startup: a static constructor fixes the thread and WPF formatting
 * culture, and OnStartup refuses a second running instance, signals an external updater and
 * applies command-line options. It then opens either the main window or a chain of licensing
 * dialogs. Each dialog gets a view model, and the app subscribes to that model's closed or
 * state-changed event. The handler unsubscribes, picks the next dialog from the model's state,
 * shows it and only then closes the current one. An activation that IsRegistered confirms leads to
 * the main window, whose closing saves preferences and closes every remaining window.
 */
namespace GalteNix.Client
{
    using System;
    using System.Windows;
    using System.Diagnostics;
    using System.Windows.Threading;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Markup;
    using GalteNix.Data.Localization;
    using GalteNix.Data.Factory;
    using GalteNix.Core.Domain.KeyManagement;
    using GalteNix.Client.View;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class App : Application
    {
        /// <summary>
        /// The one registration object created in OnStartup is passed to the registration, license
        /// and activation view models, so each dialog in the chain works on the same state.
        /// </summary>
        private IRegistration _registration;
        private RegistrationSelector _registrationSelector;
        private OfflineRegistrationDialog _offlineRegistrationWindow;
        private DemoStatus _demoStatusWindow;
        private RegistrationDialog _registrationWindow;
        private DemoDialog _demoWindow;
        private RegistrationStatus _registrationStatusWindow;

        static App()
        {
            ILocalizationRepository localization = RepositoryFactory.GetLocalizationRepoInstance;
            // A static constructor runs once, before the App type is first used, so the culture
            // from the localization settings is in place before any window or resource is created.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(localization.Settings.Language);
            // WPF elements format bindings with their Language property rather than the thread
            // culture, so its default is overridden for every FrameworkElement. OverrideMetadata
            // may be called only once per type, which the static constructor guarantees.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        /// <summary>
        /// APplication startup
        /// </summary>
        /// <param name="e">startup arguments</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                //prevent multiple program instances
                Process currentProcess = Process.GetCurrentProcess();
                // The lookup by name includes this process itself, so a count above one means
                // another copy with the same process name is already running.
                if (Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
                {
                    MessageBox.Show(Strings.LocalizedText05(), StringResources.ProgramName);
                    Application.Current.Shutdown();
                    return;
                }

                // Queued at Loaded priority, the update signal runs only after startup returns and
                // the dispatcher reaches that priority, not during argument processing.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, new DispatcherOperationCallback(StartAutomaticUpdate), this);

                string[] args = e.Args;

                //process command line arguments
                if (args != null)
                {
                    try
                    {
                        // Arguments are read as option/value pairs. For example, "-log 3" sets the
                        // logging level to 3, and an unknown option is skipped together with the
                        // value after it.
                        for (int i = 0; i < args.Length; i += 2)
                        {
                            string command = args[i].ToLower();
                            switch (command)
                            {
                                case "-log":
                                    // A missing value after "-log" or a value that is not an
                                    // integer throws. The inner catch logs it and abandons the
                                    // remaining arguments, but startup continues.
                                    int level = int.Parse(args[i + 1]);
                                    RepositoryFactory.GetLoggingInstance.loggingLevel = level;
                                    RepositoryFactory.GetLoggingInstance.LogStatus("Loging level set");
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        RepositoryFactory.GetLoggingInstance.LogException(ex);
                    }
                }

                // Options are applied before the base call raises the Startup event, so a logging
                // level from the command line is already set for anything that runs then.
                base.OnStartup(e);

                bool registered = this.IsRegistered();
                if (registered == false)
                {
                    // Each of the selector's three choices is wired to a handler that moves to the
                    // online, demo or offline dialog.
                    this._registration = new Registration();
                    this._registrationSelector = new RegistrationSelector();
                    this._registrationSelector.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    DemoController mode = new DemoController();
                    mode.AddOnlineHandler(new EventHandler(this.OnRegisterRequested));
                    mode.AddDemoHandler(new EventHandler(this.OnDemoRequested));
                    mode.AddOfflineHandler(new EventHandler(this.OnOfflineRequested));
                    this._registrationSelector.DataContext = mode;
                    this._registrationSelector.Show();
                }
                else
                {
                    this.ShowMainWindow();
                }
            }
            catch (Exception ex)
            {
                // Any other startup failure sets the logging level to 1 before recording the
                // exception, and the application then shuts down.
                RepositoryFactory.GetLoggingInstance.loggingLevel = 1;
                RepositoryFactory.GetLoggingInstance.LogException(ex);
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Adapts the parameterless method to the DispatcherOperationCallback signature. The
        /// returned value is not used, so it is always null.
        /// </summary>
        private Object StartAutomaticUpdate(Object context)
        {
            StartAutomaticUpdate();
            return null;
        }

        private void StartAutomaticUpdate()
        {
            // Opens or creates a named, system-wide manual-reset event. Set releases every waiter
            // on that name, and disposing closes only this process's handle.
            using (EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "eCarillonUpdate"))
            {
                waitHandle.Set();
            }
        }

        private void OnOfflineRequested(object sender, EventArgs e)
        {
            // Each selector handler detaches itself and clears the selector's DataContext. It
            // shows the next dialog before closing the selector, so a window stays open
            // throughout, because under WPF's default shutdown mode closing the last window ends
            // the application.
            DemoController mode = sender as DemoController;
            mode.RemoveOfflineHandler(new EventHandler(this.OnOfflineRequested));
            this._registrationSelector.DataContext = null;
            this.ShowOfflineRegistrationWindow();
            this._registrationSelector.Close();
        }

        private void OnRegisterRequested(object sender, EventArgs e)
        {
            DemoController mode = sender as DemoController;
            mode.RemoveOnlineHandler(new EventHandler(this.OnRegisterRequested));
            this._registrationSelector.DataContext = null;
            this.ShowRegistrationWindow();
            this._registrationSelector.Close();
        }

        private void OnDemoRequested(object sender, EventArgs e)
        {
            DemoController mode = sender as DemoController;
            mode.RemoveDemoHandler(new EventHandler(this.OnDemoRequested));
            this._registrationSelector.DataContext = null;
            this.ShowDemoWindow();
            this._registrationSelector.Close();
        }

        private void ShowRegistrationWindow()
        {
            // Used both from the selector and after the demo dialog or demo status window, so
            // every call creates a new dialog and view model and replaces the field.
            this._registrationWindow = new RegistrationDialog();
            this._registrationWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            RegistrationViewModel model = new RegistrationViewModel(this._registration);
            model.AddClosedHandler(new EventHandler(this.OnRegistrationWindowClosed));
            this._registrationWindow.DataContext = model;
            this._registrationWindow.Show();
        }

        private void ShowDemoWindow()
        {
            this._demoWindow = new DemoDialog();
            this._demoWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            DemoRequestViewModel model = new DemoRequestViewModel();
            this._demoWindow.DataContext = model;
            model.AddStateChangedHandler(new EventHandler(this.OnDemoWindowClosed));
            this._demoWindow.Show();
        }

        private void ShowMainWindow()
        {
            // The context objects keep the window, view model and exit handler together, so
            // OnExitRequested can later detach the exact delegate it added and close this window.
            App.MainViewModelContext viewModelContext;
            App.StartupContext startup = new App.StartupContext();
            startup.mainWindow = new MainWindow();
            startup.mainWindow.Closed += new EventHandler(this.OnMainWindowClosed);
            try
            {
                viewModelContext = new App.MainViewModelContext();
                viewModelContext.context = startup;
                viewModelContext.viewModel = new GalteNix.Client.ViewModel.Main.MainWindowViewModel(RepositoryFactory.GetScheduleRepoInstance, RepositoryFactory.GetLibraryRepoInstance, RepositoryFactory.GetCalendarRepoInstance, RepositoryFactory.GetSettingsRepoInstance);
                viewModelContext.closeHandler = new EventHandler(viewModelContext.OnExitRequested);
                viewModelContext.viewModel.AddExitRequestHandler(viewModelContext.closeHandler);
                startup.mainWindow.DataContext = viewModelContext.viewModel;
            }
            catch (Exception ex)
            {
                // If building the view model fails, the error is logged and the window is still
                // shown, but without a DataContext.
                RepositoryFactory.GetLoggingInstance.loggingLevel = 1;
                RepositoryFactory.GetLoggingInstance.LogException(ex);
            }
            startup.mainWindow.Show();
        }

        /// <summary>
        /// Main Window closed
        /// </summary>
        /// <param name="sender">object sending the event</param>
        /// <param name="e">Parameters</param>
        protected void OnMainWindowClosed(object sender, EventArgs e)
        {
            MainWindow window = sender as MainWindow;
            if (window != null)
            {
                window.Closed -= new EventHandler(this.OnMainWindowClosed);
            }

            try
            {
                // Preferences are saved before the remaining windows close. A failed save is only
                // logged and does not stop the shutdown.
                RepositoryFactory.GetSettingsRepoInstance.SavePreferences();
            }
            catch (Exception ex)
            {
                RepositoryFactory.GetLoggingInstance.LogException(ex);
            }

            this.CloseAllWindows();
        }

        private void OnDemoWindowClosed(object sender, EventArgs e)
        {
            DemoRequestViewModel model = sender as DemoRequestViewModel;
            model.RemoveStateChangedHandler(new EventHandler(this.OnDemoWindowClosed));
            if (model != null)
            {
                // A demo request in progress leads to the status window, which carries the model's
                // message and whether it activated. Otherwise the user goes back to the
                // registration dialog.
                if (model.IsRequesting() == true)
                {
                    this.ShowDemoStatusWindow(model.Message, model.IsActivated());
                }
                else
                {
                    this.ShowRegistrationWindow();
                }
            }
            else
            {
                this.ShowRegistrationWindow();
            }

            this._demoWindow.Close();
        }

        private void OnRegistrationWindowClosed(object sender, EventArgs e)
        {
            RegistrationViewModel model = sender as RegistrationViewModel;
            model.RemoveClosedHandler(new EventHandler(this.OnRegistrationWindowClosed));
            if (model != null)
            {
                // When IsWindowClosed is false, the application shuts down. When it is true, an
                // unlock request moves to the offline dialog with the install key the user already
                // has, and otherwise the status window reports whether activation succeeded.
                if (model.IsWindowClosed())
                {
                    if (model.IsUnlockRequested() == true)
                    {
                        this.ShowOfflineRegistrationWindow(model.InstallKey);
                    }
                    else if (model.Activated)
                    {
                        this.ShowRegistrationStatusWindow(true);
                    }
                    else
                    {
                        this.ShowRegistrationStatusWindow(false);
                    }

                    this._registrationWindow.Close();
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
        }
        
        private void OnOfflineWindowClosed(object sender, EventArgs e)
        {
            LicenseViewModel model = sender as LicenseViewModel;
            model.RemoveClosedHandler(new EventHandler(this.OnOfflineWindowClosed));

            if (model != null)
            {
                // Same rule as the registration dialog without the unlock branch: a closed window
                // leads to the status report, and any other outcome shuts the application down.
                if (model.IsWindowClosed())
                {
                    if (model.Activated)
                    {
                        this.ShowRegistrationStatusWindow(true);
                    }
                    else
                    {
                        this.ShowRegistrationStatusWindow(false);
                    }

                    this._offlineRegistrationWindow.Close();
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
        }
        
        private void OnRegistrationStatusWindowClosed(object sender, EventArgs e)
        {
            ActivationViewModel model = sender as ActivationViewModel;
            model.RemoveClosedHandler(new EventHandler(this.OnRegistrationStatusWindowClosed));
            if (model != null)
            {
                // Activation alone is not enough for the main window. IsRegistered is checked
                // again against the stored registration before the main window opens, and a status
                // the user declines shuts the application down.
                if (model.Activated)
                {
                    if (this.IsRegistered())
                    {
                        this.ShowMainWindow();
                    }

                    this._registrationStatusWindow.Close();
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
        }
        
        private void OnDemoStatusWindowClosed(object sender, EventArgs e)
        {
            // After the demo status message the user always returns to the registration dialog.
            this._demoStatusWindow.Closed -= new EventHandler(this.OnDemoStatusWindowClosed);
            this.ShowRegistrationWindow();
            this._demoStatusWindow.Close();
        }

        /// <summary>
        /// This overload is used from the registration dialog's unlock path and carries over its
        /// install key. The parameterless overload below, used from the selector, leaves the key
        /// unset.
        /// </summary>
        private void ShowOfflineRegistrationWindow(string installKey)
        {
            this._offlineRegistrationWindow = new OfflineRegistrationDialog();
            this._offlineRegistrationWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            LicenseViewModel model = new LicenseViewModel(this._registration);
            model.InstallKey = installKey;
            model.AddClosedHandler(new EventHandler(this.OnOfflineWindowClosed));
            this._offlineRegistrationWindow.DataContext = model;
            this._offlineRegistrationWindow.Show();
        }

        private void ShowOfflineRegistrationWindow()
        {
            this._offlineRegistrationWindow = new OfflineRegistrationDialog();
            this._offlineRegistrationWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            LicenseViewModel model = new LicenseViewModel(this._registration);
            model.AddClosedHandler(new EventHandler(this.OnOfflineWindowClosed));
            this._offlineRegistrationWindow.DataContext = model;
            this._offlineRegistrationWindow.Show();
        }

        private void ShowRegistrationStatusWindow(bool activated)
        {
            this._registrationStatusWindow = new RegistrationStatus();
            this._registrationStatusWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ActivationViewModel model = new ActivationViewModel(this._registration);
            // The outcome is passed in rather than recomputed, so the status window shows what the
            // previous dialog reported.
            model.Activated = activated;
            model.AddClosedHandler(new EventHandler(this.OnRegistrationStatusWindowClosed));
            this._registrationStatusWindow.DataContext = model;
            this._registrationStatusWindow.Show();
        }

        private void ShowDemoStatusWindow(String message, bool registered)
        {
            this._demoStatusWindow = new DemoStatus();
            this._demoStatusWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            NotificationViewModel model = new NotificationViewModel();
            model.Message = message;
            model.Registered = registered;
            model.AddClosedHandler(new EventHandler(this.OnDemoStatusWindowClosed));
            this._demoStatusWindow.DataContext = model;
            this._demoStatusWindow.Show();
        }

        private bool IsRegistered()
        {
            // Registration state is read through a static check on RegistrationViewModel, so it
            // can be queried before any registration dialog or view model exists.
            return RegistrationViewModel.IsRegistered();
        }

        private void CloseAllWindows()
        {
            // Closing a window removes it from Application.Windows. Walking from the last index
            // down keeps the indices still to visit valid, whereas counting upward would skip
            // windows.
            for (int i = Application.Current.Windows.Count - 1; i >= 0; --i)
            {
                Window w = Application.Current.Windows[i];
                w.Close();
            }
        }

        private sealed class StartupContext
        {
            public MainWindow mainWindow;
        }

        private sealed partial class MainViewModelContext
        {
            public App.StartupContext context;
            public GalteNix.Client.ViewModel.Main.MainWindowViewModel viewModel;
            public EventHandler closeHandler;

            /// <summary>
            /// Closing the main window runs OnMainWindowClosed, which saves and closes the rest.
            /// </summary>
            public void OnExitRequested(object sender, EventArgs e)
            {
                // The handler is detached first so a repeated exit request cannot close the window
                // twice.
                this.viewModel.RemoveExitRequestHandler(this.closeHandler);
                this.context.mainWindow.Close();
            }
        }
    }
}
