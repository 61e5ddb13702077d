using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// The main window over MainWindowViewModel: its actions as a menu, its workspaces as tabs.
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }
    }
}
