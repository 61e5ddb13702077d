using System.ComponentModel;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.SampleScheduleData
{
// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class SelectedSongsItem { }
#else

    public sealed class SelectedSongsItem : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Title = string.Empty;

        public string GetTitle()
        {
            return this._Title;
        }

        public void SetTitle(string value)
        {
            if (this._Title != value)
            {
                this._Title = value;
                this.RaisePropertyChanged("Title");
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
