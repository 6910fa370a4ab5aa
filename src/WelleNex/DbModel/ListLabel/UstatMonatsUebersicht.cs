/*
 * Builds one summary row per calendar month for a month overview from six lists of documents and
 * payments. Months are gathered from every list, merged into distinct first-of-month dates and
 * ordered newest first, and then each row sums the entries dated in that year and month. Net and
 * gross turnover add outgoing invoices and cash postings and subtract cash credit notes, while
 * incoming-invoice payments count as Eingaenge when Geldverkehr is 1 and as Ausgaenge when it is
 * 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatMonatsUebersicht
    {
        public DateTime Datum { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        public decimal Eingaenge { get; set; }
        public decimal Ausgaenge { get; set; }

        internal static List<UstatMonatsUebersicht> CreateMonatsUebersicht(List<UstatTurnover.Dokument> ausgangsRechnung, List<UstatTurnover.Zahlung> einnahmen, List<UstatTurnover.Zahlung> eingangsRechnungenZahlungen, List<UstatTurnover.Dokument> kassenbuchungen, List<UstatTurnover.Dokument> kassenbuchungenGutschriften, List<UstatTurnover.Zahlung> kassenbuchungenZahlungen)
        {
            // The grouping key pairs year with month, so March 2022 and March 2023 stay apart. The
            // sort order here is lost, because the merged list is grouped and sorted again
            // afterwards.
            var years = new List<DateTime>(ausgangsRechnung.GroupBy(g => new {y=g.Datum.Year, m = g.Datum.Month}).Select(cl => new DateTime(cl.FirstOrDefault().Datum.Year, cl.FirstOrDefault().Datum.Month, 1)).OrderByDescending(o=>o.Date).ToList());

            var yearsKassenbuchungen = new List<DateTime>(kassenbuchungen.GroupBy(g => new { y = g.Datum.Year, m = g.Datum.Month }).Select(cl => new DateTime(cl.FirstOrDefault().Datum.Year, cl.FirstOrDefault().Datum.Month, 1)).OrderByDescending(o => o.Date).ToList());

            years.AddRange(yearsKassenbuchungen);
            // Each payment and credit note adds its own first-of-month date, so a month with no
            // invoices or cash postings still gets a row.
            years.AddRange(einnahmen.Select(s => s.Datum).Concat(eingangsRechnungenZahlungen.Select(s => s.Datum)).Concat(kassenbuchungenZahlungen.Select(s => s.Datum)).Concat(kassenbuchungenGutschriften.Select(s => s.Datum)).Select(d => new DateTime(d.Year, d.Month, 1)));

            // Example: the dates 2023-03-15, 2023-03-02, 2023-02-28 and 2022-12-31 become
            // 2023-03-01, 2023-02-01 and 2022-12-01, in that order.
            years = (from g in years group g by new { y = g.Year, m = g.Month } into s select new DateTime(s.FirstOrDefault().Year, s.FirstOrDefault().Month, 1)).OrderByDescending(o => o.Date).ToList();


            // Each row filters all six lists again for its month, so the work grows with the
            // number of months times the number of entries. A payment whose Geldverkehr is neither
            // 0 nor 1 still creates its month's row but counts in neither Eingaenge nor Ausgaenge.
            return years.Select(date => new UstatMonatsUebersicht
            {
                Datum = date.Date,
                UmsatzNetto = ausgangsRechnung.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeNetto) + kassenbuchungen.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeNetto) - kassenbuchungenGutschriften.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeNetto),
                UmsatzBrutto = ausgangsRechnung.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeBrutto) + kassenbuchungen.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeBrutto) - kassenbuchungenGutschriften.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeBrutto),


                Eingaenge = einnahmen.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeBetrag) + kassenbuchungenZahlungen.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month).Sum(s => s.SummeBetrag) + eingangsRechnungenZahlungen.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag),
                Ausgaenge = eingangsRechnungenZahlungen.Where(w => w.Datum.Year == date.Year && w.Datum.Month == date.Month && w.Geldverkehr == 0).Sum(s => s.SummeBetrag)

            }).ToList();
        }


    }

}
