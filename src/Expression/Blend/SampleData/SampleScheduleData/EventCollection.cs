/*
 * A list of EventItem entries that notifies bindings whenever it changes.
 */
using System.Collections.ObjectModel;

namespace Expression.Blend.SampleData.SampleScheduleData
{
    public sealed class EventCollection : ObservableCollection<EventItem>
    {
    }
}
