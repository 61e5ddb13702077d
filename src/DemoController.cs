/*
 * Exposes three actions (go online, go offline, request a demo) both as public methods and as
 * bindable commands, and turns each into its own event. A command runs the matching public method,
 * which calls a private raiser that invokes the handlers added for that action. Handler lists are
 * kept in three delegate fields, changed only under the instance lock by the Add and Remove pairs,
 * and read without the lock when raised.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

public sealed class DemoController
{
    #region FIELDS
    private ICommand _activateOnlineCommand;
    private ICommand _activateOfflineCommand;
    private ICommand _requestDemoCommand;
    private EventHandler _onlineEventHandler;
    private EventHandler _offlineEventHandler;
    private EventHandler _demoEventHandler;
    #endregion

    #region PROPERTIES
    public ICommand ActivateOnlineCommand
    {
        get
        {
            // A fresh command is built on every read, so two reads give different instances; it
            // has no CanExecute predicate, so it is always enabled.
            this._activateOnlineCommand = new RelayCommand((_) => ActivateOnline());
            return this._activateOnlineCommand;
        }
    }

    public ICommand ActivateOfflineCommand
    {
        get
        {
            this._activateOfflineCommand = new RelayCommand((_) => ActivateOffline());
            return this._activateOfflineCommand;
        }
    }

    public ICommand RequestDemoCommand
    {
        get
        {
            this._requestDemoCommand = new RelayCommand((_) => RequestDemo());
            return this._requestDemoCommand;
        }
    }
    #endregion

    #region METHODS
    public void ActivateOnline()
    {
        OnOnline();
    }

    public void ActivateOffline()
    {
        OnOffline();
    }

    public void RequestDemo()
    {
        OnDemo();
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes to the same delegate
    /// field cannot lose one another's changes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnlineHandler(EventHandler handler)
    {
        this._onlineEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnlineHandler(EventHandler handler)
    {
        this._onlineEventHandler -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOfflineHandler(EventHandler handler)
    {
        this._offlineEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOfflineHandler(EventHandler handler)
    {
        this._offlineEventHandler -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDemoHandler(EventHandler handler)
    {
        this._demoEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDemoHandler(EventHandler handler)
    {
        this._demoEventHandler -= handler;
    }
    #endregion

    #region PRIVATE
    private void OnOnline()
    {
        // The delegate is read once into a local so a removal between the null check and the call
        // cannot make it null; with no handlers, nothing happens.
        EventHandler handler = this._onlineEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private void OnOffline()
    {
        EventHandler handler = this._offlineEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private void OnDemo()
    {
        EventHandler handler = this._demoEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
    #endregion
}
