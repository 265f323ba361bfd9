using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;

namespace SilverlightApplication1
{
    /// <summary>
    /// Converter to convert the Boolean to a ToggleState that is used to show the 
    /// state of the tri-state checkbox for the RadTreeView in this example.
    /// </summary>
    public class CheckStateConverter : IValueConverter
    {

        /// <summary>
        /// Never produces Indeterminate.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value must be a boxed bool; null or any other type makes the cast throw.
            bool isChecked = (bool)value;
            if (isChecked)
            {
                return ToggleState.On;
            }
            else
            {
                return ToggleState.Off;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only On converts to true; Off and Indeterminate both become false.
            ToggleState state = (ToggleState)value;

            if (state == ToggleState.On)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
