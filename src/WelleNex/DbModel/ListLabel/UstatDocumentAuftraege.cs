/*
 * Builds report rows for order documents (DokumentAuftrag) through CreateDocumentAuftrag. It
 * follows the same path as the offer report: static evaluation flags are set first, then one SQL
 * query runs, rows are mapped by reflection, and the result is filtered by date and sorted. The
 * MwStAufteilung, Kommentare and Aktionen lists are computed on each read from those static fields
 * and StaticTables. They also reuse UstatDocumentActionLog for action entries, so a later
 * CreateDocumentAuftrag call changes what earlier rows return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.DAL;
using System.Collections.ObjectModel;

namespace WelleNex.DbModel.ListLabel
{
        #region USTatDocumentAuftraege
        /// <summary>
        /// One order as a report row, filled by ConvertToObject or created as the empty-result
        /// placeholder.
        /// </summary>
        internal class UstatDocumentAuftraege
        {
            /// <summary>
            /// Static and shared by all instances; each CreateDocumentAuftrag call replaces these
            /// values for every existing row.
            /// </summary>
            private static bool _mwstAusgewertet = false;
            private static bool _kommentareAusgewertet = false;
            private static bool _aktionenAusgewertet = false;
            private static PrintViewPrintType _type = PrintViewPrintType.Keiner;
            //Selects for Ustats
            private static string sqlstring = "SELECT DokumentAuftrag.ID, " +
                                      " DokumentAuftrag.Status, " +
                                      " DateValue(DokumentAuftrag.Datum) AS Datum, " +
                                      " DokumentAuftrag.Betreff, " +
                                      " DokumentAuftrag.KundeName, " +
                                      " DokumentAuftrag.KundeAdresse, " +
                                      " DokumentAuftrag.KundePLZ, DokumentAuftrag.KundeOrt, " +
                                      " DokumentAuftrag.KundeLand, " +
                                      " DokumentAuftrag.KundeNummer, " +
                                      " DokumentAuftrag.Bearbeiter, " +
                                      " DokumentAuftrag.Leistungszeitraum AS Leitungszeitraum, " +
                                      " DokumentAuftrag.KontaktPerson, " +
                                      " DokumentAuftrag.UID AS KundeUID, " +
                                      " DokumentAuftrag.SummeNetto, " +
                                      " DokumentAuftrag.SummeBrutto " +
                                      " FROM DokumentAuftrag" +
                                      " INNER JOIN DokumentAuftragPosition ON DokumentAuftrag.ID = DokumentAuftragPosition.ID_DokumentAuftrag" +
                                      " GROUP BY DokumentAuftrag.ID, DokumentAuftrag.Status, DateValue(DokumentAuftrag.Datum), DokumentAuftrag.Betreff, DokumentAuftrag.KundeName, DokumentAuftrag.KundeAdresse, DokumentAuftrag.KundePLZ, DokumentAuftrag.KundeOrt, DokumentAuftrag.KundeLand, DokumentAuftrag.KundeNummer, DokumentAuftrag.Bearbeiter, DokumentAuftrag.Leistungszeitraum, DokumentAuftrag.KontaktPerson, DokumentAuftrag.UID, DokumentAuftrag.SummeNetto, DokumentAuftrag.SummeBrutto";

            /// <summary>
            /// The date range is applied only when both von and bis are non-null. The returned list
            /// is never empty.
            /// </summary>
            internal static List<UstatDocumentAuftraege> CreateDocumentAuftrag(DateTime? von, DateTime? bis, PrintViewPrintType type,
                bool mwstauswerten = false, bool kommentareauswerten = false, bool aktionenauswerten = false)
            {
                _mwstAusgewertet = mwstauswerten;
                _kommentareAusgewertet = kommentareauswerten;
                _aktionenAusgewertet = aktionenauswerten;
                _type = type;
                var auftraege = new List<UstatDocumentAuftraege>();
                var dokumentenliste = new List<UstatDocumentAuftraege>();

                // Only DokumenteAuftraege triggers the query; any other type yields just the
                // placeholder.
                if (type == PrintViewPrintType.DokumenteAuftraege)
                {
                    // The join with DokumentAuftragPosition drops orders without positions, and
                    // the GROUP BY returns one row per order. The aliases Leitungszeitraum and
                    // KundeUID exist so ConvertToObject finds the matching properties.
                    var dt = DalBase.SQL_select_DataTable(sqlstring);
                    auftraege = ConvertToObject(dt);
                    if (auftraege.Any())
                    {
                        // Inclusive bounds against a date-only Datum, so a bis at midnight still
                        // includes that whole day.
                        if (von != null && bis != null)
                            auftraege = auftraege.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
                        // Sorted newest first, then by Betreff descending within the same date.
                        dokumentenliste = auftraege.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Betreff).ToList();
                    }
                }

                // The placeholder uses ID 0, which every lazy list property treats as "return
                // null".
                if (!dokumentenliste.Any())
                {
                    dokumentenliste.Add(new UstatDocumentAuftraege { ID = 0, Betreff = Strings.KEINE_DATEN_VORHANDEN });
                }

                return dokumentenliste;

            }

            /// <summary>
            /// Maps rows to objects by exact, case-sensitive column-to-property name match.
            /// Unmatched columns are skipped, and DBNull cells leave the default value.
            /// </summary>
            private static List<UstatDocumentAuftraege> ConvertToObject(DataTable dt)
            {
                var items = new List<UstatDocumentAuftraege>();

                foreach (DataRow row in dt.Rows)
                {
                    var item = new UstatDocumentAuftraege();

                    foreach (DataColumn column in dt.Columns)
                    {
                        var prop = typeof(UstatDocumentAuftraege).GetProperty(column.ColumnName);
                        if (prop != null && (row[column] != DBNull.Value))
                        {
                            // Unwraps Nullable<T> so Convert.ChangeType receives a concrete target
                            // type.
                            Type t = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                            prop.SetValue(item, Convert.ChangeType(row[column], t), null);
                        }
                    }
                    items.Add(item);
                }
                return items;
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
            /// Computed on each read, for example SummeBrutto 238.00 minus SummeNetto 200.00 gives
            /// 38.00.
            /// </summary>
            public decimal MwSt => SummeBrutto - SummeNetto;
            public string Bearbeiter { get; set; }
            public DateTime Datum { get; set; }
            public string Leitungszeitraum { get; set; }
            public string Betreff { get; set; }

            public int Status { get; set; }
            /// <summary>
            /// Returns null unless the mwst flag was set, the type is DokumenteAuftraege and ID is
            /// not 0.
            /// </summary>
            public List<UstatDocumentMwStAufteilung> MwStAufteilung
            {
                get
                {
                    if (!_mwstAusgewertet) return null;
                    if (_type != PrintViewPrintType.DokumenteAuftraege) return null;
                    if (ID == 0) return null;
                    // Finds the order in StaticTables.Auftraege by ID and runs
                    // DokumentRechner.Berechnung on it. Each resulting Aufteilung becomes one row,
                    // with MwStBetrag taken from the rounded tax amount.
                    return DokumentRechner.Berechnung(StaticTables.Auftraege.Collection.Where(w => w.ID == ID).FirstOrDefault()).Aufteilungen.Select(s => new UstatDocumentMwStAufteilung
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

            /// <summary>
            /// Guarded the same way; returns the DatensatzInformationen entries linked through
            /// ID_DokumentAuftrag.
            /// </summary>
            public List<UstatDocumentZusatzInfo> Kommentare
            {
                get
                {
                    if (!_kommentareAusgewertet) return null;
                    if (_type != PrintViewPrintType.DokumenteAuftraege) return null;
                    if (ID == 0) return null;
                    return StaticTables.DatensatzInformationen.Collection.Where(w => w.ID_DokumentAuftrag == ID).Select(s => new UstatDocumentZusatzInfo(s)).ToList();
                }
            }

            /// <summary>
            /// Guarded the same way; returns the action log entries whose Source_ID_DokumentAuftrag
            /// matches this order.
            /// </summary>
            public List<UstatDocumentActionLog> Aktionen
            {
                get
                {
                    if (!_aktionenAusgewertet) return null;
                    if (_type != PrintViewPrintType.DokumenteAuftraege) return null;
                    if (ID == 0) return null;
                    return StaticTables.Actionlog.Collection.Where(w => w.Source_ID_DokumentAuftrag == ID).Select(s => new UstatDocumentActionLog(s)).ToList();
                }
            }


        }


        #endregion



}
