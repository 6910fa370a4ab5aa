/*
 * Builds a day-by-day list of sales and cash movement from invoices, cash-register postings,
 * credit notes and payments. CreateTagesUebersicht finds the earliest and latest date across all
 * inputs, then emits one row per day in that span, summing each list's amounts whose date equals
 * that day exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    class UstatTagesUebersicht
    {
        public DateTime Datum { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        public decimal Eingaenge { get; set; }
        public decimal Ausgaenge { get; set; }

        /// <summary>
        /// Every list must be non-null, but any may be empty. Days with no entries still get a row
        /// with zero totals.
        /// </summary>
        internal static List<UstatTagesUebersicht> CreateTagesUebersicht(List<UstatTurnover.Dokument> ausgangsRechnung, List<UstatTurnover.Zahlung> einnahmen, List<UstatTurnover.Zahlung> eingangsRechnungenZahlungen,
            List<UstatTurnover.Dokument> kassenbuchungen, List<UstatTurnover.Dokument> kassenbuchungenGutschriften, List<UstatTurnover.Zahlung> kassenbuchungenZahlungen)
        {
            List<UstatTagesUebersicht> tagesUebersicht = new List<UstatTagesUebersicht>();
            // With no invoices here, or no cash postings below, the current moment, including its
            // time of day, stands in for that bound.
            var von = ausgangsRechnung.Any() ? ausgangsRechnung.Min(m => m.Datum) : DateTime.Now;
            var vonKassa = kassenbuchungen.Any() ? kassenbuchungen.Min(m => m.Datum) : DateTime.Now;
            var bis = ausgangsRechnung.Any() ? ausgangsRechnung.Max(m => m.Datum) : DateTime.Now;
            var bisKassa = kassenbuchungen.Any() ? kassenbuchungen.Max(m => m.Datum) : DateTime.Now;
            var alleDaten = kassenbuchungenGutschriften.Select(s => s.Datum).Concat(einnahmen.Select(s => s.Datum))
                .Concat(eingangsRechnungenZahlungen.Select(s => s.Datum)).Concat(kassenbuchungenZahlungen.Select(s => s.Datum)).ToList();
            // Start is the earliest of all payment and credit dates and the earlier document lower
            // bound. For example, invoices on the 3rd and 5th, cash on the 4th and a payment on
            // the 7th yield rows for the 3rd through the 7th.
            var start = alleDaten.Concat(new[] { von <= vonKassa ? von : vonKassa }).Min();
            var ende = alleDaten.Concat(new[] { bis >= bisKassa ? bis : bisKassa }).Max();
            for (DateTime day = start; day <= ende; day = day.AddDays(1))
            {
                // Credit notes lower both revenue figures, and their gross amount also counts as
                // outgoing. Supplier-invoice payments count as incoming when Geldverkehr is 1 and
                // outgoing when it is 0; any other value is skipped.
                tagesUebersicht.Add(new UstatTagesUebersicht
                {
                    Datum = day,
                    UmsatzNetto = ausgangsRechnung.Where(w => w.Datum == day).Sum(s => s.SummeNetto) + kassenbuchungen.Where(w => w.Datum == day).Sum(s => s.SummeNetto)
                    - kassenbuchungenGutschriften.Where(w => w.Datum == day).Sum(s => s.SummeNetto),
                    UmsatzBrutto = ausgangsRechnung.Where(w => w.Datum == day).Sum(s => s.SummeBrutto) + kassenbuchungen.Where(w => w.Datum == day).Sum(s => s.SummeBrutto)
                    - kassenbuchungenGutschriften.Where(w => w.Datum == day).Sum(s => s.SummeBrutto),
                    Eingaenge = einnahmen.Where(w => w.Datum == day).Sum(s => s.SummeBetrag) + kassenbuchungenZahlungen.Where(w => w.Datum == day).Sum(s => s.SummeBetrag)
                    + eingangsRechnungenZahlungen.Where(w => w.Datum == day && w.Geldverkehr == 1).Sum(s => s.SummeBetrag),
                    Ausgaenge = eingangsRechnungenZahlungen.Where(w => w.Datum == day && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) + kassenbuchungenGutschriften.Where(w => w.Datum == day).Sum(s => s.SummeBrutto)
                });
            }
            return tagesUebersicht;
        }
    }
}
