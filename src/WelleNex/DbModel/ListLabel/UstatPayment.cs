/*
 * Bundles four payment lists, each built by a static factory from the same date range, customer
 * and print type, together with the customer's Land and Ort values.
 */
using System;
using System.Collections.Generic;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatPayment
    {

        public UstatPayment(DateTime? von, DateTime? bis, Customer customer, Distributor distributor, Carrier carrier, PrintViewPrintType type)
        {


            ZahlungenOffen = UstatPaymentOP.CreatePaymentOP(von, bis, customer, type);
            ZahlungenEingang = UstatPaymentIncome.CreatePaymentIncome(von, bis, customer, type);
            // Only the outgoing list also receives the distributor and carrier.
            ZahlungenAusgang = UstatPaymentOutgoing.CreatePaymentOutgoing(von, bis, customer, distributor, carrier, type);
            ZahlungenKasse = UstatPaymentPos.CreatePaymentPos(von, bis, customer, type);
            // A null customer is still passed to every factory above, but here it yields empty
            // strings instead of throwing.
            Land = customer != null ? customer.Land : string.Empty;
            Ort = customer != null ? customer.Ort : string.Empty;

        }

        public List<UstatPaymentOP> ZahlungenOffen { get; set; }
        public List<UstatPaymentIncome> ZahlungenEingang { get; set; }
        public List<UstatPaymentOutgoing> ZahlungenAusgang { get; set; }
        public List<UstatPaymentPos> ZahlungenKasse { get; set; }
        public string Land { get; set; }
        public string Ort { get; set; }
    }
}
