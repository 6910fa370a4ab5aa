/*
 * Holds one cash-book entry: date, booking and invoice numbers, issuer, an expense flag and a list
 * of Mwst/Brutto pairs. All of these are set once through the constructor, since their setters are
 * private.
 */
using System;
using System.Collections.Generic;

namespace WelleNex.Apps.Ausgaben
{
    public class KassenbuchInfo
    {
        public class MwstBrutto
        {
            public decimal Mwst { get; set; }
            public decimal Brutto { get; set; }

            public MwstBrutto()
            {
            }
        }

        public List<MwstBrutto> ZahlBetraege { get; private set; }
        public DateTime Datum { get; private set; }
        public string Buchungsnummer { get; private set; }
        public string Rechnungsnummer { get; private set; }
        public string Rechnungssteller { get; private set; }
        public bool IstAusgabe { get; private set; }

        public KassenbuchInfo(DateTime datum, string buchnummer, string rngnummer, string rngsteller, bool istausgabe, List<MwstBrutto> betraege)
        {
            Datum = datum;
            Buchungsnummer = buchnummer;
            Rechnungsnummer = rngnummer;
            Rechnungssteller = rngsteller;
            IstAusgabe = istausgabe;
            // The list is stored as passed, not copied, so the caller's later changes to it show
            // here, and a null argument stays null.
            ZahlBetraege = betraege;
        }
    }
}
