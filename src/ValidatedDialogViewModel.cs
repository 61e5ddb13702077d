using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

/// <summary>
/// A generic modal dialog.
/// </summary>
public class ValidatedDialogViewModel : ViewModelBase
{
    #region Public Properties

    /// <summary>
    /// Gets or sets the name of the dialog.
    /// </summary>
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            if (this.name == value)
            {
                return;
            }

            this.name = value;
            this.OnPropertyChanged("Name");
        }
    }

    /// <summary>
    /// Gets or sets the title of the dialog.
    /// </summary>
    public string Title
    {
        get
        {
            return this.title;
        }

        set
        {
            if (value == this.title)
            {
                return;
            }

            this.title = value;
            this.OnPropertyChanged("Title");
        }
    }

    /// <summary>
    /// Gets or sets the message of the dialog.
    /// </summary>
    public string Message
    {
        get
        {
            return this.message;
        }

        set
        {
            if (value == this.message)
            {
                return;
            }

            this.message = value;
            this.OnPropertyChanged("Message");
        }
    }

    /// <summary>
    /// Gets a value indicating whether response was OK or not.
    /// </summary>
    /// <returns>True if response was OK, false otherwise.</returns>
    public bool GetIsConfirmed()
    {
        return this.response;
    }

    /// <summary>
    /// Sets the the response of the dialog.
    /// </summary>
    /// <param name="value">
    /// True or false.
    /// </param>
    public void SetIsConfirmed(bool value)
    {
        this.response = value;
    }

    /// <summary>
    /// Gets a value indicating whether the dialog is valid or not.
    /// </summary>
    public virtual bool IsValid
    {
        get
        {
            // The name starts as an empty string, so a new dialog is invalid until a name is
            // given. Setting Name to null makes this throw.
            return this.name.Length > 0;
        }
    }

    #endregion // Public Properties

    #region Commands

    private ICommand okCommand;

    /// <summary>
    /// Gets the <see cref="ICommand"/> object which is triggered when OK is clicked.
    /// </summary>
    public ICommand OkCommand
    {
        get
        {
            // The OK command can run only while IsValid is true; that property is re-evaluated
            // whenever the command queries CanExecute.
            return this.okCommand ?? (this.okCommand = new RelayCommand(o => this.Ok(), o => this.IsValid));
        }
    }

    private ICommand cancelCommand;

    /// <summary>
    /// Gets the <see cref="ICommand"/> object which is triggered when Cancel is clicked.
    /// </summary>
    public ICommand CancelCommand
    {
        get
        {
            return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(o => this.Cancel()));
        }
    }

    /// <summary>
    /// Sets the Response of modal dialog to true.
    /// </summary>
    private void Ok()
    {
        // The response is stored before Closed is raised, so handlers can read it through
        // GetIsConfirmed.
        this.response = true;
        this.OnClosed();
    }

    /// <summary>
    /// Sets the response of modal dialog to false.
    /// </summary>
    private void Cancel()
    {
        this.response = false;
        this.OnClosed();
    }

    /// <summary>
    /// Synchronized takes the instance lock, so concurrent subscribe and unsubscribe calls do not
    /// lose handlers.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedHandler(EventHandler value)
    {
        this.closed += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedHandler(EventHandler value)
    {
        this.closed -= value;
    }

    private void OnClosed()
    {
        // A local copy keeps a handler removed on another thread from causing a null call.
        EventHandler eventHandler = this.closed;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    #endregion // Commands

    #region Fields

    /// <summary>
    /// Private member of Name.
    /// </summary>
    private string name = string.Empty;

    /// <summary>
    /// Private member of Title.
    /// </summary>
    private string title;

    /// <summary>
    /// Private member of Message.
    /// </summary>
    private string message;

    /// <summary>
    /// Private member of Response.
    /// </summary>
    private bool response;

    /// <summary>
    /// Private member of Closed event handler.
    /// </summary>
    private EventHandler closed;

    #endregion // Fileds
}
