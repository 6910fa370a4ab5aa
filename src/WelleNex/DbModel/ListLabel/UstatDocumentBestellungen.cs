/*
 * Builds report rows for order documents. CreateDocumentBestellung runs a grouped SQL query and
 * maps each result column onto the property of the same name by reflection. It then filters the
 * rows by date and sorts them, and adds a placeholder row when none remain. The call also stores
 * its options in static fields, which the MwStAufteilung, Kommentare and Aktionen getters read
 * later. As a result, every instance follows the latest call, and those getters rebuild their
 * lists from in-memory collections on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.ListLabel
{
    internal class UstatDocumentBestellungen
    {
        #region Sqlstring


        /// <summary>
        /// The inner join drops orders that have no positions, and grouping by every selected
        /// column folds the per-position rows back into one row per order. DateValue strips the
        /// time so that filtering and sorting work on whole days. The aliases Leitungszeitraum and
        /// KundeUID must match property names exactly, because ConvertToObject maps columns by
        /// name.
        /// </summary>
        private static string sqlstring = "SELECT " +
                                          "DokumentBestellung.ID, " +
                                          "DokumentBestellung.Status, " +
                                          "DateValue(DokumentBestellung.Datum) AS Datum, " +
                                          "DokumentBestellung.Betreff, " +
                                          "DokumentBestellung.KundeName, " +
                                          "DokumentBestellung.KundeAdresse, " +
                                          "DokumentBestellung.KundePLZ," +
                                          "DokumentBestellung.KundeOrt, " +
                                          "DokumentBestellung.KundeLand, " +
                                          "DokumentBestellung.KundeNummer, " +
                                          "DokumentBestellung.Bearbeiter, " +
                                          "DokumentBestellung.Leistungszeitraum AS Leitungszeitraum, " +
                                          "DokumentBestellung.KontaktPerson, " +
                                          "DokumentBestellung.UID AS KundeUID, " +
                                          "DokumentBestellung.SummeNetto, " +
                                          "DokumentBestellung.SummeBrutto " +
                                          "FROM DokumentBestellung " +
                                          "INNER JOIN DokumentBestellungPosition ON  DokumentBestellung.ID = DokumentBestellungPosition.ID_DokumentBestellung " +
                                          "GROUP BY " +
                                          "DokumentBestellung.ID, " +
                                          "DokumentBestellung.Status, " +
                                          "DateValue(DokumentBestellung.Datum), " +
                                          "DokumentBestellung.Betreff, " +
                                          "DokumentBestellung.KundeName, " +
                                          "DokumentBestellung.KundeAdresse, " +
                                          "DokumentBestellung.KundePLZ, " +
                                          "DokumentBestellung.KundeOrt, " +
                                          "DokumentBestellung.KundeLand, " +
                                          "DokumentBestellung.KundeNummer, " +
                                          "DokumentBestellung.Bearbeiter, " +
                                          "DokumentBestellung.Leistungszeitraum, " +
                                          "DokumentBestellung.KontaktPerson, " +
                                          "DokumentBestellung.UID, " +
                                          "DokumentBestellung.SummeNetto, " +
                                          "DokumentBestellung.SummeBrutto";

        #endregion

        /// <summary>
        /// These fields are shared by all instances and overwritten by each
        /// CreateDocumentBestellung call, so rows from an earlier call pick up the flags of the
        /// latest one.
        /// </summary>
        private static bool _mwstAusgewertet = false;
        private static bool _kommentareAusgewertet = false;
        private static bool _aktionenAusgewertet = false;
        private static PrintViewPrintType _type = PrintViewPrintType.Keiner;
        /// <summary>
        /// Only the DokumenteBestellungen type queries the database; any other type yields just the
        /// placeholder row. The date filter applies only when both von and bis are given, so a
        /// single bound is ignored.
        /// </summary>
        internal static List<UstatDocumentBestellungen> CreateDocumentBestellung(DateTime? von, DateTime? bis, PrintViewPrintType type, bool mwstauswerten = false, bool kommentareauswerten = false, bool aktionenauswerten = false)
        {
            _mwstAusgewertet = mwstauswerten;
            _kommentareAusgewertet = kommentareauswerten;
            _aktionenAusgewertet = aktionenauswerten;
            _type = type;
            var list = new List<UstatDocumentBestellungen>();
            if (type == PrintViewPrintType.DokumenteBestellungen)
            {
                var sqlerg = DalBase.SQL_select_DataTable(sqlstring);
                list = ConvertToObject(sqlerg);

                if (list.Any())
                {
                    if (von.HasValue && bis.HasValue)
                    {
                        // Both bounds are inclusive. Because Datum carries no time, von 01.03 and
                        // bis 31.03 (both at midnight) include an order dated 31.03.
                        list = list.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
                    }
                    // Orders are listed newest first, and orders on the same day are sorted by
                    // Betreff in descending order.
                    list = list.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Betreff).ToList();
                }
            }
                // The placeholder keeps the report from being empty, and its ID of 0 makes the
                // three detail getters return null for it.
                if (!list.Any())
                {
                    list.Add(new UstatDocumentBestellungen() { ID = 0, Betreff = _Resources.Languages.Strings.KEINE_DATEN_VORHANDEN });
                }
            

            return list;
        }
        /// <summary>
        /// A column is skipped when it has no public property with a case-sensitively matching name
        /// or when its value is DBNull, which leaves the default value (null string, 0 number). A
        /// value that Convert.ChangeType cannot convert to the property type throws and aborts the
        /// whole conversion.
        /// </summary>
        private static List<UstatDocumentBestellungen> ConvertToObject(System.Data.DataTable dt)
        {
            var rl = new List<UstatDocumentBestellungen>();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var i = new UstatDocumentBestellungen();
                foreach (System.Data.DataColumn col in dt.Columns)
                {
                    var matchingprop = typeof(UstatDocumentBestellungen).GetProperty(col.ColumnName);
                    if ((matchingprop != null) && (dr[col] != DBNull.Value))
                    {
                        // Nullable properties are unwrapped to their underlying type, because
                        // ChangeType cannot target Nullable<T> directly.
                        var nullableType = Nullable.GetUnderlyingType(matchingprop.PropertyType) ?? matchingprop.PropertyType;
                        matchingprop.SetValue(i, Convert.ChangeType(dr[col], nullableType), null);
                    }
                }
                rl.Add(i);
            }
            return rl;
        }


        public int ID { get; set; }
        public string KundeName { get; set; }
        public string KundeAdresse { get; set; }
        public string KontaktPerson { get; set; }

        public string KundeLand { get; set; }
        public string KundeUID { get; set; }
        public string KundeNummer { get; set; }
        public string KundeOrt { get; set; }
        public string KundePLZ { get; set; }
        public decimal SummeBrutto { get; set; }
        public decimal SummeNetto { get; set; }
        /// <summary>
        /// The tax is derived rather than read. For example, SummeBrutto 119.00 and SummeNetto
        /// 100.00 give MwSt 19.00.
        /// </summary>
        public decimal MwSt {get {
                return SummeBrutto - SummeNetto; } }
        public string Bearbeiter { get; set; }
        public DateTime Datum { get; set; }
        public string Leitungszeitraum { get; set; }
        public string Betreff { get; set; }
        public int Status { get; set; }

        public List<UstatDocumentMwStAufteilung> MwStAufteilung {
            get {
                // The breakdown is recomputed on every read by looking the order up by ID in
                // StaticTables.Bestellungen and running DokumentRechner.Berechnung on it. It
                // copies the rounded tax amount along with both rounded and unrounded net and
                // gross amounts.
                if (!_mwstAusgewertet || _type != PrintViewPrintType.DokumenteBestellungen || ID == 0) return null;
                var doks = StaticTables.Bestellungen.Collection;
                return DokumentRechner.Berechnung(doks.Where(w => w.ID == ID).FirstOrDefault()).Aufteilungen
                    .Select(s => new UstatDocumentMwStAufteilung()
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

        public List<UstatDocumentZusatzInfo> Kommentare
        {
            get
            {
                // Returns the supplementary information entries whose ID_DokumentBestellung equals
                // this row's ID, or an empty list if there are none.
                if (!_kommentareAusgewertet || _type != PrintViewPrintType.DokumenteBestellungen || ID == 0) return null;
                var doks = StaticTables.DatensatzInformationen.Collection;
                return
                    doks.Where(w => w.ID_DokumentBestellung == ID)
                        .Select(s => new UstatDocumentZusatzInfo(s))
                        .ToList();
            }
        }

        public List<UstatDocumentActionLog> Aktionen
        {
            get
            {
                // Returns the action log entries whose Source_ID_DokumentBestellung equals this
                // row's ID, filtered anew on every access.
                if (!_aktionenAusgewertet || _type != PrintViewPrintType.DokumenteBestellungen || ID == 0) return null;
                var aktionen = StaticTables.Actionlog.Collection;
                return
                    aktionen.Where(w => w.Source_ID_DokumentBestellung == ID)
                        .Select(s => new UstatDocumentActionLog(s))
                        .ToList();
            }

        }
    }
}
