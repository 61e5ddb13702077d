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
    /// Only read through DisplayName; nothing in this class assigns it, so it stays null unless a
    /// subclass overrides the property.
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
    #endregion
}
