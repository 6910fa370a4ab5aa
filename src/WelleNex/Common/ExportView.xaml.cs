/*
 * Window that exports a DataTable to Excel. Every column starts selected, and the target path
 * defaults to the user's Documents folder with the title as the file name. The export itself is
 * done by Export.ExportInExcel with the chosen columns, and the window closes only when that call
 * reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;

namespace WelleNex.Common
{
    /// <summary>
    /// Exportiert die Zeilen einer Liste in eine Excel-Datei; der Benutzer wählt die Spalten und die Datei.
    /// </summary>
    public partial class ExportView
    {
        #region Felder

        private readonly DataTable _daten;
        private readonly bool _rtfZuText;
        private readonly string _titel;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Export von Dokumenten (mit Summen und Mehrwertsteuer-Aufteilung je Satz).
        /// </summary>
        public ExportView(string titel, IEnumerable<Dokument> dokumente)
            : this(titel, DataTableConverter.ConvertToDataTable(dokumente, DataTableConverter.ConvertType.Export), true)
        {
        }

        /// <param name="titel">Name der Liste (Fenstertitel und Dateiname)</param>
        /// <param name="daten">die zu exportierenden Zeilen</param>
        /// <param name="rtfZuText">formatierten Text (RTF) als reinen Text exportieren</param>
        public ExportView(string titel, DataTable daten, bool rtfZuText)
        {
            // An empty title falls back to Export, which also names the default file. Null data
            // becomes an empty table without columns, so nothing can be selected and the export
            // does nothing.
            _titel = string.IsNullOrEmpty(titel) ? "Export" : titel;
            _daten = daten ?? new DataTable();
            _rtfZuText = rtfZuText;
            // One entry per table column, all preselected; the user's choice is read from Selected
            // at export time.
            Spalten = new ObservableCollection<Export.ExportColumn>(
                _daten.Columns.Cast<DataColumn>().Select(spalte => new Export.ExportColumn { Name = spalte.ColumnName, Selected = true }));

            InitializeComponent();
            Title = _titel;
            DataContext = this;
            // Default target, for example Documents\Rechnungen.xlsx for the title Rechnungen.
            TextBoxDatei.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), _titel + ".xlsx");
        }

        #endregion

        public ObservableCollection<Export.ExportColumn> Spalten { get; private set; }

        #region Ereignisse

        private void ButtonDurchsuchen_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                Filter = "Excel (*.xlsx)|*.xlsx",
                FileName = Path.GetFileName(TextBoxDatei.Text),
                DefaultExt = ".xlsx"
            };
            if (dialog.ShowDialog(this) == true)
            {
                TextBoxDatei.Text = dialog.FileName;
            }
        }

        private void ButtonExportieren_Click(object sender, RoutedEventArgs e)
        {
            var ausgewaehlt = Spalten.Where(spalte => spalte.Selected).ToArray();
            // Without a selected column or a path, the click is ignored without any message.
            if (ausgewaehlt.Length == 0 || string.IsNullOrWhiteSpace(TextBoxDatei.Text))
            {
                return;
            }
            // A path reported as already open stops the export before anything is written.
            if (Export.IsPathAlreadyOpen(TextBoxDatei.Text))
            {
                return;
            }

            // The rtfZuText flag from the constructor is passed on; the document overload sets it
            // to true.
            if (new Export(_daten).ExportInExcel(TextBoxDatei.Text, ausgewaehlt, _rtfZuText, true))
            {
                MessageBox.Show(Strings.ERFOLGREICH_EXPORTIERT);
                Close();
            }
            else
            {
                MessageBox.Show(Strings.FEHLER_BEIM_EXPORT);
            }
        }

        #endregion
    }
}
