using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// Online registration over RegistrationViewModel.
    /// </summary>
    public sealed partial class RegistrationDialog : Window
    {
        public RegistrationDialog()
        {
            this.InitializeComponent();
        }
    }
}
