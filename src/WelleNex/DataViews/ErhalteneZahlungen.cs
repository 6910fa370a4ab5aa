/*
 * Extends a payment with its invoice's subject and gross total, and lists the payments booked to
 * the same invoice.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DataViews
{
    public class ErhalteneZahlungen : Payment
    {
        public NumberString BetreffDerRechnung { get; set; }

        public decimal RechnungsSummeBrutto { get; set; }

        public IEnumerable<Payment> GetErhalteneZahlungen()
        {
            int idRechnung = ID_DokumentRechnung;

            // Filters the shared payment table by invoice ID, so an empty list results when no
            // stored payment matches.
            ObservableCollection<Payment> list = new ObservableCollection<Payment>(DbModel.StaticTables.Payments.Collection.Where(payment => payment.ID_DokumentRechnung == idRechnung));

            return new ObservableCollection<Payment>(list);
        }
    }
}
