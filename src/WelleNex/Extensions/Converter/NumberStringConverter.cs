using System;
using System.Globalization;
using System.Windows.Data;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions.Converter
{
    /// <summary>
    /// Zeigt eine Nummer (NumberString, z.B. den Betreff eines Dokuments) als Text und macht aus dem eingegebenen Text wieder eine.
    /// </summary>
    [ValueConversion(typeof(NumberString), typeof(string))]
    public class NumberStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            var nummer = value as NumberString;
            return nummer != null ? nummer.Value : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            return new NumberString(value as string);
        }
    }
}
