/*
 * Gathers four product statistics for one report in a single object. The constructor passes the
 * same date range and print type to four separate factory methods, one per list.
 */
using System;
using System.Collections.Generic;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatProduct
    {
        /// <param name="top">0 alle anzeigen</param>
        public UstatProduct(DateTime? von, DateTime? bis, int top, string artikelgruppe, PrintViewPrintType type, TableDescription.Product produkt = null)
        {

            // Only the individual-product list takes the optional product. The other three lists
            // filter by article group instead.
            ProdukteEinzeln = UstatProductEinzeln.CreateUstatProductEinzeln(von, bis, type, produkt);
            ProdukteGruppeSummiert = UstatProductGruppeSummiert.CreateUstatProductSumGroup(von, bis, type, artikelgruppe);
            ProdukteProGruppe = UstatProduktProGruppe.CreateUstatProductPerGroup(von, bis, type, artikelgruppe);
            // Only the best-products list receives top.
            ProdukteBeste = UstatProductBest.CreateUstatProductBest(von, bis, top, artikelgruppe, type);
        }

        public List<UstatProductEinzeln> ProdukteEinzeln { get; set; }
        public List<UstatProductBest> ProdukteBeste { get; set; }
        public List<UstatProductGruppeSummiert> ProdukteGruppeSummiert { get; set; }
        public List<UstatProduktProGruppe> ProdukteProGruppe { get; set; } 
    }
}
