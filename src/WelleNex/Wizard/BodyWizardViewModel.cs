using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using WelleNex.Apps.Kasse;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.Internal;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Converter;
using WelleNex.Extensions.Lists;
using WelleNex.FileUtility;
using WelleNex.Helper.Enums;
using WelleNex.ListViews.Documents;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// ViewModel des Dokumentassistenten für Angebot, Auftrag, Bestellung, Lieferschein, Rechnung und Gutschrift.
    /// Bearbeitet wird NewDocument: ein neues Dokument oder die Kopie des in der Liste gewählten SelectedDocument.
    /// Erst Save schreibt es in die Datenbank und die Liste, samt den im Assistenten vorbereiteten Anzahlungen
    /// (Kassenbuch, Registrierkasse), der Rechnungswiederholung und dem Kopiervermerk (ActionLog).
    /// </summary>
    public class BodyWizardViewModel : ViewModelBase
    {
        #region Felder

        /// <summary>
        /// Die Schritte Allgemein, Kunde und Positionen werden einmal erstellt und wiederverwendet,
        /// weil sie sich beim Erstellen auf Save und CustomerChanged anmelden.
        /// </summary>
        private readonly Dictionary<BodyWizardViewContent, object> _schritte = new Dictionary<BodyWizardViewContent, object>();

        /// <summary>
        /// The last of the three reusable steps that was shown; BodyWizardViewContent.Letzte
        /// returns to it, so pages like Rabatt or Anzahlung lead back there.
        /// </summary>
        private BodyWizardViewContent _letzterSchritt = BodyWizardViewContent.General;
        private object _currentContent;
        private Dokument _newDocument;
        private DokumentRechnungWiederholung _newDocumentWiederholung;
        /// <summary>
        /// Set only by SetWiederholung; while it is false, Save leaves an existing recurrence row
        /// untouched.
        /// </summary>
        private bool _wiederholungGeaendert;
        /// <summary>
        /// The subject at the last successful save; null until then, so the duplicate check
        /// compares with SelectedDocument.Betreff.
        /// </summary>
        private string _gespeicherterBetreff;
        /// <summary>
        /// Positions already booked from stock; null for an unsaved invoice or any other document
        /// type.
        /// </summary>
        private DokumentRechnung _lagerStand;
        private EventHandler _saveExecuted;
        private EventHandler _customerChanged;

        #endregion

        #region Konstruktor

        /// <param name="newDocument">Das zu bearbeitende Dokument (neu oder Kopie des gewählten).</param>
        /// <param name="selectedDocument">Das Dokument der Liste, das beim Speichern ersetzt wird; null für ein neues.</param>
        public BodyWizardViewModel(Dokument newDocument, Dokument selectedDocument = null)
        {
            SelectedDocument = selectedDocument;
            WizardView = new WizardView();
            // NewDocument must be set before the first page is built and before WizardView.Refresh
            // reads it.
            UebernehmeDokument(newDocument);
            SwitchContent(BodyWizardViewContent.General);
            WizardView.Refresh(NewDocument, true);
        }

        #endregion

        #region Eigenschaften

        public Dokument NewDocument
        {
            get { return _newDocument; }
            set
            {
                _newDocument = value;
                OnPropertyChanged();
                // FaelligkeitsdatumEnabled depends on the type and MahnStatus of NewDocument, so
                // it changes with it.
                OnPropertyChanged("FaelligkeitsdatumEnabled");
            }
        }

        public Dokument SelectedDocument { get; set; }

        /// <summary>
        /// Die Rechnungswiederholung des Dokuments (nur bei Rechnungen), bis zum Speichern eine Kopie.
        /// </summary>
        public DokumentRechnungWiederholung NewDocumentWiederholung
        {
            get { return _newDocumentWiederholung; }
        }

        /// <summary>
        /// Die Vorschau rechts im Assistenten.
        /// </summary>
        public WizardView WizardView { get; private set; }

        /// <summary>
        /// Die gezeigte Seite (StepGeneralView, Uc... usw.).
        /// </summary>
        public object CurrentContent
        {
            get { return _currentContent; }
            private set
            {
                _currentContent = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Die Druckvorlagen im Druckvorlagenordner der Firma (Dateinamen) zur Auswahl von NewDocument.TemplateDatei.
        /// </summary>
        public string[] Vorlagen
        {
            get
            {
                // Only file names, sorted; the folder is read on every get, and a missing folder
                // gives an empty array.
                return Paths.ReportsInUseOrdner.Existiert()
                    ? Directory.GetFiles(Paths.ReportsInUseOrdner.AbsoluterPfad, "*.lst").Select(Path.GetFileName).OrderBy(name => name).ToArray()
                    : new string[0];
            }
        }

        /// <summary>
        /// Das Fälligkeitsdatum ist nur bei Rechnungen änderbar, die noch nicht gemahnt wurden.
        /// </summary>
        public bool FaelligkeitsdatumEnabled
        {
            // MahnStatus 0 or below means no dunning step has been taken yet.
            get { return NewDocument is DokumentRechnung && NewDocument.MahnStatus <= 0; }
        }

        /// <summary>
        /// Vermerk "kopiert aus ..." eines mit WiDokumentKopieren erstellten Dokuments; wird nach dem ersten Speichern
        /// mit dem Zieldokument verknüpft und gespeichert.
        /// </summary>
        public ActionLog KopierLog { get; set; }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Wird nach jedem erfolgreichen Speichern ausgelöst (NewDocument hat dann seine ID).
        /// </summary>
        public void SubscribeToSave(EventHandler handler)
        {
            _saveExecuted += handler;
        }

        /// <summary>
        /// Wird ausgelöst, wenn im Schritt Kunde ein Kunde oder Lieferant übernommen wurde.
        /// </summary>
        public void SubscribeToCustomerChanged(EventHandler handler)
        {
            _customerChanged += handler;
        }

        #endregion

        #region Seiten

        public void SwitchContent(BodyWizardViewContent seite)
        {
            // Letzte stands for the step held in _letzterSchritt and is resolved before the
            // switch.
            if (seite == BodyWizardViewContent.Letzte)
            {
                seite = _letzterSchritt;
            }

            object inhalt;
            switch (seite)
            {
                case BodyWizardViewContent.General:
                case BodyWizardViewContent.Customer:
                case BodyWizardViewContent.Product:
                    // Only these three steps are remembered, so after Versandkosten, Rabatt and
                    // the other pages, Letzte leads back to the step shown before them.
                    _letzterSchritt = seite;
                    // Created once and then reused, so the subscriptions a step makes when it is
                    // built happen only once.
                    if (!_schritte.TryGetValue(seite, out inhalt))
                    {
                        inhalt = ErstelleSchritt(seite);
                        _schritte[seite] = inhalt;
                    }
                    break;
                case BodyWizardViewContent.Versandkosten:
                    // These pages are built anew each time they are opened.
                    inhalt = new UcVersandkosten(this);
                    break;
                case BodyWizardViewContent.Rabatt:
                    inhalt = new UcRabatt(this);
                    break;
                case BodyWizardViewContent.AbZuSchlag:
                    inhalt = new UcAbZuschlag(this);
                    break;
                case BodyWizardViewContent.Anzahlung:
                    // For documents other than invoices the request is ignored and the current
                    // page stays.
                    if (!(NewDocument is DokumentRechnung)) return;
                    inhalt = new UcAnzahlung(this);
                    break;
                case BodyWizardViewContent.Wiederholung:
                    if (!(NewDocument is DokumentRechnung)) return;
                    inhalt = new UcWiederholung(this);
                    break;
                case BodyWizardViewContent.Provision:
                    // Provisionen hängen an der ID der Rechnung und ihrer Positionen: nur für gespeicherte Rechnungen.
                    if (!(NewDocument is DokumentRechnung) || NewDocument.ID <= 0) return;
                    inhalt = new ProvisionDokumentUserControl(this);
                    break;
                default:
                    return;
            }
            CurrentContent = inhalt;
        }

        private object ErstelleSchritt(BodyWizardViewContent seite)
        {
            switch (seite)
            {
                case BodyWizardViewContent.Customer:
                    return new StepCustomerView(this);
                case BodyWizardViewContent.Product:
                    return new StepProductView(this);
                default:
                    return new StepGeneralView(this);
            }
        }

        /// <summary>
        /// Rechnet die Summen neu und erneuert die Vorschau, nachdem eine Seite das Dokument geändert hat.
        /// </summary>
        public void DokumentGeaendert()
        {
            // Sums come first, so the preview shows the new totals.
            NewDocument.CalculateSummen();
            WizardView.Refresh(NewDocument, true);
        }

        #endregion

        #region Kunde und Positionen

        /// <summary>
        /// Übernimmt Kunde und Anschrift ins Dokument.
        /// </summary>
        public void KundeUebernehmen(Customer kunde)
        {
            // A null customer changes nothing and raises no event.
            if (kunde == null) return;

            var dokument = NewDocument;
            dokument.Customer = kunde;
            dokument.KundeName = kunde.Name;
            dokument.KundeAnrede = kunde.Anrede;
            dokument.KundeTitel = kunde.Titel;
            dokument.KundeAdresse = kunde.Straße;
            dokument.KundePLZ = kunde.PLZ;
            dokument.KundeOrt = kunde.Ort;
            dokument.KundeLand = kunde.Land;
            dokument.KundeEmail = kunde.Email;
            dokument.KundeTelefon = kunde.TelefonFirma;
            // Without a customer number the field becomes an empty string.
            dokument.KundeNummer = kunde.Nummer != null ? kunde.Nummer.Value : string.Empty;
            dokument.KontaktPerson = kunde.Kontaktperson;
            dokument.LieferAdresse = kunde.LieferAdresse;
            dokument.UID = kunde.UID;
            // The RabattProzent of existing positions is left as it is here; PositionHinzufuegen
            // gives this discount to positions added later.
            dokument.Rabatt = kunde.Rabatt;
            // PositionHinzufuegen sets the VAT of positions added later to 0 when this is true.
            dokument.NotUseMwst = kunde.NotUseMwst;
            // Empty payment terms on the customer keep those of the document.
            if (!string.IsNullOrEmpty(kunde.ZahlungsBedingungen))
            {
                dokument.ZahlungsBedingungen = kunde.ZahlungsBedingungen.ConvertIfTypeStringToRtf();
            }

            // Zahlungsziel des Kunden (wie im Schritt Allgemein beim Ändern des Datums)
            if (FaelligkeitsdatumEnabled && dokument.Datum != null && kunde.Zahlungsziel >= 0
                && (CredentialManager.Credential.Premium || CredentialManager.Credential.IsDemo))
            {
                // Example: Zahlungsziel 14 makes the document due 14 days after Datum, with the
                // next dunning date 15 days after Datum. A value of 0 makes it due on Datum
                // itself, and a negative value changes nothing.
                dokument.FaelligkeitsDatum = dokument.Datum.Value.AddDays(kunde.Zahlungsziel);
                dokument.NextMahnDatum = dokument.FaelligkeitsDatum.Value.AddDays(1);
            }

            // Recomputes the sums and informs the subscribers; the preview is not refreshed here.
            KundeGeaendert();
        }

        /// <summary>
        /// Übernimmt bei einer Bestellung den Lieferanten und seine Anschrift ins Dokument.
        /// </summary>
        public void LieferantUebernehmen(Distributor lieferant)
        {
            // A null supplier changes nothing. Unlike KundeUebernehmen, this leaves discount,
            // salutation, title, delivery address and due date as they were.
            if (lieferant == null) return;

            var dokument = NewDocument;
            dokument.Distributor = lieferant;
            dokument.KundeName = lieferant.Name;
            dokument.KundeAdresse = lieferant.Straße;
            dokument.KundePLZ = lieferant.PLZ;
            dokument.KundeOrt = lieferant.Ort;
            dokument.KundeLand = lieferant.Land;
            dokument.KundeEmail = lieferant.Email;
            dokument.KundeTelefon = lieferant.TelefonFirma;
            dokument.KundeNummer = lieferant.Nummer != null ? lieferant.Nummer.Value : string.Empty;
            dokument.KontaktPerson = lieferant.KontaktpersonName;
            dokument.UID = lieferant.UID;
            dokument.NotUseMwst = lieferant.NotUseMwst;
            if (!string.IsNullOrEmpty(lieferant.ZahlungsBedingungen))
            {
                dokument.ZahlungsBedingungen = lieferant.ZahlungsBedingungen.ConvertIfTypeStringToRtf();
            }

            KundeGeaendert();
        }

        private void KundeGeaendert()
        {
            // Sums are recomputed before the event, so subscribers see the new totals.
            NewDocument.CalculateSummen();
            var handler = _customerChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hängt eine Position mit den Daten des Artikels an (bei Bestellungen zum Einkaufspreis).
        /// </summary>
        public DokumentPosition PositionHinzufuegen(Product produkt)
        {
            var dokument = NewDocument;
            var position = dokument.NewPosition();
            position.Dokument = dokument;
            // Zero-based and taken before the add: with three positions, the new one gets index 3.
            position.PosIndex = dokument.Positionen.Count;

            // Without a product, an empty free position is added.
            if (produkt != null)
            {
                position.Product = produkt;
                position.Artikelnummer = produkt.CodeNr != null ? produkt.CodeNr.Value : string.Empty;
                position.Artikelname = produkt.Name;
                position.Beschreibung = produkt.Description;
                position.Einheit = produkt.Unit;
                // With NotUseMwst the position gets 0 % VAT, whatever the product's rate.
                position.MwStProzent = dokument.NotUseMwst ? 0 : produkt.VAT;
                // Orders always use the net purchase price, regardless of IsBrutto.
                if (dokument is DokumentBestellung)
                {
                    position.EinzelpreisNetto = produkt.PurchasePrice;
                }
                else if (produkt.IsBrutto)
                {
                    position.EinzelpreisBrutto = produkt.SalesPrice;
                }
                else
                {
                    position.EinzelpreisNetto = produkt.SalesPrice;
                }
                // Undiscountable products get no discount; the others take the document discount
                // as it is when they are added.
                position.RabattProzent = produkt.Undiscountable ? 0 : dokument.Rabatt;
            }

            dokument.Positionen.Add(position);
            DokumentGeaendert();
            return position;
        }

        public void PositionEntfernen(DokumentPosition position)
        {
            // A position that is not in the list changes nothing.
            if (position == null || !NewDocument.Positionen.Remove(position)) return;
            NewDocument.RearrangePositionIndex();
            DokumentGeaendert();
        }

        #endregion

        #region Anzahlung und Wiederholung

        /// <summary>
        /// Übernimmt die auf der Seite Anzahlung geänderten Zahlungen samt den noch zu buchenden Kassenbuch-
        /// und Registrierkasseneinträgen und kehrt zum letzten Schritt zurück.
        /// </summary>
        public void SetAnzahlung(DokumentRechnung dokument)
        {
            var rechnung = NewDocument as DokumentRechnung;
            if (rechnung == null || dokument == null) return;

            // A new collection, so later changes to the page's document do not alter the invoice's
            // payments.
            rechnung.Payments = new ObservableCollection<Payment>(dokument.Payments);
            // "teilweise bezahlt" ohne eine Zahlung ist "nicht bezahlt"
            rechnung.Status = dokument.Status == ListViews.Documents.DokStatus.TeilweiseBezahlt && !dokument.Payments.Any() ? (int)StatusBezahlt.NochNichtBezahlt : dokument.Status;
            rechnung.ListeKassenbuchEintraegeNochZuSpeichern = dokument.ListeKassenbuchEintraegeNochZuSpeichern;
            rechnung.ListeRegKasseneintraegeNochZuSpeichern = dokument.ListeRegKasseneintraegeNochZuSpeichern;
            rechnung.CalculateSummen();
            // The page's document gets the open amount computed for the invoice.
            dokument.OffeneBetrag = rechnung.OffeneBetrag;

            SwitchContent(BodyWizardViewContent.Letzte);
            WizardView.Refresh(NewDocument, true);
        }

        /// <summary>
        /// Übernimmt die Einstellungen der Rechnungswiederholung; gespeichert werden sie mit der Rechnung.
        /// </summary>
        public void SetWiederholung(DokumentRechnung dokument, DokumentRechnungWiederholung wiederholung)
        {
            var rechnung = NewDocument as DokumentRechnung;
            if (rechnung == null || dokument == null) return;

            rechnung.WiederholungStatus = dokument.WiederholungStatus;
            rechnung.Wiederholung = dokument.Wiederholung;
            // Kept in memory only; SpeichereWiederholung writes it when the invoice is saved.
            _newDocumentWiederholung = wiederholung;
            // Makes Save write the recurrence even when a row for this invoice already exists.
            _wiederholungGeaendert = true;

            SwitchContent(BodyWizardViewContent.Letzte);
            WizardView.Refresh(NewDocument, true);
        }

        #endregion

        #region Speichern, Abbrechen, Neu

        /// <summary>
        /// Speichert NewDocument: neu in die Liste oder anstelle von SelectedDocument.
        /// </summary>
        /// <param name="ohneRueckfrage">Bei einer schon vergebenen Nummer nicht nachfragen, sondern speichern.</param>
        /// <param name="zwischenspeichern">Der Assistent bleibt offen: die Vorschau wird neu erstellt.</param>
        /// <returns>true, wenn gespeichert wurde.</returns>
        public bool Save(bool ohneRueckfrage = false, bool zwischenspeichern = false)
        {
            var dokument = NewDocument;
            if (dokument == null) return false;

            if (dokument.Betreff == null || string.IsNullOrWhiteSpace(dokument.Betreff.Value))
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_EINEN_BETREFF_FUER_DAS_DOKUMENT_EIN);
                return false;
            }

            // An ID of 0 or below means the document was never saved, so it is inserted through
            // the list of its type.
            var istNeu = dokument.ID <= 0;
            // The duplicate-number check runs only when the subject is new or differs from the
            // last saved one; an existing document with an unchanged subject is saved without
            // asking.
            var betreffGeaendert = istNeu || SelectedDocument == null || SelectedDocument.Betreff == null
                                   || (_gespeicherterBetreff ?? SelectedDocument.Betreff.Value) != dokument.Betreff.Value;
            if (betreffGeaendert && !ohneRueckfrage && dokument.CheckForDoubleNumber(DokumentArtVon(dokument))
                && MessageBox.Show(string.Format("{0}: {1}\n{2}", Strings.DOPPELTE_NUMMER, dokument.Betreff.Value, Strings.DOKUMENT_SPEICHERN_FRAGE),
                                   Strings.DOPPELTE_NUMMER, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            {
                return false;
            }

            // Reset in finally, also when saving fails.
            dokument.IsSaving = true;
            try
            {
                // Every position is pointed at the document being saved before indexes, numbers
                // and sums are rebuilt, in this order.
                foreach (var position in dokument.Positionen)
                {
                    position.Dokument = dokument;
                }
                dokument.RearrangePositionIndex();
                dokument.RearrangePositionNumbers();
                dokument.CalculateSummen();

                var rechnung = dokument as DokumentRechnung;
                // Booked before the insert, so the payments already carry the IDs of their
                // entries; for a new invoice, rechnung.ID is not yet set at this point.
                var kassenbewegungen = rechnung != null ? BucheAnzahlungen(rechnung) : new List<Kassenbewegung>();

                if (istNeu)
                {
                    Einfuegen(dokument);
                }
                else
                {
                    DbModel.DAL.Dokument.Update(dokument, SelectedDocument ?? dokument);
                }

                // These steps need the ID of the saved invoice, so they follow the insert or
                // update.
                if (rechnung != null)
                {
                    LagerBuchen(rechnung);
                    KassenbewegungenAbschliessen(rechnung, kassenbewegungen);
                    SpeichereWiederholung(rechnung);
                }
                SpeichereKopierLog(dokument);

                // From now on the saved document is the one the next Save replaces, and its ID
                // makes it count as existing.
                SelectedDocument = dokument;
                _gespeicherterBetreff = dokument.Betreff.Value;
                var handler = _saveExecuted;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported, and the method returns false without
                // refreshing the preview.
                Logger.Error("Dokument " + dokument.Betreff + " konnte nicht gespeichert werden: " + ex);
                MessageBox.Show(Strings.FEHLER_BEIM_SPEICHERN);
                return false;
            }
            finally
            {
                dokument.IsSaving = false;
            }

            if (zwischenspeichern)
            {
                // Only when the assistant stays open; a failed save has already returned.
                WizardView.Refresh(NewDocument, true);
            }
            return true;
        }

        /// <summary>
        /// Der Assistent wird ohne Speichern verlassen: was die Seite Wiederholung schon gelöscht hat, wird wiederhergestellt.
        /// </summary>
        public void OnCancel(EventArgs e)
        {
            // Only a saved invoice with recurrence switched on can have rows that the recurrence
            // page marked as deleted.
            var rechnung = SelectedDocument as DokumentRechnung;
            if (rechnung != null && rechnung.ID > 0 && rechnung.WiederholungStatus)
            {
                foreach (var wiederholung in StaticTables.DokumentRechnungWiederholung.Collection
                             .Where(x => x.ID_DokumentRechnung == rechnung.ID && x._DELETE).ToList())
                {
                    wiederholung._DELETE = false;
                    // ID 0 makes UpdateInsertDelete write the row back as a new one.
                    wiederholung.ID = 0;
                    DbModel.DAL.DokumentRechnungWiederholung.UpdateInsertDelete(wiederholung);
                }
            }
            // Subscribers of a cancelled assistant are not called again.
            _saveExecuted = null;
            _customerChanged = null;
        }

        /// <summary>
        /// Beginnt mit einem neuen, leeren Dokument (nach "Speichern und schließen").
        /// </summary>
        public void ClearNewDocument(Dokument dokument)
        {
            // The steps are rebuilt, and the handlers they registered are dropped first, so the
            // new steps register on empty lists.
            _schritte.Clear();
            _saveExecuted = null;
            _customerChanged = null;
            KopierLog = null;
            UebernehmeDokument(dokument);
            SwitchContent(BodyWizardViewContent.General);
        }

        private void UebernehmeDokument(Dokument dokument)
        {
            var rechnung = dokument as DokumentRechnung;
            if (rechnung != null)
            {
                // eigene Liste, damit Zahlungen erst beim Speichern die Rechnung der Liste ändern
                rechnung.Payments = new ObservableCollection<Payment>(rechnung.Payments);
                // A saved invoice works on a clone of its recurrence until Save; every other
                // invoice starts with a new one.
                _newDocumentWiederholung = rechnung.ID > 0 && rechnung.RechnungWiederholung != null
                                               ? (DokumentRechnungWiederholung)rechnung.RechnungWiederholung.Clone()
                                               : new DokumentRechnungWiederholung();
            }
            else
            {
                _newDocumentWiederholung = null;
            }
            _wiederholungGeaendert = false;
            _gespeicherterBetreff = null;
            // A snapshot of what is already booked from stock, taken only for saved invoices.
            _lagerStand = rechnung != null && rechnung.ID > 0 ? Lagerstand(rechnung) : null;
            _letzterSchritt = BodyWizardViewContent.General;
            // Set last, so listeners of the change see the other fields already reset.
            NewDocument = dokument;
        }

        private static DokumentArt DokumentArtVon(Dokument dokument)
        {
            if (dokument is DokumentRechnung) return DokumentArt.Rechnung;
            if (dokument is DokumentLieferschein) return DokumentArt.Lieferschein;
            if (dokument is DokumentGutschrift) return DokumentArt.Gutschrift;
            if (dokument is DokumentAngebot) return DokumentArt.Angebot;
            if (dokument is DokumentAuftrag) return DokumentArt.Auftrag;
            // Any other type counts as an order.
            return DokumentArt.Bestellung;
        }

        /// <summary>
        /// Fügt ein neues Dokument über die Liste seines Typs ein (Datenbank und Liste).
        /// </summary>
        private static void Einfuegen(Dokument dokument)
        {
            if (dokument is DokumentRechnung)
                InvoicesListView.Instance.Helper.DoInsertUpdateDelete((DokumentRechnung)dokument, ElementAction.Insert, null);
            else if (dokument is DokumentLieferschein)
                DeliveryNotesListView.Instance.Helper.DoInsertUpdateDelete((DokumentLieferschein)dokument, ElementAction.Insert, null);
            else if (dokument is DokumentGutschrift)
                CreditNotesListView.Instance.Helper.DoInsertUpdateDelete((DokumentGutschrift)dokument, ElementAction.Insert, null);
            else if (dokument is DokumentAngebot)
                OffersListView.Instance.Helper.DoInsertUpdateDelete((DokumentAngebot)dokument, ElementAction.Insert, null);
            else if (dokument is DokumentAuftrag)
                OrderConfirmationsListView.Instance.Helper.DoInsertUpdateDelete((DokumentAuftrag)dokument, ElementAction.Insert, null);
            else if (dokument is DokumentBestellung)
                OrdersListView.Instance.Helper.DoInsertUpdateDelete((DokumentBestellung)dokument, ElementAction.Insert, null);
        }

        /// <summary>
        /// Bucht die auf der Seite Anzahlung vorbereiteten Kassenbuch- und Registrierkasseneinträge, bevor die Rechnung
        /// (und mit ihr im Hintergrund die Zahlungen) gespeichert wird, damit jede Zahlung die ID ihres Eintrags trägt.
        /// </summary>
        /// <returns>Die gebuchten Kassenbewegungen; sie werden nach dem Speichern mit der Rechnung verknüpft.</returns>
        private static List<Kassenbewegung> BucheAnzahlungen(DokumentRechnung rechnung)
        {
            if (rechnung.ListeKassenbuchEintraegeNochZuSpeichern != null)
            {
                foreach (var eintrag in rechnung.ListeKassenbuchEintraegeNochZuSpeichern)
                {
                    var id = eintrag.KassenbuchEintragNochZuSpeichern.KassenbuchKasse.BucheZahlung(eintrag, true);
                    // The index must point into Payments, and a payment that already has an entry
                    // keeps it.
                    if (eintrag.PaymentListIndex >= 0 && eintrag.PaymentListIndex < rechnung.Payments.Count
                        && rechnung.Payments[eintrag.PaymentListIndex].ID_KassenbuchEintrag <= 0)
                    {
                        rechnung.Payments[eintrag.PaymentListIndex].ID_KassenbuchEintrag = id;
                    }
                }
                // Cleared, so a second Save does not book the entries again.
                rechnung.ListeKassenbuchEintraegeNochZuSpeichern = null;
            }

            var bewegungen = rechnung.ListeRegKasseneintraegeNochZuSpeichern ?? new List<Kassenbewegung>();
            foreach (var bewegung in bewegungen)
            {
                // For a new invoice the ID is not yet known here; KassenbewegungenAbschliessen
                // sets it after the insert.
                bewegung.IdDokumentRechnung = rechnung.ID;
                DbModel.DAL.Kassenbewegung.UpdateInsert(bewegung, true);
                // Only deposit moves with a valid index into Payments are linked to a payment.
                if (bewegung.BewegungArt == RegKasseJournalAnsicht.Anzahlung
                    && bewegung.HilfsIndexAnzahlung >= 0 && bewegung.HilfsIndexAnzahlung < rechnung.Payments.Count)
                {
                    rechnung.Payments[bewegung.HilfsIndexAnzahlung].IdRegKassenbewegung = bewegung.ID;
                }
            }
            rechnung.ListeRegKasseneintraegeNochZuSpeichern = null;
            return bewegungen;
        }

        /// <summary>
        /// Verknüpft die gebuchten Kassenbewegungen mit der (jetzt gespeicherten) Rechnung, schreibt sie ins
        /// Kassenjournal und druckt die Belege.
        /// </summary>
        private static void KassenbewegungenAbschliessen(DokumentRechnung rechnung, IEnumerable<Kassenbewegung> bewegungen)
        {
            foreach (var bewegung in bewegungen)
            {
                // Only moves whose invoice ID differs from the saved one are written again, as
                // happens for a new invoice.
                if (bewegung.IdDokumentRechnung != rechnung.ID)
                {
                    bewegung.IdDokumentRechnung = rechnung.ID;
                    DbModel.DAL.Kassenbewegung.UpdateInsert(bewegung, false);
                }

                // A reversal is logged as a withdrawal; any payment type other than cash or card
                // counts as a voucher.
                var istStorno = bewegung.BewegungArt == RegKasseJournalAnsicht.Storno;
                RegKasseLogger.LogTatDetail detail;
                switch (bewegung.BewegungTyp)
                {
                    case RegKasseZahlArt.Bar:
                        detail = istStorno ? RegKasseLogger.LogTatDetail.EntnahmeBar : RegKasseLogger.LogTatDetail.AngezahltBar;
                        break;
                    case RegKasseZahlArt.EcKarte:
                        detail = istStorno ? RegKasseLogger.LogTatDetail.EntnahmeEcKarte : RegKasseLogger.LogTatDetail.AngezahltEcKarte;
                        break;
                    default:
                        detail = istStorno ? RegKasseLogger.LogTatDetail.EntnahmeGutschein : RegKasseLogger.LogTatDetail.AngezahltGutschein;
                        break;
                }

                var mitarbeiter = StaticTables.Employees.Collection.FirstOrDefault(x => x.ID == bewegung.IdMitarbeiter);
                // Without a matching employee nothing is logged, but the receipt is still printed.
                if (mitarbeiter != null)
                {
                    RegKasseLogger.Beleg(bewegung, mitarbeiter).Add(detail, rechnung,
                        istStorno ? RegKasseLogger.LogTatDetail.Storno : RegKasseLogger.LogTatDetail.Text, bewegung.Betrag);
                }
                RegKasseInstance.RegKasseBelegdruck(bewegung.ID, true, false);
            }
        }

        /// <summary>
        /// Speichert die Rechnungswiederholung: löscht sie, wenn sie ausgeschaltet ist, sonst legt sie an bzw. ändert sie.
        /// </summary>
        private void SpeichereWiederholung(DokumentRechnung rechnung)
        {
            // schon gelöschte (z.B. von der Seite Wiederholung beim Ausschalten) aus der Tabelle entfernen
            foreach (var geloescht in StaticTables.DokumentRechnungWiederholung.Collection
                         .Where(x => x.ID_DokumentRechnung == rechnung.ID && x._DELETE).ToList())
            {
                StaticTables.DokumentRechnungWiederholung.Collection.Remove(geloescht);
            }

            var vorhandene = StaticTables.DokumentRechnungWiederholung.Collection
                .Where(x => x.ID_DokumentRechnung == rechnung.ID && !x._DELETE).ToList();

            // With recurrence switched off, every remaining row of this invoice is deleted.
            if (!rechnung.WiederholungStatus)
            {
                foreach (var alt in vorhandene)
                {
                    DbModel.DAL.DokumentRechnungWiederholung.Delete(alt);
                    StaticTables.DokumentRechnungWiederholung.Collection.Remove(alt);
                }
                return;
            }

            // Nothing is written without a recurrence object, or when it is unchanged and a row
            // already exists. A new invoice with recurrence on has no row yet, so it gets one.
            if (_newDocumentWiederholung == null || (!_wiederholungGeaendert && vorhandene.Any())) return;

            var wiederholung = _newDocumentWiederholung;
            wiederholung.ID_DokumentRechnung = rechnung.ID;
            wiederholung._DELETE = false;
            if (vorhandene.All(x => x.ID != wiederholung.ID))
            {
                wiederholung.ID = 0; // die Zeile gibt es nicht (mehr): neu anlegen
            }
            DbModel.DAL.DokumentRechnungWiederholung.UpdateInsertDelete(wiederholung);

            // The cached row with the same ID is replaced by the saved object.
            foreach (var alt in vorhandene.Where(x => x.ID == wiederholung.ID))
            {
                StaticTables.DokumentRechnungWiederholung.Collection.Remove(alt);
            }
            StaticTables.DokumentRechnungWiederholung.Collection.Add(wiederholung);
            // Further edits act on a clone, not on the row now held in StaticTables.
            _newDocumentWiederholung = (DokumentRechnungWiederholung)wiederholung.Clone();
            _wiederholungGeaendert = false;
        }

        /// <summary>
        /// Bucht die Mengen der Lagerartikel, die sich seit dem letzten Speichern (bei einer neuen Rechnung: überhaupt)
        /// geändert haben, nach Bestätigung im Dialog vom Lager ab (der Storno in der Liste bucht sie zurück).
        /// </summary>
        private void LagerBuchen(DokumentRechnung rechnung)
        {
            _wiLagerKontrolle.Instance.ShowDialog(_lagerStand, rechnung, new ActionLog { Source_ID_DokumentRechnung = rechnung.ID }, true);
            // The snapshot moves on only when the dialog is confirmed, so a declined booking is
            // offered again at the next Save.
            if (_wiLagerKontrolle.Instance.DialogResult)
            {
                _lagerStand = Lagerstand(rechnung);
            }
        }

        /// <summary>
        /// Die Positionen der Rechnung, wie sie jetzt sind (Kopien), als schon gebuchter Lagerstand.
        /// </summary>
        private static DokumentRechnung Lagerstand(DokumentRechnung rechnung)
        {
            // Clones, so later edits of the positions do not change the snapshot.
            return new DokumentRechnung
            {
                Positionen = new ObservableCollection<DokumentPosition>(rechnung.Positionen.Select(position => (DokumentPosition)position.Clone()))
            };
        }

        private void SpeichereKopierLog(Dokument dokument)
        {
            var log = KopierLog;
            if (log == null) return;

            ActionLog.SetzeZielDokument(log, dokument);
            DbModel.DAL.ActionLog.UpdateInsertDelete(log);
            StaticTables.Actionlog.Collection.Add(log);
            // Cleared after saving, so the copy note is written only once.
            KopierLog = null;
        }

        #endregion
    }
}
