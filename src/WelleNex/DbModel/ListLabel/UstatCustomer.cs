/*
 * Gathers four customer statistics lists for one date range and print type: best customers limited
 * by top and customer group, single-customer figures, customer-group figures and articles per
 * customer. The optional customer goes only to the single-customer and articles-per-customer
 * lists, and the group only to the best-customer and group lists.
 */
using System;
using System.Collections.Generic;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatCustomer
    {
        public UstatCustomer(DateTime? von, DateTime? bis, int top, string kundengruppe,PrintViewPrintType type , Customer customer = null)
        {
            KundeBeste = UstatCustomerBest.CreateUstatCustomerBest(von, bis, top, kundengruppe, type);
            KundeEinzeln = UstatCustomerEinzeln.CreateUstatCustomerEinzeln(von, bis, type, customer);
            KundeGruppe = UstatCustomerGroup.CreateUstatCustomerGroup(von, bis, type, kundengruppe);
            ArtikelProKunde = UstatCustomerArtikelProKunde.CreateUstatCustomerArtikelProKunde(von, bis,type, customer);
        }

        public List<UstatCustomerEinzeln> KundeEinzeln { get; set; }
        public List<UstatCustomerBest> KundeBeste { get; set; }
        public List<UstatCustomerGroup> KundeGruppe { get; set; }
        public List<UstatCustomerArtikelProKunde> ArtikelProKunde { get; set; }
    }
}
