/*
 * Builds a twelve-month summary from documents and payments that are already loaded. Each row sums
 * the amounts dated in one calendar month: sales net and gross, money received, and incoming
 * invoices net. The months are computed independently of each other, each from DateTime.Now.
 */
namespace WelleNex.DbModel.ListLabel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class UstatTurnoverEntwicklung
    {
        internal static List<UstatTurnoverEntwicklung> CreateEntwicklung(List<UstatTurnover.Dokument> ausgangsRechnungen, List<UstatTurnover.Dokument> eingangsRechnungen, List<UstatTurnover.Zahlung> einnahmen, List<UstatTurnover.Zahlung> eingangsRechnungenZahlungen, List<UstatTurnover.Dokument> kassenbuchungen, List<UstatTurnover.Dokument> kassenbuchungenGutschriften, List<UstatTurnover.Zahlung> kassenbuchungenZahlungen)
        {
            List<UstatTurnoverEntwicklung> result = new List<UstatTurnoverEntwicklung>();
            // Counting i down from 12 to 1 lists the oldest month first and stops before the
            // current month; with the clock in March, rows run from March of the previous year
            // through February.
            for (int i = 12; i > 0; i--)
            {
                // Sales are outgoing invoices plus cash bookings minus cash booking credit notes.
                // Receipts add three payment lists, counting cash booking payments only when
                // Geldverkehr is 1. A month with no entries yields 0, and a null list throws
                // ArgumentNullException.
                result.Add(
                    new UstatTurnoverEntwicklung()
                    {
                        Datum = new DateTime(DateTime.Now.AddMonths(-i).Year, DateTime.Now.AddMonths(-i).Month, 1),
                        UmsatzNetto = ausgangsRechnungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeNetto) + kassenbuchungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeNetto) - kassenbuchungenGutschriften.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeNetto),
                        UmsatzBrutto = ausgangsRechnungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeBrutto) + kassenbuchungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeBrutto) - kassenbuchungenGutschriften.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeBrutto),
                        Einnahmen = einnahmen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeBetrag) + eingangsRechnungenZahlungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeBetrag) + kassenbuchungenZahlungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag),
                        Eingangsrechnungen = eingangsRechnungen.Where(w => w.Datum.Year == DateTime.Now.AddMonths(-i).Year && w.Datum.Month == DateTime.Now.AddMonths(-i).Month).Sum(s => s.SummeNetto)
                    });
            }
            return result;
        }

        /// <summary>
        /// Midnight on the first day of the summarized month.
        /// </summary>
        public DateTime Datum { get; set; }
        public decimal UmsatzNetto { get; set; }
        public decimal UmsatzBrutto { get; set; }
        public decimal Einnahmen { get; set; }
        /// <summary>
        /// Net total of incoming invoices; payments on them go into Einnahmen instead.
        /// </summary>
        public decimal Eingangsrechnungen { get; set; }
    }
}
