using System;
using System.ComponentModel;
using System.Windows;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.SampleDataSource
{
    using System; 

// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class SampleDataSource { }
#else

    public sealed class SampleDataSource : System.ComponentModel.INotifyPropertyChanged
    {
        private SampleItemCollection _Collection = new SampleItemCollection();

        public SampleDataSource()
        {
            try
            {
                Uri resourceUri = new Uri("/Resources/SampleData/SampleDataSource/SampleDataSource.xaml", UriKind.Relative);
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
        protected void RaisePropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public SampleItemCollection Collection
        {
            get
            {
                return this._Collection;
            }
        }
    }
#endif
}
#endregion
