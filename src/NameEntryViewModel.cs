using System;
using System.ComponentModel;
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
            // Assigning an equal string returns early, so bindings get no redundant change
            // notification.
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
                // The OK button's enabled state follows CanOk, which is re-queried whenever the
                // CommandManager suggests it.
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
                // Cancel has no predicate, so it can always run.
                this._cancelCommand = new RelayCommand((_) => Cancel());
            }

            return this._cancelCommand;
        }
    }
    #endregion
}
