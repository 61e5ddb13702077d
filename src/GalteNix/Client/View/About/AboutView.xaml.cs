using System.Windows;

namespace GalteNix.Client.View.About
{
    public sealed partial class AboutView : Window
    {
        public AboutView()
        {
            this.InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Close on the OK button; the window is NoResize, so this is its only in-content way
            // out.
            this.Close();
        }
    }
}
