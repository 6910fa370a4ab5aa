/*
 * Turns invoice, payment and cash-booking lists into a four-row table of monthly totals for the
 * current month and the four months before it. CreateRueckblick filters each list by the month of
 * Datum, sums one amount field per list and combines those sums per row. It then appends the rows
 * to one list in a fixed order: Soll Ausgangsrechnungen, Soll Eingangsrechnungen, Ist Einnahmen,
 * Ist Ausgaben. No state is kept between calls, and every value is recomputed from DateTime.Now
 * and the lists passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    /// <summary>
    /// One row of the look-back table: a label pair plus five monthly amounts, filled only by
    /// CreateRueckblick.
    /// </summary>
    class UstatTurnoverRueckblick
    {
        /// <summary>
        /// Set to "Soll" for the two rows summed from documents and to "Ist" for the two rows
        /// summed from payments.
        /// </summary>
        public string UmsatzArt { get; set; }

        /// <summary>
        /// Row label; together with UmsatzArt it tells the four rows apart.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Monat1 is the current calendar month, and each later column steps one month further
        /// back, so Monat5 is four months ago.
        /// </summary>
        public decimal Monat1 { get; set; }

        public decimal Monat2 { get; set; }

        public decimal Monat3 { get; set; }

        public decimal Monat4 { get; set; }

        public decimal Monat5 { get; set; }

        /// <summary>
        /// All seven lists must be non-null, because LINQ Where throws ArgumentNullException on a
        /// null source; an empty list adds 0, since Sum over nothing is 0. Only Datum.Month is
        /// compared with DateTime.Now shifted by AddMonths, and the year is ignored. In February,
        /// Monat3 matches month 12 and Monat5 matches month 10, and an entry from February of any
        /// year counts toward Monat1.
        /// </summary>
        internal static List<UstatTurnoverRueckblick> CreateRueckblick(List<UstatTurnover.Dokument> AusgangsRechnungen, List<UstatTurnover.Dokument> EingangsRechnungen, List<UstatTurnover.Zahlung> Einnahmen, List<UstatTurnover.Zahlung> EingangsRechnungenZahlungen, List<UstatTurnover.Dokument> Kassenbuchungen, List<UstatTurnover.Zahlung> KassenbuchungZahlungen, List<UstatTurnover.Dokument> KassenbuchungGutschriften)
        {
            List<UstatTurnoverRueckblick> Rueckblick = new List<UstatTurnoverRueckblick>();

            // list1, and later list2, are the same list object as Rueckblick, so every Add lands
            // in the returned list and the row order follows the order of the Add calls.
            List<UstatTurnoverRueckblick> list1 = Rueckblick;
            UstatTurnoverRueckblick ustatTurnoverRueckblick1 = new UstatTurnoverRueckblick();
            ustatTurnoverRueckblick1.UmsatzArt = "Soll";
            ustatTurnoverRueckblick1.Bezeichnung = "Ausgangsrechnungen";
            // Net sales plus net cash bookings minus net cash-booking credit notes; for example,
            // 100 in invoices, 50 in cash bookings and 20 in credit notes in the current month
            // give Monat1 = 130.
            ustatTurnoverRueckblick1.Monat1 = AusgangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.Month).Sum(s => s.SummeNetto) + Kassenbuchungen.Where(w => w.Datum.Month == DateTime.Now.Month).Sum(s => s.SummeNetto) - KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.Month).Sum(s => s.SummeNetto); //UMSATZ 
            ustatTurnoverRueckblick1.Monat2 = AusgangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month).Sum(s => s.SummeNetto) + Kassenbuchungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month).Sum(s => s.SummeNetto) - KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month).Sum(s => s.SummeNetto);
            ustatTurnoverRueckblick1.Monat3 = AusgangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month).Sum(s => s.SummeNetto) + Kassenbuchungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month).Sum(s => s.SummeNetto) - KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month).Sum(s => s.SummeNetto); ;
            ustatTurnoverRueckblick1.Monat4 = AusgangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month).Sum(s => s.SummeNetto) + Kassenbuchungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month).Sum(s => s.SummeNetto) - KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month).Sum(s => s.SummeNetto); ;
            ustatTurnoverRueckblick1.Monat5 = AusgangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month).Sum(s => s.SummeNetto) + Kassenbuchungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month).Sum(s => s.SummeNetto) - KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month).Sum(s => s.SummeNetto); ;
            list1.Add(ustatTurnoverRueckblick1);

            // Purchase invoices with Geldverkehr 0 count as positive and those with Geldverkehr 1
            // are subtracted; documents with any other Geldverkehr value fall out of both sums.
            // With 300 at 0 and 40 at 1, the month shows 260.
            Rueckblick.Add(new UstatTurnoverRueckblick
            {
                UmsatzArt = "Soll",
                Bezeichnung = "Eingangsrechnungen",
                Monat1 = EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Geldverkehr == 0).Sum(s => s.SummeNetto) - EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Geldverkehr == 1).Sum(s => s.SummeNetto),
                Monat2 = EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Geldverkehr == 0).Sum(s => s.SummeNetto) - EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Geldverkehr == 1).Sum(s => s.SummeNetto),
                Monat3 = EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month && w.Geldverkehr == 0).Sum(s => s.SummeNetto) - EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month && w.Geldverkehr == 1).Sum(s => s.SummeNetto),
                Monat4 = EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month && w.Geldverkehr == 0).Sum(s => s.SummeNetto) - EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month && w.Geldverkehr == 1).Sum(s => s.SummeNetto),
                Monat5 = EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month && w.Geldverkehr == 0).Sum(s => s.SummeNetto) - EingangsRechnungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month && w.Geldverkehr == 1).Sum(s => s.SummeNetto),
            });



            List<UstatTurnoverRueckblick> list2 = Rueckblick;
            {
                UstatTurnoverRueckblick ustatTurnoverRueckblick2 = new UstatTurnoverRueckblick();
                ustatTurnoverRueckblick2.UmsatzArt = "Ist";
                ustatTurnoverRueckblick2.Bezeichnung = "Einnahmen";
                // Sums SummeBetrag rather than a net amount: all Einnahmen payments,
                // purchase-invoice payments with Geldverkehr 1, and all cash-booking payments.
                // Payments of 80, 15 with Geldverkehr 1, and 5 give 100.
                ustatTurnoverRueckblick2.Monat1 = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.Month).Sum(s => s.SummeBetrag) + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) + KassenbuchungZahlungen.Where(w => w.Datum.Month == DateTime.Now.Month).Sum(s => s.SummeBetrag);
                ustatTurnoverRueckblick2.Monat2 = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month).Sum(s => s.SummeBetrag) + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) + KassenbuchungZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month).Sum(s => s.SummeBetrag);
                ustatTurnoverRueckblick2.Monat3 = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month).Sum(s => s.SummeBetrag) + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) + KassenbuchungZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month).Sum(s => s.SummeBetrag);
                ustatTurnoverRueckblick2.Monat4 = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month).Sum(s => s.SummeBetrag) + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) + KassenbuchungZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month).Sum(s => s.SummeBetrag);
                ustatTurnoverRueckblick2.Monat5 = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month).Sum(s => s.SummeBetrag) + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) + KassenbuchungZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month).Sum(s => s.SummeBetrag);
                list2.Add(ustatTurnoverRueckblick2);
            }

            // Takes purchase-invoice payments with Geldverkehr 0, the counterpart of the
            // Geldverkehr 1 payments counted in the Einnahmen row, plus cash-booking credit notes
            // at SummeBrutto, whereas the first row subtracted the same credit notes at
            // SummeNetto.
            Rueckblick.Add(new UstatTurnoverRueckblick
            {
                UmsatzArt = "Ist",
                Bezeichnung = "Ausgaben",
                Monat1 = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) + KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.Month).Sum(s => s.SummeBrutto),
                Monat2 = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) + KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month).Sum(s => s.SummeBrutto),
                Monat3 = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) + KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-2).Month).Sum(s => s.SummeBrutto),
                Monat4 = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) + KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-3).Month).Sum(s => s.SummeBrutto),
                Monat5 = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) + KassenbuchungGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-4).Month).Sum(s => s.SummeBrutto),
            });
            // Always holds exactly four rows, in the order they were added above.
            return Rueckblick;
        }
    }


}
