using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// Offline registration over LicenseViewModel: the key goes out in a file, the licence comes back in one.
    /// </summary>
    public sealed partial class OfflineRegistrationDialog : Window
    {
        public OfflineRegistrationDialog()
        {
            this.InitializeComponent();
        }
    }
}
