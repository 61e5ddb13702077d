/*
 * Hands TaskItem objects the style set in TaskItemStyle and returns null for any other item.
 */
using System.Windows.Controls;
using System.Windows;

namespace CustomScheduleItem
{
    public class ScheduleItemStyleSelector : StyleSelector
    {
        public ScheduleItemStyleSelector()
        {
        }

        public Style TaskItemStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Stays null for a null item or any non-TaskItem, so no style is chosen for them.
            Style style = null;
            if (item is TaskItem)
            {
                style = TaskItemStyle;
            }
            return style;
        }
    }
}
