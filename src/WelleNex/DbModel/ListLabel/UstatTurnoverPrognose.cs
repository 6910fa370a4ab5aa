/*
 * Builds a four-row comparison of revenue, incoming payments, outgoing payments and credit notes
 * for a report. CreatePrognose filters the passed document and payment lists by their Datum
 * against DateTime.Now and sums net or payment amounts. Current-period sums are scaled linearly to
 * a full period: month sums are divided by the day of the month and multiplied by 30, and year
 * sums are divided by the day of the year and multiplied by 365. Previous month and previous year
 * are actual, unscaled totals. The percentage properties compare each projection with its
 * previous-period total each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    class UstatTurnoverPrognose
    {
        /// <summary>
        /// All seven lists must be non-null, while empty lists simply give zero sums. Rows are
        /// added in the order Umsätze, Eingänge, Ausgänge, Gutschriften. Each filter reads
        /// DateTime.Now on its own.
        /// </summary>
        internal static List<UstatTurnoverPrognose> CreatePrognose(List<UstatTurnover.Dokument> AusgangsRechnung, List<UstatTurnover.Dokument> Gutschriften, List<UstatTurnover.Zahlung> Einnahmen, List<UstatTurnover.Zahlung> EingangsRechnungenZahlungen, List<UstatTurnover.Dokument> KassenBuchungen,
            List<UstatTurnover.Dokument> KassenbuchungenGutschriften, List<UstatTurnover.Zahlung> KassenbuchungZahlung)
        {
            List<UstatTurnoverPrognose> ust = new List<UstatTurnoverPrognose>();
            // Invoices and cash-book entries are projected separately and then added, which equals
            // projecting their combined sum. Example: on day 10 with 1000 net this month, 1000 /
            // 10 * 30 = 3000. Decimal division keeps the fraction.
            ust.Add(new UstatTurnoverPrognose
            {
                Bezeichnung = "Umsätze",
                Monat = AusgangsRechnung.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.Day * 30 + KassenBuchungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.Day * 30,
                VorMonat = AusgangsRechnung.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year).Sum(s => s.SummeNetto) + KassenBuchungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year).Sum(s => s.SummeNetto) ,
                Jahr = AusgangsRechnung.Where(w => w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.DayOfYear * 365 + KassenBuchungen.Where(w => w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.DayOfYear * 365,
                VorJahr = AusgangsRechnung.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year).Sum(s => s.SummeNetto) + KassenBuchungen.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year).Sum(s => s.SummeNetto) 
            });
            // Incoming payments, the entries of EingangsRechnungenZahlungen whose Geldverkehr is
            // 1, and cash-book payments are combined using SummeBetrag instead of a net sum.
            ust.Add(new UstatTurnoverPrognose
            {
                Bezeichnung = "Eingänge",
                Monat = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeBetrag) / DateTime.Now.Day * 30 
                        + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) / DateTime.Now.Day * 30
                        + KassenbuchungZahlung.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeBetrag) / DateTime.Now.Day * 30,
                VorMonat = Einnahmen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year).Sum(s => s.SummeBetrag)
                        + EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year && w.Geldverkehr == 1).Sum(s => s.SummeBetrag)
                        + KassenbuchungZahlung.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year).Sum(s => s.SummeBetrag),
                Jahr = Einnahmen.Where(w => w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeBetrag) / DateTime.Now.DayOfYear * 365
                        + EingangsRechnungenZahlungen.Where(w => w.Datum.Year == DateTime.Now.Year && w.Geldverkehr == 1).Sum(s => s.SummeBetrag) / DateTime.Now.DayOfYear * 365
                        + KassenbuchungZahlung.Where(w => w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeBetrag) / DateTime.Now.DayOfYear * 365,
                VorJahr = Einnahmen.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year).Sum(s => s.SummeBetrag)
                        + EingangsRechnungenZahlungen.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year && w.Geldverkehr == 1).Sum(s => s.SummeBetrag)
                        + KassenbuchungZahlung.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year).Sum(s => s.SummeBetrag)
            });
            // Only EingangsRechnungenZahlungen entries with Geldverkehr 0 count here. The flag
            // splits that list between this row and Eingänge, and entries with any other flag
            // value appear in neither row.
            ust.Add(new UstatTurnoverPrognose
            {
                Bezeichnung = "Ausgänge",
                Monat = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) / DateTime.Now.Day * 30,
                VorMonat = EingangsRechnungenZahlungen.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year && w.Geldverkehr == 0).Sum(s => s.SummeBetrag),
                Jahr = EingangsRechnungenZahlungen.Where(w => w.Datum.Year == DateTime.Now.Year && w.Geldverkehr == 0).Sum(s => s.SummeBetrag) / DateTime.Now.DayOfYear * 365,
                VorJahr = EingangsRechnungenZahlungen.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year && w.Geldverkehr == 0).Sum(s => s.SummeBetrag)
            });
            // Credit notes and cash-book credits use SummeNetto with the same month and year
            // scaling as Umsätze.
            ust.Add(new UstatTurnoverPrognose
            {
                Bezeichnung = "Gutschriften",
                Monat = Gutschriften.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.Day * 30
                        + KassenbuchungenGutschriften.Where(w => w.Datum.Month == DateTime.Now.Month && w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.Day * 30,
                VorMonat = Gutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year).Sum(s => s.SummeNetto)
                        + KassenbuchungenGutschriften.Where(w => w.Datum.Month == DateTime.Now.AddMonths(-1).Month && w.Datum.Year == DateTime.Now.AddMonths(-1).Year).Sum(s => s.SummeNetto),
                Jahr = Gutschriften.Where(w => w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.DayOfYear * 365
                        + KassenbuchungenGutschriften.Where(w => w.Datum.Year == DateTime.Now.Year).Sum(s => s.SummeNetto) / DateTime.Now.DayOfYear * 365,
                VorJahr = Gutschriften.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year).Sum(s => s.SummeNetto)
                        + KassenbuchungenGutschriften.Where(w => w.Datum.Year == DateTime.Now.AddYears(-1).Year).Sum(s => s.SummeNetto)
            });
            return ust;
        }

        /// <summary>
        /// Row label shown in the report.
        /// </summary>
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Projected full-month value for the current month.
        /// </summary>
        public decimal Monat { get; set; }
        /// <summary>
        /// Actual total of the previous calendar month.
        /// </summary>
        public decimal VorMonat { get; set; }
        /// <summary>
        /// Percent change of the projection against the previous month. Example: Monat 3000 and
        /// VorMonat 2500 give (1.2 - 1) * 100 = 20. If VorMonat is zero or negative, 0 is returned,
        /// which avoids division by zero.
        /// </summary>
        public decimal MonatProzent 
        { get {
                if( VorMonat > 0)
                {
                    return ((Monat / VorMonat) - 1) * 100;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Projected full-year value for the current year.
        /// </summary>
        public decimal Jahr { get; set; }
        /// <summary>
        /// Actual total of the previous calendar year.
        /// </summary>
        public decimal VorJahr { get; set; }
        /// <summary>
        /// Percent change of Jahr against VorJahr, computed like MonatProzent. When VorJahr is not
        /// positive it yields 0, so a missing prior year shows no change.
        /// </summary>
        public decimal JahrProzent
        {
            get
            {
                if (VorJahr > 0)
                {
                    return ((Jahr / VorJahr) - 1) * 100;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
