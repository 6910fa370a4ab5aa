/*
 * Plain data holder that pairs a list of KasseBrutNettMwst splits with Artikelgruppe, Zahlungsart,
 * Menge and Bediener values, with no logic of its own.
 */
using System.Collections.Generic;

namespace WelleNex.Apps.Kasse
{
    public class KasseAnalyse
    {
        public List<KasseBrutNettMwst> BrtNetMwst { get; set; }
        public string Artikelgruppe { get; set; }
        public string Zahlungsart { get; set; }
        public decimal Menge { get; set; }
        public string Bediener { get; set; }
    }
}
