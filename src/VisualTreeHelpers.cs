using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

using GalteNix.Client.Controls.TabControl;

/// <summary>
/// Helper methods for walking and copying WPF visual trees.
/// </summary>
internal sealed class VisualTreeHelpers
{
    /// <summary>
    /// Finds the nearest ancestor of the given type.
    /// </summary>
    /// <typeparam name="T">The type of the ancestor.</typeparam>
    /// <param name="element">The element to start from.</param>
    /// <returns>The ancestor, or null if there is none.</returns>
    public static T FindAncestor<T>(DependencyObject element) where T : DependencyObject
    {
        // Only the visual tree is walked, so logical-only parents are not found. The start element
        // itself is never returned even if it matches.
        DependencyObject parent = VisualTreeHelper.GetParent(element);

        while (parent != null)
        {
            T ancestor = parent as T;
            if (ancestor != null)
            {
                return ancestor;
            }

            parent = VisualTreeHelper.GetParent(parent);
        }

        return default(T);
    }

    /// <summary>
    /// Finds the first <see cref="TabPanel"/> below the given visual.
    /// </summary>
    /// <param name="visual">The visual to search.</param>
    /// <returns>The tab panel, or null if there is none.</returns>
    public static TabPanel FindTabPanel(Visual visual)
    {
        if (visual == null)
        {
            return null;
        }

        // Depth-first pre-order: the first TabPanel found in child order wins, before any sibling
        // later in the order is examined.
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
        {
            Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
            if (child != null)
            {
                TabPanel tabPanel = child as TabPanel;
                if (tabPanel != null)
                {
                    return tabPanel;
                }

                TabPanel found = FindTabPanel(child);
                if (found != null)
                {
                    return found;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Creates a deep copy of an object by writing it to XAML and reading it back.
    /// </summary>
    /// <param name="source">The object to copy.</param>
    /// <returns>The copy.</returns>
    public static object CloneViaXaml(object source)
    {
        string xaml = XamlWriter.Save(source);
        XmlTextReader reader = new XmlTextReader(new StringReader(xaml));
        // DTD processing is prohibited so the reader refuses DOCTYPE content while reading the
        // XAML back.
        reader.DtdProcessing = DtdProcessing.Prohibit;
        // Only state that XamlWriter can serialise survives; event handlers and bindings are not
        // carried over to the copy.
        return XamlReader.Load(reader);
    }
}
