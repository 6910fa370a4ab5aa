/*
 * Records payments against an invoice document that is cloned from the wizard's document. The user
 * edits one pending Payment. Adding it appends it to the document's Payments and can stage cash
 * book entries and cash register movements, each tagged with the index that payment has in
 * Payments. After every add or remove, the document is handed back to the wizard through Save.
 * Deleting a payment removes its staged entries and shifts the later indices down, or it stages a
 * reversal when a register movement was already saved. The paid status is stored in the document's
 * Status and is recalculated whenever Betrag or Skonto of the pending payment changes.
 */
using WelleNex;
using WelleNex._Resources.Languages;
using WelleNex.Apps.CashBook;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WelleNex.Common;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Holds no database logic itself: it stages entries on NewDocument and relies on the wizard's
    /// SetAnzahlung to take the document over.
    /// </summary>
    public class AnzahlungViewModel : ViewModelBase
    {
        /// <summary>
        /// Owning wizard, used for navigation and as the receiver of the edited document in Save.
        /// </summary>
        private readonly BodyWizardViewModel _viewModel;
        /// <summary>
        /// Copy obtained by Clone from the wizard's document; all edits in this class go to this
        /// object and reach the wizard only through Save.
        /// </summary>
        private DokumentRechnung _newDocument;
        private KassenbuchKasse _selectedKassenbuchKasse;
        private string _zahlungsart;
        private Payment _newPayment;
        private string _kommentar;
        /// <summary>
        /// Set by Delete and then read by RemovePayment and Loeschen, so those two only work on the
        /// payment most recently picked in Delete.
        /// </summary>
        private Payment _paymentToRemove;

        public DokumentRechnung NewDocument
        {
            get { return _newDocument; }
            set
            {
                if (Equals(value, _newDocument)) return;
                _newDocument = value;
                OnPropertyChanged("NewDocument");
            }
        }

        public KassenbuchKasse SelectedKassenbuchKasse
        {
            get { return _selectedKassenbuchKasse; }
            set
            {
                if (Equals(value, _selectedKassenbuchKasse)) return;
                _selectedKassenbuchKasse = value;
                OnPropertyChanged("SelectedKassenbuchKasse");
                // With a cash box selected, ErmittleBuchhaltungsKonto returns an empty string, so
                // choosing a box clears any account found earlier from the payment type.
                NewPayment.Buchhaltungskonto = ErmittleBuchhaltungsKonto;
            }
        }

        public string Zahlungsart
        {
            get { return _zahlungsart; }
            set
            {
                if (value == _zahlungsart) return;
                _zahlungsart = value;
                OnPropertyChanged("Zahlungsart");
                OnPropertyChanged("IstRegistrierkassa");
                // Choosing the cash register resets the amount to the full open amount of the
                // document.
                if (IstRegistrierkassa)                   
                    NewPayment.Betrag = NewDocument.OffeneBetrag;             
                OnPropertyChanged("BuchhaltungskontoSichtbar");
                // The chosen payment type is kept in Bemerkungen; ErmittleBuchhaltungsKonto
                // matches against it and Delete uses it to tell cash book and register payments
                // apart.
                NewPayment.Bemerkungen = value;
            }
        }

        public bool IstRegistrierkassa { get { return Zahlungsart == WelleNex._Resources.Languages.Strings.REGISTRIERKASSE; } }

        public bool BuchhaltungskontoSichtbar { get { return CredentialManager.Credential.Fibu.Aktiv && !IstRegistrierkassa; } }

        /// <summary>
        /// Returns an empty string when the payment has no Bemerkungen or a cash box is selected;
        /// otherwise it uses the account of the first "Zahlungsart" list entry whose Val occurs
        /// inside Bemerkungen.
        /// </summary>
        private string ErmittleBuchhaltungsKonto
        {
            get
            {
                var erg = string.Empty;

                if (string.IsNullOrEmpty(NewPayment.Bemerkungen))
                    return erg;

                if (SelectedKassenbuchKasse != null)
                    return erg; // Buchhaltungskonto ist bereits vom Kassenbuch der Kasse festgelegt, nicht selber suchen.

                // This is a substring match and the first hit wins, so the order of the collection
                // decides between entries whose values overlap.
                var list = StaticTables.Lists.Collection.FirstOrDefault(x => x.Section == "Zahlungsart" && NewPayment.Bemerkungen.Contains(x.Val));
                if (list != null)
                    erg = list.Buchhaltungskonto;

                return erg;
            }
        }

        public Payment NewPayment
        {
            get { return _newPayment; }
            set
            {
                // Compares references only, so replacing the payment with an equal-valued new
                // object still raises the change.
                if (!ReferenceEquals(_newPayment, value))
                {
                    _newPayment = value;
                    OnPropertyChanged("NewPayment");
                }
            }
        }

        public string Kommentar
        {
            get { return _kommentar; }
            set
            {
                if (value == _kommentar) return;
                _kommentar = value;
                OnPropertyChanged("Kommentar");
            }
        }


        public ICommand SaveCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand AddCommand { get; private set; }
        public ICommand AddRegKasseCommand { get; private set; }
        public ICommand LoeschenCommand { get; private set; }
        public ICommand KassenbuchDruckenCommand { get; private set; }
        public ICommand KassenbuchBelegDruckenCommand { get; private set; }

        public AnzahlungViewModel(BodyWizardViewModel wizardViewModel)
        {
            _viewModel = wizardViewModel;
            NewDocument = (DokumentRechnung)wizardViewModel.NewDocument.Clone();

            // The pending payment starts with the whole open amount of the document.
            NewPayment = new Payment
            {
                Betrag = NewDocument.OffeneBetrag,
            };

            // Must follow the NewPayment assignment because the setter reads NewPayment; with
            // Betrag equal to the open amount and no Skonto, it only sets the status to Bezahlt.
            IstBezahlt = true;

            SaveCommand = new RelayCommand(Save);
            BackCommand = new RelayCommand(Back);
            DeleteCommand = new RelayCommand(Delete, DeleteCanExecute);
            AddCommand = new RelayCommand(Add);
            AddRegKasseCommand = new RelayCommand(AddRegKasse);
            LoeschenCommand = new RelayCommand(Loeschen);
            KassenbuchDruckenCommand = new RelayCommand(KassenbuchDrucken, o => SelectedKassenbuchKasse != null);
            // Enabled only while at least one cash book entry is staged; that command prints the
            // last one.
            KassenbuchBelegDruckenCommand = new RelayCommand(KassenbuchBelegDrucken,
                o => NewDocument.ListeKassenbuchEintraegeNochZuSpeichern != null && NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Any());

            // Weak subscription to every property of the current payment (an empty name means all
            // properties); it has to be moved whenever NewPayment is replaced.
            PropertyChangedEventManager.AddHandler(NewPayment, PaymentChangedHandler, string.Empty);

            RegistrierkassenErweiterung = new RechnungRegKassenErweiterung();
            // The register extension is evaluated once here; BefuelleRegKasseEintraege later reads
            // its cash desk, day and employee.
            RegistrierkassenErweiterung.Auswerten(NewDocument, StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter, true);

            Init();
        }

        /// <summary>
        /// Setting true while Betrag plus Skonto is below the open amount puts the gap into Skonto;
        /// for example, open 100 and Betrag 80 with Skonto 0 gives Skonto 20. Setting false only
        /// changes the status.
        /// </summary>
        public bool IstBezahlt
        {
            get { return NewDocument.Status == ListViews.Documents.DokStatus.Bezahlt; }
            set
            {
                NewDocument.Status = value ? ListViews.Documents.DokStatus.Bezahlt : ListViews.Documents.DokStatus.TeilweiseBezahlt; // 1: vollständig bezahlt, 3: teilweise bezahlt 
                
                if(value && NewDocument.OffeneBetrag > (NewPayment.Betrag+NewPayment.Skonto))
                {
                    NewPayment.Skonto = NewDocument.OffeneBetrag - NewPayment.Betrag;
                }
                OnPropertyChanged("IstBezahlt");
            }
        }

        private void PaymentChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {           
            // Paid means Betrag plus Skonto covers the open amount; for example, open 100 with
            // Betrag 90 and Skonto 0 yields TeilweiseBezahlt.
            if (propertyChangedEventArgs.PropertyName == "Betrag" || propertyChangedEventArgs.PropertyName == "Skonto")
            {
                IstBezahlt = NewDocument.OffeneBetrag <= (NewPayment.Betrag+NewPayment.Skonto);
            }

            // Changes of Buchhaltungskonto itself are skipped so that the assignment below does
            // not re-trigger this handler.
            if (CredentialManager.Credential.Fibu.Aktiv && propertyChangedEventArgs.PropertyName != "Buchhaltungskonto")
            {
                NewPayment.Buchhaltungskonto = ErmittleBuchhaltungsKonto;
            }
        }

        private void Add(object o)
        {
            PaymentHinzufuegen();
        }

        private void AddRegKasse(object o)
        {
            // The command parameter must be the name of a RegKasseZahlArt member; an empty or
            // unknown value is ignored.
            if (o == null || string.IsNullOrEmpty(o.ToString()))
                return;

            RegKasseZahlArt typ;
            if (!Enum.TryParse(o.ToString(), out typ))
                return;

            PaymentHinzufuegen(typ);
        }

        /// <summary>
        /// Keine means a plain payment without a register movement; the cash book entries are
        /// staged first, so a failure there stops before anything is added.
        /// </summary>
        private void PaymentHinzufuegen(RegKasseZahlArt typ = RegKasseZahlArt.Keine)
        {
            if (NewPayment.Betrag <= 0)
            {
                MessageBox.Show("Es muss ein Betrag größer 0 eingegeben werden.");
                return;
            }

            if (NewDocument.IstAnInkassoBueroGesendetWorden)
            {
                MessageBox.Show(WelleNex._Resources.Languages.Strings.BITTE_INFORMIEREN_SIE_DAS_INKASSOBUERO_USW);
            }

            if (!BefuelleKabuEintraege())
                return;

            // Counts the staged movements beforehand, because BefuelleRegKasseEintraege returns
            // silently when no cash day can be determined and the count is the only sign of that.
            var anzahlRegKasseEintraege = NewDocument.ListeRegKasseneintraegeNochZuSpeichern?.Count ?? 0;
            BefuelleRegKasseEintraege(typ, null, IstRegistrierkassa);
            if (IstRegistrierkassa && typ != RegKasseZahlArt.Keine && (NewDocument.ListeRegKasseneintraegeNochZuSpeichern?.Count ?? 0) == anzahlRegKasseEintraege)
            {
                // Rolls back the cash book entries just staged for this payment; they carry the
                // index the payment would have received, which is Payments.Count.
                NewDocument.ListeKassenbuchEintraegeNochZuSpeichern?.RemoveAll(x => x.PaymentListIndex == NewDocument.Payments.Count());
                return;
            }

            string typstr;

            switch (typ)
            {
                case RegKasseZahlArt.EcKarte:
                    typstr = @"mit Karte";
                    break;
                case RegKasseZahlArt.Bar:
                    typstr = @"in Bar";
                    break;
                default:
                    // Any type other than EcKarte, Bar or Keine is described as a voucher; Keine
                    // adds no text.
                    typstr = typ != RegKasseZahlArt.Keine ? @"mit Gutschein" : string.Empty;
                    break;
            }

            NewPayment.AddKommentar(Kommentar, typstr);

            NewPayment.ID_DokumentRechnung = NewDocument.ID;

            NewDocument.Payments.Add(NewPayment);
            // The document is handed to the wizard after each added payment, not only on an
            // explicit save.
            Save(null);

            // The handler moves to the new payment so that edits to the already added one no
            // longer change the document status.
            PropertyChangedEventManager.RemoveHandler(NewPayment, PaymentChangedHandler, string.Empty);
            NewPayment = new Payment
            {
                Betrag = NewDocument.OffeneBetrag,
                Bemerkungen = Zahlungsart,
            };
            PropertyChangedEventManager.AddHandler(NewPayment, PaymentChangedHandler, string.Empty);

            Kommentar = string.Empty;
        }

        /// <summary>
        /// Das Kassenbuch der gewählten Kasse im Monat der Zahlung drucken.
        /// </summary>
        private void KassenbuchDrucken(object o)
        {
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtKassenbuch(printView.LiLaInView.PreviewControl, SelectedKassenbuchKasse, NewPayment.Datum ?? DateTime.Today);
            printView.ShowDialog();
        }

        /// <summary>
        /// Den Beleg des zuletzt hier vorbereiteten Kassenbucheintrags drucken.
        /// </summary>
        private void KassenbuchBelegDrucken(object o)
        {
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtKassenbuchBeleg(printView.LiLaInView.PreviewControl, NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Last());
            printView.ShowDialog();
        }

        /// <summary>
        /// Returns true without staging anything when no cash box is selected; otherwise every
        /// created entry is tagged with the index the payment is about to take in Payments.
        /// </summary>
        private bool BefuelleKabuEintraege()
        {
            if (SelectedKassenbuchKasse == null)
                return true;

            if (NewDocument.ListeKassenbuchEintraegeNochZuSpeichern == null)
                NewDocument.ListeKassenbuchEintraegeNochZuSpeichern = new List<KassenbuchEintragHilfsklasse>();

            var indexAnzahlung = NewDocument.Payments.Count();
            var eintraege = SelectedKassenbuchKasse.ErstelleKassenbuchEintraege(NewDocument, NewPayment, IstBezahlt);
            if (eintraege != null)
            {
                foreach (var eintrag in eintraege)
                {
                    eintrag.PaymentListIndex = indexAnzahlung;
                    NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Add(eintrag);
                }
            }
            else
            {
                MessageBox.Show(WelleNex._Resources.Languages.Strings.KASSENBUCH_BUCHUNG_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_AUFGRUND_MWST);
                IstBezahlt = NewDocument.OffeneBetrag == 00; // bool wieder auf den vorigen Wert setzen falls die Buchung nicht möglich war.
                return false;
            }
            return true;
        }

        public RechnungRegKassenErweiterung RegistrierkassenErweiterung { get; set; }

        /// <summary>
        /// Erstellt die Registrierkasseneinträge bei der Zahlung einer Anzahlung.
        /// </summary>
        private void BefuelleRegKasseEintraege(RegKasseZahlArt typ, decimal? betrag, bool istreka)
        {
            if (!istreka || typ == RegKasseZahlArt.Keine) return;
            if (NewDocument.ListeRegKasseneintraegeNochZuSpeichern == null)
                NewDocument.ListeRegKasseneintraegeNochZuSpeichern = new List<Kassenbewegung>();

            // If no cash day can be determined, the error is shown and nothing is added; callers
            // compare list counts to detect this.
            if (!RegistrierkassenErweiterung.KassentagErmitteln(true))
            {
                MessageBox.Show(RegistrierkassenErweiterung.Fehlertext);
                return;
            }

            string typstr;

            switch (typ)
            {
                case RegKasseZahlArt.EcKarte:
                    typstr = @"mit Karte";
                    break;
                case RegKasseZahlArt.Bar:
                    typstr = @"in Bar";
                    break;
                default:
                    typstr = @"mit Gutschein";
                    break;
            }

            // Uses the subject as is when it already contains "Rechnung", otherwise prefixes it,
            // so the movement text reads like "Rechnung … (in Bar): comment".
            var prfx = NewDocument.Betreff.Value.Contains("Rechnung")
                ? NewDocument.Betreff.Value
                : string.Format("Rechnung {0}", NewDocument.Betreff);

            var sfx = string.IsNullOrEmpty(Kommentar) ? string.Empty : string.Format(@": {0}", Kommentar);

            // A given betrag makes this a Storno movement with that amount; without it, it is an
            // Anzahlung with the pending payment's amount.
            var rk = new Kassenbewegung
                (
                    RegistrierkassenErweiterung.EmpKassenkassa.ID,
                    RegistrierkassenErweiterung.EmpKassentag.ID,
                    RegistrierkassenErweiterung.Mitarbeiter.ID,
                    RegistrierkassenErweiterung.Mitarbeiter.Vorname,
                    RegistrierkassenErweiterung.Mitarbeiter.Nachname,
                    string.Format("{0} ({1}){2}", prfx, typstr, sfx),
                    betrag.HasValue ? RegKasseJournalAnsicht.Storno : RegKasseJournalAnsicht.Anzahlung,
                    betrag.HasValue ? betrag.Value : NewPayment.Betrag,
                    typ
                );
            // Ties the movement to the payment position Payments.Count, which Delete, Loeschen and
            // RemovePayment use to find or shift it.
            rk.HilfsIndexAnzahlung = NewDocument.Payments.Count();

            NewDocument.ListeRegKasseneintraegeNochZuSpeichern.Add(rk);
        }

        /// <summary>
        /// A row must be passed as the parameter for deletion to be possible.
        /// </summary>
        private bool DeleteCanExecute(object o)
        {
            return o != null;
        }

        private void Delete(object o)
        {
            _paymentToRemove = (Payment)o;

            if (_paymentToRemove == null) return;

            // Classification is a case-insensitive search for the localized words in Bemerkungen;
            // the cash book check is tested first, so it wins when both words occur.
            var istKabu = !string.IsNullOrEmpty(_paymentToRemove.Bemerkungen) && _paymentToRemove.Bemerkungen.ToLower().Contains(WelleNex._Resources.Languages.Strings.KASSENBUCH.ToLower());
            var istReka = !string.IsNullOrEmpty(_paymentToRemove.Bemerkungen) && _paymentToRemove.Bemerkungen.ToLower().Contains(WelleNex._Resources.Languages.Strings.REGISTRIERKASSE.ToLower());

            if (istKabu)
            {
                // Den korrespondierenden Kabu-Eintrag suchen.
                var paymentListId = NewDocument.Payments.IndexOf(_paymentToRemove);

                // A cash book entry that was already saved is not removed here; the user is only
                // told to delete it by hand.
                if (_paymentToRemove.ID_KassenbuchEintrag > 0)
                    MessageBox.Show(WelleNex._Resources.Languages.Strings.ANZAHLUNGSEINTRAG_AUS_KASSENBUCH_MANUELL_LOESCHEN, string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                if (NewDocument.ListeKassenbuchEintraegeNochZuSpeichern != null)
                {
                    var deleteKabuEintrag = NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.FirstOrDefault(x => x.PaymentListIndex == paymentListId);
                    // Repeats the lookup until no staged entry with this index remains, since one
                    // payment can produce several cash book entries.
                    while (deleteKabuEintrag != null)
                    {
                        NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Remove(deleteKabuEintrag);
                        deleteKabuEintrag =
                            NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.FirstOrDefault(
                                x => x.PaymentListIndex == paymentListId);
                    }
                }
            }
            else if (istReka)
            {
                // Movements not yet saved are dropped; an already saved one cannot be dropped and
                // needs a reversal, which Loeschen(true) stages before it removes the payment.
                NewDocument.ListeRegKasseneintraegeNochZuSpeichern?.RemoveAll(x => x.HilfsIndexAnzahlung == NewDocument.Payments.IndexOf(_paymentToRemove));
                if (_paymentToRemove.IdRegKassenbewegung > 0)
                {
                    // schon in der Registrierkasse gebucht: Stornobuchung
                    Loeschen(true);
                    return;
                }
            }

            RemovePayment();
        }

        private void RemovePayment()
        {
            // The index has to be read before Remove so that the later staged entries can be
            // shifted.
            var index = NewDocument.Payments.IndexOf(_paymentToRemove);
            NewDocument.Payments.Remove(_paymentToRemove);
            // Keeps staged entries aligned with Payments; for example, removing the payment at
            // index 1 of three moves entries tagged 2 to 1.
            if (index >= 0)
            {
                if (NewDocument.ListeKassenbuchEintraegeNochZuSpeichern != null)
                    foreach (var eintrag in NewDocument.ListeKassenbuchEintraegeNochZuSpeichern.Where(x => x.PaymentListIndex > index))
                        eintrag.PaymentListIndex--;
                if (NewDocument.ListeRegKasseneintraegeNochZuSpeichern != null)
                    foreach (var eintrag in NewDocument.ListeRegKasseneintraegeNochZuSpeichern.Where(x => x.HilfsIndexAnzahlung > index))
                        eintrag.HilfsIndexAnzahlung--;
            }
            // After any removal the status goes back to TeilweiseBezahlt, and the change is then
            // sent to the wizard.
            IstBezahlt = false;
            Save(null);
        }

        private void Back(object o)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Save(object o)
        {
            _viewModel.SetAnzahlung(NewDocument);
        }
        
        /// <summary>
        /// Stornobuchung
        /// </summary>
        private void Loeschen(object o)
        {
            // The parameter must read as a boolean; only true leads to any action.
            if (o == null) return;

            bool istReka;
            if(bool.TryParse(o.ToString(), out istReka))
            {
                if (istReka)
                {
                    // Reka Kassenbewegung stornieren.
                    var paymentListId = NewDocument.Payments.IndexOf(_paymentToRemove);
                    
                    if (NewDocument.ListeRegKasseneintraegeNochZuSpeichern != null)
                    {
                        // Only the first staged movement with this index is removed here.
                        var deleteKasseneintrag = NewDocument.ListeRegKasseneintraegeNochZuSpeichern.FirstOrDefault(x => x.HilfsIndexAnzahlung == paymentListId);
                        if (deleteKasseneintrag != null)
                            NewDocument.ListeRegKasseneintraegeNochZuSpeichern.Remove(deleteKasseneintrag);
                    }

                    if (_paymentToRemove.IdRegKassenbewegung > 0)
                    {
                        // Wurde der Eintrag bereits gespeichert, muss er dennoch storniert werden.
                        var storno = StaticTables.Kassenbewegungen.Collection.FirstOrDefault(x => x.ID == _paymentToRemove.IdRegKassenbewegung);
                        if(storno != null)
                        {
                            var anzahlRegKasseEintraege = NewDocument.ListeRegKasseneintraegeNochZuSpeichern?.Count ?? 0;
                            BefuelleRegKasseEintraege(storno.BewegungTyp, _paymentToRemove.Betrag, true);
                            // When the reversal could not be staged, the payment is kept.
                            if (storno.BewegungTyp != RegKasseZahlArt.Keine && (NewDocument.ListeRegKasseneintraegeNochZuSpeichern?.Count ?? 0) == anzahlRegKasseEintraege)
                                return;
                        }
                    }
                    // Also reached when the saved movement is not found, in which case the payment
                    // is removed without a reversal.
                    RemovePayment();
                }
            }
        }

        /// <summary>
        /// Both setup hooks stay empty; all setup happens in the constructor.
        /// </summary>
        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }
    }
}
