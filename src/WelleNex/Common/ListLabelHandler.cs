/*
 * Maps a print type to the strings an export needs: the report file path from GetReportFile, the
 * mail subject from GetBetreffExport and the recipient from GetExportEmail. Each method is a
 * standalone switch over the type enum. They change no shared state and can be called in any
 * order, reading static Paths entries, application settings and, for the mail address, the
 * ListLabelInstance singleton. Types without a case in GetBetreffExport or GetReportFile show a
 * message box and return an empty string, so a new print type needs a case in both to avoid that
 * dialog.
 */
using System;
using System.Linq;
using WelleNex.FileUtility;

namespace WelleNex.Common
{
    public static class ListLabelHandler
    {
        /// <summary>
        /// Returns the desired subject for mail message of the exported document
        /// </summary>
        /// <param name="type">NOT the ViewModel type itself but the desired Printtype</param>
        /// <returns>Returns the report file name or a date-prefixed report name</returns>
        public static string GetBetreffExport(PrintViewPrintType type)
        {
            // Stays empty only on the default branch; every named case overwrites it before the
            // single return at the end.
            string retVal = string.Empty;
            switch (type)
            {
                case PrintViewPrintType.KundenListe:
                    // List and detail cases use the report's file name including its extension. It
                    // is taken from AbsoluterPfadIntern, not from the AbsoluterPfad that
                    // GetReportFile returns, so the subject and the loaded file come from
                    // different path properties.
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeKunden.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.KundenDetailBlatt:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsDetailKunde.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.LieferantenListe:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeLieferanten.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.LieferantenDetail:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsDetailLieferant.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.SpediteureListe:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeSpediteure.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.SpediteurDetail:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsDetailSpediteur.AbsoluterPfadIntern);
                    break;

                // Both article list variants share one report file, so their subjects are
                // identical; GetReportFile maps them the same way.
                case PrintViewPrintType.ArtikelListeMitLager:
                case PrintViewPrintType.ArtikelListeOhneLager:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeArtikel.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.ArtikelListeLagerbewegungen:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeArtikelLagerbewegungen.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.ArtikelDetailBlattDokumente:
                case PrintViewPrintType.ArtikelDetailBlattBeziehungen:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsDetailArtikel.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.ArtikelDetailEtikett:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsDetailArtikelEtikett.AbsoluterPfadIntern);
                    break;
                // The detail stock-movement case takes its subject from the list stock-movement
                // report, which matches the file GetReportFile returns for this type.
                case PrintViewPrintType.ArtikelDetailLagerbewegungen:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeArtikelLagerbewegungen.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.ArtikelListeNachbestellungen:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeArtikelNachbestellen.AbsoluterPfadIntern);
                    break;

                case PrintViewPrintType.Kassenbuch:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsKassenbuchMonat.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.KassenbuchBeleg:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsKassenbuchBeleg.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.Eingangsrechnungen:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsAusgaben.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.ProvisionenListe:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsListeProvisionen.AbsoluterPfadIntern);
                    break;

                case PrintViewPrintType.RegKassenBon:
                    // Only this file-based case strips the extension. ChangeExtension with an
                    // empty string leaves a trailing dot, and TrimEnd removes it, so "Bon.lst"
                    // turns into "Bon." and then "Bon"; TrimEnd drops every trailing dot, not just
                    // one. The name always comes from ReportsRegKasBon, whichever layout
                    // UseAvierForRegKasse selects in GetReportFile.
                    retVal = System.IO.Path.ChangeExtension(System.IO.Path.GetFileName(Paths.ReportsRegKasBon.AbsoluterPfadIntern), String.Empty).TrimEnd('.');
                    break;
                case PrintViewPrintType.RegKassenBeleg:
                    retVal = System.IO.Path.GetFileName(Paths.ReportsRegKasBeleg.AbsoluterPfadIntern);
                    break;
                case PrintViewPrintType.Warengruppenbericht:
                    // These three reports use a fixed literal suffix after the current local date
                    // in yyyy-M-d format, which drops leading zeros in month and day. The
                    // statistics cases below use zero-padded yyyy-MM-dd instead. Here the
                    // separator is a hyphen and no report file name is involved.
                    retVal = DateTime.Now.ToString("yyyy-M-d") + "-Warengruppenbericht";
                    break;
                case PrintViewPrintType.Finanzartenbericht:
                    retVal = DateTime.Now.ToString("yyyy-M-d") + "-Finanzartenbericht";
                    break;
                case PrintViewPrintType.Bedienerbericht:
                    retVal = DateTime.Now.ToString("yyyy-M-d") + "-Bedienerbericht";
                    break;
                case PrintViewPrintType.Tagesabschluss:
                    // Tagesabschluss and Monatsbericht take their suffix from the resource strings
                    // in _Resources.Languages instead of a literal, after the same unpadded date.
                    retVal = DateTime.Now.ToString("yyyy-M-d") + "-" + _Resources.Languages.Strings.TAGESABSCHLUSS;
                    break;
                case PrintViewPrintType.Monatsbericht:
                    retVal = DateTime.Now.ToString("yyyy-M-d") + "-" + _Resources.Languages.Strings.MONATSBERICHT;
                    break;

                case PrintViewPrintType.BesteArtikel:
                case PrintViewPrintType.EinzelnerArtikel:
                case PrintViewPrintType.ArtikelgruppeSummiert:
                case PrintViewPrintType.ArtikelProGruppe:

                    // Statistics cases format DateTime.Today zero-padded and join it with an
                    // underscore to the report file name without its extension, so a file named
                    // X.lst yields the date, an underscore and X. All four article cases therefore
                    // share one subject.
                    retVal = String.Format("{0:yyyy-MM-dd}_{1}", DateTime.Today, System.IO.Path.GetFileNameWithoutExtension(Paths.ReportsUstatArtikel16.AbsoluterPfadIntern));
                    break;
                case PrintViewPrintType.BesteKunde:
                case PrintViewPrintType.EinzelnerKunde:
                case PrintViewPrintType.KundenGruppe:
                case PrintViewPrintType.ArtikelProKunde:

                    // The customer statistics cases follow the same date_name pattern, built from
                    // the customer statistics report.
                    retVal = String.Format("{0:yyyy-MM-dd}_{1}", DateTime.Today, System.IO.Path.GetFileNameWithoutExtension(Paths.ReportsUstatKunden16.AbsoluterPfadIntern)); break;
                case PrintViewPrintType.ZahlungenOffenPosten:
                case PrintViewPrintType.ZahlungenEingaenge:
                case PrintViewPrintType.ZahlungenAusgaenge:
                case PrintViewPrintType.ZahlungenKasse:
                    retVal = String.Format("{0:yyyy-MM-dd}_{1}", DateTime.Today, System.IO.Path.GetFileNameWithoutExtension(Paths.ReportsUstatZahlungen16.AbsoluterPfadIntern));
                    break;

                case PrintViewPrintType.DokumenteAusgangsrechnungen:
                case PrintViewPrintType.DokumenteAusgaben:
                case PrintViewPrintType.DokumenteAngebote:
                case PrintViewPrintType.DokumenteAuftraege:
                case PrintViewPrintType.DokumenteLieferscheine:
                case PrintViewPrintType.DokumenteGutschriften:
                case PrintViewPrintType.DokumenteBestellungen:
                case PrintViewPrintType.DokumenteKassenbuchungen:
                case PrintViewPrintType.DokumenteKassengutschriften:

                    // All nine document cases share one subject built from the document statistics
                    // report, so the subject alone does not tell them apart.
                    retVal = String.Format("{0:yyyy-MM-dd}_{1}", DateTime.Today, System.IO.Path.GetFileNameWithoutExtension(Paths.ReportsUstatDokumente16.AbsoluterPfadIntern));
                    break;
                // UST-Tax-Cases
                case PrintViewPrintType.Turnover:
                case PrintViewPrintType.Jahresuebersicht:
                case PrintViewPrintType.Monatsuebersicht:
                case PrintViewPrintType.Tagesuebersicht:
                    // Turnover and the year, month and day overview cases use the turnover
                    // statistics report in the same date_name pattern.
                    retVal = String.Format("{0:yyyy-MM-dd}_{1}", DateTime.Today, System.IO.Path.GetFileNameWithoutExtension(Paths.ReportsUstatTurnover16.AbsoluterPfadIntern));
                    break;
                default:
                    // Unmapped types open a blocking message box and then fall through to return
                    // the empty string; the caller gets no exception.
                    System.Windows.MessageBox.Show("Kein PrintJob vorhanden");
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the desired email-Adress for mail sending of the exported document
        /// </summary>
        /// <param name="type">NOT the ViewModel type itself but the desired Printtype</param>
        /// <returns>Returns the email of the desired block transaction</returns>
        public static string GetExportEmail(PrintViewPrintType type)
        {
            // Only the register receipt has a recipient. Every other type yields an empty string
            // without a message box, including types that GetBetreffExport does not know.
            switch (type)
            {
                case PrintViewPrintType.RegKassenBon:
                    // Both RkHelfer and its Kunde are null-checked, so a receipt without a
                    // customer gives an empty string. The Email value itself is returned as
                    // stored.
                    return ListLabelInstance.Instance.RkHelfer != null && ListLabelInstance.Instance.RkHelfer.Kunde != null ? ListLabelInstance.Instance.RkHelfer.Kunde.Email : String.Empty;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Gets the desired lstfile depending on PrintViewPrintType
        /// </summary>
        /// <param name="type">PrintViewPrint type to seperate the list filenames</param>
        /// <returns></returns>
        public static string GetReportFile(PrintViewPrintType type)
        {
            // Returns the AbsoluterPfad of the report to load and covers the same set of types as
            // GetBetreffExport, so every type with a subject also has a file.
            switch (type)
            {
                case PrintViewPrintType.KundenListe:
                    return FileUtility.Paths.ReportsListeKunden.AbsoluterPfad;
                case PrintViewPrintType.KundenDetailBlatt:
                    return FileUtility.Paths.ReportsDetailKunde.AbsoluterPfad;
                case PrintViewPrintType.LieferantenListe:
                    return FileUtility.Paths.ReportsListeLieferanten.AbsoluterPfad;
                case PrintViewPrintType.LieferantenDetail:
                    return FileUtility.Paths.ReportsDetailLieferant.AbsoluterPfad;
                case PrintViewPrintType.SpediteureListe:
                    return FileUtility.Paths.ReportsListeSpediteure.AbsoluterPfad;
                case PrintViewPrintType.SpediteurDetail:
                    return FileUtility.Paths.ReportsDetailSpediteur.AbsoluterPfad;

                case PrintViewPrintType.ArtikelListeMitLager:
                case PrintViewPrintType.ArtikelListeOhneLager:
                    return FileUtility.Paths.ReportsListeArtikel.AbsoluterPfad;
                case PrintViewPrintType.ArtikelListeLagerbewegungen:
                    return FileUtility.Paths.ReportsListeArtikelLagerbewegungen.AbsoluterPfad;
                case PrintViewPrintType.ArtikelDetailBlattDokumente:
                case PrintViewPrintType.ArtikelDetailBlattBeziehungen:
                    return FileUtility.Paths.ReportsDetailArtikel.AbsoluterPfad;
                case PrintViewPrintType.ArtikelDetailLagerbewegungen:
                    return FileUtility.Paths.ReportsListeArtikelLagerbewegungen.AbsoluterPfad;
                case PrintViewPrintType.ArtikelDetailEtikett:
                    return FileUtility.Paths.ReportsDetailArtikelEtikett.AbsoluterPfad;
                case PrintViewPrintType.ArtikelListeNachbestellungen:
                    return FileUtility.Paths.ReportsListeArtikelNachbestellen.AbsoluterPfad;

                case PrintViewPrintType.Kassenbuch:
                    return FileUtility.Paths.ReportsKassenbuchMonat.AbsoluterPfad;
                case PrintViewPrintType.KassenbuchBeleg:
                    return FileUtility.Paths.ReportsKassenbuchBeleg.AbsoluterPfad;
                case PrintViewPrintType.Eingangsrechnungen:
                    return FileUtility.Paths.ReportsAusgaben.AbsoluterPfad;
                case PrintViewPrintType.ProvisionenListe:
                    return FileUtility.Paths.ReportsListeProvisionen.AbsoluterPfad;

                case PrintViewPrintType.RegKassenBon:
                    // With UseAvierForRegKasse false the receipt uses the RegKasBon file,
                    // otherwise the A4 file; RegKassenBeleg below switches on the same setting.
                    return Einstellungen.Settings.Instance.UseAvierForRegKasse == false ? FileUtility.Paths.ReportsRegKasBon.AbsoluterPfad : FileUtility.Paths.ReportsBonDruckA4.AbsoluterPfad;
                case PrintViewPrintType.RegKassenBeleg:
                    return Einstellungen.Settings.Instance.UseAvierForRegKasse == false ? FileUtility.Paths.ReportsRegKasBeleg.AbsoluterPfad : FileUtility.Paths.ReportsRegKasBelegA4.AbsoluterPfad;
                // Warengruppenbericht, Bedienerbericht, Finanzartenbericht and Monatsbericht
                // always map to their A4 files, independent of any setting.
                case PrintViewPrintType.Warengruppenbericht:
                    return FileUtility.Paths.ReportsRegKasWarengruppenberichtA4.AbsoluterPfad;
                case PrintViewPrintType.Bedienerbericht:
                    return FileUtility.Paths.ReportsRegKasBedienerberichtA4.AbsoluterPfad;
                case PrintViewPrintType.Finanzartenbericht:
                    return FileUtility.Paths.ReportsRegKasFinanzartenberichtA4.AbsoluterPfad;
                case PrintViewPrintType.Tagesabschluss:
                    // Tagesabschluss has its own setting, UseAvierForRegKasseTagesabschluss, so
                    // its layout is chosen separately from the receipt's.
                    return Einstellungen.Settings.Instance.UseAvierForRegKasseTagesabschluss == false ? FileUtility.Paths.ReportsRegKasTagesabschluss.AbsoluterPfad : FileUtility.Paths.ReportsRegKasTagesabschlussA4.AbsoluterPfad;
                case PrintViewPrintType.Monatsbericht:
                    return FileUtility.Paths.ReportsRegKasMonatsberichtA4.AbsoluterPfad;

                case PrintViewPrintType.BesteArtikel:
                case PrintViewPrintType.EinzelnerArtikel:
                case PrintViewPrintType.ArtikelgruppeSummiert:
                case PrintViewPrintType.ArtikelProGruppe:
                    return FileUtility.Paths.ReportsUstatArtikel16.AbsoluterPfad;
                case PrintViewPrintType.BesteKunde:
                case PrintViewPrintType.EinzelnerKunde:
                case PrintViewPrintType.KundenGruppe:
                case PrintViewPrintType.ArtikelProKunde:
                    return FileUtility.Paths.ReportsUstatKunden16.AbsoluterPfad;
                case PrintViewPrintType.ZahlungenOffenPosten:
                case PrintViewPrintType.ZahlungenEingaenge:
                case PrintViewPrintType.ZahlungenAusgaenge:
                case PrintViewPrintType.ZahlungenKasse:
                    return FileUtility.Paths.ReportsUstatZahlungen16.AbsoluterPfad;

                case PrintViewPrintType.DokumenteAusgangsrechnungen:
                case PrintViewPrintType.DokumenteAusgaben:
                case PrintViewPrintType.DokumenteAngebote:
                case PrintViewPrintType.DokumenteAuftraege:
                case PrintViewPrintType.DokumenteLieferscheine:
                case PrintViewPrintType.DokumenteGutschriften:
                case PrintViewPrintType.DokumenteBestellungen:
                case PrintViewPrintType.DokumenteKassenbuchungen:
                case PrintViewPrintType.DokumenteKassengutschriften:
                    return FileUtility.Paths.ReportsUstatDokumente16.AbsoluterPfad;

                case PrintViewPrintType.Turnover:
                case PrintViewPrintType.Jahresuebersicht:
                case PrintViewPrintType.Monatsuebersicht:
                case PrintViewPrintType.Tagesuebersicht:
                    return FileUtility.Paths.ReportsUstatTurnover16.AbsoluterPfad;

                default:
                    // Same fallback as in GetBetreffExport: a message box, then an empty path for
                    // the caller to handle.
                    System.Windows.MessageBox.Show("Kein PrintJob vorhanden");
                    return String.Empty;
            }
        }

        /// <summary>
        /// Gets the desired lstfile depending on PrintViewPrintType
        /// </summary>
        /// <param name="type">PrintViewPrint type to seperate the list filenames</param>
        /// <param name="templateFileName">Optional if not null it appends to the end of report path</param>
        /// <returns>The report file path from given types</returns>
        public static string GetReportFile(WizardViewPrintType type, string templateFileName = null)
        {
            // Wizard types resolve to a folder rather than a fixed file; the caller picks the file
            // through templateFileName.
            switch (type)
            {
                case WizardViewPrintType.Dokument:
                case WizardViewPrintType.Settings:
                case WizardViewPrintType.Mahnung:
                    // Dokument, Settings and Mahnung all read from the in-use folder. Path.Combine
                    // with an empty second part returns the folder unchanged, so a null name
                    // yields the folder path itself. A rooted templateFileName replaces the folder
                    // entirely.
                    return System.IO.Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, templateFileName ?? string.Empty);

                case WizardViewPrintType.Templates:

                    // Templates reads from the template folder instead, with the same null and
                    // rooted-name behaviour.
                    return System.IO.Path.Combine(Paths.ReportsTemplateOrdner.AbsoluterPfad, templateFileName ?? string.Empty);

                default:
                    // Unknown wizard types show the same message box and return an empty string.
                    System.Windows.MessageBox.Show("Kein PrintJob vorhanden");
                    return String.Empty;
            }
        }
    }
}
