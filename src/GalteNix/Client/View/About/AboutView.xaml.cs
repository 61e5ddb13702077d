/*
 * Fills the About window's text from a LicenseInfo found in DataContext and closes it when OK is
 * clicked.
 */
using System.Windows;

namespace GalteNix.Client.View.About
{
    public sealed partial class AboutView : Window
    {
        public AboutView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The key, customer and install count of the LicenseInfo given as DataContext.
        /// </summary>
        private void OnLicenseChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LicenseInfo info = this.DataContext as LicenseInfo;
            // A DataContext that isn't a LicenseInfo leaves both text blocks as they were.
            if (info != null)
            {
                // Builds three newline-separated lines, each pairing GetResourceText43,
                // GetResourceText10 or GetResourceText09 with the key, customer name or install
                // count, in that order.
                this.DescriptionTextBlock.Text = string.Format("{0} {1}\n{2} {3}\n{4} {5}",
                    info.GetResourceText43(), info.Key,
                    info.GetResourceText10(), info.GetCustomerName(),
                    info.GetResourceText09(), info.GetInstallCount());
                this.CopyrightTextBlock.Text = info.GetResourceText34();
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
