using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;

/// <summary>
/// Represents the message and status about whether the application is
/// registered or not.
/// </summary>
public sealed class NotificationViewModel : ViewModelBase
{
    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public NotificationViewModel()
    {
    }
    #endregion // Constructors

    #region Public Properties

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    public string Message
    {
        get
        {
            return this.message;
        }

        set
        {
            if (value == message)
            {
                return;
            }

            this.message = value;
            this.OnPropertyChanged("Message");
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the application 
    /// is registered or not.
    /// </summary>
    public bool Registered
    {
        get
        {

            return this.registered;
        }

        set
        {
            if (this.registered == value)
            {
                return;
            }

            this.registered = value;
            this.OnPropertyChanged("Registered");
        }
    }

    public ICommand CloseCommand
    {
        get
        {
            return this.closeCommand ?? (this.closeCommand = new RelayCommand(o => this.Close()));
        }
    }

    /// <summary>
    /// Sets the closed field to false before raising Closed; the field is not read anywhere else in
    /// this class.
    /// </summary>
    public void Close()
    {
        this.closed = false;

        // Close the dialog.
        this.OnClosed();
    }

    /// <summary>
    /// Synchronized locks on the instance, serialising handler subscription with removal.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedHandler(EventHandler value)
    {
        this.Closed += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedHandler(EventHandler value)
    {
        this.Closed -= value;
    }

    private void OnClosed()
    {
        // The delegate is copied to a local so a concurrent unsubscribe cannot leave it null
        // between the check and the call.
        EventHandler eventHandler = this.Closed;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    #endregion // Public Properties

    #region Fields

    // This view's state
    private ICommand closeCommand;
    private string message;
    private bool closed;
    private EventHandler Closed;
    private bool registered;

    #endregion // Fields
}
