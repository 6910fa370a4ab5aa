/*
 * Builds one summary row per calendar year for a year overview from six lists of documents and
 * payments. Years are gathered from every list, merged into distinct January-1 dates and ordered
 * newest first, and then each row sums the entries of its year. Net and gross turnover add
 * outgoing invoices and cash postings and subtract cash credit notes, while incoming-invoice
 * payments are split into Eingaenge or Ausgaenge by their Geldverkehr value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatJahresUebersicht
    {
        /// <summary>
        /// Always January 1 of the row's year, so only the year carries meaning.
        /// </summary>
        public DateTime Datum { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        public decimal Eingaenge { get; set; }
        public decimal Ausgaenge { get; set; }

        internal static List<UstatJahresUebersicht> CreateJahresUebersicht(List<UstatTurnover.Dokument> ausgangsRechnung, List<UstatTurnover.Zahlung> einnahmen, List<UstatTurnover.Zahlung> eingangsRechnungenZahlungen, List<UstatTurnover.Dokument> kassenbuchungen, List<UstatTurnover.Dokument> kassenbuchungenGutschriften, List<UstatTurnover.Zahlung> kassenbuchungenZahlungen)
        {
            var years = new List<DateTime>(ausgangsRechnung.GroupBy(g => g.Datum.Year).Select(cl => new DateTime(cl.FirstOrDefault().Datum.Year, 1, 1)).ToList());

            var yearsKassenbuchungen = new List<DateTime>(kassenbuchungen.GroupBy(g => g.Datum.Year).Select(cl => new DateTime(cl.FirstOrDefault().Datum.Year, 1, 1)).ToList());

            years.AddRange(yearsKassenbuchungen);
            // Payment and credit-note dates also add years, so a year with only payments or
            // credits still gets a row with zero turnover.
            years.AddRange(einnahmen.Select(s => s.Datum).Concat(eingangsRechnungenZahlungen.Select(s => s.Datum)).Concat(kassenbuchungenZahlungen.Select(s => s.Datum)).Concat(kassenbuchungenGutschriften.Select(s => s.Datum)).Select(d => new DateTime(d.Year, 1, 1)));

            // Removes duplicates, because the later lists add one date per entry rather than one
            // per year.
            years = (from y in years group y by y.Year into s select new DateTime(s.FirstOrDefault().Year, 1, 1)).OrderByDescending(o => o.Year).ToList();


            // Example: a 2023 invoice of 100 net, a 2023 cash credit note of 20 net and a 2022
            // payment of 50 with Geldverkehr 0 give the 2023 row first with UmsatzNetto 80, then
            // the 2022 row with Ausgaenge 50; a payment with any other Geldverkehr value creates a
            // row but counts in neither sum.
            return years.Select(date => new UstatJahresUebersicht
            {
                Datum = date.Date,
                UmsatzNetto = ausgangsRechnung.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeNetto) + kassenbuchungen.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeNetto) - kassenbuchungenGutschriften.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeNetto),
                UmsatzBrutto = ausgangsRechnung.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeBrutto) + kassenbuchungen.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeBrutto) - kassenbuchungenGutschriften.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeBrutto),


                Eingaenge = einnahmen.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeBetrag) + eingangsRechnungenZahlungen.Where(w => w.Datum.Year == date.Year && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) + kassenbuchungenZahlungen.Where(w => w.Datum.Year == date.Year).Sum(s => s.SummeBetrag),
                Ausgaenge = eingangsRechnungenZahlungen.Where(w => w.Datum.Year == date.Year && w.Geldverkehr == 0).Sum(s => s.SummeBetrag)

            }).ToList();
        }


    }

}
