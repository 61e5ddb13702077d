/*
 * The window's code-behind only calls InitializeComponent to build its XAML content.
 */
using System.Windows;

namespace GalteNix.Client
{
    public sealed partial class RegistrationSelector : Window
    {
        public RegistrationSelector()
        {
            this.InitializeComponent();
        }
    }
}
