using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// Utility class for Common
/// </summary>
public static class UiHelpers
{
    /// <summary>
    /// Returns the item container holding source, or null when there is none or the match belongs
    /// to a nested ItemsControl.
    /// </summary>
    public static FrameworkElement 
        FindItemContainer
        (ItemsControl itemsControl, Visual source)
    {
        FrameworkElement result = null;
        if (itemsControl != null && source != null)
        { 
            // Only look for a container if the ItemsControl contains at least one item
            if (itemsControl.Items.Count >= 1)
            {
                // The first generated container serves as a sample to learn the container type;
                // null when it has not been generated yet.
                DependencyObject item =
                    itemsControl.ItemContainerGenerator.ContainerFromIndex(0);
                if (item != null)
                {
                    // Get the type of the item container.
                    Type itemType = item.GetType();

                    // find the visual child that is the template item 
                    result = FindAncestorOfType(itemType, source);

                    if (result != null && result.DataContext != null)
                    {
                        FrameworkElement resultCheck =
                            itemsControl.ItemContainerGenerator.ContainerFromItem(result.DataContext)
                                as FrameworkElement;
                        // An ancestor of the right type might belong to a different list; mapping
                        // its DataContext back through this generator confirms it is ours.
                        if (result != resultCheck)
                        {
                            result = null;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Walks up from source, including source itself, until it finds an instance of parentType;
    /// null when it reaches the root.
    /// </summary>
    public static FrameworkElement FindAncestorOfType(Type parentType, Visual source)
    {
        while (source != null && !parentType.IsInstanceOfType(source))
        {
            source = (Visual) VisualTreeHelper.GetParent(source);
        }

        return source as FrameworkElement;
    }

    /// <summary>
    /// Determines if the element is in a vertical orientationed container.
    /// </summary>
    public static bool IsInVerticalPanel(FrameworkElement element)
    {
        // Defaults to vertical when the element is null or its parent is neither a StackPanel nor
        // a WrapPanel.
        bool result = true;
        if (element != null)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            StackPanel stackPanel = parent as StackPanel;
            if (stackPanel != null)
            {
                result = (stackPanel.Orientation == Orientation.Vertical);
            }
            else
            {
                WrapPanel wrapPanel = parent as WrapPanel;
                if (wrapPanel != null)
                {
                    result = (wrapPanel.Orientation == Orientation.Vertical);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// A null element is ignored. The index must be valid for the target list, or Insert throws.
    /// </summary>
    public static void InsertItem(ItemsControl itemsControl, object element, int index)
    {
        if (element != null)
        {
            // get the ItemsSource of the ItemsControl
            System.Collections.IEnumerable itemsSouce = itemsControl.ItemsSource;

            // With no ItemsSource the items live directly in Items; when ItemsSource is bound,
            // Items is read-only, so the source list is changed instead.
            if (itemsSouce == null)
            {
                // if it's null then assume the data source is contained within the items collection
                itemsControl.Items.Insert(index, element);
            }
            else if (itemsSouce is System.Collections.IList)
            {
                ((System.Collections.IList)itemsSouce).Insert(index, element);
            }
            else
            {
                // try to get the type of the ItemsSource through reflection
                System.Type sourceType = itemsSouce.GetType();

                // Gets the method used to insert an element into the list.
                System.Type listInterface = sourceType.GetInterface("System.Collections.IList");

                // Can only reorder items if the item source is a list.
                if (listInterface != null)
                {
                    // Reached only for a source that implements IList but fails the is-check;
                    // GetMethod can be ambiguous when Insert is overloaded.
                    sourceType.GetMethod("Insert").Invoke(itemsSouce,
                                                          new object[]
                                                              {
                                                                  index,
                                                                  element
                                                              });
                }
            }
        } 
    }

    /// <summary>
    /// Returns the removed index, or -1 when the element is null or not found, so callers can
    /// reinsert at the same position.
    /// </summary>
    public static int RemoveItem(ItemsControl itemsControl, object element)
    {
        int index = -1;
        // Only perform the remove operation if the itemToRemove is valid
        if (element != null)
        {
            // Items indexes follow the source order only when no sort or filter view is applied, so
            // a bound list is searched by its own index below.
            index = itemsControl.Items.IndexOf(element);
            if (index != -1)
            {
                // get the ItemsSource of the ItemsControl
                System.Collections.IEnumerable itemsSouce = itemsControl.ItemsSource;

                if (itemsSouce == null)
                {
                    itemsControl.Items.RemoveAt(index);
                }
                else if (itemsSouce is System.Collections.IList)
                {
                    index = ((System.Collections.IList) itemsSouce).IndexOf(element);
                    ((System.Collections.IList) itemsSouce).RemoveAt(index);
                }
                else
                {
                    // try to get the type of the ItemsSource through reflection
                    System.Type sourceType = itemsSouce.GetType();

                    // Gets the method used to remove an element into the list.
                    System.Type listInterface = sourceType.GetInterface("System.Collections.IList");

                    // Can only reorder items if the item source is a list.
                    if (listInterface != null)
                    {
                        sourceType.GetMethod("RemoveAt").Invoke(itemsSouce, new object[] {index});
                    }
                }
            }
        }

        return index;
    }

    /// <summary>
    /// determines if the data item should be inserted before or after it's 
    /// container (item or data template)
    /// </summary>
    /// <param name="offset">offset location of the mouse</param>
    public static bool IsInFirstHalf(FrameworkElement elementDraggedFrom, Point offset, bool isVertical)
    {
        bool result;
        if (isVertical)
        {
            // Example: for an item 40 high, a Y offset of 19 lands in the first half and 20 does
            // not.
            result = offset.Y < (elementDraggedFrom.ActualHeight / 2);
        }
        else
        {
            result = offset.X < (elementDraggedFrom.ActualWidth / 2);
        }

        return result;
    }

    /// <summary>
    /// Check if the user has performed a drag operation 
    /// by dragging the mouse more than the system's minimum
    /// drag distance.
    /// </summary>
    public static bool IsDragDistanceExceeded(Point start, Point end)
    {
        // Either axis alone reaching the system minimum counts as a drag.
        return (Math.Abs(end.X - start.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(end.Y - start.Y) >= SystemParameters.MinimumVerticalDragDistance);
    }

    /// <summary>
    /// Converts a 12-hour value to a two-digit 24-hour string; values above 12 are returned
    /// unchanged and non-numbers throw.
    /// </summary>
    public static string FormatHour(string hour, bool isPM)
    {
        if (!string.IsNullOrEmpty(hour))
        {
            int time = Int32.Parse(hour);
            if (time <= 12)
            {
                if (time == 12 && !isPM)
                {
                    // 12 AM becomes 00.
                    time = 0;
                }
                if (isPM)
                {
                    time += 12;
                    // Example: 3 PM gives 15, while 12 PM gives 24 and is folded back to 12.
                    time = time == 24 ? 12 : time;
                }
                hour = time.ToString().PadLeft(2, '0');
            }
        }

        return hour;
    }
}
