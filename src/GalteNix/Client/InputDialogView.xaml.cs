/*
 * WPF window whose layout is defined in its paired XAML markup.
 */
using System.Windows;

namespace GalteNix.Client {
    
    /// <summary>
    /// InputDialogView
    /// </summary>
    public sealed partial class InputDialogView : Window {
        
        public InputDialogView() {
            // Without this call, the XAML-defined content is never loaded.
            InitializeComponent();
        }
    }
}
