using System.ComponentModel;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.SampleScheduleData
{
// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class EventItem { }
#else

    public sealed class EventItem : System.ComponentModel.INotifyPropertyChanged
    {
        private string _EventName = string.Empty;
        private bool _Sunday;
        private bool _Monday;
        private string _RandomSummary = string.Empty;
        private EventSettings _Songs = new EventSettings();

        public string GetEventName()
        {
            return this._EventName;
        }

        public void SetEventName(string value)
        {
            if (this._EventName != value)
            {
                this._EventName = value;
                this.RaisePropertyChanged("EventName");
            }
        }

        public bool GetSunday()
        {
            return this._Sunday;
        }

        public void SetSunday(bool value)
        {
            if (this._Sunday != value)
            {
                this._Sunday = value;
                this.RaisePropertyChanged("Sunday");
            }
        }

        public bool GetMonday()
        {
            return this._Monday;
        }

        public void SetMonday(bool value)
        {
            if (this._Monday != value)
            {
                this._Monday = value;
                this.RaisePropertyChanged("Monday");
            }
        }

        public string RandomSummary
        {
            get
            {
                return this._RandomSummary;
            }
            set
            {
                if (this._RandomSummary != value)
                {
                    this._RandomSummary = value;
                    this.RaisePropertyChanged("RandomSummary");
                }
            }
        }

        public EventSettings GetSongs()
        {
            return this._Songs;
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
