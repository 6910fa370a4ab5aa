/*
 * Loads day-by-day totals from eight SQL queries and turns them into report lists for the print
 * type passed in. The queries cover outgoing invoices, their payments, incoming invoices and their
 * payments, credit notes, and cash bookings, cash credits and cash payments. Each result table is
 * mapped row by row, by reflection, onto the small Dokument or Zahlung classes. The constructor
 * then passes date-filtered copies of those lists to the report builder for the chosen print type.
 * It sets only the properties that belong to that type; the default case sets all six to empty
 * lists.
 */
namespace WelleNex.DbModel.ListLabel
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;

    using WelleNex.DbModel.DAL;

#pragma warning disable SA1306 // Field names must begin with lower-case letter
    /// <summary>
    /// Constructing an instance runs the database queries; afterwards it only carries the resulting
    /// report lists.
    /// </summary>
    internal class UstatTurnover
#pragma warning restore SA1306 // Field names must begin with lower-case letter
    {
        /// <summary>
        /// DateValue drops the time, so rows group per calendar day. Grouping also by Status means
        /// one day gives one row per remaining status. The constant Geldverkehr and IdKassenkassa
        /// columns exist so each row fills every Dokument property.
        /// </summary>
        private const string sqlstringAusgangsrechnungen =
            " SELECT DateValue(DokumentRechnung.Datum) AS Datum, Sum(DokumentRechnung.SummeNetto) AS SummeNetto, Sum(DokumentRechnung.SummeBrutto) AS SummeBrutto, 1 AS Geldverkehr, 0 AS IdKassenkassa FROM DokumentRechnung GROUP BY DateValue(DokumentRechnung.Datum), DokumentRechnung.Status HAVING ((DokumentRechnung.Status)<>2);";

        /// <summary>
        /// Payments are summed per payment day and per status of their invoice, excluding status 2.
        /// ConvertToZahlung ignores the IdKassenkassa column because Zahlung has no property of
        /// that name.
        /// </summary>
        private const string sqlstringEinnahmen =
            "SELECT DateValue(Payment.Datum) AS Datum, Sum(Payment.Betrag) AS SummeBetrag, 1 AS Geldverkehr, 0 AS IdKassenkassa FROM Payment INNER JOIN DokumentRechnung ON Payment.ID_DokumentRechnung = DokumentRechnung.ID GROUP BY DokumentRechnung.Status, DateValue(Payment.Datum) HAVING (((DokumentRechnung.Status)<>2)); ";

        /// <summary>
        /// Geldverkehr comes from the invoice type here, so one day can produce two rows if
        /// invoices of both flag values fall on it.
        /// </summary>
        private const string sqlstringEingangsRechnungen =
            "SELECT DateValue(Eingangsrechnung.DatumRechnung) AS Datum, Sum(Eingangsrechnung.BetragNetto) AS SummeNetto, Sum(Eingangsrechnung.BetragBrutto) AS SummeBrutto, EingangsrechnungRechnungsart.Geldverkehr AS Geldverkehr, 0 AS IdKassenkassa FROM EingangsrechnungRechnungsart INNER JOIN Eingangsrechnung ON EingangsrechnungRechnungsart.ID = Eingangsrechnung.ID_EingangsrechnungRechnungsart GROUP BY DateValue(Eingangsrechnung.DatumRechnung), EingangsrechnungRechnungsart.Geldverkehr;";

        /// <summary>
        /// Both joins are needed to reach the invoice type's Geldverkehr flag from a payment row.
        /// </summary>
        private const string sqlstirngEinggangsrechnungenZahlungen =
            "SELECT DateValue(EingangsrechnungZahlung.Datum) AS Datum, Sum(EingangsrechnungZahlung.Betrag) AS SummeBetrag, EingangsrechnungRechnungsart.Geldverkehr AS Geldverkehr, 0 AS IdKassenkassa FROM (EingangsrechnungZahlung INNER JOIN Eingangsrechnung ON EingangsrechnungZahlung.ID_Eingangsrechnung = Eingangsrechnung.ID) INNER JOIN EingangsrechnungRechnungsart ON Eingangsrechnung.ID_EingangsrechnungRechnungsart = EingangsrechnungRechnungsart.ID GROUP BY DateValue(EingangsrechnungZahlung.Datum), EingangsrechnungRechnungsart.Geldverkehr;";

        /// <summary>
        /// Unlike outgoing invoices, credit notes get a constant Geldverkehr of 0.
        /// </summary>
        private const string sqlstringGutschriften =
            " SELECT DateValue(DokumentGutschrift.Datum) AS Datum, Sum(DokumentGutschrift.SummeNetto) AS SummeNetto, Sum(DokumentGutschrift.SummeBrutto) AS SummeBrutto, 0 AS Geldverkehr, 0 AS IdKassenkassa FROM DokumentGutschrift GROUP BY DateValue(DokumentGutschrift.Datum), DokumentGutschrift.Status HAVING ((DokumentGutschrift.Status)<>2);";

        /// <summary>
        /// Only bookings with status 'Bezahlt' and type 'Beleg' are summed, grouped per day and per
        /// IdKassenkassa, so each cash register gets its own row.
        /// </summary>
        private const string sqlstringKassenbuchungen =
            " SELECT DateValue(RegKassenbuchung.Datum) AS Datum, Sum(RegKassenbuchung.SummeNetto) AS SummeNetto, Sum(RegKassenbuchung.SummeBrutto) AS SummeBrutto, 1 AS Geldverkehr, RegKassenbuchung.IdKassenkassa FROM RegKassenbuchung GROUP BY DateValue(RegKassenbuchung.Datum), RegKassenbuchung.BuchungsStatus, RegKassenbuchung.BuchungsTyp, RegKassenbuchung.IdKassenkassa HAVING (RegKassenbuchung.BuchungsStatus ='Bezahlt' AND RegKassenbuchung.BuchungsTyp = 'Beleg');";

        /// <summary>
        /// Cash credit rows carry only a gross Summe and a percentage MwSt, so the net is derived
        /// per row as Summe/(1+MwSt/100). For example, 119 at MwSt 19 gives 119/1.19 = 100. The
        /// register ID comes from the linked booking.
        /// </summary>
        private const string sqlstringKassenBuchungGutschriften =
            " SELECT DateValue(RegKassenbuchungGutschrift.Datum) AS Datum, Sum((RegKassenbuchungGutschrift.Summe/(1+(RegKassenbuchungGutschrift.MwSt/100)))) AS SummeNetto, Sum(RegKassenbuchungGutschrift.Summe) AS SummeBrutto, 1 AS Geldverkehr, RegKassenbuchung.IdKassenkassa FROM RegKassenbuchungGutschrift INNER JOIN RegKassenbuchung ON RegKassenbuchungGutschrift.IdGutschrift = RegKassenbuchung.ID GROUP BY DateValue(RegKassenbuchungGutschrift.Datum), RegKassenbuchung.IdKassenkassa;";

        /// <summary>
        /// Each payment counts the smaller of Erhalten and Betrag: Erhalten 50 against Betrag 42.30
        /// adds 42.30, while Erhalten 20 adds 20. Grouping uses the full Datum, so payments at
        /// different times of one day stay separate rows with the same day value.
        /// </summary>
        private const string sqlstringKassenZahlungen =
            " SELECT DateValue(RegKassenbuchungZahlung.Datum) AS Datum, Sum(IIF(Erhalten >= Betrag, Betrag, Erhalten)) AS SummeBetrag, 1 AS Geldverkehr, RegKassenbuchung.IdKassenkassa FROM RegKassenbuchungZahlung INNER JOIN RegKassenbuchung ON RegKassenbuchungZahlung.IdKassenbuchung = RegKassenbuchung.ID GROUP BY RegKassenbuchungZahlung.Datum, RegKassenbuchung.BuchungsTyp, RegKassenbuchung.BuchungsStatus, RegKassenbuchung.IdKassenkassa HAVING (((RegKassenbuchung.BuchungsTyp)='Beleg') AND ((RegKassenbuchung.BuchungsStatus)='Bezahlt'));";

        /// <summary>
        /// von and bis are used only by the three overview types, and only when both are given.
        /// </summary>
        public UstatTurnover(PrintViewPrintType type, DateTime? von = null, DateTime? bis = null)
        {
            // All lists start empty, so every variable holds a list even when the queries below
            // are skipped.
            var dokumenteAusgangsrechnungen = new List<Dokument>();
            var zahlungenEinnahmen = new List<Zahlung>();
            var dokumenteEingangsrechnungen = new List<Dokument>();
            var zahlungenEinggangsrechnungen = new List<Zahlung>();
            var dokumenteGutschriften = new List<Dokument>();
            var dokumenteKassenbuchungen = new List<Dokument>();
            var dokumenteKassenGutschriften = new List<Dokument>();
            var zahlungenKassenbuchungen = new List<Zahlung>();
            // These four types are exactly the non-default switch cases, so every report builder
            // gets loaded data; any other type runs no SQL at all.
            if (type == PrintViewPrintType.Turnover ||
                type == PrintViewPrintType.Jahresuebersicht ||
                type == PrintViewPrintType.Monatsuebersicht ||
                type == PrintViewPrintType.Tagesuebersicht)
            {
                // Each pair of lines runs one query and maps its table. A conversion error in any
                // of them ends the constructor with an exception.
                var dtAusgangsrechnungen = DalBase.SQL_select_DataTable(sqlstringAusgangsrechnungen);
                dokumenteAusgangsrechnungen = ConvertToDocument(dtAusgangsrechnungen);

                var dtEinnahmen = DalBase.SQL_select_DataTable(sqlstringEinnahmen);
                zahlungenEinnahmen = ConvertToZahlung(dtEinnahmen);

                var dtEingangsRechnungen = DalBase.SQL_select_DataTable(sqlstringEingangsRechnungen);
                dokumenteEingangsrechnungen = ConvertToDocument(dtEingangsRechnungen);

                var dtEingangsrechnungenZahlungen = DalBase.SQL_select_DataTable(sqlstirngEinggangsrechnungenZahlungen);
                zahlungenEinggangsrechnungen = ConvertToZahlung(dtEingangsrechnungenZahlungen);

                var dtGutschriften = DalBase.SQL_select_DataTable(sqlstringGutschriften);
                dokumenteGutschriften = ConvertToDocument(dtGutschriften);

                var dtKassenbuchungen = DalBase.SQL_select_DataTable(sqlstringKassenbuchungen);
                dokumenteKassenbuchungen = ConvertToDocument(dtKassenbuchungen);

                var dtKassenGutschriften = DalBase.SQL_select_DataTable(sqlstringKassenBuchungGutschriften);
                dokumenteKassenGutschriften = ConvertToDocument(dtKassenGutschriften);

                var dtKassenZahlungen = DalBase.SQL_select_DataTable(sqlstringKassenZahlungen);
                zahlungenKassenbuchungen = ConvertToZahlung(dtKassenZahlungen);
            }

            switch (type)
            {
                case PrintViewPrintType.Turnover:
                    // The cutoff for every list is 1 January of the previous year: if the current
                    // year is Y, rows dated from 1 January of Y-1 onward pass. Incoming invoice
                    // documents are not among the arguments.
                    this.Prognose = UstatTurnoverPrognose.CreatePrognose(
                        dokumenteAusgangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList(),
                        dokumenteGutschriften.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList(),
                        zahlungenEinnahmen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList(),
                        zahlungenEinggangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList(),
                        dokumenteKassenbuchungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList(),
                        dokumenteKassenGutschriften.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList(),
                        zahlungenKassenbuchungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, 1, 1).AddYears(-1)).ToList());

                    // The cutoff is the first day of the current month moved back four months. In
                    // June it is 1 February, covering four full months plus the current month so
                    // far. Here cash payments come before cash credits in the argument order,
                    // unlike the Prognose and Entwicklung calls.
                    this.Rueckblick = UstatTurnoverRueckblick.CreateRueckblick(
                        dokumenteAusgangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList(),
                        dokumenteEingangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList(),
                        zahlungenEinnahmen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList(),
                        zahlungenEinggangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList(),
                        dokumenteKassenbuchungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList(),
                        zahlungenKassenbuchungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList(),
                        dokumenteKassenGutschriften.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-4)).ToList());

                    // The cutoff is the first of the current month one year back. In June it is 1
                    // June of the previous year, giving twelve full months plus the current month.
                    this.Entwicklung = UstatTurnoverEntwicklung.CreateEntwicklung(
                        dokumenteAusgangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList(),
                        dokumenteEingangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList(),
                        zahlungenEinnahmen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList(),
                        zahlungenEinggangsrechnungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList(),
                        dokumenteKassenbuchungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList(),
                        dokumenteKassenGutschriften.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList(),
                        zahlungenKassenbuchungen.Where(w => w.Datum >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddYears(-1)).ToList());
                    break;
                case PrintViewPrintType.Jahresuebersicht:
                    // Both bounds are inclusive. Datum values are midnight dates from DateValue,
                    // so a bis of that day at any time still includes the day. If only one bound
                    // is supplied, nothing is filtered.
                    if (von.HasValue && bis.HasValue)
                    {
                        // Six lists are passed; outgoing credit notes and incoming invoice
                        // documents are not among them.
                        this.JahresUebersicht = UstatJahresUebersicht.CreateJahresUebersicht(
                            dokumenteAusgangsrechnungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenEinnahmen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenEinggangsrechnungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            dokumenteKassenbuchungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            dokumenteKassenGutschriften.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenKassenbuchungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList());
                    }
                    else
                    {
                        // Without both bounds the full query results go in, covering every date in
                        // the tables.
                        this.JahresUebersicht = UstatJahresUebersicht.CreateJahresUebersicht(
                            dokumenteAusgangsrechnungen,
                            zahlungenEinnahmen,
                            zahlungenEinggangsrechnungen,
                            dokumenteKassenbuchungen,
                            dokumenteKassenGutschriften,
                            zahlungenKassenbuchungen);
                    }

                    break;
                case PrintViewPrintType.Monatsuebersicht:
                    // Same bound rules as the yearly overview: both inclusive, applied only when
                    // both are present.
                    if (von.HasValue && bis.HasValue)
                    {
                        this.MonatsUebersicht = UstatMonatsUebersicht.CreateMonatsUebersicht(
                            dokumenteAusgangsrechnungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenEinnahmen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenEinggangsrechnungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            dokumenteKassenbuchungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            dokumenteKassenGutschriften.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenKassenbuchungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList());
                    }
                    else
                    {
                        this.MonatsUebersicht = UstatMonatsUebersicht.CreateMonatsUebersicht(
                            dokumenteAusgangsrechnungen,
                            zahlungenEinnahmen,
                            zahlungenEinggangsrechnungen,
                            dokumenteKassenbuchungen,
                            dokumenteKassenGutschriften,
                            zahlungenKassenbuchungen);
                    }

                    break;
                case PrintViewPrintType.Tagesuebersicht:
                    // Same bound rules again, with the same six lists as the yearly and monthly
                    // overviews.
                    if (von.HasValue && bis.HasValue)
                    {
                        this.TagesUebersicht = UstatTagesUebersicht.CreateTagesUebersicht(
                            dokumenteAusgangsrechnungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenEinnahmen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenEinggangsrechnungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            dokumenteKassenbuchungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            dokumenteKassenGutschriften.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList(),
                            zahlungenKassenbuchungen.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList());
                    }
                    else
                    {
                        this.TagesUebersicht = UstatTagesUebersicht.CreateTagesUebersicht(
                            dokumenteAusgangsrechnungen,
                            zahlungenEinnahmen,
                            zahlungenEinggangsrechnungen,
                            dokumenteKassenbuchungen,
                            dokumenteKassenGutschriften,
                            zahlungenKassenbuchungen);
                    }

                    break;
                // Any other type yields empty lists rather than null for all six properties.
                default:
                    this.Prognose = new List<UstatTurnoverPrognose>();
                    this.Rueckblick = new List<UstatTurnoverRueckblick>();
                    this.Entwicklung = new List<UstatTurnoverEntwicklung>();
                    this.JahresUebersicht = new List<UstatJahresUebersicht>();
                    this.MonatsUebersicht = new List<UstatMonatsUebersicht>();
                    this.TagesUebersicht = new List<UstatTagesUebersicht>();
                    break;
            }
        }

        /// <summary>
        /// Each column is matched to a Dokument property by its exact name, using GetProperty's
        /// default case-sensitive lookup. Columns without a match are skipped, and DBNull cells
        /// leave the property at its default, for example 0 for a missing sum. The query aliases
        /// are chosen to match these property names.
        /// </summary>
        private static List<Dokument> ConvertToDocument(DataTable dt)
        {
            var liste = new List<Dokument>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new Dokument();
                foreach (DataColumn col in dt.Columns)
                {
                    var p = typeof(Dokument).GetProperty(col.ColumnName);
                    if (p != null && row[col] != DBNull.Value)
                    {
                        // Convert.ChangeType cannot target Nullable<T>, so a nullable property is
                        // converted to its underlying type instead.
                        var colType = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;

                        // This converts the database's numeric types to decimal or int as the
                        // property needs. A value that cannot be converted throws and aborts the
                        // whole constructor.
                        p.SetValue(item, Convert.ChangeType(row[col], colType), null);
                    }
                }

                liste.Add(item);
            }

            return liste;
        }

        /// <summary>
        /// Mirrors ConvertToDocument for Zahlung. Since Zahlung has no IdKassenkassa property, the
        /// register split of cash payments is lost at this step.
        /// </summary>
        private static List<Zahlung> ConvertToZahlung(DataTable dt)
        {
            var liste = new List<Zahlung>();
            foreach (DataRow row in dt.Rows)
            {
                var item = new Zahlung();
                foreach (DataColumn col in dt.Columns)
                {
                    var p = typeof(Zahlung).GetProperty(col.ColumnName);
                    if (p != null && row[col] != DBNull.Value)
                    {
                        var colType = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;

                        p.SetValue(item, Convert.ChangeType(row[col], colType), null);
                    }
                }

                liste.Add(item);
            }

            return liste;
        }

        /// <summary>
        /// Set only by the constructor, and only for the print type's own report; for the four
        /// handled types the other properties stay null.
        /// </summary>
        public List<UstatTurnoverEntwicklung> Entwicklung { get; set; }

        public List<UstatTurnoverPrognose> Prognose { get; set; }

        public List<UstatTurnoverRueckblick> Rueckblick { get; set; }

        public List<UstatJahresUebersicht> JahresUebersicht { get; set; }

        public List<UstatMonatsUebersicht> MonatsUebersicht { get; set; }

        public List<UstatTagesUebersicht> TagesUebersicht { get; set; }

        /// <summary>
        /// One instance is an aggregated query row, a day's total for one grouping, not a single
        /// document.
        /// </summary>
        internal class Dokument
        {
            #region Public Properties

            public DateTime Datum { get; set; }

            public decimal SummeNetto { get; set; }

            public decimal SummeBrutto { get; set; }

            /// <summary>
            /// Tax is derived rather than loaded; for example, gross 119 minus net 100 gives 19.
            /// </summary>
            public decimal MwSt => this.SummeBrutto - this.SummeNetto;

            /// <summary>
            /// The query sets this to a constant 1 or 0, or takes it from the invoice type for
            /// incoming invoices.
            /// </summary>
            public int Geldverkehr { get; set; }

            /// <summary>
            /// Zero for every source except the cash booking queries.
            /// </summary>
            public int IdKassenkassa { get; set; }

            #endregion
        }

        /// <summary>
        /// One instance is a day's summed payment amount from one of the payment queries.
        /// </summary>
        internal class Zahlung
        {
            #region Public Properties

            public DateTime Datum { get; set; }

            public decimal SummeBetrag { get; set; }

            /// <summary>
            /// Carries the same flag as Dokument.Geldverkehr, taken from whichever payment query
            /// produced the row.
            /// </summary>
            public int Geldverkehr { get; set; }

            #endregion
        }
    }
}
