/*
 * Switches the dialog between a one-time view and a recurring view. Each radio handler selects its
 * tab and hides or shows RecurrenceOptions, and OnFormChanged applies the same two states from a
 * RecurrenceFormViewModel taken from DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteNix.Client
{

    public sealed partial class RecurrenceDialog : Window
    {
        public RecurrenceDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reassigned on each OnFormChanged call, and null whenever DataContext isn't a
        /// RecurrenceFormViewModel.
        /// </summary>
        RecurrenceFormViewModel form;

        private void btnOnce_Checked(object sender, RoutedEventArgs e)
        {
            this.OnceTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Hidden;
        }

        private void btnCycle_Checked(object sender, RoutedEventArgs e)
        {
            this.RecurringTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Visible;
        }

        private void OnFormChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast means a DataContext of another type, or a null RecurInfo, leaves the
            // controls unchanged instead of throwing.
            this.form = this.DataContext as RecurrenceFormViewModel;
            if (this.form != null && this.form.RecurInfo != null)
            {
                if (this.form.RecurInfo.IsOncePattern)
                {
                    this.OnceRadio.IsChecked = true;
                    this.OnceTab.IsSelected = true;
                    this.RecurrenceOptions.Visibility = Visibility.Hidden;
                    // Returns early so the recurring state below isn't also applied.
                    return;
                }

                this.RecurringRadio.IsChecked = true;
                this.RecurringTab.IsSelected = true;
                this.RecurrenceOptions.Visibility = Visibility.Visible;
            }
        }
    }
}
