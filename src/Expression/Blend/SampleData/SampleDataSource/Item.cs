using System.ComponentModel;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.SampleDataSource
{
// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class Item { }
#else

    public sealed class Item : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Title = string.Empty;
        private double _Duration;

        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if (this._Title != value)
                {
                    this._Title = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }

        public double Duration
        {
            get
            {
                return this._Duration;
            }
            set
            {
                if (this._Duration != value)
                {
                    this._Duration = value;
                    this.RaisePropertyChanged("Duration");
                }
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
    }
#endif
}
#endregion
