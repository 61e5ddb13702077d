using System;
using System.ComponentModel;
using System.Windows;

#region VSIX Generation Preview : SampleData
namespace Expression.Blend.SampleData.SampleScheduleData
{
    using System; 

// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class SampleScheduleData { }
#else

    public sealed class SampleScheduleData : System.ComponentModel.INotifyPropertyChanged
    {
        private EventCollection _Schedules = new EventCollection();

        public SampleScheduleData()
        {
            try
            {
                Uri resourceUri = new Uri("Resources/SampleData/SampleScheduleData/SampleScheduleData.xaml", UriKind.Relative);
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

        public EventCollection GetSchedules()
        {
            return this._Schedules;
        }
    }
#endif
}
#endregion
