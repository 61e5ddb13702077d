using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GalteNix.Core.Domain;
using GalteNix.Core.Domain.KeyManagement;
using LomaCons.InstallKey.ClientSide;
using Microsoft.Win32;

public sealed partial class LicenseViewModel : ViewModelBase
{
    #region FIELDS
    private readonly IRegistration _registration;
    private ICommand _closeCommand;
    private ICommand _exportCommand;
    private ICommand _importCommand;
    private bool _isValidLength;
    private EventHandler _requestCloseEventHandler;
    private bool _isActivated;
    private bool _isWindowClosed;
    #endregion

    #region CTOR
    public LicenseViewModel(IRegistration registration)
    {
        _registration = registration;
    }
    #endregion

    #region PROPERTIES
    public string InstallKey
    {
        get { return _registration.InstallKey; }
        set
        {
            // Trim throws on null, so a binding must never push a null key; surrounding spaces are
            // stripped before storing and checking the length.
            value = value.Trim();
            _registration.InstallKey = value;
            // The length flag is recomputed on every assignment, even when the trimmed key is
            // unchanged.
            this.IsValidLength = ValidateLength(value);
            // Raised after the key is stored, so listeners reading InstallKey see the trimmed
            // value.
            OnPropertyChanged("InstallKey");
        }
    }

    public bool IsValidLength
    {
        get { return _isValidLength; }
        set
        {
            // Equal values return early, so views bound to IsValidLength are not notified without
            // a change.
            if (value == this._isValidLength)
            {
                return;
            }

            this._isValidLength = value;
            OnPropertyChanged("IsValidLength");
        }
    }

    public string Message
    {
        get { return _registration.Message; }
        set
        {
            // The message is kept in the registration object, not in this view model, so any other
            // holder of that object sees the same text.
            if (value == _registration.Message)
            {
                return;
            }

            _registration.Message = value;
            OnPropertyChanged("Message");
        }
    }

    /// <summary>
    /// Read only here; Import sets it from the licence's answer.
    /// </summary>
    public bool Activated 
    {
        get
        {
            return this._isActivated;
        }
    }

    public ICommand CloseCommand
    {
        get
        {
            if (this._closeCommand == null)
            {
                // Running this command only re-checks the key length; the result is thrown away
                // and no close request is raised here.
                this._closeCommand = new RelayCommand((_) => ValidateLength(InstallKey));
            }

            return this._closeCommand;
        }
    }

    public ICommand ExportCommand
    {
        get
        {
            if (this._exportCommand == null)
            {
                // Export and import are enabled through their own predicates, which the
                // CommandManager re-evaluates on requery.
                this._exportCommand = new RelayCommand((_) => Export(), 
                    _ => this.CanExport());
            }

            return this._exportCommand;
        }
    }

    public ICommand ImportCommand
    {
        get
        {
            if (this._importCommand == null)
            {
                this._importCommand = new RelayCommand((_) => Import(),
                    _ => this.CanImport());
            }

            return this._importCommand;
        }
    }
    #endregion

    #region METHODS
    /// <summary>
    /// True when the key is as long as the install keys that the licence makes.
    /// </summary>
    public bool ValidateLength(string key)
    {
        return key != null && key.Length == ClientLicense.InstallKeyLength;
    }

    public bool CanExport()
    {
        return ValidateLength(InstallKey);
    }

    /// <summary>
    /// Saves the install key to a file the user picks, to be sent for a licence.
    /// </summary>
    public void Export()
    {
        string path = PickFile(new SaveFileDialog());
        if (path != null)
        {
            Export(path);
        }
    }

    internal void Export(string path)
    {
        File.WriteAllText(path, InstallKey);
    }

    public bool CanImport()
    {
        return ValidateLength(InstallKey);
    }

    /// <summary>
    /// Reads a licence file the user picks and unlocks with it; the window closes either way and
    /// Activated tells the answer.
    /// </summary>
    public void Import()
    {
        string path = PickFile(new OpenFileDialog());
        if (path != null)
        {
            Import(path);
        }
    }

    internal void Import(string path)
    {
        this._isActivated = _registration.Unlock(File.ReadAllText(path));
        OnPropertyChanged("Message");
        this._isWindowClosed = true;
        EventHandler handler = this._requestCloseEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    public bool IsWindowClosed()
    {
        return this._isWindowClosed;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedHandler(EventHandler handler)
    {
        this._requestCloseEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedHandler(EventHandler handler)
    {
        this._requestCloseEventHandler -= handler;
    }

    private static string PickFile(FileDialog dialog)
    {
        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }
    #endregion
}

#region RelayCommand
/// <summary>    
/// A command whose sole purpose is to relay its functionality to other objects by invoking delegates. 
/// The default return value for the CanExecute method is 'true'.
/// </summary>
public sealed class RelayCommand : ICommand
{
    #region Attributes
    /// <summary>
    /// The execute delegate is required; a null canExecute means the command is always enabled.
    /// </summary>
    private readonly Action<object> _execute;
    private readonly Predicate<object> _canExecute;
    #endregion // Attributes

    #region Constructors
    public RelayCommand(Action<object> execute)
        : this(execute, null)
    {
    }
    /// <summary>    
    /// Creates a new command.
    /// </summary>     
    /// <param name="execute">The  execution logic.</param>   
    /// <param name="canExecute">The execution status logic.</param> 
    public RelayCommand(Action<object> execute, Predicate<object> canExecute)
    {
        // Checked at construction, so a missing action fails here and not later when the command
        // is executed.
        if (execute == null)
            throw new ArgumentNullException("execute");

        _execute = execute;
        _canExecute = canExecute;
    }
    #endregion // Constructors

    #region ICommand Members
    [System.Diagnostics.DebuggerStepThrough]
    public bool CanExecute(object parameter)
    {
        return _canExecute == null ? true : _canExecute(parameter);
    }
    /// <summary>    
    /// Eventhandler that is associated with the CommandManager
    /// </summary> 
    public event EventHandler CanExecuteChanged
    {
        // Forwarding to RequerySuggested lets WPF re-evaluate CanExecute on input and focus
        // changes without any manual raising.
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }
    public void Execute(object parameter)
    {
        _execute(parameter);
    }
    #endregion // ICommand Members
}
#endregion // RelayCommand
