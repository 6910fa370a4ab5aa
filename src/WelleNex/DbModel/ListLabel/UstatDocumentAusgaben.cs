/*
 * Loads incoming invoices, each joined with its invoice type and with the customer, carrier or
 * distributor that issued it, and turns them into objects for printing. CreateDocumentAusgaben
 * runs the query and maps each row onto properties by column name through ConvertToObject. It then
 * filters and sorts the rows, and stores the print type and payments flag in static fields.
 * Zahlungen reads those fields when it is accessed, so it follows the most recent
 * CreateDocumentAusgaben call. If no rows remain, one placeholder row carrying the no-data text is
 * returned.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using WelleNex._Resources;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class UstatDocumentAusgaben
    {
        /// <summary>
        /// Shared by all instances: each CreateDocumentAusgaben call overwrites it and Zahlungen
        /// reads it.
        /// </summary>
        static bool _zahlungenAusgewertet = false;

        static PrintViewPrintType _type = PrintViewPrintType.Keiner;

        /// <summary>
        /// The issuer is the first source with a positive key, in the order customer, carrier,
        /// distributor, falling back to the free-text Rechnungssteller. DateValue removes the time
        /// of day from both dates. The column aliases must match property names, or ConvertToObject
        /// leaves those properties at their defaults.
        /// </summary>
        static string sqlstring = @"SELECT Eingangsrechnung.ID, Eingangsrechnung.Buchungsnummer, EingangsrechnungRechnungsart.Name AS Art, EingangsrechnungRechnungsart.Geldverkehr, Eingangsrechnung.Rechnungsnummer, IIf([Eingangsrechnung].[ID_Customer]>0,([Customer].[Firma] + ' ' + [Customer].[Vorname] + ' ' + [Customer].[Nachname]),IIf([Eingangsrechnung].[ID_Carrier]>0,[Carrier].[Name],IIf([Eingangsrechnung].[ID_Distributor]>0,[Distributor].[Name],[Eingangsrechnung].[Rechnungssteller]))) AS Rechnungssteller, DateValue(Eingangsrechnung.DatumRechnung) AS DatumRechnung, DateValue(Eingangsrechnung.DatumFaelligkeit) AS DatumFaelligkeit, Eingangsrechnung.Kommentar, Eingangsrechnung.Bezahlt, Eingangsrechnung.BetragNetto AS SummeNetto, Eingangsrechnung.BetragBrutto AS SummeBrutto FROM (((EingangsrechnungRechnungsart INNER JOIN Eingangsrechnung ON EingangsrechnungRechnungsart.ID = Eingangsrechnung.ID_EingangsrechnungRechnungsart) LEFT JOIN Customer ON Eingangsrechnung.ID_Customer = Customer.ID) LEFT JOIN Carrier ON Eingangsrechnung.ID_Carrier = Carrier.ID) LEFT JOIN Distributor ON Eingangsrechnung.ID_Distributor = Distributor.ID;";

        internal static List<UstatDocumentAusgaben> CreateDocumentAusgaben(DateTime? von, DateTime? bis, PrintViewPrintType type, bool zahlungenausgewertet = false)
        {

            _zahlungenAusgewertet = zahlungenausgewertet;

            _type = type;

            List<UstatDocumentAusgaben> llist = new List<UstatDocumentAusgaben>();

            List<UstatDocumentAusgaben> list = new List<UstatDocumentAusgaben>();

            // Any other print type skips the query, which leaves list empty so only the
            // placeholder is returned.
            if (type == PrintViewPrintType.DokumenteAusgaben)
            {

                DataTable dt = DalBase.SQL_select_DataTable(sqlstring);
                llist = ConvertToObject(dt);

                if (llist.Any())
                {
                    // Rows without a booking number are dropped before any date filtering.
                    llist = llist.Where(w => !string.IsNullOrEmpty(w.Buchungsnummer)).ToList();

                    // Applies only when both bounds are given, and both are inclusive: with von 1
                    // Jan and bis 31 Jan at midnight, an invoice dated 31 Jan stays, because its
                    // date has no time part.
                    if (von != null && bis != null)
                        llist = llist.Where(w => w.DatumRechnung >= von.Value && w.DatumRechnung <= bis.Value).ToList();

                    // Rows are grouped by type name ascending, newest invoice date first within a
                    // type, and by booking number descending when dates are equal.
                    list = llist.OrderBy(o => o.Art).ThenByDescending(o => o.DatumRechnung).ThenByDescending(t => t.Buchungsnummer).ToList();
                }
            }

            if (!list.Any())
            {
                // Zahlungen recognises this placeholder by its Rechnungssteller text and returns
                // null for it.
                list.Add(new UstatDocumentAusgaben() { Rechnungssteller = _Resources.Languages.Strings.KEINE_DATEN_VORHANDEN, DatumRechnung = DateTime.Today, DatumFaelligkeit = DateTime.Today });
            }


            return list;
        }

        /// <summary>
        /// Columns with no property of the same name are skipped, and so are DBNull values, which
        /// leaves that property at its default. A type that Convert.ChangeType cannot convert to
        /// throws.
        /// </summary>
        private static List<UstatDocumentAusgaben> ConvertToObject(DataTable dt)
        {
            var list = new List<UstatDocumentAusgaben>();

            foreach (DataRow row in dt.Rows)
            {
                UstatDocumentAusgaben item = new UstatDocumentAusgaben();

                foreach (DataColumn column in dt.Columns)
                {
                    PropertyInfo prop = typeof(UstatDocumentAusgaben).GetProperty(column.ColumnName);

                    if (prop != null && row[column] != DBNull.Value)
                    {
                        // Exception: Nullables could not be casted via Reflection.
                        Type convertTo = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        prop.SetValue(item, Convert.ChangeType(row[column], convertTo), null);
                    }
                }

                list.Add(item);
            }

            return list;
        }

        public string Art { get; set; }

        public decimal SummeBrutto { get; set; }

        public decimal SummeNetto { get; set; }

        /// <summary>
        /// Derived and not read from the query: for example, brutto 119.00 minus netto 100.00 gives
        /// 19.00.
        /// </summary>
        public decimal MwSt
        {
            get { return SummeBrutto - SummeNetto; }
        }

        public bool Bezahlt { get; set; }

        public string Buchungsnummer { get; set; }

        public DateTime DatumFaelligkeit { get; set; }

        public DateTime DatumRechnung { get; set; }

        public int Geldverkehr { get; set; }

        public int ID { get; set; }

        public string Kommentar { get; set; }

        public string Rechnungsnummer { get; set; }

        public string Rechnungssteller { get; set; }

        /// <summary>
        /// Built again from the in-memory payment collection on every read. Returns null when
        /// payments were not requested, when the print type differs, or for the placeholder row.
        /// </summary>
        public List<UstatDocumentZahlungen> Zahlungen
        {
            get
            {
                if (_zahlungenAusgewertet == false || _type != PrintViewPrintType.DokumenteAusgaben || Rechnungssteller == _Resources.Languages.Strings.KEINE_DATEN_VORHANDEN)
                    return null;

                else
                {
                    return StaticTables.EingangsrechnungsZahlungen.Collection.Where(w => w.ID_Eingangsrechnung == this.ID).Select(z => new UstatDocumentZahlungen(z)).ToList();
                }
            }
        }
    }
}
