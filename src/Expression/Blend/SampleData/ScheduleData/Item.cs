using System.ComponentModel;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.ScheduleData
{
// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class Item { }
#else

    public sealed class Item : System.ComponentModel.INotifyPropertyChanged
    {
        private string _EventTime = string.Empty;
        private bool _SoundChime;

        public string EventTime
        {
            get
            {
                return this._EventTime;
            }
            set
            {
                if (this._EventTime != value)
                {
                    this._EventTime = value;
                    this.OnPropertyChanged("EventTime");
                }
            }
        }

        public bool SoundChime
        {
            get
            {
                return this._SoundChime;
            }
            set
            {
                if (this._SoundChime != value)
                {
                    this._SoundChime = value;
                    this.OnPropertyChanged("SoundChime");
                }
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
    }
#endif
}
#endregion
