// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces the main class ListLabel. Printing and exporting do not render a report: they write
// the variables and the data rows the instance was given, as plain UTF-8 text, to the target file, so that
// a run shows what the report would hold. The designer opens nothing.

using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace combit.ListLabel21
{
    public class ListLabel : IDisposable
    {
        private readonly CultureInfo _kultur;

        #region Konstruktoren

        public ListLabel() : this(CultureInfo.CurrentCulture)
        {
        }

        public ListLabel(CultureInfo culture)
        {
            _kultur = culture ?? CultureInfo.CurrentCulture;
            Core = new LlCore();
            Variables = new VariableCollection();
            DesignerWorkspace = new DesignerWorkspace();
            Language = LlLanguage.German;
        }

        #endregion

        #region Einstellungen

        public bool AutoShowSelectFile { get; set; }

        public bool AutoShowPrintOptions { get; set; }

        public LlPrintMode AutoDestination { get; set; }

        public string LicensingInfo { get; set; }

        public LlDebug Debug { get; set; }

        public bool NewDataBindingMode { get; set; }

        public LlLanguage Language { get; set; }

        /// <summary>Pfad der Projektdatei (Druckvorlage).</summary>
        public string AutoProjectFile { get; set; }

        public LlCore Core { get; private set; }

        public DesignerWorkspace DesignerWorkspace { get; private set; }

        #endregion

        #region Daten

        public VariableCollection Variables { get; private set; }

        /// <summary>Datenquelle: DataSet, DataTable, ObjectDataProvider oder ein beliebiges Objekt.</summary>
        public object DataSource { get; set; }

        /// <summary>Bindet ein DataSet als Datenquelle (die echte Bibliothek nimmt zusätzlich ein DataMember).</summary>
        public void SetDataBinding(DataSet dataSet)
        {
            DataSource = dataSet;
        }

        #endregion

        #region Ausgabe

        /// <summary>Exportiert in <see cref="ExportConfiguration.ExportFile" />: hier als Klartext.</summary>
        public void Export(ExportConfiguration exportConfiguration)
        {
            if(exportConfiguration == null) {
                throw new LL_Exporting_Exception("Keine Export-Konfiguration angegeben.");
            }
            if(string.IsNullOrEmpty(exportConfiguration.ProjectFile)) {
                throw new LL_Exporting_Exception("Keine Projektdatei angegeben.");
            }
            if(string.IsNullOrEmpty(exportConfiguration.ExportFile)) {
                throw new LL_Exporting_Exception("Keine Exportdatei angegeben.");
            }

            try {
                var optionen = string.Concat(exportConfiguration.ExportOptions.Select(o => ", " + o.Key + "=" + o.Value));
                Schreibe(exportConfiguration.ExportFile, exportConfiguration.ProjectFile,
                    "Export (" + exportConfiguration.ExportTarget + optionen + ")");
            }
            catch(Exception e) when(e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) {
                throw new LL_Exporting_Exception("Export fehlgeschlagen: " + e.Message, e);
            }
        }

        /// <summary>Druckt das Projekt <see cref="AutoProjectFile" />: hier als Klartext nach AutoProjectFile + ".txt".</summary>
        public void Print()
        {
            if(string.IsNullOrEmpty(AutoProjectFile)) {
                throw new LL_Printing_Job_Exception("Keine Projektdatei angegeben.");
            }

            try {
                Schreibe(AutoProjectFile + ".txt", AutoProjectFile, "Druck");
            }
            catch(Exception e) when(e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) {
                throw new LL_Printing_Job_Exception("Druck fehlgeschlagen: " + e.Message, e);
            }
        }

        /// <summary>Öffnet den Designer: der Stand-in öffnet nichts.</summary>
        public void Design()
        {
        }

        private void Schreibe(string ziel, string projekt, string art)
        {
            var text = new BerichtSchreiber(_kultur).Erstelle(projekt, art, Variables, DataSource);
            var ordner = Path.GetDirectoryName(Path.GetFullPath(ziel));
            if(!string.IsNullOrEmpty(ordner)) {
                Directory.CreateDirectory(ordner);
            }
            File.WriteAllText(ziel, text, new System.Text.UTF8Encoding(false));
        }

        #endregion

        public void Dispose()
        {
            DataSource = null;
            Variables.Leeren();
            GC.SuppressFinalize(this);
        }
    }
}
