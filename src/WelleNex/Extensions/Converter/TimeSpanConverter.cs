/*
 * Shows a TimeSpan through CommonCode.to_DateTime and turns an edited DateTime back into a
 * TimeSpan.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WelleNex.Extensions.Converter
{
    public class TimeSpanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            if (value == null)
                return "";

            var val = (TimeSpan)value;
            return CommonCode.to_DateTime(val);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            if (value == null)
                return 0;

            var val = (DateTime)value;
            // The date and seconds are dropped, so 14:30:45 on any day becomes 14:30:00.
            var times = new TimeSpan(val.Hour, val.Minute, 0);
            return times;
        }
    }
}
