/*
 * Builds report rows for offer documents (DokumentAngebot), together with a small wrapper that
 * turns action log entries into readable text. CreateDocumentAngebot is the entry point. It stores
 * the evaluation flags and the print type in static fields, runs one SQL query and maps each row
 * onto a UstatDocumentAngebote by reflection. It then filters the rows by date and sorts them. The
 * MwStAufteilung, Kommentare and Aktionen lists are computed each time they are read, from those
 * static fields and the in-memory StaticTables. Because of this, a later call to
 * CreateDocumentAngebot changes what rows from earlier calls return.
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
using static WelleNex.DbModel.TableDescription.ActionLog;

namespace WelleNex.DbModel.ListLabel
{
        #region USTatDocumentAngebote
        /// <summary>
        /// Read-only view of one action log entry, as used by the Aktionen lists of the offer and
        /// order reports.
        /// </summary>
        internal class UstatDocumentActionLog
        {
            private ActionLogTask _aktionTask;

            public UstatDocumentActionLog(TableDescription.ActionLog log)
            {
                AktionsZeit = log.ActionTime;
                // The raw Task value is cast to the enum without any check, so a value outside
                // ActionLogTask falls through to the default branch of Aktion.
                _aktionTask = (ActionLogTask)log.Task;

            }

            public DateTime? AktionsZeit { get; set; }
            /// <summary>
            /// Maps the stored task to a fixed German sentence. Undefined and any unlisted enum
            /// value give the same text.
            /// </summary>
            public string Aktion
            {
                get
                {
                    switch (_aktionTask)
                    {
                        case ActionLogTask.Undefined:
                            return "Nicht definierter Vorgang.";
                        case ActionLogTask.Print:
                            return "Das Dokument wurde gedruckt.";
                        case ActionLogTask.Copy:
                            return "Wurde kopiert";
                        case ActionLogTask.Email:
                            return "Das Dokument wurde per Email versandt.";
                        default:
                            return "Nicht definierter Vorgang.";
                    }
                }
            }
        }

        /// <summary>
        /// One offer as a report row. Instances come from ConvertToObject or, when there are no
        /// rows, from the placeholder built in CreateDocumentAngebot.
        /// </summary>
        internal class UstatDocumentAngebote
        {
            /// <summary>
            /// These static fields are shared by every instance. Each CreateDocumentAngebot call
            /// overwrites them, and the lazy list properties read them at access time, not at
            /// creation time.
            /// </summary>
            private static bool _mwstAusgewertet = false;
            private static bool _kommentareAusgewertet = false;
            private static bool _aktionenAusgewertet = false;
            private static PrintViewPrintType _type = PrintViewPrintType.Keiner;
            //Selects for Ustats
            private static string sqlstring = "SELECT DokumentAngebot.ID, " +
                                      " DokumentAngebot.Status, " +
                                      " DateValue(DokumentAngebot.Datum) AS Datum, " +
                                      " DokumentAngebot.Betreff, " +
                                      " DokumentAngebot.KundeName, " +
                                      " DokumentAngebot.KundeAdresse, " +
                                      " DokumentAngebot.KundePLZ, DokumentAngebot.KundeOrt, " +
                                      " DokumentAngebot.KundeLand, " +
                                      " DokumentAngebot.KundeNummer, " +
                                      " DokumentAngebot.Bearbeiter, " +
                                      " DokumentAngebot.Leistungszeitraum AS Leitungszeitraum, " +
                                      " DokumentAngebot.KontaktPerson, " +
                                      " DokumentAngebot.UID AS KundeUID, " +
                                      " DokumentAngebot.SummeNetto, " +
                                      " DokumentAngebot.SummeBrutto " +
                                      " FROM DokumentAngebot" +
                                      " INNER JOIN DokumentAngebotPosition ON DokumentAngebot.ID = DokumentAngebotPosition.ID_DokumentAngebot" +
                                      " GROUP BY DokumentAngebot.ID, DokumentAngebot.Status, DateValue(DokumentAngebot.Datum), DokumentAngebot.Betreff, DokumentAngebot.KundeName, DokumentAngebot.KundeAdresse, DokumentAngebot.KundePLZ, DokumentAngebot.KundeOrt, DokumentAngebot.KundeLand, DokumentAngebot.KundeNummer, DokumentAngebot.Bearbeiter, DokumentAngebot.Leistungszeitraum, DokumentAngebot.KontaktPerson, DokumentAngebot.UID, DokumentAngebot.SummeNetto, DokumentAngebot.SummeBrutto";

            /// <summary>
            /// The von/bis filter applies only when both bounds are given. The list returned always
            /// has at least one element.
            /// </summary>
            internal static List<UstatDocumentAngebote> CreateDocumentAngebot(DateTime? von, DateTime? bis, PrintViewPrintType type,
                bool mwstauswerten = false, bool kommentareauswerten = false, bool aktionenauswerten = false)
            {
                _mwstAusgewertet = mwstauswerten;
                _kommentareAusgewertet = kommentareauswerten;
                _aktionenAusgewertet = aktionenauswerten;
                _type = type;

                var angebote = new List<UstatDocumentAngebote>();
                var dokumentenliste = new List<UstatDocumentAngebote>();

                // For any other print type no query runs, and the caller gets only the placeholder
                // row.
                if (type == PrintViewPrintType.DokumenteAngebote)
                {
                    // The INNER JOIN on the position table keeps only offers with at least one
                    // position. GROUP BY over every selected column collapses the joined rows back
                    // to one row per offer. The AS aliases make the column names match the
                    // property names that ConvertToObject looks up.
                    var dt = DalBase.SQL_select_DataTable(sqlstring);
                    angebote = ConvertToObject(dt);
                    if (angebote.Any())
                    {
                        // Both bounds are inclusive. Datum comes from DateValue, so it carries no
                        // time of day, and a bis at midnight still takes in rows dated that day.
                        if (von != null && bis != null)
                            angebote = angebote.Where(w => w.Datum >= von.Value && w.Datum <= bis.Value).ToList();
                        // Newest first; rows on the same date are ordered by Betreff descending.
                        dokumentenliste = angebote.OrderByDescending(o => o.Datum).ThenByDescending(o => o.Betreff).ToList();

                    }
                }

                // The placeholder has ID 0, which makes MwStAufteilung, Kommentare and Aktionen
                // return null for it.
                if (!dokumentenliste.Any())
                {
                    dokumentenliste.Add(new UstatDocumentAngebote { ID = 0, Betreff = Strings.KEINE_DATEN_VORHANDEN });
                }

                return dokumentenliste;

            }

            /// <summary>
            /// Copies each DataTable row into a new instance by matching column names to public
            /// property names. Columns with no matching property are ignored.
            /// </summary>
            private static List<UstatDocumentAngebote> ConvertToObject(DataTable dt)
            {
                var items = new List<UstatDocumentAngebote>();

                foreach (DataRow row in dt.Rows)
                {
                    var item = new UstatDocumentAngebote();

                    foreach (DataColumn column in dt.Columns)
                    {
                        // GetProperty is case-sensitive, so a column must be spelled exactly like
                        // the property, for example KundeUID.
                        var prop = typeof(UstatDocumentAngebote).GetProperty(column.ColumnName);
                        // A DBNull cell leaves the property at its default, for example 0 for
                        // SummeNetto or null for strings.
                        if (prop != null && (row[column] != DBNull.Value))
                        {
                            // For a Nullable<T> property the value is converted to T, because
                            // Convert.ChangeType cannot target Nullable types directly.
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
            /// Derived, not stored: with SummeBrutto 119.00 and SummeNetto 100.00, MwSt is 19.00.
            /// </summary>
            public decimal MwSt => SummeBrutto - SummeNetto;
            public string Bearbeiter { get; set; }
            public DateTime Datum { get; set; }
            public string Leitungszeitraum { get; set; }
            public string Betreff { get; set; }

            public int Status { get; set; }
            /// <summary>
            /// Null unless the mwst flag was set, the last type was DokumenteAngebote and this is
            /// not the ID 0 placeholder. Otherwise it recomputes the tax split on every read.
            /// </summary>
            public List<UstatDocumentMwStAufteilung> MwStAufteilung
            {
                get
                {
                    if (!_mwstAusgewertet) return null;
                    if (_type != PrintViewPrintType.DokumenteAngebote) return null;
                    if (ID==0) return null;
                    // Looks up the full offer in StaticTables.Angebote by ID and hands it to
                    // DokumentRechner.Berechnung. MwStBetrag takes the rounded tax amount, while
                    // both rounded and unrounded net and gross amounts are copied.
                    return DokumentRechner.Berechnung(StaticTables.Angebote.Collection.Where(w => w.ID == ID).FirstOrDefault()).Aufteilungen.Select(s => new UstatDocumentMwStAufteilung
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
            /// Same three guards as MwStAufteilung; returns the DatensatzInformationen entries
            /// linked through ID_DokumentAngebot.
            /// </summary>
            public List<UstatDocumentZusatzInfo> Kommentare
            {
                get
                {
                    if (!_kommentareAusgewertet) return null;
                    if (_type != PrintViewPrintType.DokumenteAngebote) return null;
                    if (ID == 0) return null;
                    return StaticTables.DatensatzInformationen.Collection.Where(w => w.ID_DokumentAngebot == ID).Select(s => new UstatDocumentZusatzInfo(s)).ToList();
                }
            }

            /// <summary>
            /// Same three guards; returns the action log entries whose Source_ID_DokumentAngebot is
            /// this offer.
            /// </summary>
            public List<UstatDocumentActionLog> Aktionen
            {
                get
                {
                    if (!_aktionenAusgewertet) return null;
                    if (_type != PrintViewPrintType.DokumenteAngebote) return null;
                    if (ID == 0) return null;
                    return StaticTables.Actionlog.Collection.Where(w => w.Source_ID_DokumentAngebot == ID).Select(s => new UstatDocumentActionLog(s)).ToList();
                }
            }

        }


        #endregion

}
