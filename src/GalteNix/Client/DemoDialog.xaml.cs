using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// The demo request over DemoRequestViewModel.
    /// </summary>
    public sealed partial class DemoDialog : Window
    {
        public DemoDialog()
        {
            this.InitializeComponent();
        }
    }
}
