/*
 * Writes the rows of a DataTable into a new .xlsx file, with one spreadsheet column per
 * ExportColumn and the column names as a header row. ExportInExcel first deletes any existing file
 * and then takes one of two paths. With nurExport set, it drives the ExportExcel helpers and
 * writes dates and numbers as typed cells. Otherwise it builds the workbook itself with the
 * OpenXml SDK and writes every cell as inline text. Both paths strip control characters and can
 * turn RTF text into plain text. A static list, shared by all instances, records the file names
 * being written, so other code can ask IsPathAlreadyOpen while an export runs.
 */
#region Using Directives


using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

using WelleNex.Annotations;
using WelleNex.Extensions.Converter;
using System.Xml.Linq;
using WelleNex._Resources.Languages;
using System.Xml.Serialization;



#endregion

namespace WelleNex.Common
{
    /// <summary>
    /// Exportiert ein DataTable
    /// </summary>
    public class Export
    {
        #region Constructors
        /// <summary>
        /// Export Constructor
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        public Export(DataTable dataTable)
        {
            // Only the reference is kept and the rows are read when ExportInExcel runs, so rows
            // changed between construction and export are exported as changed.
            ExportDataTable = dataTable;
        }
        #endregion
        #region public Properties
        /// <summary>
        /// Enthält die Spalten, die Exportiert werden sollen
        /// </summary>
        public class ExportColumn
        {
            /// <summary>
            /// ExportColumn Constructor
            /// </summary>
            public ExportColumn() { }

            /// <summary>
            /// ExportColumn Constructor
            /// </summary>
            /// <param name="eat"></param>
            /// <param name="selected"></param>
            public ExportColumn(DbModel.TableDescription.Kassenbuchung.EigAnzTyp eat, bool selected)
            {
                // Name serves both as the DataTable column to read and as the header text, so
                // AnzName has to match a column of the exported table. If it does not, the row
                // lookup throws and the export returns false.
                Name = eat.AnzName;
                // ExportInExcel writes every column in the array it receives and never reads
                // Selected, so filtering by it is left to the caller.
                Selected = selected;
                PropDispType = eat;
            }

            /// <summary>
            /// Name
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Example
            /// </summary>
            public string Example { [UsedImplicitly] private get; set; }
            /// <summary>
            /// Selected (is checked)
            /// </summary>
            public bool Selected { get; set; }

            /// <summary>
            /// EigAnzTyp
            /// </summary>
            public DbModel.TableDescription.Kassenbuchung.EigAnzTyp PropDispType { get; set; }
        }
        #endregion

        #region private Properties
        private DataTable ExportDataTable { get; set; }
        /// <summary>
        /// Shared by every Export instance and every thread, it holds the file names whose export
        /// is in progress. Overlapping exports of the same name add it twice, and each export
        /// removes one entry in its finally block.
        /// </summary>
        private static readonly SynchronizedCollection<string> openPathList = new SynchronizedCollection<string>();
        #endregion
        /// <summary>
        /// Prüft ob der Pfad am öffnen ist.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsPathAlreadyOpen(string path)
        {
            // True from the moment ExportInExcel adds the path until its finally block removes it,
            // including the time spent deleting the old file. The match is a plain case-sensitive
            // string comparison, so the same file given in different case or as a relative path is
            // not found.
            return openPathList.Contains(path);
        }

        /// <summary>
        /// Exportiert die angegebenen Daten des DataTables in die angegebene Exceltabelle
        /// </summary>
        /// <param name="fileName">Pfad zur Exceltabelle</param>
        /// <param name="selectedColumns">Zu Exportierende Spalten</param>
        /// <param name="rtfToText">Formatierter Text will die Formatierung?</param>
        /// <returns>
        /// Exportiert erfolgreich
        /// </returns>
        public bool ExportInExcel(string fileName, ExportColumn[] selectedColumns, bool rtfToText,
                                  bool nurExport)
        {
            try
            {
                // The path is registered before anything touches the file, so the finally block
                // unregisters it on every exit, including the early return and any exception.
                openPathList.Add(fileName);
                if (File.Exists(fileName))
                {
                    // If the old file is locked, the delete throws, the catch below logs it and
                    // the method returns false.
                    File.Delete(fileName);
                }
                if (nurExport)
                {
                    var doc = ExportExcel.CreateWorkbook(fileName);
                    // A null workbook ends the export with false, and the finally block still
                    // unregisters the path.
                    if (doc == null) return false;
                    ExportExcel.HinzufuegenStyles(doc);
                    ExportExcel.SharedStringHinzufuegen(doc, "Shared string", true);

                    ExportExcel.HinzufuegenArbeitsblatt(doc, "Export");
                    var wsp = doc.WorkbookPart.WorksheetParts.First().Worksheet;
                    // The loop runs Rows.Count + 1 times: pass 0 writes the header and pass i
                    // writes DataTable row i - 1. The k + 1 and i + 1 passed on are 1-based, so
                    // with 2 rows and 3 columns the indices run from 1 to 3 in both directions.
                    for (uint i = 0; i <= ExportDataTable.Rows.Count; i++)
                    {
                        for (uint k = 0; k < selectedColumns.Count(); k++)
                        {
                            if (i == 0)
                            {
                                string wert = selectedColumns[k].Name;
                                ExportExcel.SetCellValue(doc, wsp, k + 1, i + 1, wert);
                            }
                            else
                            {
                                object wert2 = ExportDataTable.Rows[(int) i - 1][selectedColumns[k].Name];
                                if (wert2 == null)
                                {
                                    string wert = string.Empty;
                                    ExportExcel.SetCellValue(doc, wsp, k + 1, i + 1, wert);
                                }
                                else if (wert2 is DateTime)
                                {
                                    // The date is not cast but goes through ToString and TryParse
                                    // in the current culture. If that round trip fails, the
                                    // current time is written instead.
                                    string wert = ReplaceIllegalChars(wert2.ToString());
                                    DateTime d;
                                    if (!DateTime.TryParse(wert, out d))
                                    {
                                        d = DateTime.Now;
                                    }
                                    ExportExcel.SetCellValue(doc, wsp, k + 1, i + 1, d, 1);
                                }
                                else if (wert2 is decimal || wert2 is double)
                                {
                                    string wert = ReplaceIllegalChars(wert2.ToString());
                                    double decval;
                                    // Parsing uses the current culture, the same one ToString
                                    // used, and allows only a decimal separator and a leading
                                    // sign; rejected text is written as 0. For example, decimal
                                    // 12.5 under a German culture becomes 12,5 and parses back to
                                    // 12.5.
                                    if (!double.TryParse(wert, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture,
                                        out decval))
                                    {
                                        decval = 0d;
                                    }
                                    ExportExcel.SetCellValue(doc, wsp, k + 1, i + 1, decval);
                                }
                                else
                                {
                                    // DBNull becomes an empty cell. Any other value is stringified
                                    // with control characters removed, and with rtfToText set
                                    // every such value also passes through the RTF converter.
                                    string wert = wert2 is DBNull
                                                    ? string.Empty
                                                    : (rtfToText
                                                            ? ErhaltePlainText(ReplaceIllegalChars(wert2.ToString()))
                                                            : ReplaceIllegalChars(wert2.ToString()));

                                    ExportExcel.SetCellValue(doc, wsp, k + 1, i + 1, wert);
                                }
                            }
                        }
                    }
                    wsp.Save();
                    doc.Close();
                }
                else
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    // Create a spreadsheet document by supplying the filepath.
                    // By default, AutoSave = true, Editable = true, and Type = xlsx.
                    using (DocumentFormat.OpenXml.Packaging.SpreadsheetDocument spreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(fileName, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                    {
                        // Add a WorkbookPart to the document.
                        var workbookpart = spreadsheetDocument.AddWorkbookPart();
                        workbookpart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();

                        // Add a WorksheetPart to the WorkbookPart.
                        var worksheetPart = workbookpart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                        // The worksheet starts with an empty SheetData, which the loop below fills
                        // row by row.
                        worksheetPart.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(new DocumentFormat.OpenXml.Spreadsheet.SheetData());

                        // Add Sheets to the Workbook.
                        var sheets = spreadsheetDocument.WorkbookPart.Workbook.
                            AppendChild<DocumentFormat.OpenXml.Spreadsheet.Sheets>(new DocumentFormat.OpenXml.Spreadsheet.Sheets());

                        // Append a new worksheet and associate it with the workbook.
                        var sheet = new DocumentFormat.OpenXml.Spreadsheet.Sheet()
                        {
                            Id = spreadsheetDocument.WorkbookPart.
                                GetIdOfPart(worksheetPart),
                            SheetId = 1,
                            Name = "mySheet"
                        };
                        sheets.Append(sheet);

                        // Get the sheetData cell table.
                        var sheetData = worksheetPart.Worksheet.
                        GetFirstChild<DocumentFormat.OpenXml.Spreadsheet.SheetData>();


                       // This is the same header-plus-rows loop as above, but each pass builds one
                       // Row with RowIndex i + 1 and appends it, so rows go in ascending order.
                       // With no columns selected, the rows are still appended, just empty.
                       for (uint i = 0; i <= ExportDataTable.Rows.Count; i++)                       
                        {
                            var tmpRow = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = i + 1 };

                            for (uint k = 0; k < selectedColumns.Count(); k++)
                            {
                                DocumentFormat.OpenXml.Spreadsheet.Text wert;
                                if (i == 0)
                                {
                                    wert = new DocumentFormat.OpenXml.Spreadsheet.Text(selectedColumns[k].Name);
                                }
                                else
                                {
                                    object wert2 = ExportDataTable.Rows[(int)i - 1][selectedColumns[k].Name];
                                    string tmpWert = "";
                                    if (wert2 != null && wert2 is DateTime)
                                    {
                                        tmpWert = ReplaceIllegalChars(wert2.ToString());
                                        DateTime d;
                                        // Dates become text in the current culture's short date
                                        // format. A value that does not parse back becomes an
                                        // empty cell here, while the typed path falls back to the
                                        // current time.
                                        tmpWert = DateTime.TryParse(tmpWert, out d) ? d.ToShortDateString() : "";
                                    }
                                    else
                                    {
                                        // Decimals and doubles get no special case here and are
                                        // written as text like any other value.
                                        tmpWert = wert2 is DBNull
                                                      ? string.Empty
                                                      : (rtfToText
                                                             ? ErhaltePlainText(ReplaceIllegalChars(wert2.ToString()))
                                                             : ReplaceIllegalChars(wert2.ToString()));
                                    }

                                    wert = new DocumentFormat.OpenXml.Spreadsheet.Text(tmpWert);
                                }
                                var LSISTestString = new DocumentFormat.OpenXml.Spreadsheet.InlineString(wert);
                                // Every cell is an inline string with an explicit reference: k = 0
                                // and i = 0 give A1, and k = 27 and i = 4 give AB5.
                                var cell = new DocumentFormat.OpenXml.Spreadsheet.Cell(LSISTestString)
                                {
                                    CellReference = ColumnNameFromIndex(k + 1) + (i + 1),
                                    DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.InlineString
                                };
                                tmpRow.Append(cell);
                            }

                            // Insert the row into the worksheet.
                            sheetData.Append(tmpRow);            
                        }

                        
                    }
                    
                }
                
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, from deleting the file to a missing column, is logged with its full
                // text and reported to the caller only as false.
                Logger.Error(ex.ToString());
                return false;
            }
            finally
            {
                openPathList.Remove(fileName);
            }
        }

        private static string ReplaceIllegalChars(string value)
        {
            // Removes every character from U+0000 to U+001F, which includes tab, carriage return
            // and line feed. So a tab between a and b leaves ab, and multi-line text is joined
            // without separators.
            return Regex.Replace(value, @"[\x00-\x1F]", string.Empty);
        }

        private string ErhaltePlainText(string text)
        {
            // A new converter is created per call, and only the value argument is supplied. The
            // result is cast to string, so any other return type makes the cast throw.
            return (string)(new RtfToTextConverter()).Convert(text, null, null, null);
        }

        private string ErhalteNurText(string text)
        {
            text = text.Replace(@"\'e4", "ä");
            text = text.Replace(@"\'c4", "Ä");
            text = text.Replace(@"\'f6", "ö");
            text = text.Replace(@"\'d6", "Ö");
            text = text.Replace(@"\'fc", "ü");
            text = text.Replace(@"\'dc", "Ü");
            text = text.Replace(@"\'df", "ß");
            text = text.Replace(@"\'d8", "Ø");
            text = text.Replace(@"\'b0", "°");
            text = text.Replace(@"\'a7", "$");
            text = text.Replace(@"\'80", "€");

            int fontIndex;
            do
            {
                fontIndex = text.IndexOf(@"{\f", StringComparison.Ordinal);
                int endIndex = fontIndex;
                int paeranzahler = 1;
                do
                {
                    endIndex++;
                    if (Convert.ToString(text[endIndex]) == @"{")
                    {
                        paeranzahler += 1;
                    }
                    if (Convert.ToString(text[endIndex]) == @"}")
                    {
                        paeranzahler -= 1;
                    }
                } while (Convert.ToString(text[endIndex]) != @"}" || paeranzahler != 0 && endIndex != text.Length);
                if (Convert.ToString(text[endIndex]) == @"}" && paeranzahler == 0)
                {
                    text = text.Remove(fontIndex, endIndex - fontIndex + 1);
                }
            } while (fontIndex > 0);
            return text;
        }

        /// <summary>
        /// Turns a 1-based column number into spreadsheet letters, building them from the right.
        /// For 28, mod = 27 % 26 = 1 gives B and (28 - 1) / 26 = 1; then mod = 0 gives A, so the
        /// result is AB. For 26, mod = 25 gives Z and (26 - 25) / 26 = 0 ends the loop. An input of
        /// 0 yields an empty string.
        /// </summary>
        private static string ColumnNameFromIndex(uint columnIndex)
        {
            string columnName = "";
            while (columnIndex > 0)
            {
                var mod = (columnIndex - 1) % 26;
                columnName = Convert.ToChar(65 + mod) + columnName;
                columnIndex = ((columnIndex - mod) / 26);
            }
            return columnName;
        }
    }
}
