using System.Windows;
using System.Windows.Controls;
using combit.ListLabel21;
using WelleNex.DbModel.ListLabel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;

namespace WelleNex.Common
{
    /// <summary>
    /// Vorschau eines Dokuments (Angebot, Auftrag, Rechnung, ...) oder einer Mahnung im Wizard und in der
    /// Einzelansicht, mit Druck, PDF, E-Mail und Designer in der rechten Seitenleiste.
    /// </summary>
    public partial class WizardView : UserControl
    {
        #region Felder

        private ListLabelAuftrag _auftrag;

        #endregion

        #region Konstruktoren

        public WizardView()
        {
            InitializeComponent();

            PreviewControl = new ListLabelPreviewControl();
            PreviewControl.SetzeStandardAllgemein();
            PreviewControl.SetzeStandardFarben();
            PreviewControl.ShowThumbnails = !Settings.Instance.NoThumbnails;
            VorschauHost.Child = PreviewControl;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Das Vorschau-Control mit dem Dokument.
        /// </summary>
        public ListLabelPreviewControl PreviewControl { get; private set; }

        /// <summary>
        /// Die Seitenleiste mit Drucken, PDF, E-Mail und Designer anzeigen.
        /// </summary>
        public bool RechteSeitenLeisteAnzeigen
        {
            get { return RechteSeitenLeiste.Visibility == Visibility.Visible; }
            set { RechteSeitenLeiste.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        #endregion

        #region Vorschau

        /// <summary>
        /// Zeigt das Dokument mit seiner Druckvorlage in der Vorschau an.
        /// </summary>
        /// <param name="dokument">das Dokument</param>
        /// <param name="zoomSpeichern">den Zoom der bisherigen Vorschau vorher in den Einstellungen speichern</param>
        /// <param name="fehlerMelden">Fehler als Meldung anzeigen (sonst nur protokollieren)</param>
        public void Refresh(DbModel.TableDescription.Dokument dokument, bool zoomSpeichern = true, bool fehlerMelden = true)
        {
            if (dokument == null)
            {
                return;
            }

            if (zoomSpeichern && _auftrag != null)
            {
                PreviewControl.SetzeSettingsZoom(_auftrag.PrintTyp);
            }

            _auftrag = new ListLabelAuftrag(
                ListLabelHandler.GetReportFile(WizardViewPrintType.Dokument, Vorlage(dokument.TemplateDatei)),
                PrintViewPrintType.Keiner,
                lila => lila.GeneratePrintjob(dokument),
                dokument.Betreff == null ? string.Empty : dokument.Betreff.Value,
                dokument.KundeEmail);

            ZeigeVorschau(fehlerMelden);
        }

        /// <summary>
        /// Zeigt die Mahnung mit der Druckvorlage ihrer Rechnung in der Vorschau an.
        /// </summary>
        public void ErstellePreViewMahnung(Mahnung mahnung)
        {
            if (mahnung == null)
            {
                return;
            }

            var vorlage = !string.IsNullOrEmpty(mahnung.TemplateDatei)
                ? mahnung.TemplateDatei
                : mahnung.DokumentRechnung != null ? mahnung.DokumentRechnung.TemplateDatei : null;

            _auftrag = new ListLabelAuftrag(
                ListLabelHandler.GetReportFile(WizardViewPrintType.Mahnung, Vorlage(vorlage)),
                PrintViewPrintType.Keiner,
                lila => lila.GeneratePrintjob(mahnung: mahnung),
                mahnung.Betreff,
                mahnung.KundeEmail);

            ZeigeVorschau(true);
        }

        #endregion

        #region Ausgaben

        /// <summary>
        /// Druckt das angezeigte Dokument.
        /// </summary>
        /// <param name="druckoptionen">Druckoptionen (Drucker, Exemplare) vorher anzeigen</param>
        public void PrintPreviewControl(bool druckoptionen)
        {
            if (_auftrag != null)
            {
                Melde(_auftrag.Drucken(druckoptionen), true);
            }
        }

        /// <summary>
        /// Speichert das angezeigte Dokument als PDF-Datei.
        /// </summary>
        /// <returns><c>true</c>, wenn die Datei geschrieben wurde</returns>
        public bool SpeicherePdf(string pfad, bool pdfa)
        {
            if (_auftrag == null || string.IsNullOrEmpty(pfad))
            {
                return false;
            }

            var fehler = _auftrag.ExportierePdf(pfad, pdfa);
            if (fehler != null)
            {
                Logger.Warning(fehler + ": " + pfad);
            }

            return fehler == null;
        }

        /// <summary>
        /// Drucken, PDF (in <paramref name="pfad" />, leer: Speicherort abfragen), E-Mail oder Designer für das angezeigte Dokument.
        /// </summary>
        public void ExportAufgaben(ExportArt exportArt, string pfad)
        {
            if (_auftrag == null)
            {
                return;
            }

            switch (exportArt)
            {
                case ExportArt.Drucken:
                    PrintPreviewControl(false);
                    break;
                case ExportArt.Email:
                    Melde(_auftrag.Email(), true);
                    break;
                case ExportArt.Pdf:
                    var ziel = string.IsNullOrEmpty(pfad)
                        ? WellenexFileDialog.SaveFileDialog("PDF|*.pdf", ".pdf", _auftrag.Dateiname + ".pdf")
                        : pfad;
                    if (!string.IsNullOrEmpty(ziel))
                    {
                        Melde(_auftrag.ExportierePdf(ziel, Settings.Instance.SaveAsPDFA), true);
                    }
                    break;
                case ExportArt.LlDesigner:
                    StartDesigner();
                    break;
            }
        }

        /// <summary>
        /// Öffnet die Druckvorlage im Designer: mit dem angezeigten Dokument, sonst die Standardvorlage mit Beispieldaten.
        /// </summary>
        public void StartDesigner()
        {
            if (_auftrag == null)
            {
                var beispiel = new ListLabelAuftrag(
                    ListLabelHandler.GetReportFile(WizardViewPrintType.Settings, Vorlage(null)),
                    PrintViewPrintType.Keiner,
                    lila => lila.GeneratePrintjob(dummy: true),
                    string.Empty,
                    string.Empty);
                Melde(beispiel.Designer(), true);
                return;
            }

            Melde(_auftrag.Designer(), true);
            ZeigeVorschau(true);
        }

        #endregion

        #region Ereignisse

        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            PrintPreviewControl(true);
        }

        private void ButtonPdf_Click(object sender, RoutedEventArgs e)
        {
            ExportAufgaben(ExportArt.Pdf, null);
        }

        private void ButtonEmail_Click(object sender, RoutedEventArgs e)
        {
            ExportAufgaben(ExportArt.Email, null);
        }

        private void ButtonDesigner_Click(object sender, RoutedEventArgs e)
        {
            StartDesigner();
        }

        private void ButtonAktualisieren_Click(object sender, RoutedEventArgs e)
        {
            if (_auftrag != null)
            {
                ZeigeVorschau(true);
            }
        }

        #endregion

        #region Hilfsmethoden

        private void ZeigeVorschau(bool fehlerMelden)
        {
            Melde(_auftrag.Vorschau(PreviewControl), fehlerMelden);
        }

        /// <summary>
        /// Die Druckvorlage eines Dokuments; ohne eigene Vorlage die Standardvorlage.
        /// </summary>
        private static string Vorlage(string templateDatei)
        {
            return string.IsNullOrEmpty(templateDatei) ? Settings.Instance.Standardvorlage : templateDatei;
        }

        private static void Melde(string fehler, bool anzeigen)
        {
            if (string.IsNullOrEmpty(fehler))
            {
                return;
            }

            Logger.Warning(fehler);
            if (anzeigen)
            {
                MessageBox.Show(fehler);
            }
        }

        #endregion
    }
}
