/*
 * Builds List & Label reports through a single shared instance. Each Ansicht method passes
 * Ausfuehren a preparation function. Ausfuehren looks up the report file, runs that function once
 * to fetch the data, and receives an action that fills any new List & Label instance with that
 * data. It wraps that action in a ListLabelAuftrag and then either prints it at once or records it
 * against its preview control and renders it there. Export later looks up the job for a control,
 * or falls back to the last job, to print, export to PDF, e-mail or open the designer. Bgwlaeuft
 * is true while any of these operations runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using combit.ListLabel21;
using combit.ListLabel21.DataProviders;
using WelleNex.Apps.CashBook;
using WelleNex.DbModel.ListLabel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using static WelleNex.Common.ListLabelHelfer;

namespace WelleNex.Common
{
    /// <summary>
    /// Erstellt die List&amp;Label-Berichte (Listen, Umsatzstatistik, Registrierkasse): holt die Daten, zeigt sie in
    /// einem Vorschau-Control an oder druckt sie direkt, und führt Druck, PDF-Export, E-Mail und Designer für eine
    /// angezeigte Vorschau aus.
    /// </summary>
    public class ListLabelInstance
    {
        #region Felder

        /// <summary>Der Auftrag, der in einem Vorschau-Control angezeigt wird.</summary>
        private readonly ConditionalWeakTable<ListLabelPreviewControl, ListLabelAuftrag> _auftraege =
            new ConditionalWeakTable<ListLabelPreviewControl, ListLabelAuftrag>();

        /// <summary>
        /// The job most recently created by Ausfuehren, whether it was printed directly or
        /// previewed. Export and SpeicherZoomSettings fall back to it when they are not given a
        /// preview control.
        /// </summary>
        private ListLabelAuftrag _letzterAuftrag;
        /// <summary>
        /// The control that shows _letzterAuftrag. It is null after a direct print, so a fallback
        /// never pairs a new job with an old control.
        /// </summary>
        private ListLabelPreviewControl _letzteVorschau;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Creates the single instance when the type is first used; the constructor is private.
        /// </summary>
        static ListLabelInstance()
        {
            Instance = new ListLabelInstance();
        }

        private ListLabelInstance()
        {
        }

        #endregion

        #region Eigenschaften

        public static ListLabelInstance Instance { get; private set; }

        /// <summary>
        /// Die Parameter des zuletzt erstellten Registrierkassen-Drucks (u.a. der Kunde eines Bons für die E-Mail).
        /// </summary>
        public RegKassaLlHelfer RkHelfer { get; private set; }

        /// <summary>
        /// Läuft gerade ein Druckauftrag?
        /// </summary>
        public bool Bgwlaeuft { get; private set; }

        #endregion

        #region Ansichten

        /// <summary>
        /// Umsatzstatistik (Kunden, Artikel, Zahlungen, Geschäftsvorgänge, Umsätze) in der Vorschau anzeigen.
        /// </summary>
        public void AnsichtStatistik(ListLabelPreviewControl vorschau, PrintViewPrintType ppt, DateTime? von, DateTime? bis,
                                     Customer kunde, Product artikel, int anzahl, string gruppe, Distributor lieferant, Carrier spediteur,
                                     bool? mwst, bool? zahlungen, bool? kommentare, bool? aktionen)
        {
            // The helper carries the filter parameters that become report variables; daten is only
            // a factory.
            StatistikLlHelfer helfer;
            // The data is fetched later, inside Ausfuehren's error handling, and only if a report
            // file exists.
            Func<object> daten;

            // Each group of print types picks the helper constructor that matches its filters and
            // the statistics class that produces the rows.
            switch (ppt)
            {
                case PrintViewPrintType.BesteKunde:
                case PrintViewPrintType.EinzelnerKunde:
                case PrintViewPrintType.KundenGruppe:
                case PrintViewPrintType.ArtikelProKunde:
                    helfer = new StatistikLlHelfer(von, bis, kunde, null, anzahl, gruppe);
                    daten = () => new UstatCustomer(von, bis, anzahl, gruppe, ppt, kunde);
                    break;
                case PrintViewPrintType.BesteArtikel:
                case PrintViewPrintType.EinzelnerArtikel:
                case PrintViewPrintType.ArtikelgruppeSummiert:
                case PrintViewPrintType.ArtikelProGruppe:
                    helfer = new StatistikLlHelfer(von, bis, null, artikel, anzahl, gruppe);
                    daten = () => new UstatProduct(von, bis, anzahl, gruppe, ppt, artikel);
                    break;
                case PrintViewPrintType.ZahlungenOffenPosten:
                case PrintViewPrintType.ZahlungenEingaenge:
                case PrintViewPrintType.ZahlungenAusgaenge:
                case PrintViewPrintType.ZahlungenKasse:
                    helfer = new StatistikLlHelfer(von, bis, kunde, lieferant, spediteur);
                    daten = () => new UstatPayment(von, bis, kunde, lieferant, spediteur, ppt);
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
                    helfer = new StatistikLlHelfer(von, bis, mwst, zahlungen, kommentare, aktionen);
                    // A null option counts as false for the data, while the helper above receives
                    // the nullable values unchanged.
                    daten = () => new UstatDocument(von, bis, ppt, mwst == true, zahlungen == true, kommentare == true, aktionen == true);
                    break;
                case PrintViewPrintType.Turnover:
                case PrintViewPrintType.Jahresuebersicht:
                case PrintViewPrintType.Monatsuebersicht:
                case PrintViewPrintType.Tagesuebersicht:
                    helfer = new StatistikLlHelfer(von, bis);
                    daten = () => new UstatTurnover(ppt, von, bis);
                    break;
                default:
                    // An unsupported type creates no job, so whatever the preview showed before
                    // stays as it is.
                    MessageBox.Show("Kein PrintJob vorhanden");
                    return;
            }

            // The outer lambda runs once and fetches the data. The inner action runs again for
            // every List & Label instance (preview, print, PDF, designer, e-mail), so all outputs
            // of this job share the same data object.
            Ausfuehren(vorschau, ppt, false, () =>
            {
                var quelle = daten();
                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeUstatVariablen(ppt, helfer);
                    lila.DataSource = new ObjectDataProvider(quelle);
                };
            });
        }

        /// <summary>
        /// Die Artikel der Artikelliste drucken: mit Lagerständen (Inventurliste) oder ohne (Preisinformation).
        /// </summary>
        public void AnsichtAlleArtikel(ListLabelPreviewControl vorschau, bool mitLager)
        {
            // Both variants go through Listendruck, which takes its data from the article list
            // view.
            Listendruck(vorschau, mitLager ? PrintViewPrintType.ArtikelListeMitLager : PrintViewPrintType.ArtikelListeOhneLager);
        }

        /// <summary>
        /// Die Lagerbewegungen der Artikel der Artikelliste drucken.
        /// </summary>
        public void AnsichtAlleLagerbewegungen(ListLabelPreviewControl vorschau)
        {
            Listendruck(vorschau, PrintViewPrintType.ArtikelListeLagerbewegungen);
        }

        /// <summary>
        /// Die Artikel der Artikelliste drucken, deren Lagerstand unter dem Mindestlagerstand liegt.
        /// </summary>
        public void AnsichtNachbestellungen(ListLabelPreviewControl vorschau)
        {
            Listendruck(vorschau, PrintViewPrintType.ArtikelListeNachbestellungen);
        }

        /// <summary>
        /// Die Kunden, Lieferanten oder Spediteure ihrer Liste drucken, so wie die Liste sie (gefiltert) anzeigt.
        /// </summary>
        public void AnsichtListe(ListLabelPreviewControl vorschau, PrintViewPrintType ppt)
        {
            // The type is passed through unchecked. A type whose ToBenoetigt value is neither
            // exactly DataTable nor exactly DataSet throws in Listendruck's preparation, and
            // Ausfuehren reports that as a data error.
            Listendruck(vorschau, ppt);
        }

        /// <summary>
        /// Datenblatt eines Kunden mit seinen Ansprechpartnern, Dokumenten und Umsatzsummen.
        /// </summary>
        public void AnsichtKunde(ListLabelPreviewControl vorschau, Customer kunde)
        {
            Ausfuehren(vorschau, PrintViewPrintType.KundenDetailBlatt, false, () =>
            {
                // The single customer sheet is wrapped in a one-element list, and that same list
                // is given to both the variables and the data source.
                var daten = new List<KundenDetailBlatt> { new KundenDetailBlatt(kunde) };
                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeKundenVariablen(kunde, daten);
                    lila.DataSource = new ObjectDataProvider(daten);
                };
            });
        }

        /// <summary>
        /// Datenblatt eines Lieferanten.
        /// </summary>
        public void AnsichtLieferant(ListLabelPreviewControl vorschau, Distributor lieferant)
        {
            // Nothing is fetched in advance; the distributor object itself becomes the data source
            // each time an instance is filled.
            Ausfuehren(vorschau, PrintViewPrintType.LieferantenDetail, false, () => lila =>
            {
                lila.SetzeMeineFirmaVariablen();
                lila.SetzeLieferantVariablen(lieferant);
                lila.DataSource = new ObjectDataProvider(lieferant);
            });
        }

        /// <summary>
        /// Datenblatt eines Spediteurs.
        /// </summary>
        public void AnsichtSpediteur(ListLabelPreviewControl vorschau, Carrier spediteur)
        {
            Ausfuehren(vorschau, PrintViewPrintType.SpediteurDetail, false, () => lila =>
            {
                lila.SetzeMeineFirmaVariablen();
                lila.SetzeSpediteurVariablen(spediteur);
                lila.DataSource = new ObjectDataProvider(spediteur);
            });
        }

        /// <summary>
        /// Datenblatt (Dokumente oder Beziehungen), Etikett oder Lagerbewegungen eines gespeicherten Artikels.
        /// </summary>
        public void AnsichtArtikel(ListLabelPreviewControl vorschau, Product artikel, PrintViewPrintType ppt)
        {
            Ausfuehren(vorschau, ppt, false, () =>
            {
                // Stays null for the stock-movement and label types, so SetzeProduktVariablen
                // receives null there.
                DataSet datenSet = null;
                object daten;
                switch (ppt)
                {
                    case PrintViewPrintType.ArtikelDetailBlattDokumente:
                    case PrintViewPrintType.ArtikelDetailBlattBeziehungen:
                        datenSet = new DataSet();
                        // Filters are built by appending the numeric ID, so ID 42 gives "ID = 42"
                        // and "ID_Product = 42". Benannt sets the table names under which the
                        // report sees these tables.
                        datenSet.Tables.Add(Benannt(DbModel.DAL.Product.GetDataTable("ID = " + artikel.ID), "Artikeldaten"));
                        datenSet.Tables.Add(Benannt(DbModel.DAL.DokumentRechnungPosition.GetDataTable("ID_Product = " + artikel.ID), "RechnungenPositionen"));
                        datenSet.Tables.Add(Benannt(DbModel.DAL.ProductPrice.GetDataTable("ID_Product = " + artikel.ID), "Bezugsquellen"));
                        daten = datenSet;
                        break;
                    case PrintViewPrintType.ArtikelDetailLagerbewegungen:
                        daten = Benannt(DbModel.DAL.ProductMovement.GetDataTable("ID_Product = " + artikel.ID), "Lagerbewegungen");
                        break;
                    case PrintViewPrintType.ArtikelDetailEtikett:
                        // The label uses the product object itself, converted into a one-row print
                        // table.
                        daten = Benannt(DataTableConverter.ConvertToDataTable(new[] { artikel }, DataTableConverter.ConvertType.Print), "Daten");
                        break;
                    default:
                        // Thrown inside the preparation function, so Ausfuehren catches it, logs
                        // it and shows the preview error instead of creating a job.
                        throw new ArgumentOutOfRangeException("ppt", ppt, "Kein Artikeldruck");
                }

                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeProduktVariablen(artikel, datenSet, ppt);
                    lila.DataSource = daten;
                };
            });
        }

        /// <summary>
        /// Die Provisionen eines Mitarbeiters.
        /// </summary>
        public void AnsichtProvisionen(ListLabelPreviewControl vorschau, Employee mitarbeiter)
        {
            Ausfuehren(vorschau, PrintViewPrintType.ProvisionenListe, false, () =>
            {
                // The raw provisions go to the variables as a default collection view, while the
                // flattened rows from Provisionszeile become the data source.
                var provisionen = DbModel.StaticTables.Provisionen.Collection.Where(x => x.ID_Employee == mitarbeiter.ID).ToList();
                var daten = provisionen.Select(Provisionszeile).ToList();
                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeMitarbeiterVariablen(mitarbeiter, System.Windows.Data.CollectionViewSource.GetDefaultView(provisionen));
                    lila.DataSource = new ObjectDataProvider(daten);
                };
            });
        }

        /// <summary>
        /// Das Kassenbuch eines Monats: die Einträge des Monats mit Übertrag aus den Vormonaten und Saldo.
        /// </summary>
        public void AnsichtKassenbuch(ListLabelPreviewControl vorschau, KassenbuchKasse kasse, DateTime monat)
        {
            Ausfuehren(vorschau, PrintViewPrintType.Kassenbuch, false, () =>
            {
                // Any day of the month is reduced to the first day; the month covers the range
                // from that day up to, but not including, the first day of the next month.
                var beginn = new DateTime(monat.Year, monat.Month, 1);
                // Entries without a date are left out of both the month list and the carry-over.
                var eintraege = kasse.Kassenbucheintraege.Where(x => x.Datum.HasValue).ToList();
                var daten = eintraege.Where(x => x.Datum >= beginn && x.Datum < beginn.AddMonths(1)).OrderBy(x => x.Datum).ThenBy(x => x.Nummer).ToList();
                // These report values are written onto the cash-book object during preparation,
                // before any instance is filled, so the variables read them from kasse.
                kasse.LlMonat = beginn;
                kasse.LlIstMonat = true;
                // The carry-over is the opening balance plus the net of all entries before the
                // month. With an opening balance of 100 and earlier entries of +50/-20, it is 130;
                // month entries of +10/-40 then give a balance of 100.
                kasse.LlUebertrag = kasse.Anfangssaldo + eintraege.Where(x => x.Datum < beginn).Sum(x => x.Einnahmen - x.Ausgaben);
                kasse.LlSaldo = kasse.LlUebertrag + daten.Sum(x => x.Einnahmen - x.Ausgaben);
                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeKassenbuchkasseVariablen(kasse);
                    lila.DataSource = new ObjectDataProvider(daten);
                };
            });
        }

        /// <summary>
        /// Der Beleg eines Kassenbucheintrags.
        /// </summary>
        public void AnsichtKassenbuchBeleg(ListLabelPreviewControl vorschau, KassenbuchEintragHilfsklasse eintrag)
        {
            // Only variables are set; this receipt is given no data source.
            Ausfuehren(vorschau, PrintViewPrintType.KassenbuchBeleg, false, () => lila =>
            {
                lila.SetzeMeineFirmaVariablen();
                lila.SetzeKassenbuchbelegVariablen(eintrag);
            });
        }

        /// <summary>
        /// Die Ausgaben (Eingangsrechnungen mit ihren Positionen), gefiltert nach den Druckoptionen.
        /// </summary>
        public void AnsichtAusgaben(ListLabelPreviewControl vorschau, AusgabenLlHelfer helfer)
        {
            Ausfuehren(vorschau, PrintViewPrintType.Eingangsrechnungen, false, () =>
            {
                // The selection is made once, when the job is prepared, and not again for later
                // exports.
                var daten = helfer.Auswahl(DbModel.StaticTables.Eingangsrechnungen.Collection);
                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeAusgabenVariablen(helfer);
                    lila.DataSource = new ObjectDataProvider(daten);
                };
            });
        }

        /// <summary>
        /// Kassenbon (Beleg oder Gutschrift) der Registrierkasse anzeigen oder direkt drucken.
        /// </summary>
        public void AnsichtRegistrierkasse(ListLabelPreviewControl vorschau, Kassenbuchung buchung, bool duplikat, bool direkt)
        {
            // RkHelfer is replaced even if no report file is found and nothing is shown.
            // GeneratePrintjob sets up the whole instance for the receipt by itself.
            RkHelfer = new RegKassaLlHelfer(buchung, duplikat);
            Ausfuehren(vorschau, PrintViewPrintType.RegKassenBon, direkt, () => lila => lila.GeneratePrintjob(buchung, duplikat));
        }

        /// <summary>
        /// Beleg einer Kassenbewegung (Einlage, Entnahme) anzeigen oder direkt drucken.
        /// </summary>
        public void AnsichtRegistrierkasse(ListLabelPreviewControl vorschau, Kassenbewegung beleg, bool duplikat, bool direkt)
        {
            // The chained assignment keeps the helper in a local variable captured by the closure.
            // A later receipt that replaces RkHelfer therefore does not change what this job fills
            // in.
            var helfer = RkHelfer = new RegKassaLlHelfer(beleg, duplikat);
            Ausfuehren(vorschau, PrintViewPrintType.RegKassenBeleg, direkt, () =>
            {
                var daten = new RegKasseBeleg(beleg);
                return lila =>
                {
                    lila.SetzeRegkassenVariablen(PrintViewPrintType.RegKassenBeleg, null, helfer);
                    lila.DataSource = new ObjectDataProvider(daten);
                };
            });
        }

        /// <summary>
        /// Bericht der Registrierkasse (Bediener, Warengruppen, Finanzarten, Tagesabschluss, Monatsbericht) anzeigen oder direkt drucken.
        /// </summary>
        public void AnsichtRegistrierkasse(ListLabelPreviewControl vorschau, PrintViewPrintType ppt, Kassenkassa kassa, Kassentag tag,
                                           Employee mitarbeiter, DateTime? von, DateTime? bis, bool direkt)
        {
            var helfer = RkHelfer = new RegKassaLlHelfer(kassa, tag, von, bis);
            // Without a day, 0 is passed as the day ID to the report builders.
            var tagId = tag == null ? 0 : tag.ID;
            Ausfuehren(vorschau, ppt, direkt, () =>
            {
                object daten;
                switch (ppt)
                {
                    case PrintViewPrintType.Bedienerbericht:
                        daten = RegKasseBedienerBericht.Create(kassa, von, bis, tagId);
                        break;
                    case PrintViewPrintType.Warengruppenbericht:
                        daten = RegKasseWarenGruppenbericht.Create(kassa, von, bis, tagId);
                        break;
                    case PrintViewPrintType.Finanzartenbericht:
                        daten = RegKasseFinanzArtenBericht.Create(kassa, von, bis, tagId);
                        break;
                    case PrintViewPrintType.Tagesabschluss:
                        // The daily closing and the monthly report take the day object itself
                        // instead of its ID.
                        daten = new RegKasseTagesabschluss(tag, kassa);
                        break;
                    case PrintViewPrintType.Monatsbericht:
                        daten = new RegKasseMonatsBericht(kassa, tag, von, bis);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("ppt", ppt, "Kein Bericht der Registrierkasse");
                }

                return lila =>
                {
                    lila.SetzeRegkassenVariablen(ppt, mitarbeiter, helfer);
                    lila.DataSource = new ObjectDataProvider(daten);
                };
            });
        }

        #endregion

        #region Export

        /// <summary>
        /// Führt für eine angezeigte Vorschau Druck, PDF-Export, E-Mail-Versand oder den Designer aus.
        /// </summary>
        /// <param name="exportArt">was geschehen soll</param>
        /// <param name="parameter">das Vorschau-Control, dessen Bericht gemeint ist, oder der Pfad der PDF-Datei;
        /// <c>null</c>: der zuletzt erstellte Bericht (bei Pdf wird der Pfad abgefragt)</param>
        public void Export(ExportArt exportArt, object parameter)
        {
            // A string parameter is not a control, so it leads to the fallback below and is later
            // used as the PDF path.
            var vorschau = parameter as ListLabelPreviewControl;
            ListLabelAuftrag auftrag;
            if (vorschau != null)
            {
                // If the control has no recorded job, auftrag stays null and the message below is
                // shown.
                _auftraege.TryGetValue(vorschau, out auftrag);
            }
            else
            {
                // The fallback pairs the last job with its control, which is null after a direct
                // print.
                auftrag = _letzterAuftrag;
                vorschau = _letzteVorschau;
            }

            if (auftrag == null)
            {
                MessageBox.Show("Kein PrintJob vorhanden");
                return;
            }

            // Reset in finally, so the flag cannot stay set when an export throws.
            Bgwlaeuft = true;
            try
            {
                switch (exportArt)
                {
                    case ExportArt.LlDesigner:
                        Melde(auftrag.Designer());
                        ListLabelAuftrag angezeigt;
                        // The preview is re-rendered only if the control still exists and still
                        // shows this same job, not one created for it later.
                        if (vorschau != null && !vorschau.IsDisposed && _auftraege.TryGetValue(vorschau, out angezeigt) && angezeigt == auftrag)
                        {
                            // die Vorlage kann geändert worden sein
                            Melde(auftrag.Vorschau(vorschau));
                        }
                        break;
                    case ExportArt.Drucken:
                        Melde(auftrag.Drucken(true));
                        break;
                    case ExportArt.Pdf:
                        // A string parameter is used as the path without a dialog. If the dialog
                        // is cancelled, the empty result skips the export.
                        var ziel = parameter as string ?? WellenexFileDialog.SaveFileDialog("PDF|*.pdf", ".pdf", auftrag.Dateiname + ".pdf");
                        if (!string.IsNullOrEmpty(ziel))
                        {
                            // Whether the PDF is saved as PDF/A comes from the global settings,
                            // not from the caller.
                            Melde(auftrag.ExportierePdf(ziel, Settings.Instance.SaveAsPDFA));
                        }
                        break;
                    case ExportArt.Email:
                        Melde(auftrag.Email());
                        break;
                }
            }
            finally
            {
                Bgwlaeuft = false;
            }
        }

        /// <summary>
        /// Speichert den Zoom der zuletzt angezeigten Vorschau in den Einstellungen.
        /// </summary>
        public void SpeicherZoomSettings()
        {
            ListLabelAuftrag auftrag;
            // Without a live control that still has a recorded job, nothing is saved.
            if (_letzteVorschau == null || _letzteVorschau.IsDisposed || !_auftraege.TryGetValue(_letzteVorschau, out auftrag))
            {
                return;
            }

            // The zoom is stored under the print type of the job shown in that control.
            _letzteVorschau.SetzeSettingsZoom(auftrag.PrintTyp);
        }

        /// <summary>
        /// Erstellt die Vorschau des angezeigten Berichts neu (z.B. nach einer Änderung der Druckvorlage).
        /// </summary>
        internal void Aktualisiere(ListLabelPreviewControl vorschau)
        {
            ListLabelAuftrag auftrag;
            // Only a control that already shows a job can be refreshed; any other call does
            // nothing.
            if (vorschau == null || !_auftraege.TryGetValue(vorschau, out auftrag))
            {
                return;
            }

            Bgwlaeuft = true;
            try
            {
                Melde(auftrag.Vorschau(vorschau));
            }
            finally
            {
                Bgwlaeuft = false;
            }
        }

        #endregion

        #region Hilfsmethoden

        /// <summary>
        /// Holt die Daten, legt den Auftrag an und zeigt ihn in der Vorschau an bzw. druckt ihn direkt.
        /// </summary>
        /// <param name="vorbereiten">holt die Daten und liefert das Befüllen einer List&amp;Label-Instanz damit</param>
        private void Ausfuehren(ListLabelPreviewControl vorschau, PrintViewPrintType ppt, bool direkt, Func<Action<ListLabel>> vorbereiten)
        {
            // With no report file for this type the method returns silently: no job is created,
            // and the previous last job stays in place.
            var projektDatei = ListLabelHandler.GetReportFile(ppt);
            if (string.IsNullOrEmpty(projektDatei))
            {
                return;
            }

            Bgwlaeuft = true;
            try
            {
                Action<ListLabel> befuellen;
                // Only failures while fetching data are caught here; the job methods report their
                // own errors as returned text, which Melde shows.
                try
                {
                    befuellen = vorbereiten();
                }
                catch (Exception e)
                {
                    ListLabelMethoden.LlExportFehlerhandler("Daten", e.ToString());
                    MessageBox.Show(_Resources.Languages.Strings.DIE_VORSCHAU_KANN_NICHT_DARGESTELLT_WERDEN);
                    return;
                }

                var auftrag = new ListLabelAuftrag(projektDatei, ppt, befuellen, ListLabelHandler.GetBetreffExport(ppt), ListLabelHandler.GetExportEmail(ppt));
                // Recorded before branching, so Export without a control also finds a directly
                // printed job.
                _letzterAuftrag = auftrag;

                // A missing control forces a direct print, without the print options dialog.
                if (direkt || vorschau == null)
                {
                    _letzteVorschau = null;
                    Melde(auftrag.Drucken(false));
                    return;
                }

                // Replaces any job this control showed before. The weak table does not keep a
                // disposed control alive.
                _auftraege.AddOrUpdate(vorschau, auftrag);
                _letzteVorschau = vorschau;
                Melde(auftrag.Vorschau(vorschau));
            }
            finally
            {
                Bgwlaeuft = false;
            }
        }

        /// <summary>
        /// Listendruck aus der Artikelliste; die Daten richten sich nach <see cref="ListLabelErweiterungen.ToBenoetigt" />.
        /// </summary>
        private void Listendruck(ListLabelPreviewControl vorschau, PrintViewPrintType ppt)
        {
            Ausfuehren(vorschau, ppt, false, () =>
            {
                DataTable daten;
                DataSet datenSet = null;
                // The switch matches single flag values only; a combination of flags falls to the
                // default case.
                switch (ppt.ToBenoetigt())
                {
                    case ListLabelBenoetigt.DataTable:
                        daten = ppt.ToDataTable();
                        break;
                    case ListLabelBenoetigt.DataSet:
                        datenSet = ErstelleArtikelDataSet(ppt);
                        // The article table provides the special variables, while the whole data
                        // set with its relation is bound as data.
                        daten = datenSet.Tables["Artikel"];
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("ppt", ppt, "Kein Listendruck");
                }

                return lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeSpezialVariablen(ppt, daten);
                    if (datenSet != null)
                    {
                        // A data set is bound with SetDataBinding, so its tables and relation stay
                        // available; a single table is set as DataSource.
                        lila.SetDataBinding(datenSet);
                    }
                    else
                    {
                        lila.DataSource = daten;
                    }
                };
            });
        }

        /// <summary>
        /// Artikel der Artikelliste mit ihren Lagerbewegungen bzw. die nachzubestellenden Artikel mit ihren Bezugsquellen.
        /// </summary>
        private static DataSet ErstelleArtikelDataSet(PrintViewPrintType ppt)
        {
            // Works on the products the article list view currently holds, not on the whole
            // database table.
            var produkte = ListViews.Products.ListView.Instance.Products.ToList();
            DataTable kinder;
            string beziehung;
            if (ppt == PrintViewPrintType.ArtikelListeNachbestellungen)
            {
                // Only products with stock tracking whose total is below the minimum are kept: a
                // total of 3 with a minimum of 5 is included, 5 with 5 is not.
                produkte = produkte.Where(w => w.UseStock && w.StockTot < w.StockMin).ToList();
                // The child table is loaded unfiltered, then matched against the article rows
                // through ID_Product by BereinigeDataRows.
                kinder = DbModel.DAL.ProductPrice.GetDataTable();
                kinder.TableName = "Bezugsquellen";
                beziehung = "ArtikelBezugsquellen";
            }
            else
            {
                kinder = DbModel.DAL.ProductMovement.GetDataTable();
                kinder.TableName = "Lagerbewegungen";
                beziehung = "ArtikelLagerbewegungen";
            }

            var artikel = DataTableConverter.ConvertToDataTable(produkte, DataTableConverter.ConvertType.Print);
            artikel.TableName = "Artikel";
            ListLabelMethoden.BereinigeDataRows(artikel, kinder, "ID_Product");

            var set = new DataSet();
            set.Tables.Add(artikel);
            set.Tables.Add(kinder);
            // The relation is added only if both key columns exist with the same type; otherwise
            // the set is returned without it. It is created without constraints (false).
            if (artikel.Columns.Contains("ID") && kinder.Columns.Contains("ID_Product") &&
                artikel.Columns["ID"].DataType == kinder.Columns["ID_Product"].DataType)
            {
                set.Relations.Add(beziehung, artikel.Columns["ID"], kinder.Columns["ID_Product"], false);
            }

            return set;
        }

        /// <summary>
        /// Renames the table in place and returns the same instance, so it can be used inline.
        /// </summary>
        private static DataTable Benannt(DataTable tabelle, string name)
        {
            tabelle.TableName = name;
            return tabelle;
        }

        /// <summary>
        /// Each missing link is tolerated: without an invoice or a matching position the row gets
        /// empty strings, 0, or DateTime.MinValue. The position is found by its ID among the
        /// invoice's own positions.
        /// </summary>
        private static ProvisionenListe Provisionszeile(Provision provision)
        {
            var rechnung = provision.Rechnung;
            var position = rechnung == null ? null : rechnung.Positionen.FirstOrDefault(x => x.ID == provision.ID_DokumentRechnungPosition);
            var produkt = position == null ? null : position.Product;
            return new ProvisionenListe
            {
                KundeName = rechnung == null ? string.Empty : rechnung.KundeName,
                KundeNummer = rechnung == null ? string.Empty : rechnung.KundeNummer,
                Betreff = rechnung == null ? string.Empty : rechnung.Betreff.Value,
                RechnungSummeNetto = rechnung == null ? 0 : rechnung.SummeNetto,
                RechnungsDatum = rechnung == null ? DateTime.MinValue : rechnung.Datum ?? DateTime.MinValue,
                OffenerBetrag = rechnung == null ? 0 : rechnung.OffeneBetrag,
                ProvisionVerrechnungsDatum = provision.Verrechnungsdatum ?? DateTime.MinValue,
                ProvisionKommentar = provision.Kommentar,
                ProvisionProzent = provision.Prozent,
                ProvisionVerrechnet = provision.Verrechnet,
                ProvisionWert = provision.Provisionsbetrag,
                ProduktArtikelnummer = position == null ? string.Empty : position.Artikelnummer,
                ProduktPreis = position == null ? 0 : position.EinzelpreisNetto,
                ProduktName = position == null ? string.Empty : position.Artikelname,
                ProduktVAT = produkt == null ? 0 : produkt.VAT
            };
        }

        /// <summary>
        /// Null or empty text means success and shows nothing; any other text is shown as a message
        /// box.
        /// </summary>
        private static void Melde(string fehler)
        {
            if (!string.IsNullOrEmpty(fehler))
            {
                MessageBox.Show(fehler);
            }
        }

        #endregion
    }
}
