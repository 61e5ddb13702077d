/*
 * Gives view models a close command; running CloseCommand invokes every handler added through
 * AddClosedHandler, with this object as sender and empty args.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

public abstract class ClosableViewModel : ViewModelBase
{
    #region FIELDS
    private RelayCommand _closeCommand;
    private EventHandler _closedEventHandler;
    #endregion

    #region PROPERTIES
    public ICommand CloseCommand
    {
        get
        {
            // Created on first read, so later reads return the same command.
            if (this._closeCommand == null)
            {
                this._closeCommand = new RelayCommand((_) => OnClosed());
            }

            return this._closeCommand;
        }
    }
    #endregion

    #region METHODS
    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes do not lose each other's
    /// changes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedHandler(EventHandler handler)
    {
        this._closedEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedHandler(EventHandler handler)
    {
        this._closedEventHandler -= handler;
    }
    #endregion

    #region PRIVATE
    private void OnClosed()
    {
        EventHandler handler = this._closedEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
    #endregion
}
