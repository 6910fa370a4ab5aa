/*
 * Turns an incoming invoice into the display name of whoever issued it, for one-way WPF bindings;
 * ConvertBack is not supported. Convert passes its value to the static ConvertRechnungssteller,
 * which code can also call directly. That method takes the stored issuer text first. Otherwise it
 * looks up carrier, customer and distributor, in that order, in the shared StaticTables
 * collections, and returns the first match's ToString().
 */
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;

namespace WelleNex.Apps.Ausgaben
{
    [ValueConversion(typeof(Eingangsrechnung), typeof(String))]
    public class RechnungsstellerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo cultureBindingHelper)
        {
            return ConvertRechnungssteller(value as Eingangsrechnung);
        }
        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo cultureBindingHelper)
        {
            throw new NotSupportedException();
        }
        public static string ConvertRechnungssteller(Eingangsrechnung eingangsrechnung)
        {
            // A value that is not an Eingangsrechnung also arrives here as null, because of the
            // "as" cast in Convert.
            if (eingangsrechnung == null)
            {
                return "";
            }

            // Stored text wins even when IDs are set.
            if (!String.IsNullOrEmpty(eingangsrechnung.Rechnungssteller))
            {
                return eingangsrechnung.Rechnungssteller;
            }
            // IDs of zero or below count as unset, and a set ID with no matching row falls through
            // to the next kind.
            if (eingangsrechnung.ID_Carrier > 0)
            {
                var carrier = StaticTables.Carriers.Collection.FirstOrDefault(carriers => carriers.ID == eingangsrechnung.ID_Carrier);
                if (carrier != null)
                {
                    return carrier.ToString();
                }
            }
            if (eingangsrechnung.ID_Customer > 0)
            {
                var customer = StaticTables.Customers.Collection.FirstOrDefault(customers => customers.ID == eingangsrechnung.ID_Customer);
                if (customer != null)
                {
                    return customer.ToString();
                }
            }
            if (eingangsrechnung.ID_Distributor > 0)
            {
                var distributor = StaticTables.Distributors.Collection.FirstOrDefault(distributors => distributors.ID == eingangsrechnung.ID_Distributor);
                if (distributor != null)
                {
                    return distributor.ToString();
                }
            }

            // No text and no resolvable ID gives an empty string.
            return "";
        }

    }
}
