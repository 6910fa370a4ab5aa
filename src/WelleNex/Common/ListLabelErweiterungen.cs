/*
 * Extension methods that prepare List & Label report objects: preview-control defaults, engine and
 * designer settings, the output printer, the preview export and the report variables for each
 * print type. A typical flow applies the default and core settings, picks the printer for the
 * print type, picks the data source with ToBenoetigt or ToDataTable, adds the matching variables
 * and then calls MacheExport to write the preview to the numbered temp file. The preview control
 * then loads that file through SetzeFileName. Most values come from the shared Settings.Instance
 * singleton. SetzeSettingsZoom writes back into that singleton, so the stored zoom carries over to
 * the next preview of the same group.
 */
namespace WelleNex.Common {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Runtime.InteropServices;
  using WelleNex.Apps.CashBook;
  using WelleNex.Credentials;
  using WelleNex.DbModel.ListLabel;
  using static WelleNex.DbModel.StaticTables;
  using Settings = WelleNex.Einstellungen.Settings;
  using WelleNex.DbModel.TableDescription;
  using WelleNex.Einstellungen;
  using WelleNex.FileUtility;
  using WelleNex._Resources.Languages;
  using static ListLabelHelfer;
  using combit.ListLabel21;

  /// <summary>
  /// Stateless helper class; every member is a static extension on a List &amp; Label type, a
  /// PrintViewPrintType, a DataTable or a string.
  /// </summary>
  public static class ListLabelErweiterungen {
    #region PreviewControl

    /// <summary>
    /// Shows the standard toolbar buttons and sets thumbnail visibility. It returns early when the
    /// control or its toolbar is null, or when Exit is already Default. Because this method itself
    /// sets Exit to Default, any later call does nothing.
    /// </summary>
    public static void SetzeStandardAllgemein(this ListLabelPreviewControl llpc) {
      if(llpc == null || llpc.ToolbarButtons == null || llpc.ToolbarButtons.Exit == LlButtonState.Default) {
        return;
      }

      // Chained assignment: all thirteen listed buttons receive LlButtonState.Default in one
      // statement.
      llpc.ToolbarButtons.Exit = llpc.ToolbarButtons.NextFile = llpc.ToolbarButtons.PreviousFile =
      llpc.ToolbarButtons.PrintAllPages = llpc.ToolbarButtons.PrintCurrentPage = llpc.ToolbarButtons.PrintToFax = llpc.ToolbarButtons.SaveAs =
      llpc.ToolbarButtons.SearchNext = llpc.ToolbarButtons.SearchOptions = llpc.ToolbarButtons.SearchStart = llpc.ToolbarButtons.SearchText =
      llpc.ToolbarButtons.SendTo = llpc.ToolbarButtons.SlideshowMode = LlButtonState.Default;

      // The new button states only show after the toolbar is refreshed.
      llpc.RefreshToolbar();

      // Thumbnails are shown unless the user setting NoThumbnails is on.
      llpc.ShowThumbnails = !Settings.Instance.NoThumbnails;
    }

    /// <summary>
    /// Uses the same early-return guard as SetzeStandardAllgemein. Once that method has set Exit to
    /// Default, this one returns without changing the color, so it has to run first.
    /// </summary>
    public static void SetzeStandardFarben(this ListLabelPreviewControl llpc) {
      if(llpc == null || llpc.ToolbarButtons == null || llpc.ToolbarButtons.Exit == LlButtonState.Default) {
        return;
      }

      // Each known theme name gets a fixed background color. An unknown theme name leaves
      // BackColor unchanged, because none of the independent if checks match.
      if(Settings.Instance.ThemeSelected == "Blue") {
        llpc.BackColor = ColorTranslator.FromHtml("#d0dcff");
      }

      if(Settings.Instance.ThemeSelected == "Pink") {
        llpc.BackColor = ColorTranslator.FromHtml("#E667AF");
      }

      if(Settings.Instance.ThemeSelected == "Orange") {
        llpc.BackColor = ColorTranslator.FromHtml("#ffcc79");
      }

      if(Settings.Instance.ThemeSelected == "Green") {
        llpc.BackColor = ColorTranslator.FromHtml("#62DA97");
      }

      if(Settings.Instance.ThemeSelected == "Black") {
        llpc.BackColor = ColorTranslator.FromHtml("#7E7E7E");
      }
    }

    #endregion

    #region Allgemeine Einstellungen

    /// <summary>
    /// Sets up the engine for unattended output to a file, with no file-selection or print-options
    /// dialogs. Any exception is swallowed and the method returns true either way, so the result
    /// cannot tell a caller whether the settings were applied.
    /// </summary>
    public static bool SetzeStandardSettings(this ListLabel lila) {
      try {
        lila.AutoShowSelectFile = false;
        lila.AutoShowPrintOptions = false;
        lila.AutoDestination = LlPrintMode.File;
        lila.LicensingInfo = "YOUR_LICENSING_INFO";
        // default(LlDebug) is the zero value of the enum.
        lila.Debug = default(LlDebug);
        lila.NewDataBindingMode = false;

        // The language is forced to German unless CommonCode.IsKbo3 is set. The comparison skips
        // the assignment when German is already active.
        if(!CommonCode.IsKbo3 && lila.Language != LlLanguage.German) {
          lila.Language = LlLanguage.German;
        }

        return true;
      }
      catch(Exception) {
        return true;
      }
    }

    public static void SetzeCoreSettings(this ListLabel lila) {
      // Each option sits in its own try block, so one failing call is logged as a warning and the
      // later options are still applied. The option numbers and values are passed to the core as
      // they stand.
      try {
        lila.Core.LlSetOption(77, 1);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(32, 1);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(51, 1);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(31, 1);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(46, 0);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(47, 1);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(217, 0);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      try {
        lila.Core.LlSetOption(171, 1);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }

      // Drucker-Konfigurations-Datei
      try {
        // Points the engine at the folder that holds the printer configuration files, so stored
        // printer defaults are read from the application's own path.
        lila.Core.LlSetPrinterDefaultsDir(Paths.DruckerConfig.AbsoluterPfad);
      }
      catch(Exception e) {
        Logger.Warning(e.ToString());
      }
    }

    /// <summary>
    /// Writes the printer chosen for the print type into the project's printer file. It does
    /// nothing when no printer is configured for that type, when there is no project file, or when
    /// the project file's extension contains "lbl". As a result only non-label projects are
    /// changed, always as LlProject.List.
    /// </summary>
    public static void SetzeCoreDrucker(this ListLabel lila, PrintViewPrintType pvpt, LlPrinterIndex printidx = LlPrinterIndex.LlPrinteridxAuto) {
      var pfad = pvpt.ToDruckerpfad();
      if(string.IsNullOrEmpty(pfad)) {
        return;
      }

      if(lila.AutoProjectFile == null || Path.GetExtension(lila.AutoProjectFile).Contains("lbl")) {
        return;
      }

      lila.Core.LlSetPrinterInPrinterFile(LlProject.List, lila.AutoProjectFile, printidx, pfad);
    }

    /// <summary>
    /// Maps a print type to a printer name from the settings. Tagesabschluss and the receipt and
    /// voucher types use AvierDrucker or BonDrucker depending on their own switch. The four report
    /// types always use AvierDrucker, and every other type uses WizardDrucker.
    /// </summary>
    private static string ToDruckerpfad(this PrintViewPrintType pvpt) {
      switch(pvpt) {
        case PrintViewPrintType.Tagesabschluss:
          return
          Settings.Instance.UseAvierForRegKasseTagesabschluss ?
          Settings.Instance.AvierDrucker : Settings.Instance.BonDrucker;

        case PrintViewPrintType.RegKassenBon:
        case PrintViewPrintType.RegKassenBeleg:
          return
          Settings.Instance.UseAvierForRegKasse ?
          Settings.Instance.AvierDrucker : Settings.Instance.BonDrucker;

        case PrintViewPrintType.Bedienerbericht:
        case PrintViewPrintType.Warengruppenbericht:
        case PrintViewPrintType.Finanzartenbericht:
        case PrintViewPrintType.Monatsbericht:
          // Berichte immer auf die gleichen Drucker drucken
          return Settings.Instance.AvierDrucker;

        default:
          return Settings.Instance.WizardDrucker;
      }
    }

    /// <summary>
    /// Adds the listed designer actions to the prohibited set. Among them are saving from the
    /// toolbar, page setup, macro recording and creating HTML elements, so users can't reach those
    /// functions in the designer.
    /// </summary>
    public static void SetzeDesignerSettings(this ListLabel lila) {
      // Nicht erlaubte Bewegungen im Desinger
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.SelectionToolFileAssignMacroDialog);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.UserPropertiesColorAssistMyColorsMenuPillgun);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ToolbarButtonFileSave);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.SystemOpenSelectedFile);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.EditPageSetup);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ToolbarButtonPageSetup);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ShowRightClickMenuFormSection);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.LineHandlerDrag);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.ElementsCreateHtmlElements);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.EditAdjustContainerBoundsFree);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.MovementRefuseToLeaveedgeForSelected);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.MacroRecordingToggle);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.PreviewShowCompleteJobAfterClose);
      lila.DesignerWorkspace.ProhibitedActions.Add(LlDesignerAction.MenuElementsLLObjekthaenge);
    }

    #endregion

    #region speziell

    /// <summary>
    /// With nullen true the control's file is cleared and the method returns true without checking
    /// anything. Otherwise it loads the temp preview file for idx only if that file exists. If the
    /// file is missing it returns false and keeps the current FileName.
    /// </summary>
    public static bool SetzeFileName(this ListLabelPreviewControl llpvctrl, int idx, bool nullen = false) {
      if(nullen) {
        llpvctrl.FileName = null;
        return true;
      }

      if(!File.Exists(ListLabelMethoden.LlTempll(idx))) {
        return false;
      }
      llpvctrl.FileName = ListLabelMethoden.LlTempll(idx);
      return true;
    }

    /// <summary>
    /// Saves the current full-page zoom factor, as a string in the current culture, into the
    /// settings field for the print type's group. Receipts and cash-register reports share
    /// ZoomPrintViewRegKasse, the sales-statistics types share ZoomSalesStatistics, and the cash
    /// book and every other type share ZoomPrintView.
    /// </summary>
    public static void SetzeSettingsZoom(this ListLabelPreviewControl llpc, PrintViewPrintType ppt) {
      var zoom = llpc.GetZoom(LlZoomMode.LlZoomFull).ToString(CultureBindingHelper.CurrentCulture);

      switch(ppt) {
        case PrintViewPrintType.RegKassenBon:
        case PrintViewPrintType.RegKassenBeleg:
          Settings.Instance.ZoomPrintViewRegKasse = zoom;
          break;
        case PrintViewPrintType.Bedienerbericht:
        case PrintViewPrintType.Warengruppenbericht:
        case PrintViewPrintType.Finanzartenbericht:
        case PrintViewPrintType.Tagesabschluss:
        case PrintViewPrintType.Monatsbericht:
          Settings.Instance.ZoomPrintViewRegKasse = zoom;
          break;
        case PrintViewPrintType.BesteArtikel:
        case PrintViewPrintType.EinzelnerArtikel:
        case PrintViewPrintType.ArtikelgruppeSummiert:
        case PrintViewPrintType.ArtikelProGruppe:
        case PrintViewPrintType.BesteKunde:
        case PrintViewPrintType.EinzelnerKunde:
        case PrintViewPrintType.KundenGruppe:
        case PrintViewPrintType.ArtikelProKunde:
        case PrintViewPrintType.ZahlungenOffenPosten:
        case PrintViewPrintType.ZahlungenEingaenge:
        case PrintViewPrintType.ZahlungenAusgaenge:
        case PrintViewPrintType.ZahlungenKasse:
        case PrintViewPrintType.DokumenteAusgangsrechnungen:
        case PrintViewPrintType.DokumenteAusgaben:
        case PrintViewPrintType.DokumenteAngebote:
        case PrintViewPrintType.DokumenteAuftraege:
        case PrintViewPrintType.DokumenteLieferscheine:
        case PrintViewPrintType.DokumenteGutschriften:
        case PrintViewPrintType.DokumenteBestellungen:
        case PrintViewPrintType.DokumenteKassenbuchungen:
        case PrintViewPrintType.DokumenteKassengutschriften:
        case PrintViewPrintType.Turnover:
        case PrintViewPrintType.Jahresuebersicht:
        case PrintViewPrintType.Monatsuebersicht:
        case PrintViewPrintType.Tagesuebersicht:
          Settings.Instance.ZoomSalesStatistics = zoom;
          break;
        case PrintViewPrintType.Kassenbuch:
        case PrintViewPrintType.KassenbuchBeleg:
          Settings.Instance.ZoomPrintView = zoom;
          break;
        default:
          Settings.Instance.ZoomPrintView = zoom;
          break;
      }
    }

    /// <summary>
    /// Exports the project as a preview file to the temp path for idx. It returns null on success,
    /// and also returns null without exporting when that file is already in use. On failure it
    /// passes the exception text to LlExportFehlerhandler and returns a user-facing message.
    /// </summary>
    public static string MacheExport(this ListLabel lila, int idx) {
      string errMsg = null;
      try {
        // If the temp file is still in use, for example by an open preview, the method returns
        // early with null and no export is attempted.
        if(ListLabelMethoden.LlInGebrauch(
            ListLabelMethoden.LlTempll(idx))) {
          return null;
        }

        lila.Export(
            new ExportConfiguration(
                LlExportTarget.Preview,
                ListLabelMethoden.LlTempll(idx),
                lila.AutoProjectFile));
      }
      catch(AccessViolationException e) {
        ListLabelMethoden.LlExportFehlerhandler("Zuviele Anfragen/Refreshes, Bekannter List&Label - Fehler", Convert.ToString(e));
        errMsg = "Zuviele Anfragen/Refreshes, Bekannter Drittanbieterfehler.";
      }
      catch(LL_Already_Printing_Exception e) {
        ListLabelMethoden.LlExportFehlerhandler(Strings.ES_IST_BEREITS_EIN_DRUCKJOB_AKTIV_USW, Convert.ToString(e));
        errMsg = Strings.ES_IST_BEREITS_EIN_DRUCKJOB_AKTIV_USW;
      }
      catch(LL_User_Aborted_Exception e) {
        ListLabelMethoden.LlExportFehlerhandler(Strings.DER_PRINTJOB_WURDE_ABGEBROCHEN_USW, Convert.ToString(e));
        errMsg = Strings.DER_PRINTJOB_WURDE_ABGEBROCHEN_USW;
      }
      catch(LL_Printing_Job_Exception e) {
        ListLabelMethoden.LlExportFehlerhandler(Strings.DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW, Convert.ToString(e));
        errMsg = Strings.DER_PRINTJOB_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_USW;
      }
      catch(SEHException e) {
        ListLabelMethoden.LlExportFehlerhandler("Unbekannt(SEH): ", e.ToString());
        errMsg = "SEH Fehler ist aufgetreten.";
      }
      catch(LL_Expression_Exception e) {
        ListLabelMethoden.LlExportFehlerhandler("Unbekannt: ", e.ToString());
        errMsg = Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN;
      }
      catch(LL_Exception_Exception e) {
        ListLabelMethoden.LlExportFehlerhandler("Unbekannt: ", e.ToString());
        errMsg = "Unbekannter List&Label Fehler.";
      }
      catch(LL_Exporting_Exception e) {
        ListLabelMethoden.LlExportFehlerhandler("Unbekannt: ", e.ToString());
        errMsg = "Fehler beim Export der List&Label Datei";
      }
      catch(Exception e) {
        ListLabelMethoden.LlExportFehlerhandler("Unbekannt: ", e.ToString());
        errMsg = "Unbekannter genereller Fehler.";
      }
      return errMsg;
    }

    /// <summary>Erstellt eine <c>DataTable</c> nach der gewünschten <c>PrintViewPrintType</c> im gegebenen
    /// <paramref name="ppt" />.</summary>
    /// <param name="ppt">die Preview-Ausgabe (PrintView) welche für die List and Label - Datei verwendet wird.</param>
    /// <returns>eine <c>DataTable</c> die für das Befüllen von List and Label bestimmt ist.</returns>
    public static DataTable ToDataTable(this PrintViewPrintType ppt) {
      // Only the four list types build a table, from the singleton list views converted with
      // ConvertType.Print. Every other type falls through to an empty table, so the caller always
      // gets a non-null table named "Daten".
      DataTable data = null;
      switch(ppt) {
        case PrintViewPrintType.KundenListe:
          data = DataTableConverter.ConvertToDataTable(ListViews.Customers.ListView.Instance.Customers, DataTableConverter.ConvertType.Print);
          break;
        case PrintViewPrintType.LieferantenListe:
          data = DataTableConverter.ConvertToDataTable(ListViews.Distributors.ListView.Instance.Distributors, DataTableConverter.ConvertType.Print);
          break;
        case PrintViewPrintType.SpediteureListe:
          data = DataTableConverter.ConvertToDataTable(ListViews.Carriers.ListView.Instance.Carriers, DataTableConverter.ConvertType.Print);
          // NULL cells are cleaned only for the carrier list. The other lists are passed on with
          // their DBNull values unchanged.
          data.EntferneNull(); // Hat Fehler verursacht, weil lila nicht mit NULL umgehen kann.
          break;
        case PrintViewPrintType.ArtikelListeMitLager:
        case PrintViewPrintType.ArtikelListeOhneLager:
          data = DataTableConverter.ConvertToDataTable(ListViews.Products.ListView.Instance.Products, DataTableConverter.ConvertType.Print);
          break;
        default:
          break;
      }
      // The name "Daten" is applied in both branches, so the data source name stays the same
      // whatever the print type.
      if(data != null) {
        data.TableName = "Daten";
      }
      else {
        data = new DataTable("Daten");
      }
      return data;
    }

    /// <summary>
    /// Visits every cell and replaces DBNull with an empty string. Other values are left as they
    /// are.
    /// </summary>
    private static void EntferneNull(this DataTable datatable) {
      for(int i = 0; i < datatable.Rows.Count; i++) {
        for(int j = 0; j < datatable.Columns.Count; j++) {
          if(datatable.Rows[i][j] == DBNull.Value) {
            datatable.Rows[i][j] = string.Empty;
          }
        }
      }
    }

    /// <summary>Gibt zurück welche(r) Collection(s) man für die gegebene <paramref name="ppt" />.
    /// benötigt.</summary>
    /// <param name="ppt">die <c>PrintViewPrintType</c> für welche man die benötigte Datensammlung
    /// möchte.</param>
    /// <returns><c>ListLabelBenoetigt</c> - Kombinations-Flag mit der benötigten Datensammlung.</returns>
    public static ListLabelBenoetigt ToBenoetigt(this PrintViewPrintType ppt) {
      // Maps each print type to the kind of data the caller must prepare. Plain lists need a
      // DataTable, detail sheets need their entity, and some article views need a DataSet.
      // Statistics, cash-register and cash-book types need their helpers. Unlisted types return
      // Nichts, so a new print type gets no data until it is added here.
      switch(ppt) {
        case PrintViewPrintType.KundenListe:
        case PrintViewPrintType.LieferantenListe:
        case PrintViewPrintType.SpediteureListe:
        case PrintViewPrintType.ArtikelListeMitLager:
        case PrintViewPrintType.ArtikelListeOhneLager:
          return ListLabelBenoetigt.DataTable;
        case PrintViewPrintType.KundenDetailBlatt:
          return ListLabelBenoetigt.Customer;
        case PrintViewPrintType.LieferantenDetail:
          return ListLabelBenoetigt.Distributor;
        case PrintViewPrintType.SpediteurDetail:
          return ListLabelBenoetigt.Carrier;
        case PrintViewPrintType.ArtikelDetailBlattDokumente:
        case PrintViewPrintType.ArtikelDetailBlattBeziehungen:
        case PrintViewPrintType.ArtikelDetailLagerbewegungen:
        case PrintViewPrintType.ArtikelDetailEtikett:
          return ListLabelBenoetigt.Artikel;
        case PrintViewPrintType.ArtikelListeLagerbewegungen:
        case PrintViewPrintType.ArtikelListeNachbestellungen:
          return ListLabelBenoetigt.DataSet;
        case PrintViewPrintType.Eingangsrechnungen:
          return ListLabelBenoetigt.Ausgabenhelfer;
        case PrintViewPrintType.ProvisionenListe:
          return ListLabelBenoetigt.Employee;
        case PrintViewPrintType.BesteArtikel:
        case PrintViewPrintType.EinzelnerArtikel:
        case PrintViewPrintType.ArtikelgruppeSummiert:
        case PrintViewPrintType.ArtikelProGruppe:
        case PrintViewPrintType.BesteKunde:
        case PrintViewPrintType.EinzelnerKunde:
        case PrintViewPrintType.KundenGruppe:
        case PrintViewPrintType.ArtikelProKunde:
        case PrintViewPrintType.ZahlungenOffenPosten:
        case PrintViewPrintType.ZahlungenEingaenge:
        case PrintViewPrintType.ZahlungenAusgaenge:
        case PrintViewPrintType.ZahlungenKasse:
        case PrintViewPrintType.DokumenteAusgangsrechnungen:
        case PrintViewPrintType.DokumenteAusgaben:
        case PrintViewPrintType.DokumenteAngebote:
        case PrintViewPrintType.DokumenteAuftraege:
        case PrintViewPrintType.DokumenteLieferscheine:
        case PrintViewPrintType.DokumenteGutschriften:
        case PrintViewPrintType.DokumenteBestellungen:
        case PrintViewPrintType.DokumenteKassenbuchungen:
        case PrintViewPrintType.DokumenteKassengutschriften:
        case PrintViewPrintType.Turnover:
        case PrintViewPrintType.Jahresuebersicht:
        case PrintViewPrintType.Monatsuebersicht:
        case PrintViewPrintType.Tagesuebersicht:
          return ListLabelBenoetigt.Statistikhelfer;
        case PrintViewPrintType.RegKassenBon:
        case PrintViewPrintType.RegKassenBeleg:
        case PrintViewPrintType.Bedienerbericht:
        case PrintViewPrintType.Warengruppenbericht:
        case PrintViewPrintType.Finanzartenbericht:
        case PrintViewPrintType.Tagesabschluss:
        case PrintViewPrintType.Monatsbericht:
          return ListLabelBenoetigt.RegKassaHelfer;
        case PrintViewPrintType.Kassenbuch:
          return ListLabelBenoetigt.KbKasse;
        case PrintViewPrintType.KassenbuchBeleg:
          return ListLabelBenoetigt.KbEintrag;
        default:
          return ListLabelBenoetigt.Nichts;
      }
    }

    /// <summary>
    /// Only the cash-register reports and RegKassenBeleg get variables here, always company data
    /// first. RegKassenBon and every other type add nothing.
    /// </summary>
    public static void SetzeRegkassenVariablen(this ListLabel lila, PrintViewPrintType ppt, Employee mitarbeiter, RegKassaLlHelfer rkhelfer) {
      switch(ppt) {
        case PrintViewPrintType.Bedienerbericht:
        case PrintViewPrintType.Warengruppenbericht:
        case PrintViewPrintType.Finanzartenbericht:
        case PrintViewPrintType.Tagesabschluss:
        case PrintViewPrintType.Monatsbericht:
          lila.SetzeMeineFirmaVariablen();
          // The report takes its date range from the helper's Von and Bis. When those are null,
          // SetzeRkberichtVariablen falls back to the cash day's date or today.
          lila.SetzeRkberichtVariablen(rkhelfer.Kassatag, rkhelfer.Kassa, mitarbeiter, rkhelfer.Von, rkhelfer.Bis);
          break;
        case PrintViewPrintType.RegKassenBeleg:
          lila.SetzeMeineFirmaVariablen();
          // A null Duplikat counts as false, so the voucher is marked as a duplicate only when the
          // flag is explicitly true.
          lila.SetzeRkbelegVariablen(rkhelfer.KassaBeleg, rkhelfer.Duplikat.HasValue && rkhelfer.Duplikat.Value);
          break;
      }
    }

    /// <summary>
    /// Every parameter is optional. Missing staff or cash-register data becomes empty strings, and
    /// a missing register uses the currency from the settings.
    /// </summary>
    public static void SetzeRkberichtVariablen(this ListLabel lila, Kassentag kassentag = null, Kassenkassa kassa = null, Employee mitarbeiter = null, DateTime? datumvon = null, DateTime? datumbis = null) {
      // Datum takes the cash day's date first, then datumvon, then the current time. Example: with
      // kassentag null and datumvon also null, Datum is DateTime.Now.
      lila.Variables.Add("Datum", kassentag != null ? kassentag.Datum : (DateTime?)(datumvon ?? DateTime.Now));
      lila.Variables.Add("Mitarbeiter.Vorname", mitarbeiter == null ? string.Empty : mitarbeiter.Vorname);
      lila.Variables.Add("Mitarbeiter.Nachname", mitarbeiter == null ? string.Empty : mitarbeiter.Nachname);
      lila.Variables.Add("KassenName", kassa == null ? string.Empty : kassa.Name);
      lila.Variables.Add("KassenBezeichnung", kassa == null ? string.Empty : kassa.Bezeichnung);
      lila.Variables.Add("Waehrung", kassa == null ? Settings.Instance.Waehrung : kassa.Waehrung);
      // DatumVon and DatumBis prefer their own argument over the cash day's date, unlike Datum,
      // and fall back to today without a time. Example: datumvon given and kassentag given gives
      // DatumVon = datumvon but Datum = kassentag.Datum.
      lila.Variables.Add("DatumVon", datumvon != null ? datumvon : kassentag != null ? kassentag.Datum : (DateTime?)DateTime.Today);
      lila.Variables.Add("DatumBis", datumbis != null ? datumbis : kassentag != null ? kassentag.Datum : (DateTime?)DateTime.Today);
    }

    public static void SetzeRkbelegVariablen(this ListLabel lila, Kassenbewegung beleg, bool duplikat = false) {
      // The register is looked up in the cached collection by the voucher's IdKassenkassa. If it
      // isn't found, the register name and voucher currency become empty strings.
      var kasse =
        Kassenkassen.Collection.FirstOrDefault(x => x.ID == beleg.IdKassenkassa);

      lila.Variables.Add("KassenName", kasse == null ? string.Empty : kasse.Bezeichnung);
      // A duplicate print gets " (Duplikat)" added to the movement type, for example a movement
      // type followed by " (Duplikat)".
      lila.Variables.Add("Beleg.Bewegungsart", beleg.BewegungArt + (duplikat ? " (Duplikat)" : string.Empty));
      lila.Variables.Add("Mitarbeiter.Nachname", beleg.MitarbeiterNachname);
      lila.Variables.Add("Mitarbeiter.Vorname", beleg.MitarbeiterVorname);
      lila.Variables.Add("Beleg.Zeitpunkt", beleg.Datum);
      lila.Variables.Add("Beleg.Grund", beleg.Text);
      lila.Variables.Add("Beleg.Betrag", beleg.Betrag);
      lila.Variables.Add("Beleg.Nummer", beleg.Belegnummer);
      lila.Variables.Add("Beleg.Waehrung", kasse == null ? string.Empty : kasse.Waehrung);
      // Waehrung always comes from the settings, while Beleg.Waehrung is the register's own
      // currency. A template can show either one.
      lila.Variables.Add("Waehrung", Settings.Instance.Waehrung);
    }

    /// <summary>
    /// Adds the cash-book variables for one register: its name, reset style, opening balance,
    /// carry-over, balance and month fields, plus three VAT rates and the currency from the
    /// settings.
    /// </summary>
    public static void SetzeKassenbuchkasseVariablen(this ListLabel lila, KassenbuchKasse kasse) {
      lila.Variables.Add("Kasse", kasse.Name);
      lila.Variables.Add("ResetStyle", kasse.ResetStyle);
      lila.Variables.Add("Anfangssaldo", kasse.Anfangssaldo);

      // Adds MwStSatz1 to MwStSatz3 from MwstSaetze[0] to [2]. When reading an entry throws, for
      // example when fewer than three rates are configured, that variable gets the string "-1"
      // instead.
      for(int i = 1; i <= 3; i++) {
        try {
          lila.Variables.Add(string.Concat("MwStSatz", i), Settings.Instance.MwstSaetze[i - 1]);
        }
        catch {
          lila.Variables.Add(string.Concat("MwStSatz", i), "-1");
        }
      }

      lila.Variables.Add("Waehrung", Settings.Instance.Waehrung);
      lila.Variables.Add("Uebertrag", kasse.LlUebertrag);
      lila.Variables.Add("Saldo", kasse.LlSaldo);
      lila.Variables.Add("AktuellesMonat", kasse.LlMonat);
      lila.Variables.Add("MonatsAnsicht", kasse.LlIstMonat);
    }

    /// <summary>
    /// Copies one cash-book entry's number, date, income, expenses, VAT and booking text into the
    /// variables, together with the currency from the settings.
    /// </summary>
    public static void SetzeKassenbuchbelegVariablen(this ListLabel lila, KassenbuchEintragHilfsklasse eintrag) {
      lila.Variables.Add("Belegnummer", eintrag.Nummer);
      lila.Variables.Add("Datum", eintrag.Datum);
      lila.Variables.Add("Einnahmen", eintrag.Einnahmen);
      lila.Variables.Add("Ausgaben", eintrag.Ausgaben);
      lila.Variables.Add("Umsatzsteuer", eintrag.Umsatzsteuer);
      lila.Variables.Add("Buchungstext", eintrag.Buchungstext);
      lila.Variables.Add("Waehrung", Settings.Instance.Waehrung);
    }

    /// <summary>
    /// A null helper adds nothing. Group and top-N filters are added only for the ranking and
    /// per-group types, and the print type name, date range and currency are added for every type.
    /// </summary>
    public static void SetzeUstatVariablen(this ListLabel lila, PrintViewPrintType ppt, StatistikLlHelfer skhelfer) {

      if(skhelfer == null) {
        return;
      }

      switch(ppt) {
        case PrintViewPrintType.BesteArtikel:
        case PrintViewPrintType.EinzelnerArtikel:
        case PrintViewPrintType.ArtikelgruppeSummiert:
        case PrintViewPrintType.ArtikelProGruppe:
        case PrintViewPrintType.BesteKunde:
        case PrintViewPrintType.EinzelnerKunde:
        case PrintViewPrintType.KundenGruppe:
        case PrintViewPrintType.ArtikelProKunde:
          lila.Variables.Add("Filter.Gruppe", skhelfer.Gruppe);
          lila.Variables.Add("Filter.Top", skhelfer.Anzahl);
          break;
        default:
          break;
      }

      lila.Variables.Add("PrintType", ppt.ToString());
      lila.Variables.Add("Filter.DatumVon", skhelfer.Von);
      lila.Variables.Add("Filter.DatumBis", skhelfer.Bis);
      lila.Variables.Add("Waehrung", Settings.Instance.Waehrung);
    }

    /// <summary>
    /// Adds row counts for the customer and article lists. ArtikelListeMitLager sets Lager to true
    /// and ArtikelListeOhneLager sets it to false, while ArtikelListeNachbestellungen takes Lager
    /// from whether stock keeping is active in the credentials.
    /// </summary>
    public static void SetzeSpezialVariablen(this ListLabel lila, PrintViewPrintType ppt, DataTable data) {
      switch(ppt) {
        case PrintViewPrintType.KundenListe:
          lila.Variables.Add("AnzahlKunden", data.Rows.Count);
          break;

        case PrintViewPrintType.ArtikelListeMitLager:
        case PrintViewPrintType.ArtikelListeOhneLager:
          lila.Variables.Add("Lager", ppt == PrintViewPrintType.ArtikelListeMitLager);
          lila.Variables.Add("AnzahlArtikel", data.Rows.Count);
          lila.Variables.Add("ArtikelBildPfad", Paths.ProdukteBilderOrdner.AbsoluterPfad);
          break;

        case PrintViewPrintType.ArtikelListeNachbestellungen:
          lila.Variables.Add("Lager", CredentialManager.Credential.Lager.Aktiv);
          lila.Variables.Add("AnzahlArtikel", data.Rows.Count);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// The first and last dates come only from provisions that have an invoice with a date. With no
    /// such provision, Min and Max over the nullable dates give null. MwSt1 to MwSt3 all carry the
    /// same standard rate.
    /// </summary>
    public static void SetzeMitarbeiterVariablen(this ListLabel lila, Employee mitarbeiter, ICollectionView provisionen) {
      lila.Variables.Add("Mitarbeiter.Name", mitarbeiter.Vorname + " " + mitarbeiter.Nachname);
      lila.Variables.Add("Mitarbeiter.PhotoPath", mitarbeiter.PhotoPath);
      lila.Variables.Add("DatumBeginn", provisionen.Cast<Provision>().Where(x => x.Rechnung != null && x.Rechnung.Datum.HasValue).Select(x => x.Rechnung.Datum).Min());
      lila.Variables.Add("DatumEnde", provisionen.Cast<Provision>().Where(x => x.Rechnung != null && x.Rechnung.Datum.HasValue).Select(x => x.Rechnung.Datum).Max());
      lila.Variables.Add("Waehrung", Settings.Instance.Waehrung);
      lila.Variables.Add("MwSt1", Settings.Instance.StandardMehrwertsteuer);
      lila.Variables.Add("MwSt2", Settings.Instance.StandardMehrwertsteuer);
      lila.Variables.Add("MwSt3", Settings.Instance.StandardMehrwertsteuer);
    }

    public static void SetzeKundenVariablen(this ListLabel lila, Customer kunde, IEnumerable<KundenDetailBlatt> kundedbliste) {
      var offenerBestand = new decimal(0);
      var summeNetto = new decimal(0);
      var summeBrutto = new decimal(0);
      var gesamtzahlMahnungen = new decimal(0);
      var mahnungenSchnitt = new decimal(0);
      // Goes through only the invoice documents of all detail-sheet entries. gesamtzahlMahnungen
      // counts those invoices, and mahnungenSchnitt adds each invoice's dunning level.
      foreach(var doc in kundedbliste.SelectMany(kdb => kdb.Dokumente.Where(doc => doc.DokumentTypRechnung))) {
        offenerBestand += doc.OffeneBetrag;
        summeNetto += doc.SummeNetto;
        summeBrutto += doc.SummeBrutto;
        gesamtzahlMahnungen++;
        // The dunning level is clamped to the range 0 to 5 before adding. Example: levels -1, 2
        // and 7 add 0, 2 and 5, for a total of 7.
        mahnungenSchnitt +=
            (doc.MahnStatus < 0 ?
                0 : doc.MahnStatus < 5 ?
                    doc.MahnStatus : 5);
      }

      // The average is computed only when both the count and the total are non-zero, which also
      // avoids dividing by zero. Example: a total of 7 over 3 invoices gives about 2.33, and no
      // invoices gives 0.
      var mahnschnittecht =
          gesamtzahlMahnungen != new decimal(0) && mahnungenSchnitt != new decimal(0) ? mahnungenSchnitt / gesamtzahlMahnungen : new decimal(0);

      lila.Variables.Add("Kunde.Anrede", kunde.Anrede);
      lila.Variables.Add("Kunde.DatumErstellt", kunde.DatumErstellt);
      lila.Variables.Add("Kunde.Email", kunde.Email);
      // Each of the ten custom fields is added twice: as its label from the settings (FieldNName)
      // and as the customer's value (FieldN).
      lila.Variables.Add("Kunde.Field1Name", Settings.Instance.ZusatzfeldKunde1);
      lila.Variables.Add("Kunde.Field1", kunde.Field1);
      lila.Variables.Add("Kunde.Field2Name", Settings.Instance.ZusatzfeldKunde2);
      lila.Variables.Add("Kunde.Field2", kunde.Field2);
      lila.Variables.Add("Kunde.Field3Name", Settings.Instance.ZusatzfeldKunde3);
      lila.Variables.Add("Kunde.Field3", kunde.Field3);
      lila.Variables.Add("Kunde.Field4Name", Settings.Instance.ZusatzfeldKunde4);
      lila.Variables.Add("Kunde.Field4", kunde.Field4);
      lila.Variables.Add("Kunde.Field5Name", Settings.Instance.ZusatzfeldKunde5);
      lila.Variables.Add("Kunde.Field5", kunde.Field5);
      lila.Variables.Add("Kunde.Field6Name", Settings.Instance.ZusatzfeldKunde6);
      lila.Variables.Add("Kunde.Field6", kunde.Field6);
      lila.Variables.Add("Kunde.Field7Name", Settings.Instance.ZusatzfeldKunde7);
      lila.Variables.Add("Kunde.Field7", kunde.Field7);
      lila.Variables.Add("Kunde.Field8Name", Settings.Instance.ZusatzfeldKunde8);
      lila.Variables.Add("Kunde.Field8", kunde.Field8);
      lila.Variables.Add("Kunde.Field9Name", Settings.Instance.ZusatzfeldKunde9);
      lila.Variables.Add("Kunde.Field9", kunde.Field9);
      lila.Variables.Add("Kunde.Field10Name", Settings.Instance.ZusatzfeldKunde10);
      lila.Variables.Add("Kunde.Field10", kunde.Field10);
      lila.Variables.Add("Kunde.Firma", kunde.Firma);
      lila.Variables.Add("Kunde.Gruppe", kunde.Gruppe);
      lila.Variables.Add("Kunde.Homepage", kunde.Homepage);
      lila.Variables.Add("Kunde.ID", kunde.ID);
      // Payment terms are passed as formatted text, so the template can render their formatting,
      // not just plain text.
      lila.Variables.Add("Kunde.ZahlungsBedingungen", kunde.ZahlungsBedingungen, LlFieldType.FormattedText);
      lila.Variables.Add("Kunde.IsFreeDelivery", kunde.IsFreeDelivery);
      lila.Variables.Add("Kunde.IsPrivat", kunde.IsPrivat);
      lila.Variables.Add("Kunde.Kommentar", kunde.Kommentar);
      lila.Variables.Add("Kunde.Kontaktperson", kunde.Kontaktperson);
      lila.Variables.Add("Kunde.Land", kunde.Land);
      lila.Variables.Add("Kunde.LieferAdresse", kunde.LieferAdresse);
      lila.Variables.Add("Kunde.MeineLieferantenNummer", kunde.MeineLieferantenNummer);
      lila.Variables.Add("Kunde.Vorname", kunde.Vorname);
      lila.Variables.Add("Kunde.Titel", kunde.Titel);
      lila.Variables.Add("Kunde.Nachname", kunde.Nachname);
      lila.Variables.Add("Kunde.NotUseMwSt", kunde.NotUseMwst);
      lila.Variables.Add("Kunde.NotUsePaymentsReminder", kunde.NotUsePaymentsReminder);
      lila.Variables.Add("Kunde.Nummer", kunde.Nummer);
      lila.Variables.Add("Kunde.Ort", kunde.Ort);
      lila.Variables.Add("Kunde.PLZ", kunde.PLZ);
      lila.Variables.Add("Kunde.Rabatt", kunde.Rabatt);
      lila.Variables.Add("Kunde.Status", kunde.Status);
      lila.Variables.Add("Kunde.UID", kunde.UID);
      lila.Variables.Add("Kunde.Straße", kunde.Straße);
      lila.Variables.Add("Kunde.Telefax", kunde.Telefax);
      lila.Variables.Add("Kunde.TelefonPrivat", kunde.TelefonPrivat);
      lila.Variables.Add("Kunde.TelefonFirma", kunde.TelefonFirma);
      lila.Variables.Add("Kunde.TelefonMobil", kunde.TelefonMobil);
      lila.Variables.Add("Kunde.SteuerNummer", kunde.SteuerNr);
      lila.Variables.Add("Summen.Offen", offenerBestand);
      lila.Variables.Add("Summen.UmsatzNetto", summeNetto);
      lila.Variables.Add("Summen.UmsatzBrutto", summeBrutto);
      lila.Variables.Add("Summen.MahnungenDurchschnitt", mahnschnittecht);
    }

    public static void SetzeAusgabenVariablen(this ListLabel lila, AusgabenLlHelfer helfer) {
      lila.Variables.Add("ZeigePositionen", helfer.ZeigePositionen);
      lila.Variables.Add("NurOffene", helfer.NurOffene);
      lila.Variables.Add("DatumFiltern", helfer.DatumFiltern);
      lila.Variables.Add("DatumFilterVon", helfer.DatumVon);
      lila.Variables.Add("DatumFilterBis", helfer.DatumBis);
    }

    public static void SetzeProduktVariablen(this ListLabel lila, Product produkt, DataSet set, PrintViewPrintType printType) {
      // Without a DataSet, the first ProductPrice row for the product decides the linked
      // distributor or customer. An ID that is empty or "0" counts as no link, and that lookup is
      // replaced by an empty table.
      if(set == null) {
        var productprices =
            DbModel.DAL.ProductPrice.GetDataTable(string.Format(@"ID_Product = {0}", produkt.ID));

        bool verknupfung = productprices.Rows.Count > 0;

        var lieferant = !verknupfung || string.IsNullOrEmpty(productprices.Rows[0]["ID_Distributor"].ToString())
                            || productprices.Rows[0]["ID_Distributor"].ToString() == "0"
                            ? new DataTable()
                            : DbModel.DAL.Distributor.GetDataTable(string.Format(@"ID = {0}", productprices.Rows[0]["ID_Distributor"]));

        bool lieferantverknupfung = lieferant.Rows.Count > 0;

        var kunde = !verknupfung || string.IsNullOrEmpty(productprices.Rows[0]["ID_Customer"].ToString())
                        || productprices.Rows[0]["ID_Customer"].ToString() == "0"
                        ? new DataTable()
                        : DbModel.DAL.Customer.GetDataTable(string.Format(@"ID = {0}", productprices.Rows[0]["ID_Customer"]));

        bool kundenverknupfung = kunde.Rows.Count > 0;

        lila.Variables.Add("Produkt.Artikelbild", Path.Combine(Paths.ProdukteBilderOrdner.AbsoluterPfad, produkt.ID + ".jpg"));
        // A distributor's name takes precedence over a customer's company. Example: a price row
        // with ID_Distributor 0 and a valid ID_Customer gives the customer's Firma.
        lila.Variables.Add("ProductPrice.Firma", lieferantverknupfung ? lieferant.Rows[0]["Name"] : kundenverknupfung ? kunde.Rows[0]["Firma"] : string.Empty);
        lila.Variables.Add("ProductPrice.Vorname", kundenverknupfung ? kunde.Rows[0]["Vorname"] : string.Empty);
        lila.Variables.Add("ProductPrice.Nachname", kundenverknupfung ? kunde.Rows[0]["Nachname"] : string.Empty);
        lila.Variables.Add("ProductPrice.ArtikelNummer", verknupfung ? productprices.Rows[0]["ArtikelNummer"] : string.Empty);
        lila.Variables.Add("ProductPrice.Preis", verknupfung ? productprices.Rows[0]["Preis"] : string.Empty);
        lila.Variables.Add("ProductPrice.Kommentar", verknupfung ? productprices.Rows[0]["Kommentar"] : string.Empty);
        lila.Variables.Add("Username", Environment.UserName);
      }
      else {
        // With a DataSet, the article data comes from row 0 of the "Artikeldaten" table, and sales
        // data from "RechnungenPositionen".
        var artdata = set.Tables["Artikeldaten"];
        var artumsatz = set.Tables["RechnungenPositionen"];

        lila.Variables.Add("Produkt.Artikelnummer", artdata.Rows[0]["CodeNr"]);
        lila.Variables.Add("Produkt.BarCodeNr", artdata.Rows[0]["BarCodeNr"]);
        lila.Variables.Add("Produkt.Name", artdata.Rows[0]["Name"]);
        // The description is converted to a string and passed as formatted text, like the payment
        // terms.
        lila.Variables.Add("Produkt.Beschreibung", artdata.Rows[0]["Description"].ToString(), LlFieldType.FormattedText);

        lila.Variables.Add("Produkt.Einkaufspreis", artdata.Rows[0]["PurchasePrice"]);
        lila.Variables.Add("Produkt.VerkaufspreisMin", artdata.Rows[0]["SalesPriceMin"]);
        lila.Variables.Add("Produkt.Verkaufspreis", artdata.Rows[0]["SalesPrice"]);
        lila.Variables.Add("Produkt.VerkaufspreisMax", artdata.Rows[0]["SalesPriceMax"]);
        lila.Variables.Add("Produkt.IsBrutto", Convert.ToBoolean(artdata.Rows[0]["IsBrutto"]));
        lila.Variables.Add("Produkt.Rabatt", artdata.Rows[0]["Discount"]);
        lila.Variables.Add("Produkt.Gruppe", artdata.Rows[0]["Category"]);
        lila.Variables.Add("Produkt.Einheit", artdata.Rows[0]["Unit"]);
        lila.Variables.Add("Produkt.MwSt", artdata.Rows[0]["VAT"]);
        lila.Variables.Add("Produkt.LagerstandTot", artdata.Rows[0]["StockTot"]);
        lila.Variables.Add("Produkt.LagerstandMin", artdata.Rows[0]["StockMin"]);
        lila.Variables.Add("Produkt.LagerstandMax", artdata.Rows[0]["StockMax"]);
        lila.Variables.Add("Produkt.LagerPlatz", artdata.Rows[0]["StorehouseName"]);
        lila.Variables.Add("Produkt.VerwendetLager", Convert.ToBoolean(artdata.Rows[0]["UseStock"]));
        lila.Variables.Add("Produkt.NichtVerfuegbar", Convert.ToBoolean(artdata.Rows[0]["Unavailability"]));
        // A missing date is replaced by a date about a hundred years back, so the variable always
        // holds a DateTime.
        lila.Variables.Add("Produkt.NichtVerfuegbarSeit", WennDatumNull(artdata.Rows[0], "UnavailabilityDate"));
        lila.Variables.Add("Produkt.NichtRabattierfaehig", Convert.ToBoolean(artdata.Rows[0]["Undiscountable"]));
        lila.Variables.Add("Produkt.RegistrierungsDatum", WennDatumNull(artdata.Rows[0], "TimeStamp"));

        lila.Variables.Add("Produkt.Kommentar", artdata.Rows[0]["ShortComment"]);
        lila.Variables.Add("Produkt.Zusatzfeld1", artdata.Rows[0]["Field1"]);
        lila.Variables.Add("Produkt.Zusatzfeld2", artdata.Rows[0]["Field2"]);
        lila.Variables.Add("Produkt.Zusatzfeld3", artdata.Rows[0]["Field3"]);
        lila.Variables.Add("Produkt.Zusatzfeld4", artdata.Rows[0]["Field4"]);
        lila.Variables.Add("Produkt.Zusatzfeld5", artdata.Rows[0]["Field5"]);
        lila.Variables.Add("Produkt.Zusatzfeld6", artdata.Rows[0]["Field6"]);
        lila.Variables.Add("Produkt.Zusatzfeld7", artdata.Rows[0]["Field7"]);
        lila.Variables.Add("Produkt.Zusatzfeld8", artdata.Rows[0]["Field8"]);
        lila.Variables.Add("Produkt.Zusatzfeld9", artdata.Rows[0]["Field9"]);
        lila.Variables.Add("Produkt.Zusatzfeld10", artdata.Rows[0]["Field10"]);

        // The article image path is built from the product's ID plus ".jpg" inside the product
        // image folder, in both branches.
        lila.Variables.Add("Produkt.Artikelbild", Path.Combine(Paths.ProdukteBilderOrdner.AbsoluterPfad, produkt.ID + ".jpg"));

        lila.Variables.Add("Username", Environment.UserName);

        // Stückzahl sums Menge over every position row, with no check of the invoice status. An
        // empty table gives 0 and avoids Compute on no rows.
        lila.Variables.Add(
            "Produkt.Stückzahl",
            artumsatz.Rows.Count > 0
                ? Convert.ToDecimal(artumsatz.Compute("Sum(Menge)", string.Empty))
                : new decimal(0));

        // Net sales only counts rows whose ID_DokumentRechnung parses as an integer and points to
        // a cached invoice that is not cancelled (Storno).
        decimal umsatz = new decimal(0);
        foreach(DataRow reihe in artumsatz.Rows) {
          int rechId;
          if(!int.TryParse(reihe["ID_DokumentRechnung"].ToString(), out rechId)) {
            continue;
          }

          var rechnung =
            Rechnungen.Collection.FirstOrDefault(x => x.Status != ListViews.Documents.DokStatus.Storno && x.ID == rechId);

          if(rechnung == null) {
            continue;
          }

          // Each row adds quantity × net unit price × (1 − discount/100). Example: 3 × 10 × (1 −
          // 20/100) = 24. decimal.Parse uses the current culture, so the cell text has to match
          // its number format.
          umsatz +=
            decimal.Parse(reihe["Menge"].ToString())
            *
            decimal.Parse(reihe["EinzelpreisNetto"].ToString())
            *
            (1 - decimal.Parse(reihe["RabattProzent"].ToString()) / 100);
        }

        lila.Variables.Add("Produkt.UmsatzNetto", umsatz);
        // Sender tells the template which detail sheet called it: "Beziehungen", "Dokumente" or an
        // empty string.
        lila.Variables.Add("Sender", printType == PrintViewPrintType.ArtikelDetailBlattBeziehungen ? "Beziehungen" : printType == PrintViewPrintType.ArtikelDetailBlattDokumente ? "Dokumente" : string.Empty);
      }
    }

    public static void SetzeLieferantVariablen(this ListLabel lila, Distributor lieferant) {
      // Both public wrappers go to the shared private method, passing null for the entity type
      // that doesn't apply.
      SetzeSpezialVariablen(lila, lieferant, null);
    }

    public static void SetzeSpediteurVariablen(this ListLabel lila, Carrier spediteur) {
      SetzeSpezialVariablen(lila, null, spediteur);
    }

    /// <summary>
    /// A non-null Lieferant selects the "Lieferant" folder and its properties. Otherwise the
    /// Spediteur is used under "Spediteur". Each variable is named with MitOrdner, for example
    /// "Name" becomes "Lieferant.Name".
    /// </summary>
    private static void SetzeSpezialVariablen(this ListLabel lila, Distributor lieferant, Carrier spediteur) {
      var istLieferant = lieferant != null;
      var ordner = istLieferant ? "Lieferant" : "Spediteur";
      lila.Variables.Add("Name".MitOrdner(ordner), istLieferant ? lieferant.Name : spediteur.Name);
      lila.Variables.Add("KontaktpersonName".MitOrdner(ordner), istLieferant ? lieferant.KontaktpersonName : spediteur.KontaktpersonName);
      lila.Variables.Add("KontaktpersonPosition".MitOrdner(ordner), istLieferant ? lieferant.KontaktpersonPosition : spediteur.KontaktpersonPosition);
      lila.Variables.Add("Straße".MitOrdner(ordner), istLieferant ? lieferant.Straße : spediteur.Straße);
      lila.Variables.Add("Ort".MitOrdner(ordner), istLieferant ? lieferant.Ort : spediteur.Ort);
      lila.Variables.Add("PLZ".MitOrdner(ordner), istLieferant ? lieferant.PLZ : spediteur.PLZ);
      lila.Variables.Add("Land".MitOrdner(ordner), istLieferant ? lieferant.Land : spediteur.Land);
      lila.Variables.Add("TelefonFirma".MitOrdner(ordner), istLieferant ? lieferant.TelefonFirma : spediteur.TelefonFirma);
      lila.Variables.Add("Telefax".MitOrdner(ordner), istLieferant ? lieferant.Telefax : spediteur.Telefax);
      lila.Variables.Add("Email".MitOrdner(ordner), istLieferant ? lieferant.Email : spediteur.Email);
      lila.Variables.Add("Homepage".MitOrdner(ordner), istLieferant ? lieferant.Homepage : spediteur.Homepage);
      lila.Variables.Add("Kommentar".MitOrdner(ordner), istLieferant ? lieferant.Kommentar : spediteur.Kommentar);
      lila.Variables.Add("MeineKundennummer".MitOrdner(ordner), istLieferant ? lieferant.MeineKundennummer : spediteur.MeineKundennummer);
      lila.Variables.Add("UID".MitOrdner(ordner), istLieferant ? lieferant.UID : spediteur.UID);
      lila.Variables.Add("ZahlungsBedingungen".MitOrdner(ordner), istLieferant ? lieferant.ZahlungsBedingungen : spediteur.ZahlungsBedingungen, LlFieldType.FormattedText);
      // Only the Lieferant branch takes its value from LieferBedingungen here, under the name
      // "Lieferant.LieferBedingungen".
      var token = istLieferant ? "LieferBedingungen" : "ZahlungsBedingungen";
      lila.Variables.Add(token.MitOrdner(ordner), istLieferant ? lieferant.LieferBedingungen : spediteur.ZahlungsBedingungen, LlFieldType.FormattedText);
      lila.Variables.Add("Gruppe".MitOrdner(ordner), istLieferant ? lieferant.Gruppe : spediteur.Gruppe);
      lila.Variables.Add("Nummer".MitOrdner(ordner), istLieferant ? lieferant.Nummer : spediteur.Nummer);

      // Only distributors get a creation date. A null DatumErstellt becomes today.
      if(istLieferant) {
        lila.Variables.Add("DatumErstellt".MitOrdner(ordner), lieferant.DatumErstellt ?? DateTime.Today);
      }

      lila.Variables.Add("NotUseMwst".MitOrdner(ordner), istLieferant ? lieferant.NotUseMwst : spediteur.NotUseMwst);

      lila.Variables.Add("Field1".MitOrdner(ordner), istLieferant ? lieferant.Field1 : spediteur.Field1);
      lila.Variables.Add("Field2".MitOrdner(ordner), istLieferant ? lieferant.Field2 : spediteur.Field2);
      lila.Variables.Add("Field3".MitOrdner(ordner), istLieferant ? lieferant.Field3 : spediteur.Field3);
      lila.Variables.Add("Field4".MitOrdner(ordner), istLieferant ? lieferant.Field4 : spediteur.Field4);
      lila.Variables.Add("Field5".MitOrdner(ordner), istLieferant ? lieferant.Field5 : spediteur.Field5);
      lila.Variables.Add("Field6".MitOrdner(ordner), istLieferant ? lieferant.Field6 : spediteur.Field6);
      lila.Variables.Add("Field7".MitOrdner(ordner), istLieferant ? lieferant.Field7 : spediteur.Field7);
      lila.Variables.Add("Field8".MitOrdner(ordner), istLieferant ? lieferant.Field8 : spediteur.Field8);
      lila.Variables.Add("Field9".MitOrdner(ordner), istLieferant ? lieferant.Field9 : spediteur.Field9);
      lila.Variables.Add("Field10".MitOrdner(ordner), istLieferant ? lieferant.Field10 : spediteur.Field10);
      lila.Variables.Add("Status".MitOrdner(ordner), istLieferant ? lieferant.Status : spediteur.Status);
    }

    /// <summary>
    /// Adds the company data from the settings under the "MeineFirma." prefix. The UID number is
    /// added twice, once as UidNummer with the Basic field type and once as UID with the default
    /// type.
    /// </summary>
    public static void SetzeMeineFirmaVariablen(this ListLabel lila) {
      lila.Variables.Add("MeineFirma.Firmenname", Settings.Instance.Firma, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Adresse", Settings.Instance.FirmenAdresse, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Bank", Settings.Instance.FirmenBank, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Bic", Settings.Instance.FirmenBic, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Blz", Settings.Instance.FirmenBlz, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Email", Settings.Instance.FirmenEmail, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Iban", Settings.Instance.FirmenIban, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.KontoInhaber", Settings.Instance.FirmenKontoInhaber, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.KontoNummer", Settings.Instance.FirmenKontoNummer, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Land", Settings.Instance.FirmenLand, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Nachname", Settings.Instance.FirmenNachname, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Ort", Settings.Instance.FirmenOrt, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Plz", Settings.Instance.FirmenPlz, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Telefon", Settings.Instance.FirmenTelefon, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.UidNummer", Settings.Instance.FirmenUidNummer, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.UID", Settings.Instance.FirmenUidNummer);
      lila.Variables.Add("MeineFirma.Vorname", Settings.Instance.FirmenVorname, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Fax", Settings.Instance.FirmenFax, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Homepage", Settings.Instance.FirmenHomepage, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.Firmenbuchnummer", Settings.Instance.FirmenBuchNr, LlFieldType.Basic);
      lila.Variables.Add("MeineFirma.MeinLogo", StartInitModel.Instance.LogoPfad);
      var colorConverter = new ColorConverter();
      // The table-header color from the settings is parsed with ColorConverter. Example: "Red"
      // gives "255,0,0". An empty setting gives the fallback "240,240,240".
      var tableheadcolor = string.IsNullOrEmpty(Settings.Instance.DruckvorlageTableHeadColour) ? null : colorConverter.ConvertFromString(Settings.Instance.DruckvorlageTableHeadColour);
      bool hatHeadcolor = !string.IsNullOrEmpty(Settings.Instance.DruckvorlageTableHeadColour) && tableheadcolor != null;
      // ColumnHeadColour is one string "R,G,B" with each part written in decimal.
      lila.Variables.Add(
          "ColumnHeadColour",
          string.Format(
              "{0},{1},{2}",
              hatHeadcolor ? Convert.ToString(((Color)tableheadcolor).R) : "240",
              hatHeadcolor ? Convert.ToString(((Color)tableheadcolor).G) : "240",
              hatHeadcolor ? Convert.ToString(((Color)tableheadcolor).B) : "240"));
    }

    /// <summary>
    /// Builds a dotted variable name with the folder first. Example: "Ort".MitOrdner("Spediteur")
    /// gives "Spediteur.Ort".
    /// </summary>
    private static string MitOrdner(this string name, string ordner) {
      return string.Format("{0}.{1}", ordner, name);
    }

    /// <summary>
    /// DBNull gives today's date minus 100 years. Any other value is cast to DateTime, so the
    /// column must hold DateTime values.
    /// </summary>
    private static DateTime WennDatumNull(this DataRow reihe, string feld) {
      return DBNull.Value.Equals(reihe[feld]) ? DateTime.Today.AddYears(-100) : (DateTime)reihe[feld];
    }

    #endregion
  }
}
