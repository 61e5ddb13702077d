/*
 * Drives the online registration dialog through three lazily created commands. Each ends in Close,
 * which records whether the window counts as closed and raises the closed handlers. Activate keeps
 * the registration's answer in Activated and refreshes Message before closing; Unlock sets its
 * flag first. Callers read IsWindowClosed, IsUnlockRequested and Activated once the closed event
 * arrives, to choose the next window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GalteNix.Core.Domain.KeyManagement;

/// <summary>
/// View model of the online registration dialog. Each command closes the dialog: activate and
/// unlock with the window reported closed, cancel without, which ends the program.
/// </summary>
public sealed class RegistrationViewModel : ViewModelBase
{
    private readonly IRegistration _registration;
    private ICommand _activateCommand;
    private ICommand _unlockCommand;
    private ICommand _cancelCommand;
    private EventHandler _closedEventHandler;
    private bool _activated;
    private bool _isWindowClosed;
    private bool _isUnlockRequested;

    public RegistrationViewModel(IRegistration registration)
    {
        _registration = registration;
    }

    /// <summary>
    /// Static, so it checks through a new Registration rather than the one given to the
    /// constructor.
    /// </summary>
    public static bool IsRegistered()
    {
        return new Registration().IsRegistered();
    }

    public string InstallKey
    {
        get { return _registration.InstallKey; }
        set
        {
            // Setting the same value writes nothing and raises no PropertyChanged.
            if (value == _registration.InstallKey) return;

            _registration.InstallKey = value;
            OnPropertyChanged("InstallKey");
        }
    }

    public string Message
    {
        get { return _registration.Message; }
    }

    public bool Activated
    {
        get { return _activated; }
    }

    public ICommand ActivateCommand
    {
        // Created on first read and then reused, so bindings always see one command instance.
        get { return _activateCommand ?? (_activateCommand = new RelayCommand(o => Activate())); }
    }

    public ICommand UnlockCommand
    {
        get
        {
            return _unlockCommand ?? (_unlockCommand = new RelayCommand(o =>
            {
                // Set before Close so closed handlers already see the request.
                _isUnlockRequested = true;
                Close(true);
            }));
        }
    }

    public ICommand CancelCommand
    {
        get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(o => Close(false))); }
    }

    public bool IsWindowClosed()
    {
        return _isWindowClosed;
    }

    public bool IsUnlockRequested()
    {
        return _isUnlockRequested;
    }

    /// <summary>
    /// Synchronized locks the instance, so concurrent adds and removes cannot lose a handler from
    /// the delegate field.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedHandler(EventHandler handler)
    {
        _closedEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedHandler(EventHandler handler)
    {
        _closedEventHandler -= handler;
    }

    private void Activate()
    {
        _activated = _registration.Activate();
        // Raised after Activate, since Message reads the text the registration holds after trying.
        OnPropertyChanged("Message");
        Close(true);
    }

    private void Close(bool isWindowClosed)
    {
        _isWindowClosed = isWindowClosed;
        // The delegate is copied so an unsubscribe during the check cannot leave it null.
        EventHandler handler = _closedEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
}
