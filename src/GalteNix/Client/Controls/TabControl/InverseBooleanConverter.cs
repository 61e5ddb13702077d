using System;
using System.Windows.Data;
using System.Windows;

namespace GalteNix.Client.Controls.TabControl
{
    /// <summary>
    /// This maps true to Collapsed and false to Visible, so an element is hidden while the bound
    /// flag is set.
    /// </summary>
    sealed class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert an object to a boolean and reverse that result
        /// </summary>
        /// <param name="value">value to be converted</param>
        /// <param name="targetType">target type of converter</param>
        /// <param name="parameter">converter parameter</param>
        /// <param name="culture">Culture to be used</param>
        /// <returns>returned object</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a boolean counts as false and gives Visible.
            bool val = false;
            if (value is Boolean)
                val = (bool)value;
            else if (value is bool?)
                val = ((bool?)value).Value;

            return val ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Convert an object back to a binary object
        /// </summary>
        /// <param name="value">value to be converted back</param>
        /// <param name="targetType">target type of converter</param>
        /// <param name="parameter">converter parameter</param>
        /// <param name="culture">Culture to be used</param>
        /// <returns>returned object</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Collapsed maps back to true. Visible and Hidden both map back to false.
            return value is Visibility && (Visibility)value == Visibility.Collapsed;
        }

        #endregion
    }
}
