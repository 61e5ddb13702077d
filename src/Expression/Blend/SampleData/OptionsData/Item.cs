using System.ComponentModel;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.OptionsData
{
// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class Item { }
#else

    public sealed class Item : System.ComponentModel.INotifyPropertyChanged
    {
        private bool _Enabled;
        private string _Details = string.Empty;

        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                if (this._Enabled != value)
                {
                    this._Enabled = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }

        public string Details
        {
            get
            {
                return this._Details;
            }
            set
            {
                if (this._Details != value)
                {
                    this._Details = value;
                    this.RaisePropertyChanged("Details");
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
