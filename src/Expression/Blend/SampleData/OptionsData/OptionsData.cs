using System;
using System.ComponentModel;
using System.Windows;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.OptionsData
{
    using System; 

// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class OptionsData { }
#else

    public sealed class OptionsData : System.ComponentModel.INotifyPropertyChanged
    {
        private OptionsItemCollection _OptionsCollection = new OptionsItemCollection();

        public OptionsData()
        {
            try
            {
                Uri resourceUri = new Uri("/Resources/SampleData/OptionsData/OptionsData.xaml", UriKind.Relative);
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

        public OptionsItemCollection Collection
        {
            get
            {
                return this._OptionsCollection;
            }
        }
    }
#endif
}
#endregion
