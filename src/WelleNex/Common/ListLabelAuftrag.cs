using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using combit.ListLabel21;
using WelleNex.Email;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.Common
{
    /// <summary>
    /// Ein Druckauftrag: Druckvorlage, Druckerzuordnung und das Befüllen einer List&amp;Label-Instanz mit
    /// Variablen und Daten. Vorschau, Druck, PDF-Export, Designer und E-Mail erzeugen jeweils eine eigene
    /// List&amp;Label-Instanz, befüllen sie mit denselben Daten und geben sie wieder frei.
    /// Alle Methoden liefern <c>null</c> bei Erfolg, sonst den Fehlertext für den Benutzer.
    /// </summary>
    internal class ListLabelAuftrag
    {
        #region Felder

        private readonly Action<ListLabel> _befuellen;

        #endregion

        #region Konstruktoren

        /// <param name="projektDatei">die Druckvorlage (.lst)</param>
        /// <param name="printTyp">Art des Drucks; bestimmt den Drucker und die Zoom-Einstellung</param>
        /// <param name="befuellen">setzt Variablen und Datenquelle einer neuen List&amp;Label-Instanz</param>
        /// <param name="betreff">Betreff einer E-Mail, zugleich Name der PDF-Datei</param>
        /// <param name="empfaenger">E-Mail-Adresse des Empfängers (darf leer sein)</param>
        public ListLabelAuftrag(string projektDatei, PrintViewPrintType printTyp, Action<ListLabel> befuellen, string betreff, string empfaenger)
        {
            ProjektDatei = projektDatei;
            PrintTyp = printTyp;
            _befuellen = befuellen;
            Betreff = betreff ?? string.Empty;
            Empfaenger = empfaenger ?? string.Empty;
        }

        #endregion

        #region Eigenschaften

        public string ProjektDatei { get; private set; }

        public PrintViewPrintType PrintTyp { get; private set; }

        public string Betreff { get; private set; }

        public string Empfaenger { get; private set; }

        /// <summary>
        /// Der Betreff als gültiger Dateiname.
        /// </summary>
        public string Dateiname
        {
            get
            {
                var ungueltig = Path.GetInvalidFileNameChars();
                var name = new string(Betreff.Select(s => ungueltig.Contains(s) ? '_' : s).ToArray()).Trim();
                return string.IsNullOrEmpty(name) ? "Dokument" : name;
            }
        }

        #endregion

        #region Ausgaben

        /// <summary>
        /// Exportiert den Bericht in eine freie temporäre Vorschaudatei und zeigt sie im Vorschau-Control an.
        /// </summary>
        public string Vorschau(ListLabelPreviewControl vorschau)
        {
            // die bisher angezeigte Datei freigeben
            vorschau.SetzeFileName(0, true);

            var idx = FreierIndex();
            string fehler;
            using (var lila = Erstelle(out fehler))
            {
                if (lila == null)
                {
                    return fehler;
                }

                fehler = lila.MacheExport(idx);
            }

            if (fehler != null)
            {
                return fehler;
            }

            return vorschau.SetzeFileName(idx) ? null : Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
        }

        /// <summary>
        /// Druckt den Bericht auf den zugeordneten Drucker.
        /// </summary>
        /// <param name="druckoptionen">Druckoptionen (Drucker, Exemplare) vorher anzeigen</param>
        public string Drucken(bool druckoptionen)
        {
            string fehler;
            using (var lila = Erstelle(out fehler))
            {
                if (lila == null)
                {
                    return fehler;
                }

                try
                {
                    lila.AutoShowPrintOptions = druckoptionen;
                    lila.Print();
                    return null;
                }
                catch (LL_User_Aborted_Exception)
                {
                    return null;
                }
                catch (Exception e)
                {
                    ListLabelMethoden.LlExportFehlerhandler("Drucken", e.ToString());
                    return Strings.DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW;
                }
            }
        }

        /// <summary>
        /// Exportiert den Bericht als PDF-Datei.
        /// </summary>
        /// <param name="ziel">Pfad der PDF-Datei</param>
        /// <param name="pdfa">als PDF/A speichern</param>
        public string ExportierePdf(string ziel, bool pdfa)
        {
            string fehler;
            using (var lila = Erstelle(out fehler))
            {
                if (lila == null)
                {
                    return fehler;
                }

                try
                {
                    var konfiguration = new ExportConfiguration(LlExportTarget.Pdf, ziel, ProjektDatei);
                    if (pdfa)
                    {
                        konfiguration.ExportOptions.Add(LlExportOption.PdfConformance, "PDF/A-1b");
                    }

                    lila.Export(konfiguration);
                    return null;
                }
                catch (LL_User_Aborted_Exception)
                {
                    return Strings.DER_PRINTJOB_WURDE_ABGEBROCHEN_USW;
                }
                catch (Exception e)
                {
                    ListLabelMethoden.LlExportFehlerhandler("PDF-Export", e.ToString());
                    return Strings.DAS_PDF_KONNTE_NICHT_ERSTELLT_WERDEN;
                }
            }
        }

        /// <summary>
        /// Öffnet die Druckvorlage mit den Daten des Auftrags im Designer.
        /// </summary>
        public string Designer()
        {
            string fehler;
            using (var lila = Erstelle(out fehler))
            {
                if (lila == null)
                {
                    return fehler;
                }

                try
                {
                    lila.Design();
                    return null;
                }
                catch (Exception e)
                {
                    ListLabelMethoden.LlExportFehlerhandler("Designer", e.ToString());
                    return Strings.DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW;
                }
            }
        }

        /// <summary>
        /// Legt den Bericht als PDF im temporären Mail-Ordner ab und übergibt ihn als Anhang an den E-Mail-Versand.
        /// </summary>
        public string Email()
        {
            var name = Dateiname + ".pdf";
            var pfad = Path.Combine(Paths.TempMailOrdner.AbsoluterPfad, name);
            var fehler = ExportierePdf(pfad, false);
            if (fehler != null)
            {
                return fehler;
            }

            EmailHandler.HandleEmail(Empfaenger, Betreff, null, name, new List<EmailAnhang> { new EmailAnhang(name, pfad) });
            return null;
        }

        #endregion

        #region Hilfsmethoden

        /// <summary>
        /// Erzeugt eine befüllte List&amp;Label-Instanz; der Aufrufer gibt sie frei.
        /// </summary>
        private ListLabel Erstelle(out string fehler)
        {
            fehler = null;
            var lila = ListLabelMethoden.LlInitiieren();
            if (lila == null)
            {
                fehler = Strings.DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW;
                return null;
            }

            try
            {
                lila.AutoProjectFile = ProjektDatei;
                _befuellen(lila);
                lila.SetzeCoreDrucker(PrintTyp);
                return lila;
            }
            catch (Exception e)
            {
                lila.Dispose();
                ListLabelMethoden.LlExportFehlerhandler("Daten", e.ToString());
                fehler = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
                return null;
            }
        }

        /// <summary>
        /// Der erste Index, dessen temporäre Vorschaudatei nicht von einer Vorschau belegt ist; eine alte Datei wird entfernt.
        /// </summary>
        private static int FreierIndex()
        {
            var idx = 0;
            while (ListLabelMethoden.LlInGebrauch(ListLabelMethoden.LlTempll(idx)))
            {
                idx++;
            }

            ListLabelMethoden.LlEntfernen(idx);
            return idx;
        }

        #endregion
    }
}
