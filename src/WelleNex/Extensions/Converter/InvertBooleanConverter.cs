/*
 * Negates a truthy value for WPF bindings and accepts bool, string and int sources. ConvertBack
 * repeats Convert exactly, so two-way bindings invert in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WelleNex.Extensions.Converter
{
    /// <summary>
    /// The attribute declares bool to bool, but strings and ints are also handled below.
    /// </summary>
    [ValueConversion(typeof (bool), typeof (bool))]
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            if (value is bool)
                return !((bool) value);
            if (value is string)
            {
                //If value is false or true
                bool result;
                var isBool = bool.TryParse((string) value, out result);
                if (isBool) return !result;

                //If string is 0 or 1
                result = (string) value == "1" ? true : false;
                return !result;
            }
            if (value is int)
            {
                // Only 1 counts as true: 1 gives false, while 0, 2 or -1 give true.
                if ((int) value == 1)
                    return false;
                return true;
            }
            // Null and every other type give false here, not true.
            return false;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            if (value is bool)
                return !((bool) value);
            if (value is string)
            {
                //If value is false or true
                bool result;
                var isBool = bool.TryParse((string)value, out result);
                if (isBool) return !result;

                //If string is 0 or 1
                result = (string) value == "1" ? true : false;
                return !result;
            }
            if (value is int)
            {
                if ((int)value == 1)
                    return false;
                return true;
            }
            return false;
        }
    }
}
