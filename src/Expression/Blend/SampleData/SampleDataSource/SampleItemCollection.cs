/*
 * A list of Item entries that notifies bindings whenever it changes.
 */
using System.Collections.ObjectModel;

namespace Expression.Blend.SampleData.SampleDataSource
{
    public sealed class SampleItemCollection : ObservableCollection<Item>
    {
    }
}
