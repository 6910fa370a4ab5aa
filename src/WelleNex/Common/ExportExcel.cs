/*
 * Builds .xlsx files through the Open XML SDK in a fixed order: CreateWorkbook makes the package
 * with an empty shared string table, HinzufuegenStyles adds the date cell format,
 * HinzufuegenArbeitsblatt adds sheets, and the SetCellValue overloads fill cells. Text cells go
 * through SharedStringHinzufuegen, which keeps a lookup dictionary per table in a weak table so
 * that repeated strings reuse one entry. ErhalteZelle keeps rows and cells in ascending order, as
 * SpreadsheetML expects, converting between column numbers and letters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace WelleNex.Common
{
    /// <summary>
    /// Schreibt Excel-Arbeitsmappen (.xlsx) mit typisierten Zellen: Texte als gemeinsame Zeichenfolgen,
    /// Zahlen und Datumswerte als Zahlen (Datum mit dem Zellformat 1 = Datum).
    /// </summary>
    public static class ExportExcel
    {
        /// <summary>Zahlenformat-Id des Datumsformats (eigene Formate beginnen bei 164).</summary>
        private const uint DatumFormatId = 164;

        /// <summary>Index der gemeinsamen Zeichenfolgen je Tabelle, damit große Exporte nicht jedes Mal die ganze Tabelle durchsuchen.</summary>
        private static readonly ConditionalWeakTable<SharedStringTable, Zeichenfolgen> Zeichenfolgenindex =
            new ConditionalWeakTable<SharedStringTable, Zeichenfolgen>();

        #region Arbeitsmappe

        /// <summary>
        /// Legt eine leere Arbeitsmappe mit Tabelle der gemeinsamen Zeichenfolgen an.
        /// </summary>
        /// <returns>die geöffnete Arbeitsmappe oder <c>null</c>, wenn sie nicht angelegt werden konnte</returns>
        public static SpreadsheetDocument CreateWorkbook(string dateiName)
        {
            // Any failure while creating the package is logged and turned into null, so callers
            // must check the result before using it.
            try
            {
                var dokument = SpreadsheetDocument.Create(dateiName, SpreadsheetDocumentType.Workbook);
                var mappe = dokument.AddWorkbookPart();
                mappe.Workbook = new Workbook(new Sheets());

                // The shared string table is created up front because SharedStringHinzufuegen
                // reads it without a null check.
                var zeichenfolgen = mappe.AddNewPart<SharedStringTablePart>();
                zeichenfolgen.SharedStringTable = new SharedStringTable();
                zeichenfolgen.SharedStringTable.Save();

                mappe.Workbook.Save();
                return dokument;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Legt die Zellformate an: 0 = Standard, 1 = Datum (TT.MM.JJJJ).
        /// </summary>
        public static void HinzufuegenStyles(SpreadsheetDocument dokument)
        {
            var formate = dokument.WorkbookPart.WorkbookStylesPart ?? dokument.WorkbookPart.AddNewPart<WorkbookStylesPart>();
            // The whole stylesheet is replaced. Excel reserves the first two fills for None and
            // Gray125. Cell format index 1 points at number format 164, so 1 is the formatIndex to
            // pass for dates.
            formate.Stylesheet = new Stylesheet(
                new NumberingFormats(new NumberingFormat { NumberFormatId = DatumFormatId, FormatCode = "dd.mm.yyyy" }) { Count = 1 },
                new Fonts(new Font()) { Count = 1 },
                new Fills(
                    new Fill(new PatternFill { PatternType = PatternValues.None }),
                    new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
                new Borders(new Border()) { Count = 1 },
                new CellStyleFormats(new CellFormat()) { Count = 1 },
                new CellFormats(
                    new CellFormat(),
                    new CellFormat { NumberFormatId = DatumFormatId, ApplyNumberFormat = true }) { Count = 2 });
            formate.Stylesheet.Save();
        }

        /// <summary>
        /// Fügt eine gemeinsame Zeichenfolge hinzu, sofern sie noch nicht vorhanden ist.
        /// </summary>
        /// <param name="speichern">die Tabelle der Zeichenfolgen gleich speichern</param>
        /// <returns>der Index der Zeichenfolge</returns>
        public static int SharedStringHinzufuegen(SpreadsheetDocument dokument, string text, bool speichern)
        {
            var tabelle = dokument.WorkbookPart.SharedStringTablePart.SharedStringTable;
            text = text ?? string.Empty;

            // The lookup is built once per table object from its existing items. Duplicates keep
            // their first position, while Anzahl counts every item so that new indexes match their
            // position.
            var zeichenfolgen = Zeichenfolgenindex.GetValue(tabelle, t =>
            {
                var vorhanden = new Zeichenfolgen();
                foreach (var eintrag in t.Elements<SharedStringItem>())
                {
                    if (!vorhanden.Index.ContainsKey(eintrag.InnerText))
                    {
                        vorhanden.Index.Add(eintrag.InnerText, vorhanden.Anzahl);
                    }
                    vorhanden.Anzahl++;
                }
                return vorhanden;
            });

            int index;
            if (zeichenfolgen.Index.TryGetValue(text, out index))
            {
                return index;
            }

            // Example: on an empty table, "A" gets 0, a second "A" returns 0 without appending,
            // then "B" gets 1 and both counts become 2.
            index = zeichenfolgen.Anzahl++;
            // Preserve keeps the leading and trailing spaces of the text.
            tabelle.AppendChild(new SharedStringItem(new Text(text) { Space = SpaceProcessingModeValues.Preserve }));
            zeichenfolgen.Index.Add(text, index);
            tabelle.Count = (uint)(index + 1);
            tabelle.UniqueCount = (uint)(index + 1);
            // SetCellValue passes false, so saving the table after many writes is left to the
            // caller.
            if (speichern)
            {
                tabelle.Save();
            }

            return index;
        }

        /// <summary>
        /// Fügt der Arbeitsmappe ein leeres Arbeitsblatt hinzu.
        /// </summary>
        public static void HinzufuegenArbeitsblatt(SpreadsheetDocument dokument, string name)
        {
            var mappe = dokument.WorkbookPart;
            var blattTeil = mappe.AddNewPart<WorksheetPart>();
            blattTeil.Worksheet = new Worksheet(new SheetData());
            blattTeil.Worksheet.Save();

            var blaetter = mappe.Workbook.GetFirstChild<Sheets>() ?? mappe.Workbook.AppendChild(new Sheets());
            // SheetId is one above the largest existing id, and 1 for the first sheet.
            var naechsteId = blaetter.Elements<Sheet>().Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1;
            // The sheet entry links to its part through the relationship id of the new
            // WorksheetPart.
            blaetter.AppendChild(new Sheet { Id = mappe.GetIdOfPart(blattTeil), SheetId = naechsteId, Name = name });
            mappe.Workbook.Save();
        }

        #endregion

        #region Zellen

        /// <summary>
        /// Schreibt einen Text (als gemeinsame Zeichenfolge) in die Zelle.
        /// </summary>
        public static void SetCellValue(SpreadsheetDocument dokument, Worksheet blatt, uint spalte, uint zeile, string wert)
        {
            var zelle = ErhalteZelle(blatt, spalte, zeile);
            zelle.CellValue = new CellValue(SharedStringHinzufuegen(dokument, wert, false).ToString(CultureInfo.InvariantCulture));
            zelle.DataType = CellValues.SharedString;
            // The style is cleared so that a cell which earlier held a date does not keep the date
            // format.
            zelle.StyleIndex = null;
        }

        /// <summary>
        /// Schreibt ein Datum (als Zahl) mit dem angegebenen Zellformat in die Zelle.
        /// </summary>
        public static void SetCellValue(SpreadsheetDocument dokument, Worksheet blatt, uint spalte, uint zeile, DateTime wert, uint formatIndex)
        {
            var zelle = ErhalteZelle(blatt, spalte, zeile);
            // Dates are stored as OLE Automation serial numbers, with days as the whole part and
            // the time as the fraction. Without the date style, Excel shows the bare number.
            zelle.CellValue = new CellValue(wert.ToOADate().ToString(CultureInfo.InvariantCulture));
            zelle.DataType = null;
            zelle.StyleIndex = formatIndex;
        }

        /// <summary>
        /// Schreibt eine Zahl in die Zelle.
        /// </summary>
        public static void SetCellValue(SpreadsheetDocument dokument, Worksheet blatt, uint spalte, uint zeile, double wert)
        {
            var zelle = ErhalteZelle(blatt, spalte, zeile);
            // The R format with the invariant culture writes a decimal point and enough digits to
            // read back the same double.
            zelle.CellValue = new CellValue(wert.ToString("R", CultureInfo.InvariantCulture));
            zelle.DataType = null;
            zelle.StyleIndex = null;
        }

        /// <summary>
        /// Die Zelle an Spalte/Zeile (ab 1); Zeile und Zelle werden in der richtigen Reihenfolge angelegt, wenn sie fehlen.
        /// </summary>
        private static Cell ErhalteZelle(Worksheet blatt, uint spalte, uint zeile)
        {
            var daten = blatt.GetFirstChild<SheetData>() ?? blatt.AppendChild(new SheetData());

            // When writing from top to bottom, the requested row lies beyond the last one, so the
            // scan is skipped and a new row is appended.
            var letzteReihe = daten.LastChild as Row;
            var reihe = letzteReihe != null && letzteReihe.RowIndex != null && letzteReihe.RowIndex.Value < zeile
                ? null
                : daten.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value >= zeile);
            // Otherwise the first row at or after the target is taken, and if its index differs
            // the new row is inserted before it. Example: with rows 1 and 3 present, row 2 goes in
            // before row 3.
            if (reihe == null || reihe.RowIndex.Value != zeile)
            {
                var neu = new Row { RowIndex = zeile };
                if (reihe == null)
                {
                    daten.AppendChild(neu);
                }
                else
                {
                    daten.InsertBefore(neu, reihe);
                }
                reihe = neu;
            }

            var bezug = Spaltenname(spalte) + zeile.ToString(CultureInfo.InvariantCulture);
            var letzteZelle = reihe.LastChild as Cell;
            // Cells are located the same way, by the column number read from their reference,
            // which keeps the cells within a row in column order.
            var zelle = letzteZelle != null && Spaltennummer(letzteZelle.CellReference) < spalte
                ? null
                : reihe.Elements<Cell>().FirstOrDefault(c => Spaltennummer(c.CellReference) >= spalte);
            // An existing cell is reused only when its reference string matches exactly, for
            // example C5.
            if (zelle != null && zelle.CellReference == bezug)
            {
                return zelle;
            }

            var neueZelle = new Cell { CellReference = bezug };
            if (zelle == null)
            {
                reihe.AppendChild(neueZelle);
            }
            else
            {
                reihe.InsertBefore(neueZelle, zelle);
            }

            return neueZelle;
        }

        private static string Spaltenname(uint spalte)
        {
            var name = string.Empty;
            while (spalte > 0)
            {
                // Bijective base 26 without a zero digit: 28 gives rest 1 (B), then 1 gives rest 0
                // (A), so the result is AB. 26 gives Z, and 0 gives an empty string.
                var rest = (spalte - 1) % 26;
                name = Convert.ToChar('A' + rest) + name;
                spalte = (spalte - rest - 1) / 26;
            }

            return name;
        }

        private static uint Spaltennummer(string bezug)
        {
            uint nummer = 0;
            // Reads only the leading letters, ignoring case: AB12 gives 1*26+2 = 28, and a null or
            // letterless reference gives 0.
            foreach (var zeichen in bezug ?? string.Empty)
            {
                if (!char.IsLetter(zeichen))
                {
                    break;
                }
                nummer = nummer * 26 + (uint)(char.ToUpperInvariant(zeichen) - 'A' + 1);
            }

            return nummer;
        }

        #endregion

        /// <summary>
        /// Die gemeinsamen Zeichenfolgen einer Tabelle mit ihrem Index.
        /// </summary>
        private sealed class Zeichenfolgen
        {
            /// <summary>
            /// Maps each text to its first position in the table.
            /// </summary>
            public readonly Dictionary<string, int> Index = new Dictionary<string, int>();
            /// <summary>
            /// Number of items in the table, which is also the next free index.
            /// </summary>
            public int Anzahl;
        }
    }
}
