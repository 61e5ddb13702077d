using System.ComponentModel;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.LibraryData
{
// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class Song { }
#else

    public sealed class Song : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name = string.Empty;
        private string _Album = string.Empty;
        private string _Title = string.Empty;
        private string _Genre = string.Empty;
        private Duration _Duration = new Duration();
        private bool _Missing;

        public string GetName()
        {
            return this._Name;
        }

        public void SetName(string value)
        {
            if (this._Name != value)
            {
                this._Name = value;
                this.RaisePropertyChanged("Name");
            }
        }

        public string Album
        {
            get
            {
                return this._Album;
            }
            set
            {
                if (this._Album != value)
                {
                    this._Album = value;
                    this.RaisePropertyChanged("Album");
                }
            }
        }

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

        public string Genre
        {
            get
            {
                return this._Genre;
            }
            set
            {
                if (this._Genre != value)
                {
                    this._Genre = value;
                    this.RaisePropertyChanged("Genre");
                }
            }
        }

        public Duration Duration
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

        public bool Missing
        {
            get
            {
                return this._Missing;
            }
            set
            {
                if (this._Missing != value)
                {
                    this._Missing = value;
                    this.RaisePropertyChanged("Missing");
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
