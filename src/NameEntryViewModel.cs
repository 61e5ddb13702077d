/*
 * Holds a name typed into a pop-up and closes it through a RequestClose callback list; OK and
 * Cancel both end in RequestClose, and OK is enabled only when the name has non-blank text.
 * IDataErrorInfo reports the same blank-name rule so a bound field can show the message.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

/// <summary>
/// View model that lets the user enter a name and confirm or cancel it.
/// </summary>
internal sealed partial class NameEntryViewModel : ViewModelBase, IDataErrorInfo
{
    #region FIELDS
    private bool _isPopUpOpen;
    private ICommand _okCommand;
    private ICommand _cancelCommand;
    /// <summary>
    /// Starts empty, so OK is disabled and the Name error shows until text is entered.
    /// </summary>
    private string _name = string.Empty;
    private EventHandler _requestCloseEventHandler;
    #endregion

    #region CTOR
    public NameEntryViewModel()
    {
    }
    #endregion

    #region PROPERTIES
    public string Name
    {
        get
        {
            return this._name;
        }
        set
        {
            if (this._name == value)
            {
                return;
            }

            this._name = value;
            OnPropertyChanged("Name");
        }
    }

    public ICommand OkCommand
    {
        get
        {
            if (this._okCommand == null)
            {
                this._okCommand = new RelayCommand((_) => OK(), 
                    _ => this.CanOk());
            }

            return this._okCommand;
        }
    }

    public ICommand CancelCommand
    {
        get
        {
            if (this._cancelCommand == null)
            {
                this._cancelCommand = new RelayCommand((_) => Cancel());
            }

            return this._cancelCommand;
        }
    }
    #endregion

    #region METHODS
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddRequestCloseHandler(EventHandler handler)
    {
        this._requestCloseEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveRequestCloseHandler(EventHandler handler)
    {
        this._requestCloseEventHandler -= handler;
    }

    /// <summary>
    /// OK and Cancel raise the same event with empty args, so close handlers can only tell them
    /// apart through other state such as Name.
    /// </summary>
    public void OK()
    {
        this.RequestClose();
    }

    public void Cancel()
    {
        this.RequestClose();
    }

    /// <summary>
    /// A name of white space alone is not accepted.
    /// </summary>
    public bool CanOk()
    {
        return !string.IsNullOrWhiteSpace(this._name);
    }

    private void RequestClose()
    {
        this._isPopUpOpen = false;
        // Copied before the null check so a concurrent removal cannot null it between the check
        // and the call.
        EventHandler handler = this._requestCloseEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
    #endregion

    #region IDataErrorInfo
    public string Error
    {
        // Only Name is validated, so the object-level error is just that property's error, or null
        // when it is valid.
        get { return this["Name"]; }
    }

    public string this[string propertyName]
    {
        get
        {
            if (propertyName == "Name" && !this.CanOk())
            {
                return "Please enter a name.";
            }

            return null;
        }
    }
    #endregion
}
