/*
 * A list of Item entries that notifies bindings whenever it changes.
 */
using System.Collections.ObjectModel;

namespace Expression.Blend.SampleData.ScheduleData
{
    public sealed class ScheduleItemCollection : ObservableCollection<Item>
    {
    }
}
