/*
 * A list of Song items that notifies bindings whenever it changes.
 */
using System.Collections.ObjectModel;

namespace Expression.Blend.SampleData.LibraryData
{
    public sealed class SongList : ObservableCollection<Song>
    {
    }
}
