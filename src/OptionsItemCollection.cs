/*
 * An observable list of Item entries that notifies bindings when changed.
 */
using System.Collections.ObjectModel;
using Expression.Blend.SampleData.OptionsData;

public sealed class OptionsItemCollection : ObservableCollection<Item>
{
    public OptionsItemCollection()
    {
    }
}
