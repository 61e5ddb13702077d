/*
 * Chooses a data template for each schedule item from three settable template properties by
 * testing the item's runtime type, and returns null when no type matches.
 */
using System.Windows.Controls;
using System.Windows;

namespace CustomScheduleItem
{
    public class ScheduleItemTemplateSelector : DataTemplateSelector
    {
        public ScheduleItemTemplateSelector()
        {
        }

        public DataTemplate MeetingItemTemplate { get; set; }
        public DataTemplate TaskItemTemplate { get; set; }
        public DataTemplate MediaItemTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            // The checks run in order and the first match wins, so a SpeakerScheduleItem or
            // TaskItem that also derives from NamedScheduleItem still gets its own template.
            if (item is SpeakerScheduleItem)
            {
                dataTemplate = MeetingItemTemplate;
            }
            else if (item is TaskItem)
            {
                dataTemplate = TaskItemTemplate;
            }
            else if (item is NamedScheduleItem)
            {
                // Reached only by items that are neither SpeakerScheduleItem nor TaskItem.
                dataTemplate = MediaItemTemplate;
            }

            return dataTemplate;
        }
    }
}
