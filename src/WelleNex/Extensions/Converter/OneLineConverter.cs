/*
 * Flattens multi-line text to a single line, applying the same flattening in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WelleNex.Extensions.Converter
{
    public class OneLineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            return ConvertStringToOneLiner((string) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            return ConvertStringToOneLiner((string) value);
        }

        private static string ConvertStringToOneLiner(string value)
        {
            if (value == null)
            {
                return String.Empty;
            }

            // Only the platform newline splits lines, so a lone "\n" stays on Windows. Empty lines
            // are dropped, so "a\r\n\r\nb" becomes "a b".
            string[] lines = value.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            return String.Join(" ", lines);
        }
    }
}
