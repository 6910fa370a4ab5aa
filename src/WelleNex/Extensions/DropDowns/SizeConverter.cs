/*
 * Offsets a bound double by the parameter, subtracting toward the target and adding back, so the
 * two directions cancel.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WelleNex.Extensions.DropDowns
{
    public class SizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            if (value == null)
                return null;

            // The value and the parameter must both be boxed doubles; a XAML string parameter
            // fails the cast. For example, 200 with 10 gives 190.
            var newval = (double)value - (double) parameter;
            return newval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            if (value == null)
                return null;

            var newval = (double)value + (double)parameter;
            return newval;
        }
    }
}
