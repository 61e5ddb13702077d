/*
 * Backs the activation dialog. Message reads and writes straight through to the registration
 * object passed in. CloseCommand or Close clears the visibility flag and raises the closed
 * notification to handlers added with AddClosedHandler, while Activated is state kept only in this
 * class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using GalteNix.Core.Domain.KeyManagement;


/// <summary>
/// View model for the activation dialog.
/// </summary>
public sealed class ActivationViewModel : ViewModelBase
{
    /// <summary>
    /// Set by the constructor without a null check, and Message uses it on every get and set.
    /// </summary>
    private IRegistration _registration;
    private ICommand _closeCommand;
    private bool _isVisible;
    private bool _activated;

    private EventHandler _closedEvent;

    /// <summary>
    /// Class constructor.
    /// </summary>
    public ActivationViewModel(IRegistration registration)
    {
        _registration = registration;
    }

    /// <summary>
    /// Warning mesage.
    /// </summary>
    public string Message
    {
        get { return _registration.Message; }
        set
        {
            // An unchanged value returns early, so no PropertyChanged is raised for it.
            if (value == _registration.Message)
                return;

            _registration.Message = value;
            base.OnPropertyChanged("Message");
        }
    }

    public bool Activated
    {
        get { return _activated; }
        set
        {
            if (value == _activated)
                return;

            _activated = value;
            base.OnPropertyChanged("_activated");
        }
    }

    /// <summary>
    /// Returns the close window command.
    /// </summary>
    public ICommand CloseCommand
    {
        get
        {
            // Created on first access and reused, so every binding gets the same command instance.
            if (_closeCommand == null)
            {
                _closeCommand = new RelayCommand(
                    param => this.Close());
            }
            return _closeCommand;
        }
    }

    /// <summary>
    /// Closes the window.
    /// </summary>
    public void Close()
    {
        _isVisible = false;
        OnClosed();
    }

    #region Routed Events
    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
    /// handler from the combined delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedHandler(EventHandler eventHandler)
    {
        _closedEvent += eventHandler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedHandler(EventHandler eventHandler)
    {
        _closedEvent -= eventHandler;
    }

    private void OnClosed()
    {
        // Copying to a local keeps the null check and the call on the same delegate, even if a
        // handler is removed in between.
        EventHandler handler = _closedEvent;
        if (handler != null)
            handler(this, EventArgs.Empty);
    }
    #endregion 
}
