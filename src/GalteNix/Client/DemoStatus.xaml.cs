using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// The answer to a demo request, over NotificationViewModel.
    /// </summary>
    public sealed partial class DemoStatus : Window
    {
        public DemoStatus()
        {
            this.InitializeComponent();
        }
    }
}
