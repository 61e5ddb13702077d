/*
 * Switches among one-time, daily, weekly, monthly and recurring tabs. Each Checked handler selects
 * its own tab and hides RecurrenceOptions only for the one-time choice, showing it for the other
 * four. No state is kept, so the handler that ran last decides the selected tab.
 */
using System.Windows;

namespace GalteNix.Client
{

    public sealed partial class RecurrenceDialog_backup : Window
    {
        public RecurrenceDialog_backup()
        {
            this.InitializeComponent();
        }

        private void btnOnce_Checked(object sender, RoutedEventArgs e)
        {
            this.OnceTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Hidden;
        }

        private void btnDaily_Checked(object sender, RoutedEventArgs e)
        {
            this.DailyTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Visible;
        }

        private void btnWeekly_Checked(object sender, RoutedEventArgs e)
        {
            this.WeeklyTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Visible;
        }

        private void btnMonthly_Checked(object sender, RoutedEventArgs e)
        {
            this.MonthlyTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// RecurringTab is a fifth tab, separate from the daily, weekly and monthly tabs.
        /// </summary>
        private void btnCycle_Checked(object sender, RoutedEventArgs e)
        {
            this.RecurringTab.IsSelected = true;
            this.RecurrenceOptions.Visibility = Visibility.Visible;
        }
    }
}
