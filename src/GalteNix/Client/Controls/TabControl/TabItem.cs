namespace GalteNix.Client.Controls.TabControl
{
    /// <summary>
    /// The tab items that the tab event arguments carry.
    /// </summary>
    public class TabItem : System.Windows.Controls.TabItem
    {
    }

    /// <summary>
    /// The panel holding the tab headers, found by VisualTreeHelpers.FindTabPanel.
    /// </summary>
    public class TabPanel : System.Windows.Controls.Primitives.TabPanel
    {
    }
}
