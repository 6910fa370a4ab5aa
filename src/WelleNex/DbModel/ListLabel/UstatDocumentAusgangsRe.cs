/*
 * Loads outgoing invoices as objects for printing. CreateDocumentAusgangsRe records four
 * evaluation flags and the print type in static fields, runs the query, and maps each row by
 * column name through ConvertToObject. It then filters the rows by date and sorts them, or returns
 * a placeholder with ID 0 when nothing remains. The list properties Zahlungen, MwStAufteilung,
 * Kommentare and Aktionen read those static fields on each access. They fetch their data from the
 * in-memory StaticTables collections, so they follow the most recent CreateDocumentAusgangsRe
 * call.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using WelleNex._Resources;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.ListLabel
{
    class UstatDocumentAusgangsRe
    {
        /// <summary>
        /// Backing fields for the customer properties, whose getters turn null into an empty
        /// string, so the placeholder row and DBNull columns still yield text.
        /// </summary>
        string _kundeName;
        string _kundeAdresse;
        string _kontaktPerson;
        string _kundeLand;
        string _kundeUID;
        string _kundeNummer;
        string _kundeOrt;
        string _kundePLZ;

        /// <summary>
        /// Shared by all instances and overwritten by each CreateDocumentAusgangsRe call; each flag
        /// switches one list property on or off.
        /// </summary>
        static bool _mwstAusgewertet = false;
        static bool _zahlungenAusgewertet = false;
        static bool _kommentareAusgewertet = false;
        static bool _aktionenAusgewertet = false;

        static PrintViewPrintType _type = PrintViewPrintType.Keiner;

        /// <summary>
        /// The inner join with positions, grouped by every selected column, gives one row per
        /// invoice that has at least one position. Invoices without positions do not appear. The
        /// aliases Leitungszeitraum and KundeUID exist to match the property names.
        /// </summary>
        static string sqlstring = @"SELECT DokumentRechnung.ID,  DokumentRechnung.Status,  DateValue(DokumentRechnung.Datum) AS Datum,  DokumentRechnung.Betreff,  DokumentRechnung.KundeName,  DokumentRechnung.KundeAdresse,  DokumentRechnung.KundePLZ, DokumentRechnung.KundeOrt,  DokumentRechnung.KundeLand,  DokumentRechnung.KundeNummer,  DokumentRechnung.Bearbeiter,  DokumentRechnung.Leistungszeitraum AS Leitungszeitraum,  DokumentRechnung.KontaktPerson,  DokumentRechnung.UID AS KundeUID,  DokumentRechnung.SummeNetto,  DokumentRechnung.SummeBrutto  FROM DokumentRechnung INNER JOIN DokumentRechnungPosition ON DokumentRechnung.ID = DokumentRechnungPosition.ID_DokumentRechnung GROUP BY DokumentRechnung.ID, DokumentRechnung.Status, DateValue(DokumentRechnung.Datum), DokumentRechnung.Betreff, DokumentRechnung.KundeName, DokumentRechnung.KundeAdresse, DokumentRechnung.KundePLZ, DokumentRechnung.KundeOrt, DokumentRechnung.KundeLand, DokumentRechnung.KundeNummer, DokumentRechnung.Bearbeiter, DokumentRechnung.Leistungszeitraum, DokumentRechnung.KontaktPerson, DokumentRechnung.UID, DokumentRechnung.SummeNetto, DokumentRechnung.SummeBrutto";

        internal static List<UstatDocumentAusgangsRe> CreateDocumentAusgangsRe(DateTime? von, DateTime? bis, PrintViewPrintType type, bool mwstauswerten = false, bool zahlungenauswerten = false, bool kommentareauswerten = false, bool aktionenauswerten = false)
        {
            _mwstAusgewertet = mwstauswerten;
            _zahlungenAusgewertet = zahlungenauswerten;
            _kommentareAusgewertet = kommentareauswerten;
            _aktionenAusgewertet = aktionenauswerten;
            _type = type;

            List<UstatDocumentAusgangsRe> llist = new List<UstatDocumentAusgangsRe>();

            List<UstatDocumentAusgangsRe> list = new List<UstatDocumentAusgangsRe>();

            // Any other print type skips the query, so only the placeholder is returned.
            if (type == PrintViewPrintType.DokumenteAusgangsrechnungen)
            {
                DataTable dt = DalBase.SQL_select_DataTable(sqlstring);
                llist = ConvertToObject(dt);

                if (llist.Any())
                {
                    // Applies only when both bounds are given, and both are inclusive; Datum
                    // carries no time part because of DateValue.
                    if (von != null && bis != null)
                        llist = llist.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();

                    // Newest date first; on equal dates, subject in descending order.
                    list = llist.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Betreff).ToList();
                }
            }

            if (!list.Any())
            {
                // Every list property except Aktionen treats ID 0 as this placeholder and returns
                // null for it.
                list.Add(new UstatDocumentAusgangsRe() { ID = 0, Betreff = _Resources.Languages.Strings.KEINE_DATEN_VORHANDEN });
            }

            return list;
        }

        /// <summary>
        /// Columns with no property of the same name are skipped, and so are DBNull values, which
        /// leaves the default or, for the customer strings, an empty string.
        /// </summary>
        private static List<UstatDocumentAusgangsRe> ConvertToObject(DataTable dt)
        {
            var list = new List<UstatDocumentAusgangsRe>();

            foreach (DataRow row in dt.Rows)
            {
                UstatDocumentAusgangsRe item = new UstatDocumentAusgangsRe();

                foreach (DataColumn column in dt.Columns)
                {
                    PropertyInfo prop = typeof(UstatDocumentAusgangsRe).GetProperty(column.ColumnName);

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

        public int ID { get; set; }

        public string KundeName
        {
            get { return _kundeName ?? string.Empty; }
            set { _kundeName = value; }
        }

        public string KundeAdresse
        {
            get { return _kundeAdresse ?? string.Empty; }
            set { _kundeAdresse = value; }
        }

        public string KontaktPerson
        {
            get { return _kontaktPerson ?? string.Empty; }
            set { _kontaktPerson = value; }
        }

        public string KundeLand
        {
            get { return _kundeLand ?? string.Empty; }
            set { _kundeLand = value; }
        }

        public string KundeUID
        {
            get { return _kundeUID ?? string.Empty; }
            set { _kundeUID = value; }
        }

        public string KundeNummer
        {
            get { return _kundeNummer ?? string.Empty; }
            set { _kundeNummer = value; }
        }

        public string KundeOrt
        {
            get { return _kundeOrt ?? string.Empty; }
            set { _kundeOrt = value; }
        }

        public string KundePLZ
        {
            get { return _kundePLZ ?? string.Empty; }
            set { _kundePLZ = value; }
        }

        public decimal SummeBrutto { get; set; }

        public decimal SummeNetto { get; set; }

        /// <summary>
        /// Derived from the two sums: for example, brutto 240.00 minus netto 200.00 gives 40.00.
        /// </summary>
        public decimal MwSt
        {
            get { return SummeBrutto - SummeNetto; }
        }

        public string Bearbeiter { get; set; }

        public DateTime Datum { get; set; }

        public string Leitungszeitraum { get; set; }

        public string Betreff { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Returns a new list of payments matched by invoice ID on each read, or null when not
        /// requested, for another print type, or for the placeholder.
        /// </summary>
        public List<UstatDocumentZahlungen> Zahlungen
        {
            get
            {
                if (_zahlungenAusgewertet == false || _type != PrintViewPrintType.DokumenteAusgangsrechnungen || ID == 0)
                    return null;

                else
                {
                    return StaticTables.Payments.Collection.Where(w => w.ID_DokumentRechnung == this.ID).Select(p => new UstatDocumentZahlungen(p)).ToList();
                }
            }
        }

        /// <summary>
        /// Looks the invoice up by ID and recalculates it with DokumentRechner.Berechnung on every
        /// read instead of using stored totals. Each resulting split becomes one entry holding the
        /// rate, the rounded tax amount, and both the rounded and unrounded net and gross amounts.
        /// </summary>
        public List<UstatDocumentMwStAufteilung> MwStAufteilung
        {
            get
            {
                if (_mwstAusgewertet == false || _type != PrintViewPrintType.DokumenteAusgangsrechnungen || ID == 0)
                    return null;

                else
                {
                    var rech = StaticTables.Rechnungen.Collection.Where(w => w.ID == this.ID).FirstOrDefault();
                    var berechnung = DokumentRechner.Berechnung(rech);

                    return berechnung.Aufteilungen.Select(s => new UstatDocumentMwStAufteilung()
                    {
                        MwStSatz = s.MwStSatz,
                        MwStBetrag = s.MwStBetragGerundet,
                        MwStNettoBetragGerundet = s.NettoBetragGerundet,
                        MwStBruttoBetragGerundet = s.BruttoBetragGerundet,
                        MwStNettoBetrag = s.NettoBetrag,
                        MwStBruttoBetrag = s.BruttoBetrag
                    }).ToList();
                }
            }
        }

        /// <summary>
        /// Collects the record information entries linked to this invoice ID, with the same null
        /// conditions as Zahlungen.
        /// </summary>
        public List<UstatDocumentZusatzInfo> Kommentare
        {
            get
            {
                if (_kommentareAusgewertet == false || _type != PrintViewPrintType.DokumenteAusgangsrechnungen || ID == 0)
                    return null;

                else
                {
                    return StaticTables.DatensatzInformationen.Collection.Where(w => w.ID_DokumentRechnung == this.ID).Select(s => new UstatDocumentZusatzInfo(s)).ToList();
                }
            }
        }

        /// <summary>
        /// Only the flag and the print type gate this list, so for the placeholder row it filters
        /// the action log on source ID 0.
        /// </summary>
        public List<UstatDocumentActionLog> Aktionen
        {
            get
            {
                if (_aktionenAusgewertet == false || _type != PrintViewPrintType.DokumenteAusgangsrechnungen)
                    return null;

                else
                {
                    return StaticTables.Actionlog.Collection.Where(w => w.Source_ID_DokumentRechnung == this.ID).Select(s => new UstatDocumentActionLog(s)).ToList();
                }
            }
        }
    }
}
