/*
 * Imports product master data from the first worksheet of an .xlsx file chosen in a modal window.
 * LeseExcel turns the sheet into one dictionary per row, keyed by the trimmed header texts of the
 * first row, with numbers as double and everything else as text. ImportiereProdukte maps those
 * headers onto writable product properties through Spaltenzuordnung and converts each cell with
 * ZuTyp inside Uebernehmen. Each product then goes to the product list helper as an insert, or as
 * an update of a cached product when the update option is checked and the row's ID matches. Any
 * exception stops the run and is logged and shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.Win32;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.Import
{
    /// <summary>
    /// Import von Stammdaten aus einer Excel-Datei (.xlsx). Die erste Zeile enthält die Spaltennamen,
    /// wie sie der Export schreibt (Anzeigename oder Eigenschaftsname); mit "aktualisieren" ersetzt eine Zeile
    /// mit bekannter ID den bestehenden Datensatz.
    /// </summary>
    public partial class Start
    {
        /// <summary>
        /// Was importiert wird.
        /// </summary>
        public enum ImportSourceType
        {
            Product
        }

        private readonly ImportSourceType _typ;

        /// <summary>
        /// Private, so instances come only from ShowInstance.
        /// </summary>
        private Start(ImportSourceType typ)
        {
            _typ = typ;
            InitializeComponent();
        }

        /// <summary>
        /// Zeigt das Importfenster (modal).
        /// </summary>
        public static void ShowInstance(ImportSourceType typ)
        {
            var fenster = new Start(typ);
            // WPF refuses an Owner window that has not been shown yet, so the owner is set only
            // when the main window exists and is visible; otherwise the dialog opens without one.
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
            {
                fenster.Owner = Application.Current.MainWindow;
            }
            fenster.ShowDialog();
        }

        #region Ereignisse

        private void ButtonDurchsuchen_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" };
            if (dialog.ShowDialog(this) == true)
            {
                TextBoxDatei.Text = dialog.FileName;
            }
        }

        private void ButtonImportieren_Click(object sender, RoutedEventArgs e)
        {
            // Also catches an empty or mistyped path before any file access.
            if (!File.Exists(TextBoxDatei.Text))
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EINE_DATEI_FUER_DEN_IMPORT_AUS);
                return;
            }
            // Rows are handed on one at a time, so after an exception the rows before the failing
            // one have already been passed to the helper. The window then stays open for another
            // try.
            try
            {
                var zeilen = LeseExcel(TextBoxDatei.Text);
                int anzahl = 0;
                switch (_typ)
                {
                    case ImportSourceType.Product:
                        // When the update option is not checked, every row becomes a new product,
                        // even if it has an ID.
                        anzahl = ImportiereProdukte(zeilen, RadioButtonAktualisieren.IsChecked == true);
                        break;
                }
                // The count covers every data row processed, inserts and updates alike.
                MessageBox.Show(Strings.DATEN_WURDEN_ERFOLGREICH_IMPORTIERT + " (" + anzahl + ")");
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error("Import fehlgeschlagen: " + ex);
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region Import

        private static int ImportiereProdukte(List<Dictionary<string, object>> zeilen, bool aktualisieren)
        {
            // Built once per import, not once per row.
            var spalten = Spaltenzuordnung<Product>(new Product().GetPropertyDisplayNames());
            int anzahl = 0;
            foreach (var zeile in zeilen)
            {
                Product bestehend = null;
                // The ID cell is found by its header name. Its value is null when the sheet has no
                // ID column or the cell is empty.
                var id = zeile.FirstOrDefault(zelle => IstIdSpalte(zelle.Key)).Value;
                if (aktualisieren && id != null)
                {
                    // A blank ID text converts to 0 here and then matches nothing, so the row is
                    // inserted. A non-numeric ID text throws and stops the import.
                    var idWert = (int)ZuTyp(id, typeof(int));
                    // Only positive IDs are looked up; for example, ID 0 or -5 finds nothing and
                    // leads to an insert.
                    bestehend = DbModel.StaticTables.Products.Collection.FirstOrDefault(p => p.ID == idWert && idWert > 0);
                }

                // For an update, the helper gets an edited clone as the new value and the cached
                // product as the old one, so the cached object itself is not changed here.
                var produkt = bestehend != null ? (Product)bestehend.Clone() : new Product(false);
                Uebernehmen(zeile, spalten, produkt);
                ListViews.Products.ListView.Helper.DoInsertUpdateDelete(produkt, bestehend != null ? ElementAction.Update : ElementAction.Insert, bestehend);
                anzahl++;
            }
            return anzahl;
        }

        /// <summary>
        /// Matches the plain header "ID" in any letter case, and the localized ID label only when
        /// that label is non-empty.
        /// </summary>
        private static bool IstIdSpalte(string spalte)
        {
            return string.Equals(spalte, "ID", StringComparison.OrdinalIgnoreCase)
                   || (!string.IsNullOrEmpty(Strings.ID) && string.Equals(spalte, Strings.ID, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Spaltenname (Anzeige- oder Eigenschaftsname) → beschreibbare Eigenschaft; die ID wird nie übernommen.
        /// </summary>
        private static Dictionary<string, PropertyInfo> Spaltenzuordnung<T>(Dictionary<string, string> anzeigenamen)
        {
            // Keys compare without regard to case, so a header in different letter case still
            // finds its property.
            var ergebnis = new Dictionary<string, PropertyInfo>(StringComparer.CurrentCultureIgnoreCase);
            // ID and _DELETE are never mapped, so a sheet cannot overwrite them. Properties of
            // types the database layer does not support are skipped as well.
            foreach (var eigenschaft in typeof(T).GetProperties().Where(p => p.CanWrite && p.Name != "ID" && p.Name != "_DELETE" && DbModel.DAL.DalBase.IsDataBaseSupportedType(p.PropertyType)))
            {
                ergebnis[eigenschaft.Name] = eigenschaft;
                string anzeigename;
                if (anzeigenamen.TryGetValue(eigenschaft.Name, out anzeigename) && !string.IsNullOrEmpty(anzeigename))
                {
                    // A display name is added after the property name. If it equals another
                    // property's name, whichever property is processed later owns that key.
                    ergebnis[anzeigename] = eigenschaft;
                }
            }
            return ergebnis;
        }

        private static void Uebernehmen(Dictionary<string, object> zeile, Dictionary<string, PropertyInfo> spalten, object ziel)
        {
            foreach (var zelle in zeile)
            {
                PropertyInfo eigenschaft;
                // Headers without a mapped property, including the ID column, are ignored.
                if (!spalten.TryGetValue(zelle.Key, out eigenschaft))
                {
                    continue;
                }
                // eine leere Nummer behält die automatisch vergebene
                if (eigenschaft.PropertyType == typeof(NumberString) && string.IsNullOrWhiteSpace(Convert.ToString(zelle.Value, CultureInfo.CurrentCulture)))
                {
                    continue;
                }
                // Conversion errors throw from here and stop the whole import.
                eigenschaft.SetValue(ziel, ZuTyp(zelle.Value, eigenschaft.PropertyType));
            }
        }

        /// <summary>
        /// Wandelt einen Zellwert (double bei Zahlenzellen, sonst Text) in den Typ der Eigenschaft.
        /// </summary>
        private static object ZuTyp(object wert, Type typ)
        {
            // Cells arrive as string, double or null, as produced by Zellwert.
            var text = wert as string;
            var zahl = wert is double ? (double?)wert : null;
            var basisTyp = Nullable.GetUnderlyingType(typ) ?? typ;
            // Whitespace-only text counts as empty, like a missing cell; a number is never empty.
            var leer = wert == null || (text != null && string.IsNullOrWhiteSpace(text));

            if (basisTyp == typeof(string))
            {
                // Numbers become text in the current culture; for example, 12.5 gives "12,5" under
                // a German culture.
                return leer ? string.Empty : Convert.ToString(wert, CultureInfo.CurrentCulture);
            }
            if (basisTyp == typeof(NumberString))
            {
                return new NumberString(leer ? string.Empty : Convert.ToString(wert, CultureInfo.CurrentCulture));
            }
            if (leer)
            {
                // An empty cell gives null for a nullable target and the default value otherwise,
                // for example 0 for int and false for bool.
                return typ == basisTyp ? Activator.CreateInstance(typ) : null;
            }
            if (basisTyp == typeof(decimal))
            {
                return zahl.HasValue ? (decimal)zahl.Value : decimal.Parse(text, NumberStyles.Number, CultureInfo.CurrentCulture);
            }
            if (basisTyp == typeof(int))
            {
                // Math.Round uses banker's rounding here, so 2.5 becomes 2 and 3.5 becomes 4.
                return zahl.HasValue ? (int)Math.Round(zahl.Value) : int.Parse(text, NumberStyles.Integer, CultureInfo.CurrentCulture);
            }
            if (basisTyp == typeof(bool))
            {
                if (zahl.HasValue)
                {
                    return zahl.Value != 0;
                }
                var t = text.Trim().ToLowerInvariant();
                // Any other text, including "nein" or "false", gives false.
                return t == "true" || t == "wahr" || t == "ja" || t == "1" || t == "x";
            }
            if (basisTyp == typeof(DateTime))
            {
                // Numbers are read as OLE Automation dates, the serial format Excel uses, where
                // the fraction is the time of day; for example, a value ending in .5 is noon.
                return zahl.HasValue ? DateTime.FromOADate(zahl.Value) : DateTime.Parse(text, CultureInfo.CurrentCulture);
            }
            if (basisTyp == typeof(TimeSpan))
            {
                // Numbers count days; for example, 0.5 is 12 hours and 0.25 is 6 hours.
                return zahl.HasValue ? TimeSpan.FromDays(zahl.Value) : TimeSpan.Parse(text, CultureInfo.CurrentCulture);
            }
            // Fallback for any other supported type, using the current culture.
            return Convert.ChangeType(wert, basisTyp, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Liest das erste Tabellenblatt: je Zeile Spaltenname → Wert (double bei Zahlenzellen, sonst Text).
        /// </summary>
        private static List<Dictionary<string, object>> LeseExcel(string datei)
        {
            var ergebnis = new List<Dictionary<string, object>>();
            using (var dokument = SpreadsheetDocument.Open(datei, false))
            {
                var mappe = dokument.WorkbookPart;
                // Only the first sheet in workbook order is read; a workbook without sheets yields
                // no rows.
                var blatt = mappe.Workbook.Descendants<Sheet>().FirstOrDefault();
                if (blatt == null)
                {
                    return ergebnis;
                }
                var tabelle = ((WorksheetPart)mappe.GetPartById(blatt.Id)).Worksheet;
                // Shared strings are addressed by position, so they are loaded once as a list. A
                // workbook without a shared string part gets an empty list.
                var texte = mappe.SharedStringTablePart != null ? mappe.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ToList() : new List<SharedStringItem>();

                Dictionary<int, string> kopf = null;
                foreach (var zeile in tabelle.Descendants<Row>())
                {
                    // Cells are keyed by the column number from their reference, so gaps left by
                    // omitted empty cells do not shift values into the wrong column.
                    var zellen = zeile.Elements<Cell>().ToDictionary(Spaltennummer, zelle => Zellwert(zelle, texte));
                    // The first row element found becomes the header, whatever its row number.
                    if (kopf == null)
                    {
                        // Empty header cells are dropped and the rest are trimmed, so " Name "
                        // matches "Name".
                        kopf = zellen.Where(z => z.Value != null).ToDictionary(z => z.Key, z => Convert.ToString(z.Value, CultureInfo.CurrentCulture).Trim());
                        continue;
                    }
                    // Rows with no values, or only whitespace text, are skipped and not counted.
                    if (zellen.Values.All(w => w == null || (w is string && string.IsNullOrWhiteSpace((string)w))))
                    {
                        continue;
                    }
                    var werte = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                    // Every header column gets a key in each row, with null where the row has no
                    // cell. Headers that trimmed to "" are skipped, and two headers that differ
                    // only in letter case share one key, so only one of their values is kept.
                    foreach (var spalte in kopf.Where(spalte => spalte.Value.Length > 0))
                    {
                        werte[spalte.Value] = zellen.ContainsKey(spalte.Key) ? zellen[spalte.Key] : null;
                    }
                    ergebnis.Add(werte);
                }
            }
            return ergebnis;
        }

        private static int Spaltennummer(Cell zelle)
        {
            var nummer = 0;
            // Only the leading letters of the reference count, read as a base-26 number with A=1.
            // For example, "B3" gives 2 and "AA10" gives 27; a cell without a reference counts as
            // column A.
            foreach (var zeichen in (zelle.CellReference != null ? zelle.CellReference.Value : "A").TakeWhile(char.IsLetter))
            {
                nummer = nummer * 26 + (char.ToUpperInvariant(zeichen) - 'A' + 1);
            }
            return nummer;
        }

        private static object Zellwert(Cell zelle, List<SharedStringItem> texte)
        {
            // Inline strings keep their text in the cell itself rather than in CellValue.
            if (zelle.DataType != null && zelle.DataType.Value == CellValues.InlineString)
            {
                return zelle.InlineString != null ? zelle.InlineString.InnerText : null;
            }
            if (zelle.CellValue == null)
            {
                return null;
            }
            var inhalt = zelle.CellValue.Text;
            // Cells without a type are numbers. Text that does not parse as an invariant-culture
            // double is returned unchanged; for example, "3.5" gives 3.5 but "abc" stays text.
            if (zelle.DataType == null || zelle.DataType.Value == CellValues.Number)
            {
                double zahl;
                return double.TryParse(inhalt, NumberStyles.Float, CultureInfo.InvariantCulture, out zahl) ? (object)zahl : inhalt;
            }
            if (zelle.DataType.Value == CellValues.SharedString)
            {
                int index;
                // The value is an index into the shared string list; an unparsable or out-of-range
                // index gives null.
                return int.TryParse(inhalt, out index) && index < texte.Count ? texte[index].InnerText : null;
            }
            if (zelle.DataType.Value == CellValues.Boolean)
            {
                // Booleans become 1.0 or 0.0, so ZuTyp treats them like numbers.
                return inhalt == "1" ? 1d : 0d;
            }
            // Other types, such as formula string results, return their stored text.
            return inhalt;
        }

        #endregion
    }
}
