/*
 * Maps the money direction codes 0, 1 and 2 to localized texts and back, for a two-way binding.
 * Both directions compare against the same Strings resources.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.Ausgaben
{
    [ValueConversion(typeof(int), typeof(String))]
    public class RichtungsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo cultureBindingHelper)
        {
            // The unboxing cast throws when value is null or not a boxed int.
            var richtung = (int)value;
            switch (richtung)
            {
                case 0:
                    return Strings.ICH_ZAHLE_DEN_BETRAG;
                case 1:
                    return Strings.ICH_ERHALTE_DEN_BETRAG;
                case 2:
                    return Strings.KEIN_GELDVERKEHR;
            }

            // Codes other than 0 to 2 show as empty text.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo cultureBindingHelper)
        {
            var wert = (string)value;
            if (Strings.ICH_ZAHLE_DEN_BETRAG == wert)
            {
                return 0;
            }
            if (Strings.ICH_ERHALTE_DEN_BETRAG == wert)
            {
                return 1;
            }
            if (Strings.KEIN_GELDVERKEHR == wert)
            {
                return 2;
            }

            // Text matching no resource gives -1 rather than an exception.
            return -1;
        }

    }
}
