using System;
using System.ComponentModel;
using System.Windows;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.LibraryData
{
    using System; 

// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class Library { }
#else

    public sealed class Library : System.ComponentModel.INotifyPropertyChanged
    {
        private SongList _SongCollection = new SongList();

        public Library()
        {
            try
            {
                Uri resourceUri = new Uri("Resources/SampleData/LibraryData/Library.xaml", UriKind.Relative);
                if (Application.GetResourceStream(resourceUri) != null)
                {
                    Application.LoadComponent(this, resourceUri);
                }
            }
            catch (Exception)
            {
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public SongList SongCollection
        {
            get
            {
                return this._SongCollection;
            }
        }
    }
#endif
}
#endregion
