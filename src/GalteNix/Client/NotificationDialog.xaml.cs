using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// A question to confirm; the caller sets its title and its Message text.
    /// </summary>
    public sealed partial class NotificationDialog : Window
    {
        public NotificationDialog()
        {
            this.InitializeComponent();
        }
    }
}
