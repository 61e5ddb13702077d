/*
 * Event argument types: two carry a TabItem fixed when built, one of them adding the Cancel flag
 * of CancelEventArgs, and the third carries a settable Content object.
 */
using System.ComponentModel;
using GalteNix.Client.Controls.TabControl;

public sealed class TabItemEventArgs : System.EventArgs
{
    #region FIELDS
    private TabItem _tabItem;
    #endregion

    #region CTOR
    public TabItemEventArgs(TabItem tabItem)
    {
        this._tabItem = tabItem;
    }
    #endregion

    #region METHODS
    public TabItem GetTabItem()
    {
        return this._tabItem;
    }
    #endregion
}

/// <summary>
/// Handlers can set the inherited Cancel flag; what it stops depends on the code raising the event.
/// </summary>
public sealed class TabItemCancelEventArgs : CancelEventArgs
{
    #region FIELDS
    private TabItem _tabItem;
    #endregion

    #region CTOR
    public TabItemCancelEventArgs(TabItem tabItem)
    {
        this._tabItem = tabItem;
    }
    #endregion

    #region METHODS
    public TabItem GetTabItem()
    {
        return this._tabItem;
    }
    #endregion
}

public sealed class ContentEventArgs : System.EventArgs
{
    #region PROPERTIES
    public object Content { get; set; }
    #endregion
}
