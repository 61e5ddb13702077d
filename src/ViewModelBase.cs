using System;
using System.ComponentModel;

/// <summary>
/// Base class for all ViewModel classes in the application.
/// It provides support for property change notifications and 
/// has a DisplayName property.  This class is abstract.
/// </summary>
public abstract partial class ViewModelBase : INotifyPropertyChanged, IDisposable
{
    #region FIELDS
    /// <summary>
    /// Read through DisplayName and assigned by SetDisplayName; it stays null until a subclass sets it.
    /// </summary>
    private string _displayName;
    #endregion

    #region CTOR
    #endregion

    #region PROPERTIES
    public event PropertyChangedEventHandler PropertyChanged;

    #region DisplayName
    /// <summary>
    /// Returns the user-friendly name of this object.
    /// Child classes can override it to determine the value on-demand.
    /// </summary>
    public virtual string DisplayName
    {
        get
        {
            return this._displayName;
        }
    }
    #endregion

    /// <summary>
    /// A caption that an owner such as ActionItem gives this object.
    /// </summary>
    public string Text { get; set; }
    #endregion

    #region METHODS
    /// <summary>
    /// Dispose does no work of its own and defers to OnDispose, so subclasses release resources by
    /// overriding that hook.
    /// </summary>
    public void Dispose()
    {
        this.OnDispose();
    }
    #endregion

    #region PROTECTED
    protected virtual void OnDispose()
    {
    }

    protected virtual void SetDisplayName(string value)
    {
        this._displayName = value;
        this.OnPropertyChanged("DisplayName");
    }

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler handler = this.PropertyChanged;
        if (handler != null)
        {
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    #endregion
}
