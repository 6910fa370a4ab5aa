using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WelleNex.Common;
using WelleNex.Controls;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.ExceptionHandler;
using WelleNex.Extensions.Converter;
using WelleNex.FileUtility;
using WelleNex.Home;
using WelleNex.Model.Apps.Kasse;
using WelleNex._Resources.Languages;
using System.Threading;
using System.Reflection;
using WelleNex.Druckvorlagen;
using WelleNex.Einstellungen;
using WelleNex.Invoices;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Bound to the register view. Collections bound to the UI are only changed on the UI thread
    /// (directly or through Dispatcher.Invoke), while loading and waiting happen in
    /// BackgroundWorker.DoWork.
    /// </summary>
    public class KasseViewViewModel : ViewModelBase
    {
        #region Felder

        /// <summary>
        /// Product count from which the favourites question can appear in ProduktTimerEnde.
        /// FrageFrage also shows it to the user.
        /// </summary>
        private const int AnzahlArtikelGrenze = 4000;
        private UserControlBenutzerWechseln _nutzerWechselController;
        private UserControlInformation _informationController;
        private UserControlFrage _frageController;
        private UserControlPopup _popupController;
        private UserControlBezeichnung _bezeichnungController;
        private UserControlStornoGrund _stornoGrundController;
        private UserControlParkhausListe _parkhausController;
        /// <summary>
        /// Every open receipt booking loaded from the database, across all registers.
        /// LadeOffeneBuchungenFuerKassenkassa copies only the current register's bookings from here
        /// into BuchungsParkhaus.
        /// </summary>
        private List<KassenbuchungExtended> _buchungsParkhausAlle;
        private System.Collections.ObjectModel.ObservableCollection<KassenbuchungExtended> _buchungsParkhaus;
        /// <summary>
        /// Full product list that every product filter, the price query window and
        /// PositionHinzufuegen(int) work on. ProdukteLadeAlle replaces it on a background thread.
        /// </summary>
        private List<KassenbuchungPositionExtended> _produkteListeAlle;
        private System.Collections.ObjectModel.ObservableCollection<KassenbuchungPositionExtended> _produkteListe;
        private System.Collections.ObjectModel.ObservableCollection<RegKasseGruppe> _gruppenListe;
        /// <summary>
        /// Full customer list used by KundenFiltern and by KundeResultExecute to find a newly
        /// created customer by id.
        /// </summary>
        private List<RegKasseKunde> _kundenListeAlle;
        private System.Collections.ObjectModel.ObservableCollection<RegKasseKunde> _kundenListe;
        private System.Collections.ObjectModel.ObservableCollection<KassenbuchungPositionExtended> _positionenListe;
        /// <summary>
        /// Debounce timer for the product search: each change of ProduktSuchtext stops and restarts
        /// it, so filtering runs only after the user stops typing for 1000 ms when IsKbo3 is set,
        /// otherwise 500 ms. Its Tick is handled on the thread that created it.
        /// </summary>
        private readonly System.Windows.Forms.Timer _produktsuche = new System.Windows.Forms.Timer { Interval = CommonCode.IsKbo3 ? 1000 : 500 };
        /// <summary>
        /// Same debounce for the customer search text, with the same intervals.
        /// </summary>
        private readonly System.Windows.Forms.Timer _kundesuche = new System.Windows.Forms.Timer { Interval = CommonCode.IsKbo3 ? 1000 : 500 };

        /// <summary>
        /// Quantity of a position when its edit popup opened, set by PositionEditieren.
        /// PositionHinzufuegen(position) compares it with _anzahlDanach to pick the customer
        /// display message.
        /// </summary>
        private decimal _anzahlDavor;
        private decimal _anzahlDanach;
        /// <summary>
        /// Position handed from PositionEditieren to the popup when
        /// PopUpOeffnenExecute("PositionEdit") runs.
        /// </summary>
        private KassenbuchungPositionExtended _positionUebergabe;
        /// <summary>
        /// Card terminal interface. It stays null until KartenterminalStarten creates it on first
        /// use.
        /// </summary>
        private RegKasseKartenSchnittstelle _rkks;

        private bool _kundeWirdAngelegt;
        private string _aktGruppe;
        /// <summary>
        /// False until the first load of open bookings has finished. While false, selecting a
        /// booking with status Angezahlt does not open the Angezahlt popup in
        /// SetzeAktuelleKassenbuchung.
        /// </summary>
        private bool _anzahlungscheck;

        #endregion // Felder

        #region Konstruktoren

        /// <summary>
        /// Commands must exist before the view binds. Everything else is loaded by
        /// SehrLangeLadeAktivitaet.
        /// </summary>
        public KasseViewViewModel()
        {
            CommandsLaden();
            SehrLangeLadeAktivitaet();
        }

        /// <summary>
        /// The order of steps matters here. The collections are created before ProdukteLadeAlle and
        /// KundenLadeAlle start, because the completions of those workers fill them. AktEmployee is
        /// set after that, and its setter starts SetzeAktKassenkassa, which loads the register's
        /// open bookings and opens a new booking once its worker completes.
        /// </summary>
        private void SehrLangeLadeAktivitaet()
        {
            // Connects the card terminal up front when the setting is on. KartenterminalStarten
            // also connects later, on demand, if the setting is switched on afterwards.
            if (Einstellungen.Settings.Instance.KarteNutz)
            {
                KartenterminalStarten();
            }

            if (CommonCode.IsKbo3)
            {
                // With IsKbo3 set, the bon and receipt report layouts are switched to bon format
                // unless the corresponding setting for the register is on. The daily closing
                // layout is handled separately by its own setting.
                if (!Einstellungen.Settings.Instance.UseAvierForRegKasse)
                {
                    DruckvorlagenEditor.SetLayoutBonFormat(Paths.ReportsRegKasBon.AbsoluterPfad);
                    DruckvorlagenEditor.SetLayoutBonFormat(Paths.ReportsRegKasBeleg.AbsoluterPfad);
                }

                if (!Einstellungen.Settings.Instance.UseAvierForRegKasseTagesabschluss)
                {
                    DruckvorlagenEditor.SetLayoutBonFormat(Paths.ReportsRegKasTagesabschluss.AbsoluterPfad);
                }
            }

            BuchungsParkhaus = new System.Collections.ObjectModel.ObservableCollection<KassenbuchungExtended>();
            ProdukteListe = new System.Collections.ObjectModel.ObservableCollection<KassenbuchungPositionExtended>();
            GruppenListe = new System.Collections.ObjectModel.ObservableCollection<RegKasseGruppe>();
            KundenListe = new System.Collections.ObjectModel.ObservableCollection<RegKasseKunde>();
            PositionenListe = new System.Collections.ObjectModel.ObservableCollection<KassenbuchungPositionExtended>();
            ProdukteLadeAlle();
            KundenLadeAlle();
            // EmployeesSichtbar is computed and has no setter, so it is announced once here so the
            // view reads the loaded employee count.
            OnPropertyChanged("EmployeesSichtbar");

            // The timers are hooked after the collections exist, because their handlers filter
            // into them.
            _produktsuche.Tick += ProduktTimerEnde;
            _kundesuche.Tick += KundeTimerEnde;

            // Puts the customer display into its default state when the register opens.
            RegKasseInstance.Kundenanzeige(RegKasseInstance.CustomerDisplaySendTyp.Default, null);

            // Assigning the logged-in employee triggers SetzeAktKassenkassa through the setter, so
            // the register, day, window title and open bookings follow from this line.
            AktEmployee = StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter;

            InformationController = new UserControlInformation(this);
            BezeichnungController = new UserControlBezeichnung();
            ParkhausController = new UserControlParkhausListe(this);
            StornoGrundController = new UserControlStornoGrund();
            NutzerWechselController = new UserControlBenutzerWechseln();
            // Kassier gewechselt (oder abgebrochen): der angemeldete Mitarbeiter kassiert, die Anmeldung schließt sich.
            LoPaEmViewModel.Instance.CloseRequested += (s, a) =>
            {
                AktEmployee = StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter;
                NutzerWechselControllerSichtbar = false;
            };
            // The popup controller is created last. Code that needs it (payment, discount,
            // position edit) runs only after the view is up, and PopsCtrlInitiierung returns early
            // while it is null.
            PopupController = new UserControlPopup();
        }

        #endregion // Konstruktoren

        #region Eigenschaften

        public UserControlBenutzerWechseln NutzerWechselController
        {
            get { return _nutzerWechselController; }
            set
            {
                if (Equals(value, _nutzerWechselController)) return;
                _nutzerWechselController = value;
                OnPropertyChanged("NutzerWechselController");
            }
        }

        public UserControlInformation InformationController
        {
            get { return _informationController; }
            set
            {
                if (Equals(value, _informationController)) return;
                _informationController = value;
                OnPropertyChanged("InformationController");
            }
        }

        public UserControlFrage FrageController
        {
            // Created on first access and given this view model, so the question control can call
            // back into FrageCommand.
            get { return _frageController ?? (_frageController = new UserControlFrage(this)); }
        }

        public UserControlPopup PopupController
        {
            get { return _popupController; }
            set
            {
                if (Equals(value, _popupController)) return;
                _popupController = value;
                OnPropertyChanged("PopupController");
            }
        }

        public UserControlBezeichnung BezeichnungController
        {
            get { return _bezeichnungController; }
            set
            {
                if (Equals(value, _bezeichnungController)) return;
                _bezeichnungController = value;
                OnPropertyChanged("BezeichnungController");
            }
        }

        public UserControlStornoGrund StornoGrundController
        {
            get { return _stornoGrundController; }
            set
            {
                if (Equals(value, _stornoGrundController)) return;
                _stornoGrundController = value;
                OnPropertyChanged("StornoGrundController");
            }
        }

        public UserControlParkhausListe ParkhausController
        {
            get { return _parkhausController; }
            set
            {
                if (Equals(value, _parkhausController)) return;
                _parkhausController = value;
                OnPropertyChanged("ParkhausController");
            }
        }

        #region ObservableCollections

        public System.Collections.ObjectModel.ObservableCollection<KassenbuchungExtended> BuchungsParkhaus
        {
            get { return _buchungsParkhaus; }
            set
            {
                if (Equals(value, _buchungsParkhaus)) return;
                _buchungsParkhaus = value;
                OnPropertyChanged("BuchungsParkhaus");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<KassenbuchungPositionExtended> ProdukteListe
        {
            get { return _produkteListe; }
            set
            {
                if (Equals(value, _produkteListe)) return;
                _produkteListe = value;
                OnPropertyChanged("ProdukteListe");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<RegKasseGruppe> GruppenListe
        {
            get { return _gruppenListe; }
            set
            {
                if (Equals(value, _gruppenListe)) return;
                _gruppenListe = value;
                OnPropertyChanged("GruppenListe");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<RegKasseKunde> KundenListe
        {
            get { return _kundenListe; }
            set
            {
                if (Equals(value, _kundenListe)) return;
                _kundenListe = value;
                OnPropertyChanged("KundenListe");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<KassenbuchungPositionExtended> PositionenListe
        {
            get { return _positionenListe; }
            set
            {
                if (Equals(value, _positionenListe)) return;
                _positionenListe = value;
                OnPropertyChanged("PositionenListe");
            }
        }

        /// <summary>
        /// The one modal dialog window currently open (customer, extra text, journal or price
        /// query). KundeResultExecute, NeuenKundenSetzenUndSpezifischerPreis and
        /// ZusatztxtResultExecute close it through this property.
        /// </summary>
        private Window FensterSchupfer { get; set; }

        public bool KundeWirdAngelegt
        {
            get { return _kundeWirdAngelegt; }
            set
            {
                if (value.Equals(_kundeWirdAngelegt)) return;
                _kundeWirdAngelegt = value;
                OnPropertyChanged("KundeWirdAngelegt");
            }
        }

        /// <summary>
        /// Reading this has a side effect: it sets ParkhausSichtbar when more than one booking is
        /// open. The always-present fresh booking counts, so two entries means one parked receipt
        /// besides it. ErstelleNeueKassenbuchung raises this property after changing the list.
        /// </summary>
        public string AnzahlGeparkte
        {
            get
            {
                ParkhausSichtbar = BuchungsParkhaus.Count() > 1;
                return Convert.ToString(BuchungsParkhaus.Count());
            }
        }

        public string AktGruppe
        {
            get { return _aktGruppe; }
            set
            {
                if (value == _aktGruppe) return;
                _aktGruppe = value;
                OnPropertyChanged("AktGruppe");
            }
        }

        #endregion // ObservableCollections

        #region AktObjekte

        private int _aktBuchungIndex;

        /// <summary>
        /// This setter has no equality check, so assigning the same index again reloads the
        /// booking. It loads the booking into the display fields, closes the parking list,
        /// refreshes the button states and updates the header, in that order.
        /// </summary>
        public int AktBuchungIndex
        {
            get { return _aktBuchungIndex; }
            set
            {
                _aktBuchungIndex = value;
                OnPropertyChanged("AktBuchungIndex");
                OnPropertyChanged("AktBuchung");
                SetzeAktuelleKassenbuchung();
                ParkhausControllerSichtbar = false;
                BtnsEnabledAktualisieren();
                AktualisiereHeader();
            }
        }

        public KassenbuchungExtended AktBuchung
        {
            get
            {
                // Returns null when the index is out of range, e.g. -1 or an empty
                // BuchungsParkhaus, which is why many readers check AktBuchung for null.
                return AktBuchungIndex >= 0 && AktBuchungIndex < BuchungsParkhaus.Count ? BuchungsParkhaus[AktBuchungIndex] : null;
            }
        }

        public string AktHeader
        {
            // Empty when there is no current booking or its Header is null or empty.
            get { return AktBuchung != null && !string.IsNullOrEmpty(AktBuchung.Header) ? AktBuchung.Header : string.Empty; }
        }

        private Employee _aktEmployee;

        /// <summary>
        /// Each change of cashier re-resolves the register and day through SetzeAktKassenkassa.
        /// That may park the current booking and reload the list of open bookings.
        /// </summary>
        public Employee AktEmployee
        {
            get { return _aktEmployee; }
            set
            {
                if (Equals(value, _aktEmployee)) return;
                _aktEmployee = value;
                OnPropertyChanged("AktEmployee");
                SetzeAktKassenkassa();
            }
        }

        /// <summary>
        /// Register of the current cashier, set in the completion of SetzeAktKassenkassa. It is
        /// null when the employee has none.
        /// </summary>
        public Kassenkassa AktKassenkassa { get; set; }

        /// <summary>
        /// Day record of the cashier's register, refreshed in SetzeAktKassenkassa and in
        /// AktBuchungSetzeKassaUndMitarbeiterUndTag.
        /// </summary>
        public Kassentag AktKassentag { get; set; }

        private RegKasseKunde _aktKunde;

        public RegKasseKunde AktKunde
        {
            get { return _aktKunde; }
            set
            {
                if (Equals(value, _aktKunde)) return;
                _aktKunde = value;
                OnPropertyChanged("AktKunde");
            }
        }

        private string _aktZusatztext;

        /// <summary>
        /// Writes through to AktBuchung.Text on every change. ZusatztxtResultExecute therefore
        /// copies the booking's text back when the dialog is cancelled.
        /// </summary>
        public string AktZusatztext
        {
            get { return _aktZusatztext; }
            set
            {
                if (value == _aktZusatztext) return;
                _aktZusatztext = value;
                OnPropertyChanged("AktZusatztext");
                AktBuchung.Text = value;
            }
        }

        private string _aktSummeNettoText;

        public string AktSummeNettoText
        {
            get { return _aktSummeNettoText; }
            set
            {
                if (value == _aktSummeNettoText) return;
                _aktSummeNettoText = value;
                OnPropertyChanged("AktSummeNettoText");
            }
        }

        private string _aktSummeBruttoText;

        /// <summary>
        /// The gross total changing means the payment button may become enabled or disabled, so the
        /// button states are re-announced.
        /// </summary>
        public string AktSummeBruttoText
        {
            get { return _aktSummeBruttoText; }
            set
            {
                if (value == _aktSummeBruttoText) return;
                _aktSummeBruttoText = value;
                OnPropertyChanged("AktSummeBruttoText");
                BtnsEnabledAktualisieren();
            }
        }


        private string _aktSummeMwstText;
        public string AktSummeMwstText
        {
            get { return _aktSummeMwstText; }
            set
            {
                if (value == _aktSummeMwstText) return;
                _aktSummeMwstText = value;
                OnPropertyChanged("AktSummeMwstText");
            }
        }

        private string _aktMwstMwstText;

        public string AktMwstMwstText
        {
            get { return _aktMwstMwstText; }
            set
            {
                if (value == _aktMwstMwstText) return;
                _aktMwstMwstText = value;
                OnPropertyChanged("AktMwstMwstText");
            }
        }

        private RegKasseStatus _aktStatus;

        /// <summary>
        /// A status change re-announces the button states, because BuchungsBtnsEnabled and
        /// BuchungsBtnZahlungEnabled depend on the status.
        /// </summary>
        public RegKasseStatus AktStatus
        {
            get { return _aktStatus; }
            set
            {
                if (value == _aktStatus) return;
                _aktStatus = value;
                OnPropertyChanged("AktStatus");
                BtnsEnabledAktualisieren();
            }
        }

        private RegKasseTyp _aktTyp;

        public RegKasseTyp AktTyp
        {
            get { return _aktTyp; }
            set
            {
                if (value == _aktTyp) return;
                _aktTyp = value;
                OnPropertyChanged("AktTyp");
            }
        }

        private bool _aktSpeichernLaeuft;

        /// <summary>
        /// Acts as the save lock. BuchungSpeichern sets it in DoWork after waiting for it to be
        /// false, and clears it in its completion. Position edits, printing, parking and copying
        /// all poll it before they touch the booking.
        /// </summary>
        public bool AktSpeichernLaeuft
        {
            get { return _aktSpeichernLaeuft; }
            set
            {
                if (value.Equals(_aktSpeichernLaeuft)) return;
                _aktSpeichernLaeuft = value;
                OnPropertyChanged("AktSpeichernLaeuft");
            }
        }

        private bool _aktBuchungAmParken;

        /// <summary>
        /// True from TestAbbruchExecute("Parken") until the Parken save completes.
        /// SetzeAktKassenkassa and KopierenInBon wait on it before they switch or reuse the current
        /// booking.
        /// </summary>
        public bool AktBuchungAmParken
        {
            get { return _aktBuchungAmParken; }
            set
            {
                if (value.Equals(_aktBuchungAmParken)) return;
                _aktBuchungAmParken = value;
                OnPropertyChanged("AktBuchungAmParken");
            }
        }

        private bool _aktKassaAmSetzen;

        /// <summary>
        /// True while SetzeAktKassenkassa resolves the register, including the reload of open
        /// bookings on a register change. KopierenInBon waits on it after it changes the cashier.
        /// </summary>
        public bool AktKassaAmSetzen
        {
            get { return _aktKassaAmSetzen; }
            set
            {
                if (value.Equals(_aktKassaAmSetzen)) return;
                _aktKassaAmSetzen = value;
                OnPropertyChanged("AktKassaAmSetzen");
            }
        }

        private bool _kopierenInLaeuft;

        /// <summary>
        /// This setter has no equality check. While it is true, AusgrauenAnsichtWechseln ignores
        /// every request except KopierenInLaeuft, so the copy overlay stays up through the many
        /// saves of a copy. It also changes logging in LoggereintragArtikelEdit.
        /// </summary>
        public bool KopierenInLaeuft
        {
            get { return _kopierenInLaeuft; }
            set
            {
                _kopierenInLaeuft = value;
                OnPropertyChanged("KopierenInLaeuft");
                AusgrauenAnsichtWechseln(value ? PopupAnsicht.KopierenInLaeuft : PopupAnsicht.Keine, "Dokument wird in Registrierkasse kopiert ...");
            }
        }

        /// <summary>
        /// Set by KopierenInBon before positions are added. The last position worker in
        /// KopierenInPosHinzu clears it, and the copy worker polls it.
        /// </summary>
        private bool KopierenInPosHinzuLaeuft { get; set; }

        /// <summary>
        /// Cleared by KopierenInKundeSetzen or at the end of NeuenKundenSetzenUndSpezifischerPreis,
        /// which lets the copy worker go on after the customer is set.
        /// </summary>
        private bool KopierenInKundeSetzenLaeuft { get; set; }

        /// <summary>
        /// While true, SetzeBuchungsrabatt neither saves nor logs. SetzeBuchungsrabatt clears it at
        /// its end, which releases the copy worker.
        /// </summary>
        private bool KopierenInRabattSetzenLaeuft { get; set; }

        #endregion // AktObjekte

        #region Produkt

        private bool _produkteLaden;

        /// <summary>
        /// Also switches the grey overlay with a loading text on and off, so the screen stays
        /// covered while products load or filter.
        /// </summary>
        public bool ProdukteLaden
        {
            get { return _produkteLaden; }
            set
            {
                if (value.Equals(_produkteLaden)) return;
                _produkteLaden = value;
                OnPropertyChanged("ProdukteLaden");
                AusgrauenAnsichtWechseln(value ? PopupAnsicht.ProdukteLaden : PopupAnsicht.Keine, "Produkte werden geladen ...");
            }
        }

        /// <summary>
        /// Computed from the filtered list; ProdukteFiltern raises it after each filter run.
        /// </summary>
        public bool KeineProdukteSichtbar
        {
            get { return !ProdukteListe.Any(); }
        }

        private string _produktSuchtext;

        /// <summary>
        /// Each change restarts the debounce timer. ProduktSuchtextLeeren(false) bypasses this
        /// setter when the text must be cleared without starting a new search.
        /// </summary>
        public string ProduktSuchtext
        {
            get { return _produktSuchtext; }
            set
            {
                if (value == _produktSuchtext) return;
                _produktSuchtext = value;
                OnPropertyChanged("ProduktSuchtext");
                OnPropertyChanged("ProduktSuchtextSichtbar");
                StarteProduktTimer();
            }
        }

        /// <summary>
        /// True when no search text is entered.
        /// </summary>
        public bool ProduktSuchtextSichtbar
        {
            get { return String.IsNullOrEmpty(_produktSuchtext); }
        }

        private string _produktAnzahl;

        public string ProduktAnzahl
        {
            get { return _produktAnzahl; }
            set
            {
                if (value == _produktAnzahl) return;
                _produktAnzahl = value;
                OnPropertyChanged("ProduktAnzahl");
            }
        }

        private bool _istArtikelHinEnter;
        /// <summary>
        /// When a search yields exactly one product and this or RegKasseInstance.ProduktHinzufuegen
        /// is set, ProdukteFiltern adds that product at once and resets both flags.
        /// </summary>
        public bool IstArtikelHinEnter
        {
            get { return _istArtikelHinEnter; }
            set
            {
                if (value.Equals(_istArtikelHinEnter)) return;
                _istArtikelHinEnter = value;
                OnPropertyChanged("IstArtikelHinEnter");
            }
        }

        private bool _istArtikelWegEnter;
        public bool IstArtikelWegEnter
        {
            get { return _istArtikelWegEnter; }
            set
            {
                if (value.Equals(_istArtikelWegEnter)) return;
                _istArtikelWegEnter = value;
                OnPropertyChanged("IstArtikelWegEnter");
            }
        }

        private bool _positionOeffnet;

        /// <summary>
        /// Filled from the out value of RegKasseInstance.PositionHinzufuegen. When true, the added
        /// position is not written directly: it opens in the edit popup, and the popup's result
        /// saves it. While true, the overlay covers the screen.
        /// </summary>
        public bool PositionOeffnet
        {
            get { return _positionOeffnet; }
            set
            {
                if (value.Equals(_positionOeffnet)) return;
                _positionOeffnet = value;
                OnPropertyChanged("PositionOeffnet");
                AusgrauenAnsichtWechseln(value ? PopupAnsicht.ProdukteLaden : PopupAnsicht.Keine, "Produkt wird zum bearbeiten geöffnet ...");
            }
        }
        #endregion // Produkt

        #region Kunde

        private bool _kundenLaden;

        public bool KundenLaden
        {
            get { return _kundenLaden; }
            set
            {
                if (value.Equals(_kundenLaden)) return;
                _kundenLaden = value;
                OnPropertyChanged("KundenLaden");
            }
        }

        private string _kundeSuchtext;

        public string KundeSuchtext
        {
            get { return _kundeSuchtext; }
            set
            {
                if (value == _kundeSuchtext) return;
                _kundeSuchtext = value;
                OnPropertyChanged("KundeSuchtext");
                StarteKundeTimer();
            }
        }

        private RegKasseKunde _gewaehlterKunde;

        public RegKasseKunde GewaehlterKunde
        {
            get { return _gewaehlterKunde; }
            set
            {
                if (Equals(value, _gewaehlterKunde)) return;
                _gewaehlterKunde = value;
                OnPropertyChanged("GewaehlterKunde");
            }
        }

        #endregion // Kunde

        #region Anmeldung

        private bool _employeesLaden;

        public bool EmployeesLaden
        {
            get { return _employeesLaden; }
            set
            {
                if (value.Equals(_employeesLaden)) return;
                _employeesLaden = value;
                OnPropertyChanged("EmployeesLaden");
            }
        }

        /// <summary>
        /// Employee switching is only offered while a current booking exists.
        /// </summary>
        public bool EmployeesAktiv { get { return AktBuchung != null; } }
        #endregion // Anmeldung

        #region Steuerung

        /// <summary>
        /// Employee switching is shown only when more than one employee is listed by the login view
        /// model.
        /// </summary>
        public bool EmployeesSichtbar { get { return LoPaEmViewModel.Instance.MitarbeiterHandler.AnzeigeMitarbeiter.Count() > 1; } }

        #region Popups

        private bool _nutzerWechselControllerSichtbar;

        public bool NutzerWechselControllerSichtbar
        {
            get { return _nutzerWechselControllerSichtbar; }
            set
            {
                if (value.Equals(_nutzerWechselControllerSichtbar)) return;
                _nutzerWechselControllerSichtbar = value;
                OnPropertyChanged("NutzerWechselControllerSichtbar");
            }
        }


        private bool _popupControllerSichtbar;

        public bool PopupControllerSichtbar
        {
            get { return _popupControllerSichtbar; }
            set
            {
                if (value.Equals(_popupControllerSichtbar)) return;
                _popupControllerSichtbar = value;
                OnPropertyChanged("PopupControllerSichtbar");
            }
        }

        private bool _bezeichnungControllerSichtbar;

        public bool BezeichnungControllerSichtbar
        {
            get { return _bezeichnungControllerSichtbar; }
            set
            {
                if (value.Equals(_bezeichnungControllerSichtbar)) return;
                _bezeichnungControllerSichtbar = value;
                OnPropertyChanged("BezeichnungControllerSichtbar");
            }
        }

        private bool _stornoGrundControllerSichtbar;

        public bool StornoGrundControllerSichtbar
        {
            get { return _stornoGrundControllerSichtbar; }
            set
            {
                if (value.Equals(_stornoGrundControllerSichtbar)) return;
                _stornoGrundControllerSichtbar = value;
                OnPropertyChanged("StornoGrundControllerSichtbar");
            }
        }

        private bool _parkhausControllerSichtbar;

        public bool ParkhausControllerSichtbar
        {
            get { return _parkhausControllerSichtbar; }
            set
            {
                if (value.Equals(_parkhausControllerSichtbar)) return;
                _parkhausControllerSichtbar = value;
                OnPropertyChanged("ParkhausControllerSichtbar");
            }
        }

        private bool _frageErgebnis;
        public bool FrageErgebnis
        {
            get { return _frageErgebnis; }
            set
            {
                if (value.Equals(_frageErgebnis)) return;
                _frageErgebnis = value;
                OnPropertyChanged("FrageErgebnis");
            }
        }

        private bool _frageSichtbar;
        /// <summary>
        /// Showing the question resets FrageErgebnis to false. The waiting worker in
        /// ProduktTimerEnde then blocks until FrageExecute sets it again.
        /// </summary>
        public bool FrageSichtbar
        {
            get { return _frageSichtbar; }
            set
            {
                if (value.Equals(_frageSichtbar)) return;
                _frageSichtbar = value;
                OnPropertyChanged("FrageSichtbar");
                if (value) FrageErgebnis = false;
            }
        }

        private bool _frageCheckbox;
        public bool FrageCheckbox
        {
            get { return _frageCheckbox; }
            set
            {
                if (value.Equals(_frageCheckbox)) return;
                _frageCheckbox = value;
                OnPropertyChanged("FrageCheckbox");
            }
        }

        public string FrageFrage
        {
            // The threshold constant is built into the text, so it reads "mehr als 4000".
            get { return "Sie haben mehr als " + AnzahlArtikelGrenze + " Artikel in Ihrer Artikelliste. Diese zu Laden kann lange Zeit in Anspruch nehmen. Wir empfehlen daher die Favoritenfunktion zu nutzen.\n\nWollen Sie diese Funktion jetzt nutzen?"; }
        }

        public string FrageInfo
        {
            get { return "(Es werden nur noch Artikel aus Gruppen oder den Favoriten angezeigt. Die Artikelsuche funktioniert weiterhin über alle Artikel.)"; }
        }
        #endregion // Popups

        #region Ausgrauen

        private string _ausgrauenText;

        public string AusgrauenText
        {
            get { return _ausgrauenText; }
            set
            {
                if (value == _ausgrauenText) return;
                _ausgrauenText = value;
                OnPropertyChanged("AusgrauenText");
            }
        }
        private bool _ausgrauenSichtbar;

        public bool AusgrauenSichtbar
        {
            get { return _ausgrauenSichtbar; }
            set
            {
                if (value.Equals(_ausgrauenSichtbar)) return;
                _ausgrauenSichtbar = value;
                OnPropertyChanged("AusgrauenSichtbar");
            }
        }

        private bool _ausgrauenAbbrechenSichtbar;

        public bool AusgrauenAbbrechenSichtbar
        {
            get { return _ausgrauenAbbrechenSichtbar; }
            set
            {
                if (value.Equals(_ausgrauenAbbrechenSichtbar)) return;
                _ausgrauenAbbrechenSichtbar = value;
                OnPropertyChanged("AusgrauenAbbrechenSichtbar");
            }
        }

        private bool _ausgrauenMitarbeiterSichtbar;

        public bool AusgrauenMitarbeiterSichtbar
        {
            get { return _ausgrauenMitarbeiterSichtbar; }
            set
            {
                if (value.Equals(_ausgrauenMitarbeiterSichtbar)) return;
                _ausgrauenMitarbeiterSichtbar = value;
                OnPropertyChanged("AusgrauenMitarbeiterSichtbar");
            }
        }

        private bool _ausgrauenJournalSichtbar;

        public bool AusgrauenJournalSichtbar
        {
            get { return _ausgrauenJournalSichtbar; }
            set
            {
                if (value.Equals(_ausgrauenJournalSichtbar)) return;
                _ausgrauenJournalSichtbar = value;
                OnPropertyChanged("AusgrauenJournalSichtbar");
            }
        }

        private bool _ausgrauenZahlungSichtbar;

        public bool AusgrauenZahlungSichtbar
        {
            get { return _ausgrauenZahlungSichtbar; }
            set
            {
                if (value.Equals(_ausgrauenZahlungSichtbar)) return;
                _ausgrauenZahlungSichtbar = value;
                OnPropertyChanged("AusgrauenZahlungSichtbar");
            }
        }

        private bool _ausgrauenOkaySichtbar;

        public bool AusgrauenOkaySichtbar
        {
            get { return _ausgrauenOkaySichtbar; }
            set
            {
                if (value.Equals(_ausgrauenOkaySichtbar)) return;
                _ausgrauenOkaySichtbar = value;
                OnPropertyChanged("AusgrauenOkaySichtbar");
            }
        }

        private bool _ausgrauenLadenSichtbar;

        public bool AusgrauenLadenSichtbar
        {
            get { return _ausgrauenLadenSichtbar; }
            set
            {
                if (value.Equals(_ausgrauenLadenSichtbar)) return;
                _ausgrauenLadenSichtbar = value;
                OnPropertyChanged("AusgrauenLadenSichtbar");
            }
        }
        #endregion // Ausgrauen

        #region Sichtbarkeiten

        private bool _tagIstAbgeschlossen;

        public bool TagIstAbgeschlossen
        {
            get { return _tagIstAbgeschlossen; }
            set
            {
                if (value.Equals(_tagIstAbgeschlossen)) return;
                _tagIstAbgeschlossen = value;
                OnPropertyChanged("TagIstAbgeschlossen");
            }
        }

        private bool _parkhausSichtbar;

        public bool ParkhausSichtbar
        {
            get { return _parkhausSichtbar; }
            set
            {
                if (value.Equals(_parkhausSichtbar)) return;
                _parkhausSichtbar = value;
                OnPropertyChanged("ParkhausSichtbar");
            }
        }

        private bool _benutzerWechselnSichtbar;

        public bool BenutzerWechselnSichtbar
        {
            get { return _benutzerWechselnSichtbar; }
            set
            {
                if (value.Equals(_benutzerWechselnSichtbar)) return;
                _benutzerWechselnSichtbar = value;
                OnPropertyChanged("BenutzerWechselnSichtbar");
            }
        }

        private bool _keinePositionSichtbar;

        public bool KeinePositionSichtbar
        {
            get { return _keinePositionSichtbar; }
            set
            {
                if (value.Equals(_keinePositionSichtbar)) return;
                _keinePositionSichtbar = value;
                OnPropertyChanged("KeinePositionSichtbar");
            }
        }

        private bool _posEditLaeuft;

        public bool PosEditLaeuft
        {
            get { return _posEditLaeuft; }
            set
            {
                if (value.Equals(_posEditLaeuft)) return;
                _posEditLaeuft = value;
                OnPropertyChanged("PosEditLaeuft");
            }
        }

        private string _fenstertitel;

        public string Fenstertitel
        {
            get { return _fenstertitel; }
            set
            {
                if (value == _fenstertitel) return;
                _fenstertitel = value;
                OnPropertyChanged("Fenstertitel");
            }
        }

        /// <summary>
        /// Booking actions are enabled only for a current booking whose status is Bearbeitet or
        /// Geschlossen.
        /// </summary>
        public bool BuchungsBtnsEnabled { get { return AktBuchung != null && (AktBuchung.BuchungStatus == RegKasseStatus.Bearbeitet || AktBuchung.BuchungStatus == RegKasseStatus.Geschlossen); } }
        /// <summary>
        /// Payment additionally needs at least one position on the booking.
        /// </summary>
        public bool BuchungsBtnZahlungEnabled { get { return AktBuchung != null && AktBuchung.Positionen.Any() && (AktBuchung.BuchungStatus == RegKasseStatus.Bearbeitet || AktBuchung.BuchungStatus == RegKasseStatus.Geschlossen); } }
        #endregion // Sichtbarkeiten

        #endregion // Steuerung

        #endregion // Eigenschaften

        #region Methoden

        /// <summary>
        /// Always stops first, so typing keeps pushing the search back. One or two characters leave
        /// the timer stopped, so "ab" filters nothing. An empty text starts it, which restores the
        /// default list. Three or more characters start it, so "abc" filters after the interval.
        /// </summary>
        private void StarteProduktTimer()
        {
            _produktsuche.Stop();
            if (ProduktSuchtext.Length > 0 && ProduktSuchtext.Length < 3) return;
            _produktsuche.Start();
        }

        /// <summary>
        /// Same rule as the product search: an empty text or three or more characters start the
        /// timer, one or two characters leave it stopped.
        /// </summary>
        private void StarteKundeTimer()
        {
            _kundesuche.Stop();
            if (KundeSuchtext.Length > 0 && KundeSuchtext.Length < 3) return;
            _kundesuche.Start();
        }

        /// <summary>
        /// Static, so all instances share it. It makes overlapping calls of ProduktTimerEnde, from
        /// the timer and from the load completion, run one after the other.
        /// </summary>
        private static readonly object _ptlock = new object();

        /// <summary>
        /// Reached from the debounce timer and, with null arguments, from the completion of
        /// ProdukteLadeAlle. The favourites question appears only when UseFavoritenFrage is off,
        /// UseFavoriten is off and at least 4000 products are loaded. For example, 4500 products
        /// with both settings off asks the question, while 3999 products filters straight away.
        /// </summary>
        private void ProduktTimerEnde(object objekt, EventArgs e)
        {
            _produktsuche.Stop();

            lock (_ptlock)
            {
                if (!(Einstellungen.Settings.Instance.UseFavoritenFrage || Einstellungen.Settings.Instance.UseFavoriten || _produkteListeAlle.Count() < AnzahlArtikelGrenze))
                {
                    FrageSichtbar = true;
                    ProdukteLaden = false;
                    // The worker polls FrageErgebnis every 150 ms until FrageExecute sets it. If
                    // the user chose favourites, the products are reloaded, and that reload's
                    // completion calls this method again, now skipping the question because
                    // UseFavoriten is on. Otherwise it filters directly.
                    var produktligehen = new BackgroundWorker();
                    produktligehen.DoWork += (sender, args) =>
                    {
                        while (!FrageErgebnis) Thread.Sleep(150);
                    };
                    produktligehen.RunWorkerCompleted += (sender, args) =>
                    {
                        FrageSichtbar = false;
                        if (Einstellungen.Settings.Instance.UseFavoriten)
                        {
                            ProdukteLadeAlle();
                            return;
                        }

                        ProduktTimerEndeFilterung();
                    };
                    produktligehen.RunWorkerAsync();
                    return;
                }
                FrageSichtbar = false;
                ProduktTimerEndeFilterung();
            }
        }

        /// <summary>
        /// With an empty search text, the group name "Favoriten" (when UseFavoriten is on) or
        /// "Alle" is passed as a group selection with suche false. Otherwise the typed text is
        /// passed as a search with suche true.
        /// </summary>
        private void ProduktTimerEndeFilterung()
        {
            ProdukteLaden = true;
            ProdukteFiltern((String.IsNullOrEmpty(ProduktSuchtext) ? (Einstellungen.Settings.Instance.UseFavoriten ? "Favoriten" : "Alle") : ProduktSuchtext), !String.IsNullOrEmpty(ProduktSuchtext));
        }

        /// <summary>
        /// Static lock for customer filtering, shared the same way as _ptlock.
        /// </summary>
        private static readonly object _ktlock = new object();

        private void KundeTimerEnde(object objekt, EventArgs e)
        {
            _kundesuche.Stop();

            lock (_ktlock)
            {
                // An empty customer search passes "Alle" to KundenFiltern.
                KundenFiltern(String.IsNullOrEmpty(KundeSuchtext) ? "Alle" : KundeSuchtext);
            }
        }

        /// <summary>
        /// A hard refresh uses RefreshArt.Standard, otherwise only new rows are pulled. Only
        /// receipt-type bookings are kept, and only if their status is not Erstellt, Bezahlt or
        /// Unbekannt. Each kept booking gets the positions with its ID and a quantity above zero.
        /// Every booking is checked against every cached position, so the cost grows with bookings
        /// times positions.
        /// </summary>
        private void LadeOffeneBuchungenAusDatenbank(bool mithardrefresh)
        {
            _buchungsParkhausAlle = new List<KassenbuchungExtended>();
            StaticTables.Kassenbuchungen.Refresh(mithardrefresh ? RefreshArt.Standard : RefreshArt.NurNeues);
            StaticTables.KassenbuchungPositionen.Refresh(mithardrefresh ? RefreshArt.Standard : RefreshArt.NurNeues);
            // Held false while the list is rebuilt, so selecting an Angezahlt booking during this
            // time cannot open the Angezahlt popup.
            _anzahlungscheck = false;
            foreach (var buchung in StaticTables.Kassenbuchungen.Collection)
            {
                if ((buchung.BuchungStatus != RegKasseStatus.Erstellt && buchung.BuchungStatus != RegKasseStatus.Bezahlt && buchung.BuchungStatus != RegKasseStatus.Unbekannt) && buchung.BuchungTyp == RegKasseTyp.Beleg)
                {
                    var buchungext = new KassenbuchungExtended(buchung);
                    foreach (var position in StaticTables.KassenbuchungPositionen.Collection)
                    {
                        if (position.IdKassenbuchung == buchungext.ID && position.Menge > 0)
                        {
                            var posext = new KassenbuchungPositionExtended(position);
                            buchungext.Positionen.Add(posext);
                        }
                    }
                    _buchungsParkhausAlle.Add(buchungext);
                }
            }
            _anzahlungscheck = true;
        }

        /// <summary>
        /// Does nothing without a register. It loads with a soft refresh and keeps only bookings
        /// assigned to the current register, recalculating each. It ends with
        /// ErstelleNeueKassenbuchung, so afterwards an unsaved booking is selected, either an
        /// existing one or a new one.
        /// </summary>
        private void LadeOffeneBuchungenFuerKassenkassa()
        {
            if (AktKassenkassa == null) return;
            LadeOffeneBuchungenAusDatenbank(false);
            BuchungsParkhaus.Clear();
            foreach (var buchung in _buchungsParkhausAlle)
            {
                if (buchung.AktKassenkassa != null && AktKassenkassa.ID == buchung.AktKassenkassa.ID)
                {
                    RegKasseRechner.BerechneAktuelleKassenbuchung(buchung);
                    BuchungsParkhaus.Add(buchung);
                }
            }
            ErstelleNeueKassenbuchung();
        }

        /// <summary>
        /// Loads products on a background thread. The group list is refilled through
        /// Dispatcher.Invoke because it is bound to the UI. The completion then runs
        /// ProduktTimerEnde, which may ask the favourites question and then fills ProdukteListe.
        /// </summary>
        private void ProdukteLadeAlle()
        {
            var ladeprodukte = new BackgroundWorker();
            ladeprodukte.DoWork += (sender, args) =>
            {
                ProdukteLaden = true;
                _produkteListeAlle = new List<KassenbuchungPositionExtended>(RegKasseInstance.ErhalteAlleProdukte());

                Application.Current.Dispatcher.Invoke(delegate
        {
          GruppenListe.Clear();
          foreach (RegKasseGruppe g in RegKasseInstance.ErhalteProduktgruppen(_produkteListeAlle)) GruppenListe.Add(g);
        });
            };
            ladeprodukte.RunWorkerCompleted += (sender, args) => ProduktTimerEnde(null, null);
            ladeprodukte.RunWorkerAsync();
        }

        /// <summary>
        /// Group selections (suche false) set AktGruppe to the group name. Searches blank it.
        /// Filtering and refilling the bound list run through the dispatcher from the worker.
        /// ProduktAnzahl shows the hit count only for searches, so 3 hits give "(3)" and a group
        /// selection gives an empty string.
        /// </summary>
        public void ProdukteFiltern(string suchtext, bool suche = false)
        {
            AktGruppe = suche ? string.Empty : suchtext;
            var ladeprodukte = new BackgroundWorker();
            ladeprodukte.DoWork += delegate (object sender, DoWorkEventArgs args)
            {
                ProdukteLaden = true;
                Application.Current.Dispatcher.Invoke(delegate
        {
          ProdukteListe.Clear();
          foreach (KassenbuchungPositionExtended p in RegKasseInstance.ErhalteFilterProdukte(_produkteListeAlle, suchtext, suche)) ProdukteListe.Add(p);
          ProduktAnzahl = suche ? String.Format(("({0})"), (Convert.ToString(ProdukteListe.Count()))) : String.Empty;
        });

                // After a group selection, the search text is blanked without restarting the
                // timer. Going through the setter would start another filter run with the default
                // list and replace the group's products.
                if (!suche) ProduktSuchtextLeeren(false);
            };
            ladeprodukte.RunWorkerCompleted += (sender, args) =>
            {
                ProdukteLaden = false;
                OnPropertyChanged("KeineProdukteSichtbar");
                if (!suche) return;
                // Exactly one hit with auto-add requested: the product becomes a position, the
                // search is cleared through the setter, so the default list returns, and both add
                // flags are reset.
                if (ProdukteListe.Count() == 1 && (RegKasseInstance.ProduktHinzufuegen || IstArtikelHinEnter))
                {
                    PositionHinzufuegen(ProdukteListe[0].IdProdukt);
                    ProduktSuchtextLeeren(true);
                    RegKasseInstance.ProduktHinzufuegen = false;
                    IstArtikelHinEnter = false;
                }
            };
            ladeprodukte.RunWorkerAsync();
        }

        /// <summary>
        /// With mitrefresh true, the setter runs and the debounce timer starts a new filter. With
        /// false, only the field and its notifications change and no search runs.
        /// </summary>
        public void ProduktSuchtextLeeren(bool mitrefresh)
        {
            if (mitrefresh)
            {
                ProduktSuchtext = String.Empty;
                return;
            }
            _produktSuchtext = String.Empty;
            OnPropertyChanged("ProduktSuchtext");
            OnPropertyChanged("ProduktSuchtextSichtbar");
        }

        /// <summary>
        /// The Customers table is refreshed synchronously on the caller's thread first. KundenLaden
        /// is set before the worker starts, so code that waits for it (opening the customer window,
        /// resolving a new customer) blocks at once. KundenLaden is cleared only when
        /// KundenFiltern, reached through KundeTimerEnde, completes.
        /// </summary>
        private void KundenLadeAlle()
        {
            StaticTables.Customers.Refresh(RefreshArt.Standard);
            KundenLaden = true;
            var ladekunden = new BackgroundWorker();
            ladekunden.DoWork += (sender, args) =>
            {
                KundenLaden = true;
                _kundenListeAlle = new List<RegKasseKunde>(RegKasseInstance.ErhalteAlleKunden());
            };
            ladekunden.RunWorkerCompleted += (sender, args) => KundeTimerEnde(null, null);
            ladekunden.RunWorkerAsync();
        }

        /// <summary>
        /// Filters into a private list on the background thread. The bound KundenListe is cleared
        /// and filled only in the completion, so the UI never sees a half-filled list.
        /// </summary>
        private void KundenFiltern(string suchtext)
        {
            var templist = new List<RegKasseKunde>();
            var ladekunden = new BackgroundWorker();
            ladekunden.DoWork += (sender, args) =>
            {
                KundenLaden = true;
                templist.AddRange(RegKasseInstance.ErhalteFilterKunden(_kundenListeAlle, suchtext));
            };
            ladekunden.RunWorkerCompleted += (sender, args) =>
                {
                    KundenListe.Clear();
                    foreach (var k in templist)
                    {
                        KundenListe.Add(k);
                    }
                    KundenLaden = false;
                };
            ladekunden.RunWorkerAsync();
        }

        /// <summary>
        /// Same two modes as ProduktSuchtextLeeren: through the setter with a new search, or
        /// silently.
        /// </summary>
        public void KundenSuchtextLeeren(bool mitrefresh)
        {
            if (mitrefresh)
            {
                KundeSuchtext = String.Empty;
                return;
            }
            _kundeSuchtext = String.Empty;
            OnPropertyChanged("KundeSuchtext");
        }

        /// <summary>
        /// A booking without a database ID is saved with IdHolen first so positions have an ID to
        /// refer to. The worker then waits until no save or position edit runs, the ID is assigned
        /// and no edit popup is pending, and claims PosEditLaeuft. RegKasseInstance returns the
        /// full position list, which replaces both lists. Every path of the inner completion
        /// releases PosEditLaeuft.
        /// </summary>
        public void PositionHinzufuegen(Int32 id)
        {
            if (AktBuchung.ID < 1)
            {
                BuchungSpeichern(SpeicherArt.IdHolen);
            }
            var bw = new BackgroundWorker();
            bw.DoWork += (sender, args) =>
            {
                while (PositionOeffnet || AktSpeichernLaeuft || AktBuchung.ID < 1 || PosEditLaeuft)
                {
                    Thread.Sleep(150);
                }

                PosEditLaeuft = true;
            };
            bw.RunWorkerCompleted += (sender, args) =>
            {
                bool po;
                var posis = RegKasseInstance.PositionHinzufuegen(id, AktBuchung, _produkteListeAlle, out po);
                PositionOeffnet = po;
                AktBuchung.Positionen.Clear();
                PositionenListe.Clear();
                KassenbuchungPositionExtended hinzuposition = null;
                foreach (var posi in posis)
                {
                    if (posi.IdProdukt == id)
                    {
                        hinzuposition = posi;
                        // Customer terms apply only to the position of the added product. There
                        // are no special prices without a customer or with customer Id 0. A
                        // discount is passed only if the customer's Rabatt is above zero and the
                        // product is not Undiscountable, so Rabatt 10 gives 10 % and Rabatt 0
                        // gives null.
                        var kundenspezliste = (AktKunde == null || AktKunde.Id == 0) ? new List<ProductPrice>() : AktKunde.ErhalteAlleSpezifischePreise();
                        var kundenrabatt = AktKunde != null && !(AktKunde.Rabatt <= 0) && (posi.Produkt == null || !posi.Produkt.Undiscountable) ? AktKunde.Rabatt : null;
                        decimal? kundenspezpreis = kundenspezliste.FirstOrDefault(x => x.ID_Product == posi.IdProdukt) == null ? (decimal?)null : kundenspezliste.FirstOrDefault(x => x.ID_Product == posi.IdProdukt).Preis;
                        var kundeohnemwst = AktKunde != null && AktKunde.KeineMwSt;
                        posi.KundeSpezPreis = kundenspezpreis;
                        posi.KundeKeineMwst = kundeohnemwst;
                        posi.KundeRabattProzent = kundenrabatt;
                    }
                    AktBuchungPoslistenAdd(posi);
                }
                KeinePositionSichtbar = !AktBuchung.Positionen.Any();

                var datahin = new BackgroundWorker();
                datahin.DoWork += (geber, info) =>
                {
                    // The position is not written when it is to open in the edit popup. The
                    // popup's result saves it through PositionHinzufuegen(position).
                    if (hinzuposition == null) return;
                    if (PositionOeffnet) return;
                    hinzuposition.UpdateInsert(AktBuchung.ID);
                };

                datahin.RunWorkerCompleted += (geber, info) =>
                {
                    // Written directly: recalculate totals, remember the position, log "Menge+1"
                    // and show the new open amount on the customer display. Opening in the popup:
                    // the position is edited by its number instead.
                    if (!PositionOeffnet)
                    {
                        RegKasseRechner.BerechneAktuelleKassenbuchung(this);
                        if (hinzuposition == null)
                        {
                            PosEditLaeuft = false;
                            return;
                        }
                        RegKasseInstance.SetzeZuletztHinzugefuegtePosition(hinzuposition);
                        RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(RegKasseLogger.LogTatDetail.Artikel, hinzuposition, null, RegKasseLogger.LogTat.Add, "Menge+1");
                        RegKasseInstance.Kundenanzeige(RegKasseInstance.CustomerDisplaySendTyp.ProductHin, AktBuchung.OffenerBetrag);
                    }
                    else
                    {
                        if (hinzuposition != null) PositionEditieren(hinzuposition.Position);
                        PositionOeffnet = false;
                    }
                    PosEditLaeuft = false;
                };

                datahin.RunWorkerAsync();
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Saves a position coming from the edit popup or from a copy. The stored entry is found by
        /// its Position number. Positions with quantity 0 stay out of the lists, so editing a
        /// quantity to 0 drops the row.
        /// </summary>
        public void PositionHinzufuegen(KassenbuchungPositionExtended position)
        {
            if (AktBuchung.ID < 1)
            {
                BuchungSpeichern(SpeicherArt.IdHolen);
            }
            var bw = new BackgroundWorker();
            bw.DoWork += (sender, args) =>
            {
                while (AktSpeichernLaeuft || AktBuchung.ID < 1 || PosEditLaeuft)
                {
                    Thread.Sleep(150);
                }

                PosEditLaeuft = true;
            };
            bw.RunWorkerCompleted += (sender, args) =>
                {
                    var posis = RegKasseInstance.PositionHinzufuegen(position, AktBuchung);
                    AktBuchung.Positionen.Clear();
                    PositionenListe.Clear();
                    KassenbuchungPositionExtended hinzuposition = null;
                    foreach (var posi in posis)
                    {
                        if (posi.Position == position.Position) hinzuposition = posi;
                        if (posi.Menge > 0) AktBuchungPoslistenAdd(posi);
                    }
                    // A new position arrives with Position -1, so the last list entry is taken and
                    // numbered by the count. With 4 positions after adding, it gets Position 4.
                    if (hinzuposition == null && position.Position == -1)
                    {
                        hinzuposition = AktBuchung.Positionen.LastOrDefault();
                        if (hinzuposition != null) hinzuposition.Position = AktBuchung.Positionen.Count();
                    }
                    KeinePositionSichtbar = !AktBuchung.Positionen.Any();

                    var datahin = new BackgroundWorker();
                    datahin.DoWork += (geber, info) =>
                        {
                            if (hinzuposition == null) return;
                            // The save runs off the UI thread, and the worker polls until the
                            // position has a database ID before the completion logs and displays
                            // it.
                            hinzuposition.UpdateInsert(AktBuchung.ID);
                            while (hinzuposition.ID < 1) Thread.Sleep(150);
                        };
                    datahin.RunWorkerCompleted += (geber, info) =>
                        {
                            RegKasseRechner.BerechneAktuelleKassenbuchung(this);
                            if (hinzuposition == null)
                            {
                                PosEditLaeuft = false;
                                return;
                            }
                            RegKasseInstance.SetzeZuletztHinzugefuegtePosition(hinzuposition);
                            LoggereintragArtikelEdit(hinzuposition);
                            // The quantity after the edit is compared with the one before it. For
                            // example, 2 before and 1 after shows ProductWeg, 1 before and 3 after
                            // shows ProductHin, and an unchanged quantity sends nothing to the
                            // customer display.
                            _anzahlDanach = position.Menge;
                            if (_anzahlDavor != _anzahlDanach)
                            {
                                RegKasseInstance.CustomerDisplaySendTyp ctype = _anzahlDavor > _anzahlDanach ? RegKasseInstance.CustomerDisplaySendTyp.ProductWeg : RegKasseInstance.CustomerDisplaySendTyp.ProductHin;
                                RegKasseInstance.Kundenanzeige(ctype, AktBuchung.OffenerBetrag);
                            }
                            PosEditLaeuft = false;
                        };
                    datahin.RunWorkerAsync();
                };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Waits for running saves and position edits, then claims PosEditLaeuft. The position is
        /// looked up before RegKasseInstance removes it, so it can still be saved and logged. Both
        /// lists are rebuilt from the returned positions.
        /// </summary>
        public void PositionEntfernen(int pos)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (sender, args) =>
            {
                while (AktSpeichernLaeuft || PosEditLaeuft)
                {
                    Thread.Sleep(150);
                }

                PosEditLaeuft = true;
            };
            bw.RunWorkerCompleted += (sender, args) =>
                {
                    var entfernenposition = AktBuchung.Positionen.FirstOrDefault(x => x.Position == pos);
                    var posis = RegKasseInstance.PositionEntfernen(pos, AktBuchung);
                    AktBuchung.Positionen.Clear();
                    PositionenListe.Clear();
                    foreach (var posi in posis)
                    {
                        AktBuchungPoslistenAdd(posi);
                    }
                    KeinePositionSichtbar = !AktBuchung.Positionen.Any();

                    var datahin = new BackgroundWorker();
                    datahin.DoWork += (geber, info) =>
                        {
                            if (entfernenposition == null) return;
                            // A position whose quantity was 1 or less gets position number -1
                            // before it is written.
                            if (entfernenposition.Menge <= 1) entfernenposition.Position = -1;
                            entfernenposition.UpdateInsert(AktBuchung.ID);
                        };
                    datahin.RunWorkerCompleted += (geber, info) =>
                        {
                            RegKasseRechner.BerechneAktuelleKassenbuchung(this);
                            PosEditLaeuft = false;
                        };
                    datahin.RunWorkerAsync();

                    // The customer display and the "Menge-1" log entry happen right away, without
                    // waiting for the database write above.
                    RegKasseInstance.Kundenanzeige(RegKasseInstance.CustomerDisplaySendTyp.ProductWeg, AktBuchung.OffenerBetrag);
                    RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(RegKasseLogger.LogTatDetail.Artikel, entfernenposition, null, RegKasseLogger.LogTat.Del, "Menge-1");
                };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Recalculates the position's values and appends it to the booking and to the bound list,
        /// keeping both in the same order. EntferneId0Positionen relies on that when it removes by
        /// index.
        /// </summary>
        private void AktBuchungPoslistenAdd(KassenbuchungPositionExtended position)
        {
            position.AktualisiereWerte(false, true);
            AktBuchung.Positionen.Add(position);
            PositionenListe.Add(position);
        }

        /// <summary>
        /// Stops silently when the position number is not found. The quantity before the edit is
        /// kept for the customer display comparison after saving.
        /// </summary>
        public void PositionEditieren(int pos)
        {
            var posext = RegKasseInstance.PositionErhalten(pos, AktBuchung);
            if (posext == null) return;
            _anzahlDavor = posext.Menge;
            _positionUebergabe = posext;
            PopUpOeffnenExecute("PositionEdit");
        }

        /// <summary>
        /// While a copy runs, every other overlay request is ignored. The overlay is visible for
        /// any view but Keine. Each listed view switches exactly one group of buttons on, e.g.
        /// Zahlung shows payment and cancel. Keine and views not listed leave the button flags as
        /// they were. The text is replaced in every accepted call.
        /// </summary>
        private void AusgrauenAnsichtWechseln(PopupAnsicht ansicht, string ausgrauentext = "")
        {
            if (KopierenInLaeuft && ansicht != PopupAnsicht.KopierenInLaeuft) return;
            AusgrauenSichtbar = ansicht != PopupAnsicht.Keine;
            switch (ansicht)
            {
                case PopupAnsicht.Zahlung:
                    AusgrauenZahlungSichtbar = true;
                    AusgrauenAbbrechenSichtbar = true;
                    AusgrauenJournalSichtbar = false;
                    AusgrauenMitarbeiterSichtbar = false;
                    AusgrauenLadenSichtbar = false;
                    AusgrauenOkaySichtbar = false;
                    break;
                case PopupAnsicht.Angezahlt:
                    AusgrauenZahlungSichtbar = true;
                    AusgrauenAbbrechenSichtbar = false;
                    AusgrauenJournalSichtbar = false;
                    AusgrauenMitarbeiterSichtbar = false;
                    AusgrauenLadenSichtbar = false;
                    AusgrauenOkaySichtbar = false;
                    break;
                case PopupAnsicht.TagAbgeschlossen:
                    AusgrauenZahlungSichtbar = false;
                    AusgrauenAbbrechenSichtbar = false;
                    AusgrauenJournalSichtbar = true;
                    AusgrauenMitarbeiterSichtbar = true;
                    AusgrauenLadenSichtbar = false;
                    AusgrauenOkaySichtbar = false;
                    break;
                case PopupAnsicht.Bestaetigen:
                    AusgrauenZahlungSichtbar = false;
                    AusgrauenAbbrechenSichtbar = false;
                    AusgrauenJournalSichtbar = false;
                    AusgrauenMitarbeiterSichtbar = false;
                    AusgrauenLadenSichtbar = false;
                    AusgrauenOkaySichtbar = true;
                    break;
                case PopupAnsicht.ZahlungBar:
                case PopupAnsicht.ZahlungEcKarte:
                case PopupAnsicht.ZahlungGutschein:
                case PopupAnsicht.Bezahlt:
                case PopupAnsicht.Test:
                case PopupAnsicht.Storno:
                case PopupAnsicht.AusgrauenLaden:
                    AusgrauenZahlungSichtbar = false;
                    AusgrauenAbbrechenSichtbar = false;
                    AusgrauenJournalSichtbar = false;
                    AusgrauenMitarbeiterSichtbar = false;
                    AusgrauenLadenSichtbar = true;
                    AusgrauenOkaySichtbar = false;
                    break;
            }
            AusgrauenText = ausgrauentext;
        }

        /// <summary>
        /// A booking keeps its register once assigned, while the employee is always overwritten
        /// with the current one. If the employee may still open today's day, the day record is
        /// created and the employee's info reloaded, so the booking gets that day. With no day at
        /// all, the booking's day is left unchanged.
        /// </summary>
        private void AktBuchungSetzeKassaUndMitarbeiterUndTag()
        {
            if (AktBuchung.AktKassenkassa == null) AktBuchung.AktKassenkassa = AktKassenkassa;
            AktBuchung.GewaehlterEmployee = AktEmployee;
            AktEmployee.AktualisiereKassenInfos();
            if (AktEmployee.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteErstellbar)
            {
                RegKasseInstance.DbKassentagErstellen(AktBuchung.AktKassenkassa, AktEmployee);
                AktEmployee.AktualisiereKassenInfos();
            }
            AktKassentag = AktEmployee.RegKaKassaTag;
            if (AktKassentag == null) return;
            AktBuchung.AktKassentag = AktKassentag;
        }

        /// <summary>
        /// Numbers are drawn only once per booking, so a booking first paid in part and later paid
        /// in full keeps the number from its first payment.
        /// </summary>
        private void AktBuchungNummer()
        {
            if (String.IsNullOrEmpty(AktBuchung.Buchungnummer))
            {
                AktBuchung.Buchungnummer = RegKasseInstance.NaechstenummerHochzaehlen(AktBuchung.IdKassenkassa, false);
            }
        }

        /// <summary>
        /// Only Bezahlt and Test print a bon. The ID is captured now because by the time the save
        /// finishes, AktBuchung already points at the next booking. This runs inside the save
        /// worker while AktSpeichernLaeuft is true, so printing waits until that save's completion
        /// clears the flag.
        /// </summary>
        private void AktBuchungDrucken(SpeicherArt speicherart)
        {
            switch (speicherart)
            {
                case SpeicherArt.Bezahlt:
                case SpeicherArt.Test:
                    var idb = AktBuchung.ID;
                    var drbon = new BackgroundWorker();
                    drbon.DoWork += (sender, args) =>
                    {
                        while (AktSpeichernLaeuft) Thread.Sleep(150);
                    };
                    drbon.RunWorkerCompleted += (sender, args) => RegKasseInstance.RegKasseBondruck(idb, true, false);
                    drbon.RunWorkerAsync();
                    break;
            }
        }

        public void AktualisiereHeader()
        {
            if (AktBuchung == null) return;
            AktBuchung.AktualisiereHeader();
            OnPropertyChanged("AktHeader");
        }

        /// <summary>
        /// Totals are recalculated synchronously first, and Keine stops there. Whether the booking
        /// is new is read before saving, to decide the "Add" log entry. The worker then waits for
        /// any other save and claims AktSpeichernLaeuft.
        /// </summary>
        private void BuchungSpeichern(SpeicherArt speicherart)
        {
            RegKasseRechner.BerechneAktuelleKassenbuchung(this);
            if (speicherart == SpeicherArt.Keine) return;
            var neuebuchung = AktBuchung != null && AktBuchung.BuchungStatus == RegKasseStatus.Erstellt;
            var buchungsp = new BackgroundWorker();
            buchungsp.DoWork += (sender, args) =>
            {
                while (AktSpeichernLaeuft) Thread.Sleep(150);
                AktSpeichernLaeuft = true;
                AktBuchungSetzeKassaUndMitarbeiterUndTag();
                // Zahlung is resolved from the amounts. For example, with a gross total of 50, an
                // open amount of 0 gives Bezahlt, 20 gives Anzahlt, and 50 gives Keine, which
                // saves without a status change.
                if (speicherart == SpeicherArt.Zahlung) speicherart = AktBuchung.OffenerBetrag == 0 ? SpeicherArt.Bezahlt : AktBuchung.OffenerBetrag < AktBuchung.SummeBrutto ? SpeicherArt.Anzahlt : SpeicherArt.Keine;
                switch (speicherart)
                {
                    case SpeicherArt.Anzahlt:
                        AusgrauenAnsichtWechseln(PopupAnsicht.Angezahlt, "Kassenbeleg wird angezahlt!");
                        AktBuchung.BuchungStatus = RegKasseStatus.Angezahlt;
                        AktBuchungNummer();
                        break;
                    case SpeicherArt.Bezahlt:
                        AusgrauenAnsichtWechseln(PopupAnsicht.Bezahlt, "Kassenbeleg wird gedruckt!");
                        AktBuchung.BuchungStatus = RegKasseStatus.Bezahlt;
                        AktBuchungNummer();
                        break;
                    case SpeicherArt.Test:
                        AusgrauenAnsichtWechseln(PopupAnsicht.Test, "Kassenbeleg wird zum Testeintrag!");
                        AktTyp = RegKasseTyp.Test;
                        AktBuchung.BuchungTyp = RegKasseTyp.Test;
                        AktBuchungNummer();
                        RegKasseLogger.Buchung(AktBuchung, AktEmployee).Del(RegKasseLogger.LogTatDetail.Test);
                        break;
                    case SpeicherArt.Storno:
                        AusgrauenAnsichtWechseln(PopupAnsicht.Storno, "Kassenbeleg wird storniert!");
                        AktTyp = RegKasseTyp.Storniert;
                        AktBuchung.BuchungTyp = RegKasseTyp.Storniert;
                        RegKasseLogger.Buchung(AktBuchung, AktEmployee).Del(RegKasseLogger.LogTatDetail.Storno);
                        break;
                    case SpeicherArt.IdHolen:
                        AusgrauenAnsichtWechseln(PopupAnsicht.AusgrauenLaden, "Kassenbeleg wird bearbeitet!");
                        AktTyp = RegKasseTyp.Beleg;
                        AktBuchung.BuchungTyp = RegKasseTyp.Beleg;
                        break;
                    case SpeicherArt.Parken:
                        AusgrauenAnsichtWechseln(PopupAnsicht.AusgrauenLaden, "Kassenbeleg wird geparkt!");
                        break;
                }
                // The second argument is true when the booking has no date yet or is being paid,
                // in part or in full.
                DbModel.DAL.Kassenbuchung.UpdateInsert(AktBuchung, AktBuchung.Datum == null || speicherart == SpeicherArt.Anzahlt || speicherart == SpeicherArt.Bezahlt);

                // Without a database ID nothing further can be linked to the booking, so the
                // failure is logged, reported and the application is shut down.
                if (AktBuchung.ID < 1)
                {
                    Logger.Error("Buchung speichern fehlgeschlagen!");
                    Handler.HandleException("Buchung speichern fehlgeschlagen!");
                    App.Shutdown(true);
                    return;
                }

                if (neuebuchung) RegKasseLogger.Buchung(AktBuchung, AktEmployee).Add();

                AktBuchungDrucken(speicherart);

                // Positions and VAT lines are written only when the booking is finished as
                // Bezahlt, Storno or Test. Stock moves only for Bezahlt, and only for saved
                // positions whose product has UseStock. For example, a stock of 10 with quantity 2
                // leaves 8. Failures in positions and in VAT are reported separately and do not
                // stop the save.
                if (speicherart == SpeicherArt.Storno || speicherart == SpeicherArt.Test || speicherart == SpeicherArt.Bezahlt)
                {
                    try
                    {
                        foreach (var p in PositionenListe)
                        {
                            p.UpdateInsert(AktBuchung.ID);
                            if (speicherart != SpeicherArt.Storno && speicherart != SpeicherArt.Test && speicherart != SpeicherArt.Parken && p.ID > 0 && p.Produkt != null && p.Produkt.UseStock)
                            {
                                var movement = new ProductMovement(p.Produkt.ID, AktEmployee.VollerName, AktBuchung.ID, p.Menge, false)
                                {
                                    Comment = "Registrierkasse: Beleg Nr.: " + AktBuchung.Buchungnummer
                                };
                                DbModel.DAL.ProductMovement.UpdateInsertDelete(movement);
                                StaticTables.ProductMovements.Collection.Add(movement);
                                p.Produkt.StockTot -= p.Menge;
                                DbModel.DAL.Product.UpdateInsertDelete(p.Produkt, false, false);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Positionen speichern fehlgeschlagen! " + e);
                        Handler.HandleException("Positionen speichern fehlgeschlagen!", e);
                    }
                    try
                    {
                        foreach (var m in AktBuchung.MwstListe)
                        {
                            DbModel.DAL.KassenbuchungMwst.UpdateInsert(new KassenbuchungMwst(AktBuchung.ID, m.MwstSatz, m.MwstBetrag, m.NettoBetrag, m.BruttoBetrag));
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Mehrwertsteuern speichern fehlgeschlagen! " + e);
                        Handler.HandleException("Mehrwertsteuern speichern fehlgeschlagen!", e);
                    }
                }
            };
            // Runs when the save worker ends. All cached tables except for IdHolen saves are
            // refreshed so lists and stock match the database. Bezahlt, Storno and Test remove the
            // booking from the list and open a fresh one, while Parken keeps it in the list.
            // AktSpeichernLaeuft is cleared on both the normal and the failure path, otherwise
            // every waiting worker would hang.
            buchungsp.RunWorkerCompleted += (sender, args) =>
            {
                try
                {
                    if (speicherart != SpeicherArt.IdHolen)
                    {
                        StaticTables.Kassenbuchungen.Refresh(RefreshArt.NurNeues);
                        StaticTables.KassenbuchungPositionen.Refresh(RefreshArt.NurNeues);
                        StaticTables.KassenbuchungMwsteuern.Refresh(RefreshArt.NurNeues);
                        StaticTables.Products.Refresh(RefreshArt.Standard);
                        StaticTables.ProductMovements.Refresh(RefreshArt.Standard);
                    }
                    switch (speicherart)
                    {
                        case SpeicherArt.Anzahlt:
                            AusgrauenAnsichtWechseln(PopupAnsicht.Angezahlt, ErhalteOffenerBetragString());
                            break;
                        case SpeicherArt.Bezahlt:
                        case SpeicherArt.Storno:
                        case SpeicherArt.Test:
                        case SpeicherArt.Parken:
                            if (speicherart == SpeicherArt.Parken) AktBuchungAmParken = false;
                            AusgrauenAnsichtWechseln(PopupAnsicht.Keine);
                            // Only parking keeps the current booking in BuchungsParkhaus. The
                            // other cases drop it, since it is finished.
                            ErstelleNeueKassenbuchung(speicherart != SpeicherArt.Parken, AktEmployee);
                            break;
                        default:
                            AusgrauenAnsichtWechseln(PopupAnsicht.Keine, "");
                            break;
                    }
                    if (AktBuchung != null) AktStatus = AktBuchung.BuchungStatus;
                    AktSpeichernLaeuft = false;
                }
                catch (Exception e)
                {
                    AktSpeichernLaeuft = false;
                    AusgrauenAnsichtWechseln(PopupAnsicht.Keine);
                    Logger.Error("Buchung-Speichern Abschließen fehlgeschlagen! " + e);
                    Handler.HandleException("Buchung-Speichern Abschließen fehlgeschlagen!", e);
                }
            };
            buchungsp.RunWorkerAsync();
        }

        /// <summary>
        /// Optionally drops the booking at the current index. It then waits until employees are
        /// loaded and selects a booking that has no database ID yet, or appends a new one. For
        /// example, with [A, B] where B was just paid, B is removed, and since A is saved a new
        /// booking is appended and selected at index 1.
        /// </summary>
        private void ErstelleNeueKassenbuchung(bool entferneakt = false, Employee employee = null)
        {
            if (entferneakt) BuchungsParkhaus.RemoveAt(AktBuchungIndex);
            var neuebunch = new BackgroundWorker();
            neuebunch.DoWork += (sender, args) =>
            {
                while (EmployeesLaden) Thread.Sleep(150);
            };
            neuebunch.RunWorkerCompleted += (sender, args) =>
                {
                    var leerebuchung = BuchungsParkhaus.FirstOrDefault(x => x.ID < 1);
                    if (leerebuchung != null) AktBuchungIndex = BuchungsParkhaus.IndexOf(leerebuchung);
                    else
                    {
                        BuchungsParkhaus.Add(new KassenbuchungExtended());
                        AktBuchungIndex = BuchungsParkhaus.Count() - 1;
                    }
                    OnPropertyChanged("AnzahlGeparkte");
                };
            neuebunch.RunWorkerAsync();
        }

        /// <summary>
        /// Copies the booking into the display fields and the bound position list, then
        /// recalculates. Assigning AktZusatztext writes the same text back to the booking. An
        /// Angezahlt booking opens the payment overlay with its open amount, but only after the
        /// first load of open bookings.
        /// </summary>
        private void SetzeAktuelleKassenbuchung()
        {
            if (AktBuchung == null) return;

            PositionenListe.Clear();

            AktKunde = AktBuchung.GewaehlterKunde;
            AktZusatztext = AktBuchung.Text;
            AktSummeNettoText = string.Format("{0:c}", AktBuchung.SummeNetto);
            AktSummeBruttoText = string.Format("{0:c}", AktBuchung.SummeBrutto);
            AktStatus = AktBuchung.BuchungStatus;
            AktTyp = AktBuchung.BuchungTyp;

            foreach (var p in AktBuchung.Positionen)
            {
                PositionenListe.Add(p);
            }
            KeinePositionSichtbar = !PositionenListe.Any();

            RegKasseRechner.BerechneAktuelleKassenbuchung(this);
            if (_anzahlungscheck && AktBuchung.BuchungStatus == RegKasseStatus.Angezahlt) PopUpOeffnenExecute("Angezahlt");
        }

        /// <summary>
        /// euro true sets a Euro discount, false a percent discount, and null treats the amount as
        /// a target total. With kopin, the copy's target is used in place of the keypad value and
        /// no popup result is needed. Saving and logging follow only for a real change and outside
        /// a copy. The copy flag is always cleared at the end, which releases KopierenInBon.
        /// </summary>
        private void SetzeBuchungsrabatt(bool? euro, decimal? kopin = null)
        {
            decimal? betrag = PopupController.ZiffernblockZahl;
            if (kopin != null) { RegKasseRechner.BerechneAktuelleKassenbuchung(this); betrag = kopin; }
            else if (PopupController.PopupErgebnis != true) return;
            bool geaendert;
            if (euro != null)
            {
                if (euro.Value)
                {
                    geaendert = AktBuchung.RabattEuro != betrag;
                    AktBuchung.RabattEuro = betrag;
                }
                else
                {
                    geaendert = AktBuchung.RabattProzent != betrag;
                    AktBuchung.RabattProzent = betrag;
                }
            }
            else
            {
                // For a target total, both discounts are cleared, the open amount is recalculated
                // and the difference becomes the Euro discount. For example, an open amount of 105
                // and a target of 100 give RabattEuro 5. A target not below the open amount, or no
                // target, changes nothing.
                geaendert = betrag < AktBuchung.OffenerBetrag;
                if (geaendert)
                {
                    if (AktBuchung.RabattEuro != null) AktBuchung.RabattEuro = null;
                    if (AktBuchung.RabattProzent != null) AktBuchung.RabattProzent = null;
                    RegKasseRechner.BerechneAktuelleKassenbuchung(AktBuchung);
                    AktBuchung.RabattEuro = AktBuchung.OffenerBetrag - betrag;
                }
            }
            if (geaendert && !KopierenInRabattSetzenLaeuft)
            {
                BuchungSpeichern(SpeicherArt.IdHolen);
                LoggereintragRabatt(euro, betrag);
            }
            KopierenInRabattSetzenLaeuft = false;
        }

        /// <summary>
        /// Shows the name dialog and waits in the background until it reports a result. Only a true
        /// result stores the new name and saves the booking.
        /// </summary>
        public void BezeichnungAendern()
        {
            BezeichnungController.BezeichnungAendernStarten(AktBuchung.Header);
            BezeichnungControllerSichtbar = true;
            var bezeichner = new BackgroundWorker();
            bezeichner.DoWork += (sender, args) =>
            {
                while (BezeichnungController.Ergebnis == null) Thread.Sleep(150);
            };
            bezeichner.RunWorkerCompleted += (sender, args) =>
                {
                    BezeichnungControllerSichtbar = false;
                    if (BezeichnungController.Ergebnis == null || !BezeichnungController.Ergebnis.Value) return;
                    AktBuchung.Bezeichnung = BezeichnungController.Bezeichnung;
                    BuchungSpeichern(SpeicherArt.IdHolen);
                };
            bezeichner.RunWorkerAsync();
        }

        /// <summary>
        /// Static entry point to send a document to the register. Surcharges and discounts of the
        /// document are not copied, so the user confirms first. Shipping becomes a net product with
        /// ID 0 when its net amount is above zero. The extra text is converted from RTF to plain
        /// text and cut to at most 253 characters, e.g. 300 characters keep the first 253; if the
        /// conversion fails, no text is copied.
        /// </summary>
        public static void KopierenInVorbereiter(Dokument dokument)
        {
            if (dokument == null) return;
            if (dokument.ZuschlagNetto > 0 || dokument.RabattNetto > 0)
            {
                if (MessageBox.Show("Ab-, Zuschläge werden nicht übernommen.\nWollen Sie fortfahren?", "Frage", MessageBoxButton.YesNo) ==
              MessageBoxResult.No) return;
            }
            var versand = dokument.VersandkostenNetto <= 0 ? null : new Product
            {
                Name = dokument.VersandkostenName,
                ID = 0,
                VAT = dokument.VersandkostenMwStProzent,
                IsBrutto = false,
                SalesPrice = dokument.VersandkostenNetto,
                Category = string.Empty,
                CodeNr = new NumberString(string.Empty),
            };
            var text = string.IsNullOrEmpty(dokument.ExtraText) ? string.Empty : (string)dokument.ExtraText.Clone();
            int textlaenge;
            try
            {
                text = (string)new RtfToTextConverter().Convert(text, null, true, null);
                textlaenge = text.Length > 253 ? 253 : text.Length;
                text = text.Substring(0, textlaenge);
            }
            catch
            {
                text = string.Empty;
            }
            // The document's gross total is passed as the discount target, so the register total
            // is brought down to the document's total after the positions are added.
            KopierenInBuchung(StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter,
                              new List<DokumentPosition>(dokument.Positionen),
                              versand,
                              dokument.SummeBrutto,
                              dokument.ID_Customer,
                              text,
                              null);
        }

        /// <summary>
        /// Stops with a message when the document has no positions or the employee has no register.
        /// Otherwise it opens the register view and starts the copy on its view model.
        /// KopierenInBon sets KopierenInLaeuft synchronously, so the wait below cannot finish
        /// before the copy has started. The optional delegate runs once the copy is done.
        /// </summary>
        private static void KopierenInBuchung(Employee employee, List<DokumentPosition> positionen, Product versand, decimal? rabattziel, int idkunde, string text, Delegate funktion)
        {
            if (!positionen.Any())
            {
                MessageBox.Show("Das gewählte Dokument enthält keine Positionen. Vorgang wurde abgebrochen!");
                return;
            }
            employee.AktualisiereKassenInfos();
            if (employee.RegKaKassa == null)
            {
                MessageBox.Show("Der aktuell angemeldete Mitarbeiter hat keine zugewiesene Registrierkasse.");
                return;
            }
            ContentView.Instance.KassenViewOeffnen();
            var kvvm = ContentView.Instance.OffeneKassenView.KvvmInstance;
            kvvm.KopierenInBon(employee, positionen, versand, idkunde, text, rabattziel);
            var bwold = new BackgroundWorker();
            bwold.DoWork += (s, a) =>
            {
                while (kvvm.KopierenInLaeuft) Thread.Sleep(150);
            };
            bwold.RunWorkerCompleted += (s, a) =>
            {
                if (funktion != null) funktion.DynamicInvoke();
            };
            bwold.RunWorkerAsync();
        }

        /// <summary>
        /// Copies step by step on a background thread. Each step is handed to the UI thread and
        /// then waited for through the flags: park a started booking, add the positions, set the
        /// cashier, the extra text, the customer and the discount, then save. The three KopierenIn
        /// flags are set before the worker starts, so their wait loops cannot pass early.
        /// </summary>
        private void KopierenInBon(Employee employee, List<DokumentPosition> positionen, Product versand, int idkunde, string text, decimal? rabattziel)
        {
            KopierenInLaeuft = true;
            KopierenInPosHinzuLaeuft = true;
            KopierenInKundeSetzenLaeuft = true;

            var krbw = new BackgroundWorker();
            krbw.DoWork += (s, a) =>
            {
                // Schleife Start
                while (ProdukteLaden || AktBuchung == null || AktSpeichernLaeuft) Thread.Sleep(200);
                // A booking that has already been changed is parked, so the document lands in a
                // fresh, unsaved booking selected by ErstelleNeueKassenbuchung.
                if (AktBuchung.BuchungStatus != RegKasseStatus.Erstellt)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(delegate {  TestAbbruchExecute("Parken"); });
                }
                // Without this pause, the next loop could check the flags before the parking save
                // has set AktSpeichernLaeuft.
                Thread.Sleep(200);
                while (AktBuchung == null || AktBuchungAmParken || AktSpeichernLaeuft) Thread.Sleep(200);

                // Document positions keep their PosIndex order. Each becomes a gross-price product
                // with the document's unit price (0 if none), the product's category or else the
                // article name, and a discount only when it is above zero.
                var kbextlist = positionen.OrderBy(x => x.PosIndex).Select(position =>
                {
                    var hier = new Product() 
                                   { Name = position.Artikelname, 
                                     ID = position.ID_Product,
                                     VAT = position.MwStProzent, 
                                     IsBrutto = true, 
                                     SalesPrice = position.EinzelpreisBrutto ?? 0, 
                                     Category = position.Product != null && !string.IsNullOrEmpty(position.Product.Category)? position.Product.Category : position.Artikelname, 
                                     CodeNr = new NumberString(position.Artikelnummer) };

                    return new KassenbuchungPositionExtended(hier, position.Menge, position.RabattProzent > 0 ? position.RabattProzent : (decimal?)null);
                }).ToList();
                // Shipping is added as one unit with a discount of 0.
                if (versand != null) kbextlist.Add(new KassenbuchungPositionExtended(versand, 1, 0));
                System.Windows.Application.Current.Dispatcher.Invoke(delegate { KopierenInPosHinzu(kbextlist); });
                while (KopierenInPosHinzuLaeuft) Thread.Sleep(200);

                // Setting the cashier can switch the register, so the next wait also covers
                // AktKassaAmSetzen.
                System.Windows.Application.Current.Dispatcher.Invoke(delegate { AktEmployee = employee; });
                while (AktBuchung == null || AktBuchungAmParken || AktSpeichernLaeuft || AktKassaAmSetzen) Thread.Sleep(200);

                if (!String.IsNullOrEmpty(text))
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(delegate
                    {
                        AktZusatztext = text;
                        ZusatztxtResultExecute(true);
                    });
                    while (AktBuchung == null || AktBuchungAmParken || AktSpeichernLaeuft || AktKassaAmSetzen) Thread.Sleep(200);
                }
                if (idkunde > 0)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(delegate { KopierenInKundeSetzen(idkunde); });
                    while (AktBuchung == null || AktBuchungAmParken || AktSpeichernLaeuft || AktKassaAmSetzen || KopierenInKundeSetzenLaeuft) Thread.Sleep(200);
                }
                // The flag is set before handing the call to the UI thread. SetzeBuchungsrabatt
                // skips its own save and clears it, and the save follows explicitly on the next
                // line.
                KopierenInRabattSetzenLaeuft = true;
                System.Windows.Application.Current.Dispatcher.Invoke(delegate { SetzeBuchungsrabatt(null, rabattziel); });
                while (KopierenInRabattSetzenLaeuft) Thread.Sleep(200);
                System.Windows.Application.Current.Dispatcher.Invoke(delegate { BuchungSpeichern(SpeicherArt.IdHolen); });
                // Schleife Ende
                Thread.Sleep(200);
                while (AktBuchung == null || AktBuchungAmParken || AktSpeichernLaeuft || AktKassaAmSetzen) Thread.Sleep(200);
            };
            krbw.RunWorkerCompleted += (s, a) =>
            {
                KopierenInLaeuft = false;
            };
            krbw.RunWorkerAsync();
        }

        /// <summary>
        /// Waits once for the booking ID and free edits, then adds every position in order on the
        /// UI thread, rebuilding the lists after each. Each position is saved by its own worker,
        /// given its 1-based index. The worker whose index equals the list length clears
        /// KopierenInPosHinzuLaeuft, so 3 positions are finished when worker 3 completes.
        /// </summary>
        private void KopierenInPosHinzu(List<KassenbuchungPositionExtended> positionen)
        {
            if (AktBuchung.ID < 1)
            {
                BuchungSpeichern(SpeicherArt.IdHolen);
            }
            var bw = new BackgroundWorker();
            bw.DoWork += (sender, args) =>
            {
                while (AktSpeichernLaeuft || AktBuchung.ID < 1 || PosEditLaeuft)
                {
                    Thread.Sleep(150);
                }

                PosEditLaeuft = true;
            };
            bw.RunWorkerCompleted += (sender, args) =>
            {
                var anzahl = positionen.Count();
                var count = 0;
                List<KassenbuchungPositionExtended> posis;
                foreach (var position in positionen)
                {
                    count++;
                    posis = RegKasseInstance.PositionHinzufuegen(position, AktBuchung);
                    AktBuchung.Positionen.Clear();
                    PositionenListe.Clear();
                    KassenbuchungPositionExtended hinzuposition = null;
                    foreach (var posi in posis)
                    {
                        if (posi.Position == position.Position) hinzuposition = posi;
                        if (posi.Menge > 0) AktBuchungPoslistenAdd(posi);
                    }
                    if (hinzuposition == null && position.Position == -1)
                    {
                        hinzuposition = AktBuchung.Positionen.LastOrDefault();
                        if (hinzuposition != null) hinzuposition.Position = AktBuchung.Positionen.Count();
                    }
                    KeinePositionSichtbar = !AktBuchung.Positionen.Any();

                    var datahin = new BackgroundWorker();
                    datahin.DoWork += (geber, info) =>
                    {
                        if (hinzuposition == null) return;
                        hinzuposition.UpdateInsert(AktBuchung.ID);
                        while (hinzuposition.ID < 1) Thread.Sleep(150);
                        // Passes the worker's index through to the completion, which compares it
                        // with the position count.
                        info.Result = (int)info.Argument;
                    };
                    datahin.RunWorkerCompleted += (geber, info) =>
                    {
                        RegKasseRechner.BerechneAktuelleKassenbuchung(this);
                        if (hinzuposition == null)
                        {
                            PosEditLaeuft = false;
                            return;
                        }
                        LoggereintragArtikelEdit(hinzuposition);
                        if (anzahl == (int)info.Result) KopierenInPosHinzuLaeuft = false;
                        PosEditLaeuft = false;
                    };
                    datahin.RunWorkerAsync(count);
                }
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// An id of zero or less, or one not found in the Customers table, clears the copy flag at
        /// once. Otherwise the customer is applied without a dialog, and
        /// NeuenKundenSetzenUndSpezifischerPreis clears the flag.
        /// </summary>
        private void KopierenInKundeSetzen(int idkunde)
        {
            if (idkunde <= 0)
            {
                KopierenInKundeSetzenLaeuft = false;
                return;
            }
            var kundeneu = StaticTables.Customers.Collection.FirstOrDefault(x => x.ID == idkunde);
            if (kundeneu == null)
            {
                KopierenInKundeSetzenLaeuft = false;
                return;
            }
            AktKunde = new RegKasseKunde(kundeneu);
            NeuenKundenSetzenUndSpezifischerPreis(false);
        }

        /// <summary>
        /// A register change is detected when the employee's register differs from the current one.
        /// This includes one of the two being null, but not both; with no employee, no change is
        /// detected. For example, register 3 to register 5, or none to 5, counts as a change. On a
        /// change, a started booking is parked first, and the worker waits for that before
        /// assigning register, day and title.
        /// </summary>
        public void SetzeAktKassenkassa()
        {
            AktKassaAmSetzen = true;
            if (AktEmployee != null) AktEmployee.AktualisiereKassenInfos();
            var kassenwechsel = AktEmployee != null &&
                                AktEmployee.RegKaKassa != null &&
                                AktKassenkassa != null &&
                                AktKassenkassa.ID != AktEmployee.RegKaKassa.ID ||
                                AktEmployee != null &&
                                AktEmployee.RegKaKassa != null &&
                                AktKassenkassa == null ||
                                AktEmployee != null &&
                                AktEmployee.RegKaKassa == null &&
                                AktKassenkassa != null;
            var hatparken = kassenwechsel && AktBuchung != null && AktBuchung.BuchungStatus != RegKasseStatus.Erstellt;
            if (hatparken) TestAbbruchExecute("Parken");
            var bwa = new BackgroundWorker();
            bwa.DoWork += (s, a) =>
            {
                while (AktBuchungAmParken) Thread.Sleep(150);
            };
            bwa.RunWorkerCompleted += (s, a) =>
            {
                AktKassenkassa = AktEmployee == null ? null : AktEmployee.RegKaKassa;
                AktKassentag = AktEmployee == null ? null : AktEmployee.RegKaKassaTag;
                var kassenname = AktKassenkassa == null ? "Kassa: Unbekannt" : "Kassa: " + AktKassenkassa.Bezeichnung;
                var employeename = AktEmployee == null ? "(Kassier: Unbekannt)" : "(Kassier: " + AktEmployee.VollerName + ")";
                var kasseemp = string.Format(" - {0} {1}", kassenname, employeename);
                var version = " - " + Strings.VERSION + " " + Assembly.GetEntryAssembly().GetName().Version.Major + "." + Assembly.GetEntryAssembly().GetName().Version.Minor + "." + Assembly.GetEntryAssembly().GetName().Version.Build;
                // The version (major.minor.build of the entry assembly) is shown only when IsKbo3
                // is off and the register was started on its own. The register name and cashier
                // follow, with "Unbekannt" for missing ones.
                Fenstertitel = Strings.REGISTRIERKASSE + (CommonCode.IsKbo3 || !StartInitModel.RegistrierKasseStarten ? string.Empty : version) + kasseemp;
                TagIstAbgeschlossen = AktEmployee != null && AktEmployee.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteAbgeschlossen;
                // Open bookings are reloaded only on a real register change. AktKassaAmSetzen is
                // cleared after the reload, so anyone waiting sees the new list.
                if (kassenwechsel) LadeOffeneBuchungenFuerKassenkassa();
                AktKassaAmSetzen = false;
            };
            bwa.RunWorkerAsync();
        }

        /// <summary>
        /// Every command below reports CanExecute as true; the Execute methods check their
        /// parameters themselves.
        /// </summary>
        private void CommandsLaden()
        {
            JournalCommand = new RelayCommand(JournalExecute, JournalCanExecute);
            KundeOeffnenCommand = new RelayCommand(KundeOeffnenExecute, KundeOeffnenCanExecute);
            ZusatztextCommand = new RelayCommand(ZusatztextExecute, ZusatztextCanExecute);
            KundeResultCommand = new RelayCommand(KundeResultExecute, KundeResultCanExecute);
            ZusatztxtResultCommand = new RelayCommand(ZusatztxtResultExecute, ZusatztxtResultCanExecute);
            PositionEntfCommand = new RelayCommand(PositionEntfExecute, PositionEntfCanExecute);
            PositionEditCommand = new RelayCommand(PositionEditExecute, PositionEditCanExecute);
            TestAbbruchCommand = new RelayCommand(TestAbbruchExecute, TestAbbruchCanExecute);
            PreisabfrageCommand = new RelayCommand(PreisabfrageExecute, PreisabfrageCanExecute);
            PopUpOeffnenCommand = new RelayCommand(PopUpOeffnenExecute, PopUpOeffnenCanExecute);
            FrageCommand = new RelayCommand(FrageExecute, FrageCanExecute);
            ParkhausListeCommand = new RelayCommand(ParkhausListeExecute, ParkhausListeCanExecute);
        }

        public ICommand ParkhausListeCommand { get; private set; }

        private bool ParkhausListeCanExecute(object o)
        {
            return true;
        }

        private void ParkhausListeExecute(object o)
        {
            ParkhausControllerSichtbar = true;
        }

        public ICommand FrageCommand { get; private set; }

        private bool FrageCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// The parameter is a bool or a string parsed as bool. The checkbox stores whether to skip
        /// the question from now on. Setting FrageErgebnis releases the worker waiting in
        /// ProduktTimerEnde.
        /// </summary>
        private void FrageExecute(object o)
        {
            Einstellungen.Settings.Instance.UseFavoriten = ErgebnisAusObj(o);
            Einstellungen.Settings.Instance.UseFavoritenFrage = FrageCheckbox;
            FrageErgebnis = true;
        }

        public ICommand PopUpOeffnenCommand { get; private set; }

        private bool PopUpOeffnenCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// Does nothing while the popup controller does not exist. Otherwise it shows the popup for
        /// a view with a starting amount.
        /// </summary>
        private void PopsCtrlInitiierung(PopupAnsicht ansicht, decimal? betrag)
        {
            if (PopupController == null) return;
            PopupControllerSichtbar = true;
            PopupController.UcCtrlPopup(ansicht, betrag);
        }

        /// <summary>
        /// A null position opens the popup for a new position.
        /// </summary>
        private void PopsCtrlInitiierung(KassenbuchungPositionExtended posext)
        {
            if (PopupController == null) return;
            PopupControllerSichtbar = true;
            PopupController.UcCtrlPopup(posext);
        }

        /// <summary>
        /// The label depends on the sign. An open amount of 12.50 reads "Offener Betrag" with 12.50
        /// in the culture's currency format, while a negative amount reads "Auszahlung".
        /// </summary>
        private string ErhalteOffenerBetragString()
        {
            return String.Format("{0}: {1:c}", AktBuchung.OffenerBetrag >= 0 ? "Offener Betrag" : "Auszahlung", AktBuchung.OffenerBetrag);
        }

        /// <summary>
        /// The command parameter is a view name, parsed without regard to case; unknown names and
        /// null are ignored. The first switch sets up the overlay, popup and customer display. A
        /// worker then waits for the popup result, and the second switch acts on it on the UI
        /// thread.
        /// </summary>
        private void PopUpOeffnenExecute(object o)
        {
            if (o == null) return;
            var buttonname = (string)o;
            PopupAnsicht outenum;
            if (!Enum.TryParse(buttonname, true, out outenum)) return;

            switch (outenum)
            {
                case PopupAnsicht.AusgrauenAbbruch:
                    AusgrauenAnsichtWechseln(PopupAnsicht.Keine);
                    break;
                case PopupAnsicht.Angezahlt:
                    AusgrauenAnsichtWechseln(outenum, ErhalteOffenerBetragString());
                    RegKasseInstance.Kundenanzeige(RegKasseInstance.CustomerDisplaySendTyp.Pay, AktBuchung.OffenerBetrag);
                    break;
                case PopupAnsicht.Zahlung:
                    AusgrauenAnsichtWechseln(outenum, ErhalteOffenerBetragString());
                    RegKasseInstance.Kundenanzeige(RegKasseInstance.CustomerDisplaySendTyp.Pay, AktBuchung.OffenerBetrag);
                    break;
                case PopupAnsicht.ZahlungBar:
                    AusgrauenAnsichtWechseln(outenum, ErhalteOffenerBetragString());
                    PopsCtrlInitiierung(outenum, AktBuchung.OffenerBetrag);
                    break;
                case PopupAnsicht.ZahlungEcKarte:
                    AusgrauenAnsichtWechseln(outenum, ErhalteOffenerBetragString());
                    break;
                case PopupAnsicht.ZahlungGutschein:
                    AusgrauenAnsichtWechseln(outenum, ErhalteOffenerBetragString());
                    PopsCtrlInitiierung(outenum, AktBuchung.OffenerBetrag);
                    break;
                case PopupAnsicht.RabattEuro:
                    PopsCtrlInitiierung(outenum, AktBuchung.RabattEuro);
                    break;
                case PopupAnsicht.RabattProzent:
                    PopsCtrlInitiierung(outenum, AktBuchung.RabattProzent);
                    break;
                case PopupAnsicht.RabattZiel:
                    PopsCtrlInitiierung(outenum, null);
                    break;
                case PopupAnsicht.PositionNeu:
                    PopsCtrlInitiierung(null);
                    break;
                case PopupAnsicht.PositionEdit:
                    PopsCtrlInitiierung(_positionUebergabe);
                    break;
            }
            var dialogbg = new BackgroundWorker();
            dialogbg.DoWork += (sender, args) =>
            {
                // Card payment does not wait for the popup and goes straight to processing.
                if (outenum == PopupAnsicht.ZahlungEcKarte) return;
                while ((outenum != PopupAnsicht.AusgrauenAbbruch || outenum != PopupAnsicht.Zahlung) && PopupController != null && PopupController.PopupErgebnis == null) Thread.Sleep(200);
            };
            dialogbg.RunWorkerCompleted += (sender, args) =>
            {
                PopupControllerSichtbar = false;

                // Only an explicit true from the popup counts as confirmed; false and null are
                // both treated as cancel.
                bool ergebnis = PopupController != null && PopupController.PopupErgebnis == true;

                switch (outenum)
                {
                    case PopupAnsicht.PositionNeu:
                    case PopupAnsicht.PositionEdit:
                        if (!ergebnis)
                        {
                            // Cancelling a new or edited position removes positions that have no
                            // database ID yet.
                            EntferneId0Positionen();
                            break;
                        }
                        // Copies are taken with Clone before the asynchronous save, because
                        // LoggereintragArtikelEdit reads these values after the popup may have
                        // been reused.
                        var posext = (KassenbuchungPositionExtended)PopupController.PopupPosition.Clone();
                        WerteDictionary = new Dictionary<RegKasseLogger.LogTatDetail, UserControlPopup.Wert>
                                  {
                                      { RegKasseLogger.LogTatDetail.Menge, (UserControlPopup.Wert)PopupController.WertMenge.Clone() },
                                      { RegKasseLogger.LogTatDetail.Name, (UserControlPopup.Wert)PopupController.WertText.Clone() },
                                      { RegKasseLogger.LogTatDetail.Preis, (UserControlPopup.Wert)PopupController.WertPreis.Clone() },
                                      { RegKasseLogger.LogTatDetail.Mwst, (UserControlPopup.Wert)PopupController.WertMwst.Clone() },
                                      { RegKasseLogger.LogTatDetail.RabattWaehrung, (UserControlPopup.Wert)PopupController.WertRbW.Clone() },
                                      { RegKasseLogger.LogTatDetail.RabattProzent, (UserControlPopup.Wert)PopupController.WertRbP.Clone() }
                                  };
                        PositionHinzufuegen(posext);
                        break;

                    case PopupAnsicht.ZahlungBar:
                    case PopupAnsicht.ZahlungEcKarte:
                    case PopupAnsicht.ZahlungGutschein:
                        // A cancelled cash or voucher entry returns to the payment overview
                        // instead of ending the payment.
                        if (outenum != PopupAnsicht.ZahlungEcKarte && !ergebnis)
                        {
                            PopUpOeffnenExecute("Zahlung");
                            break;
                        }
                        var zahlart = RegKasseZahlArt.Unbekannt;
                        switch (outenum)
                        {
                            case PopupAnsicht.ZahlungBar:
                                zahlart = RegKasseZahlArt.Bar;
                                break;
                            case PopupAnsicht.ZahlungEcKarte:
                                zahlart = RegKasseZahlArt.EcKarte;
                                break;
                            case PopupAnsicht.ZahlungGutschein:
                                zahlart = RegKasseZahlArt.Gutschein;
                                break;
                        }
                        // For card payments, and for an "exact" entry, the received amount is the
                        // open amount; otherwise it is the keypad amount or 0. The booked amount
                        // is capped at the open amount. For example, 50 received on 37.40 open
                        // books 37.40, and 20 received books 20.
                        var erhalt = outenum != PopupAnsicht.ZahlungEcKarte ? ((PopupController != null && PopupController.IstExakt ? AktBuchung.OffenerBetrag : ((PopupController != null ? PopupController.ZahlungZahl : null) ?? 0))) : AktBuchung.OffenerBetrag;
                        var betrag = erhalt >= AktBuchung.OffenerBetrag ? AktBuchung.OffenerBetrag : erhalt;

                        var zahlbg = new BackgroundWorker();
                        zahlbg.DoWork += (send, arg) =>
                        {
                            // The terminal is used only for card payments with the card setting
                            // on. The status is reset, the payment is sent, and a returned text
                            // means it failed.
                            if (!Einstellungen.Settings.Instance.KarteNutz || zahlart != RegKasseZahlArt.EcKarte) return;
                            KartenterminalStarten();
                            _rkks.TransaktionsStatus = RegKasseKartenSchnittstelle.AktStatus.Keiner;
                            var antwort = _rkks.BkEps42Zahlung(betrag);
                            if (!string.IsNullOrEmpty(antwort))
                            {
                                AusgrauenAnsichtWechseln(PopupAnsicht.Bestaetigen, "Transaktion fehlgeschlagen ...\n" + antwort);
                            }
                            else
                            {
                                AusgrauenAnsichtWechseln(PopupAnsicht.AusgrauenLaden, "Transaktion läuft ...");
                                while (_rkks.TransaktionsStatus == RegKasseKartenSchnittstelle.AktStatus.Keiner || _rkks.TransaktionsStatus == RegKasseKartenSchnittstelle.AktStatus.Laeuft) Thread.Sleep(500);
                                switch (_rkks.TransaktionsStatus)
                                {
                                    case RegKasseKartenSchnittstelle.AktStatus.Abbruch:
                                        AusgrauenAnsichtWechseln(PopupAnsicht.Bestaetigen, "Transaktion abgebrochen ...");
                                        break;
                                    case RegKasseKartenSchnittstelle.AktStatus.Erfolg:
                                        AusgrauenAnsichtWechseln(PopupAnsicht.Bestaetigen, "Transaktion erfolgreich ...");
                                        break;
                                }
                                while (AusgrauenSichtbar) Thread.Sleep(250);
                            }
                        };
                        zahlbg.RunWorkerCompleted += (send, arg) =>
                        {
                            // A card payment through the terminal that did not succeed stores
                            // nothing.
                            if (zahlart == RegKasseZahlArt.EcKarte && Einstellungen.Settings.Instance.KarteNutz && _rkks.TransaktionsStatus != RegKasseKartenSchnittstelle.AktStatus.Erfolg) return;
                            DbModel.DAL.KassenbuchungZahlung.UpdateInsert(new KassenbuchungZahlung(AktBuchung.ID, zahlart.ToString(), betrag, erhalt));
                            // The payment is written first, then the booking is saved as Anzahlt
                            // while an amount is still open, otherwise as Bezahlt. The customer
                            // display shows the remaining amount for a partial payment, or the
                            // change for cash paid in full with more than the amount due. For
                            // example, 50 received for 37.40 shows 12.60.
                            var spchart = AktBuchung.OffenerBetrag > 0 ? SpeicherArt.Anzahlt : SpeicherArt.Bezahlt;
                            RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(ErhalteTatdetail(outenum, spchart), String.Format("{0:c}", erhalt));
                            BuchungSpeichern(spchart);
                            var drawType = RegKasseInstance.CustomerDisplaySendTyp.Default;
                            decimal? values = null;
                            switch (spchart)
                            {
                                case SpeicherArt.Anzahlt:
                                    drawType = RegKasseInstance.CustomerDisplaySendTyp.Pay;
                                    values = AktBuchung.OffenerBetrag;
                                    break;

                                case SpeicherArt.Bezahlt:
                                    if (zahlart == RegKasseZahlArt.Bar && erhalt > betrag)
                                    {
                                        drawType = RegKasseInstance.CustomerDisplaySendTyp.ChangeThanDefault;
                                        values = erhalt - betrag;
                                    }
                                    else drawType = RegKasseInstance.CustomerDisplaySendTyp.Default;
                                    break;
                            }
                            RegKasseInstance.Kundenanzeige(drawType, values);
                        };
                        zahlbg.RunWorkerAsync();
                        break;

                    case PopupAnsicht.RabattEuro:
                        if (ergebnis) SetzeBuchungsrabatt(true);
                        break;

                    case PopupAnsicht.RabattProzent:
                        if (ergebnis) SetzeBuchungsrabatt(false);
                        break;

                    case PopupAnsicht.RabattZiel:
                        if (ergebnis) SetzeBuchungsrabatt(null);
                        break;
                }
            };
            dialogbg.RunWorkerAsync();
        }

        /// <summary>
        /// Collects the list indexes of positions without a database ID and removes them from
        /// highest to lowest, so earlier indexes stay valid. For example, indexes 1 and 3 are
        /// removed as 3, then 1. Both lists hold the same order, so the same index is used for
        /// each.
        /// </summary>
        private void EntferneId0Positionen()
        {
            if (AktBuchung == null) return;
            var idnull = AktBuchung.Positionen.Where(posi => posi.ID < 1).Select(posi => AktBuchung.Positionen.IndexOf(posi)).ToList();

            foreach (var i in idnull.OrderByDescending(x => x))
            {
                AktBuchung.Positionen.RemoveAt(i);
                PositionenListe.RemoveAt(i);
            }
            KeinePositionSichtbar = !AktBuchung.Positionen.Any();
        }

        /// <summary>
        /// Maps the payment type and the resolved save kind to a log detail. Other combinations
        /// give Leer.
        /// </summary>
        private RegKasseLogger.LogTatDetail ErhalteTatdetail(PopupAnsicht ansicht, SpeicherArt art)
        {
            var template = RegKasseLogger.LogTatDetail.Leer;
            switch (ansicht)
            {
                case PopupAnsicht.ZahlungBar:
                    switch (art)
                    {
                        case SpeicherArt.Anzahlt:
                            template = RegKasseLogger.LogTatDetail.AngezahltBar;
                            break;
                        case SpeicherArt.Bezahlt:
                            template = RegKasseLogger.LogTatDetail.BezahltBar;
                            break;
                    }
                    break;
                case PopupAnsicht.ZahlungEcKarte:
                    switch (art)
                    {
                        case SpeicherArt.Anzahlt:
                            template = RegKasseLogger.LogTatDetail.AngezahltEcKarte;
                            break;
                        case SpeicherArt.Bezahlt:
                            template = RegKasseLogger.LogTatDetail.BezahltEcKarte;
                            break;
                    }
                    break;
                case PopupAnsicht.ZahlungGutschein:
                    switch (art)
                    {
                        case SpeicherArt.Anzahlt:
                            template = RegKasseLogger.LogTatDetail.AngezahltGutschein;
                            break;
                        case SpeicherArt.Bezahlt:
                            template = RegKasseLogger.LogTatDetail.BezahltGutschein;
                            break;
                    }
                    break;
            }
            return template;
        }

        public ICommand TestAbbruchCommand { get; private set; }

        private bool TestAbbruchCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// The parameter names the action. Storno waits for a reason dialog and cancels only on
        /// confirm. StornoOhneGrund uses a fixed reason. Test saves as a test entry. Parken sets
        /// AktBuchungAmParken before saving, so callers that wait on it block until the park
        /// completes. Unknown names do nothing.
        /// </summary>
        private void TestAbbruchExecute(object o)
        {
            if (o == null) return;
            var gewaehlterButton = (string)o;
            if (gewaehlterButton.Equals("Storno"))
            {
                StornoGrundController.StornoGrundStarten();
                StornoGrundControllerSichtbar = true;
                var grundber = new BackgroundWorker();
                grundber.DoWork += (sender, args) =>
                {
                    while (StornoGrundController.Ergebnis == null) Thread.Sleep(150);
                };
                grundber.RunWorkerCompleted += (sender, args) =>
                {
                    StornoGrundControllerSichtbar = false;
                    if (StornoGrundController.Ergebnis != true) return;
                    AktBuchung.StornoGrund = StornoGrundController.Grund;
                    BuchungSpeichern(SpeicherArt.Storno);
                };
                grundber.RunWorkerAsync();
            }
            else if (gewaehlterButton.Equals("StornoOhneGrund"))
            {
                AktBuchung.StornoGrund = "Zahlung aus Rechnung: Abbruch";
                BuchungSpeichern(SpeicherArt.Storno);
            }
            else if (gewaehlterButton.Equals("Test"))
            {
                BuchungSpeichern(SpeicherArt.Test);
            }
            else if (gewaehlterButton.Equals("Parken"))
            {
                AktBuchungAmParken = true;
                BuchungSpeichern(SpeicherArt.Parken);
            }
        }

        public ICommand KundeOeffnenCommand { get; private set; }

        private bool KundeOeffnenCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// Reloads customers, then opens the modal customer window only once loading has finished,
        /// so the window sees the full list.
        /// </summary>
        private void KundeOeffnenExecute(object o)
        {
            KundenLadeAlle();

            var olive = new BackgroundWorker();
            olive.DoWork += (schicker, arg) =>
            {
                while (KundenLaden) Thread.Sleep(150);
            };
            olive.RunWorkerCompleted += (schicker, arg) =>
            {
                FensterSchupfer = new WindowKunde(this);
                FensterSchupfer.ShowDialog();
            };
            olive.RunWorkerAsync();
        }

        public ICommand ZusatztextCommand { get; private set; }

        private bool ZusatztextCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// Modal dialog for the extra text. Its result comes back through ZusatztxtResultCommand.
        /// </summary>
        private void ZusatztextExecute(object o)
        {
            FensterSchupfer = new WindowZusatztext(this);
            FensterSchupfer.ShowDialog();
        }

        public ICommand JournalCommand { get; private set; }

        private bool JournalCanExecute(object o)
        {
            return true;
        }

        private void JournalExecute(object o)
        {
            // Modal journal window, given this view model.
            FensterSchupfer = new WindowJournal(this);
            FensterSchupfer.ShowDialog();
        }

        public ICommand PreisabfrageCommand { get; private set; }

        private bool PreisabfrageCanExecute(object o)
        {
            return true;
        }

        private void PreisabfrageExecute(object o)
        {
            // The price query works on the full product list loaded at startup.
            FensterSchupfer = new WindowPreisabfrage(_produkteListeAlle);
            FensterSchupfer.ShowDialog();
        }

        public ICommand PositionEntfCommand { get; private set; }

        private bool PositionEntfCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// The parameter is the position number; null is ignored.
        /// </summary>
        private void PositionEntfExecute(object o)
        {
            if (o == null) return;
            int posid = (int)o;
            PositionEntfernen(posid);
        }

        public ICommand PositionEditCommand { get; private set; }

        private bool PositionEditCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// The parameter is the position number; null is ignored.
        /// </summary>
        private void PositionEditExecute(object o)
        {
            if (o == null) return;
            int posid = (int)o;
            PositionEditieren(posid);
        }

        public ICommand KundeResultCommand { get; private set; }

        private bool KundeResultCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// On confirmation in the customer window, a new customer is first inserted in the
        /// background. Customers are then reloaded, and the customer is picked by the returned id
        /// before the terms are applied. An existing customer is applied directly. Without
        /// confirmation, the booking's customer is restored and the window is closed.
        /// </summary>
        private void KundeResultExecute(object o)
        {
            var fensterkunde = FensterSchupfer as WindowKunde;
            if (ErgebnisAusObj(o) && fensterkunde != null)
            {
                if (fensterkunde.NeuerKunde)
                {
                    int id = 0;
                    var kundeneuerstellen = new BackgroundWorker();
                    kundeneuerstellen.DoWork += (sender, args) =>
                    {
                        KundeWirdAngelegt = true;
                        id = DbModel.DAL.Customer.UpdateInsertDelete(fensterkunde.ErhalteKunde());
                    };
                    kundeneuerstellen.RunWorkerCompleted += (sender, args) =>
                    {
                        KundenLadeAlle();
                        var kundesuchen = new BackgroundWorker();
                        kundesuchen.DoWork += (schicker, arg) =>
                        {
                            while (KundenLaden) Thread.Sleep(150);
                        };
                        kundesuchen.RunWorkerCompleted += (schicker, arg) =>
                        {
                            AktKunde = _kundenListeAlle.FirstOrDefault(x => x.Id == id);
                            KundeWirdAngelegt = false;
                            NeuenKundenSetzenUndSpezifischerPreis();
                        };
                        kundesuchen.RunWorkerAsync();
                    };
                    kundeneuerstellen.RunWorkerAsync();
                    return;
                }
                NeuenKundenSetzenUndSpezifischerPreis();
                return;
            }
            AktKunde = AktBuchung.GewaehlterKunde;
            FensterSchupfer.Close();
        }

        /// <summary>
        /// Closes the window if asked. Nothing else happens when the customer id is unchanged.
        /// Special prices, discount and VAT exemption are read in the background, then applied to
        /// every position, with Undiscountable products kept without a discount. The booking is
        /// saved and the change is logged: removing a customer, or one with Id 0, logs Del,
        /// otherwise Edit. At the end the copy flag is cleared.
        /// </summary>
        private void NeuenKundenSetzenUndSpezifischerPreis(bool fenster = true)
        {
            if (fenster) FensterSchupfer.Close();
            var kundealt = AktBuchung.GewaehlterKunde;
            var kundeneu = AktKunde;
            if (kundealt != null && kundeneu != null && kundealt.Id == kundeneu.Id) return;

            List<ProductPrice> spezpreiseneu = new List<ProductPrice>();
            decimal? rabattpro = null;
            bool keinemwst = false;

            var kundenbg = new BackgroundWorker();

            kundenbg.DoWork += (sender, args) =>
            {
                spezpreiseneu = kundeneu == null ? new List<ProductPrice>() : kundeneu.ErhalteAlleSpezifischePreise();
                rabattpro = kundeneu != null && !(kundeneu.Rabatt <= 0) ? kundeneu.Rabatt : null;
                keinemwst = kundeneu != null && kundeneu.KeineMwSt;
            };
            kundenbg.RunWorkerCompleted += (sender, args) =>
            {
                PositionenListe.Clear();

                decimal? kundenspezpreis;

                foreach (var posi in AktBuchung.Positionen)
                {
                    kundenspezpreis = null;
                    var spezpreis = spezpreiseneu.FirstOrDefault(x => x.ID_Product == posi.IdProdukt);
                    if (spezpreis != null) kundenspezpreis = spezpreis.Preis;
                    posi.KundeSpezPreis = kundenspezpreis;
                    posi.KundeKeineMwst = keinemwst;
                    posi.KundeRabattProzent = posi.Produkt != null && posi.Produkt.Undiscountable ? null : rabattpro;
                    posi.AktualisiereWerte(true);
                    PositionenListe.Add(posi);
                }
                AktBuchung.GewaehlterKunde = kundeneu;
                BuchungSpeichern(SpeicherArt.IdHolen);
                var tat = kundeneu == null || kundeneu.Id == 0 ? RegKasseLogger.LogTat.Del : RegKasseLogger.LogTat.Edit;
                RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(RegKasseLogger.LogTatDetail.Kunde, null, kundeneu, tat, kundeneu == null ? string.Empty : kundeneu.ErhalteLoggerString());
                KopierenInKundeSetzenLaeuft = false;
            };
            kundenbg.RunWorkerAsync();
        }

        public ICommand ZusatztxtResultCommand { get; private set; }

        private bool ZusatztxtResultCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// On confirm, the booking takes the edited text, is saved and logged. On cancel, the
        /// displayed text is set back from the booking. The window closes either way.
        /// </summary>
        private void ZusatztxtResultExecute(object o)
        {
            if (ErgebnisAusObj(o))
            {
                AktBuchung.Text = AktZusatztext;
                BuchungSpeichern(SpeicherArt.IdHolen);
                RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(RegKasseLogger.LogTatDetail.Text, AktBuchung.Text);
            }
            else AktZusatztext = AktBuchung.Text;
            FensterSchupfer.Close();
        }

        /// <summary>
        /// Does nothing without the card setting. Otherwise it connects the terminal if needed and
        /// sends the two closing calls for credit and debit.
        /// </summary>
        public void BkAbschluss()
        {
            if (!Einstellungen.Settings.Instance.KarteNutz) return;
            KartenterminalStarten();
            _rkks.BkEps42EndeCredit();
            _rkks.BkEps42EndeDebit();
        }

        /// <summary>
        /// Verbindet das Kartenterminal beim ersten Gebrauch, auch wenn KarteNutz erst bei offener Kasse eingeschaltet wurde.
        /// </summary>
        private void KartenterminalStarten()
        {
            if (_rkks != null) return;
            _rkks = new RegKasseKartenSchnittstelle();
            _rkks.BkEps42WaitForResponseStarten();
        }

        /// <summary>
        /// Null gives false, a bool is taken as it is, and a string counts as true only when
        /// bool.TryParse accepts it as true.
        /// </summary>
        private bool ErgebnisAusObj(object o)
        {
            if (o == null) return false;
            bool result;
            if (o is bool)
            {
                result = (bool)o;
            }
            else
            {
                bool parsed;
                result = bool.TryParse((string)o, out parsed) && parsed;
            }
            return result;
        }

        /// <summary>
        /// The three computed button properties are re-announced together whenever the booking or
        /// its status or total changes.
        /// </summary>
        private void BtnsEnabledAktualisieren()
        {
            OnPropertyChanged("EmployeesAktiv");
            OnPropertyChanged("BuchungsBtnsEnabled");
            OnPropertyChanged("BuchungsBtnZahlungEnabled");
        }

        /// <summary>
        /// Prints plain text to the configured bon printer. The company name is wrapped at 33
        /// characters, and the text is framed by five blank lines above and below, in 7-point
        /// Courier New at 10,10.
        /// </summary>
        public static void Print(string text)
        {
            var aa = new PrintDocument();
            aa.PrinterSettings.PrinterName = Einstellungen.Settings.Instance.BonDrucker;
            string inhalt = "\n\n\n\n\n";
            inhalt += "\n" + LaengenBegrenzer(33, Einstellungen.Settings.Instance.Firma);
            inhalt += "\n" + text;
            inhalt += "\n\n\n\n\n";
            aa.PrintPage += (send, arg) =>
            {
                var f = new System.Drawing.Font("Courier New", 7.0f, System.Drawing.FontStyle.Regular);
                arg.Graphics.DrawString(inhalt, f, System.Drawing.Brushes.Black, 10.0f, 10.0f);
            };
            aa.Print();
        }

        /// <summary>
        /// Splits the text into lines of the given length. For example, 70 characters at 33 give
        /// lines of 33, 33 and 4. Text no longer than the limit is returned as it is.
        /// </summary>
        private static string LaengenBegrenzer(int laenge, string text)
        {
            if (text.Length <= laenge) return text;
            string texttemp = text;
            var zeilen = new List<string>();
            while (texttemp.Length > laenge)
            {
                zeilen.Add(texttemp.Substring(0, laenge));
                texttemp = texttemp.Substring(laenge);
            }
            if (texttemp.Length > 0) zeilen.Add(texttemp);
            return string.Join("\n", zeilen);
        }

        /// <summary>
        /// Snapshot of the popup's field values, taken when a position popup is confirmed.
        /// LoggereintragArtikelEdit reads it after the position is saved.
        /// </summary>
        private Dictionary<RegKasseLogger.LogTatDetail, UserControlPopup.Wert> WerteDictionary { get; set; }

        /// <summary>
        /// During a copy, a single Add entry records the quantity. Otherwise the action comes from
        /// the quantity value: a new value logs Add, an existing one edited to 0 or less logs Del,
        /// and anything else logs Edit. Only fields marked Bearbeitet get their own position log
        /// entry.
        /// </summary>
        private void LoggereintragArtikelEdit(KassenbuchungPositionExtended position)
        {
            if (KopierenInLaeuft)
            {
                RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(RegKasseLogger.LogTatDetail.Artikel, position, null, RegKasseLogger.LogTat.Add, "Menge+" + position.Menge);
                return;
            }

            var menge = WerteDictionary[RegKasseLogger.LogTatDetail.Menge];
            var name = WerteDictionary[RegKasseLogger.LogTatDetail.Name];
            var preis = WerteDictionary[RegKasseLogger.LogTatDetail.Preis];
            var mwst = WerteDictionary[RegKasseLogger.LogTatDetail.Mwst];
            var rabattw = WerteDictionary[RegKasseLogger.LogTatDetail.RabattWaehrung];
            var rabattp = WerteDictionary[RegKasseLogger.LogTatDetail.RabattProzent];
            var tat = !menge.IstNeu ? (PopupController.Menge <= 0 ? RegKasseLogger.LogTat.Del : RegKasseLogger.LogTat.Edit) : RegKasseLogger.LogTat.Add;
            RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(RegKasseLogger.LogTatDetail.Artikel, position, null, tat, "");
            var posilog = RegKasseLogger.Position(position, AktEmployee);
            if (menge.Bearbeitet) posilog.Edit(RegKasseLogger.LogTatDetail.Menge, menge.ToString());
            if (name.Bearbeitet) posilog.Edit(RegKasseLogger.LogTatDetail.Name, name.ToString());
            if (preis.Bearbeitet) posilog.Edit(RegKasseLogger.LogTatDetail.Preis, preis.ToString());
            if (mwst.Bearbeitet) posilog.Edit(RegKasseLogger.LogTatDetail.Mwst, mwst.ToString());
            if (rabattw.Bearbeitet) posilog.Edit(RegKasseLogger.LogTatDetail.RabattWaehrung, rabattw.ToString());
            if (rabattp.Bearbeitet) posilog.Edit(RegKasseLogger.LogTatDetail.RabattProzent, rabattp.ToString());
        }

        /// <summary>
        /// The log detail follows the discount kind: target, Euro or percent. A percent discount is
        /// written as "10 %", the others in currency format, and no amount gives an empty value.
        /// </summary>
        private void LoggereintragRabatt(bool? euro, decimal? betrag)
        {
            var tat = euro == null ? RegKasseLogger.LogTatDetail.RabattAbzugZiel : euro.Value ? RegKasseLogger.LogTatDetail.RabattAbzugWaehrung : RegKasseLogger.LogTatDetail.RabattAbzugProzent;
            var wert = betrag != null ? tat == RegKasseLogger.LogTatDetail.RabattAbzugProzent ? string.Format("{0} %", betrag.Value) : string.Format("{0:c}", betrag.Value) : string.Empty;
            RegKasseLogger.Buchung(AktBuchung, AktEmployee).Edit(tat, null, null, RegKasseLogger.LogTat.Keine, wert);
        }

        /// <summary>
        /// No designer data; all setup happens in the constructor.
        /// </summary>
        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }

        #endregion // Methoden

        #region Enum

        /// <summary>
        /// Zahlung never reaches the database as it is: BuchungSpeichern turns it into Bezahlt,
        /// Anzahlt or Keine from the open amount. Keine only recalculates, and IdHolen saves just
        /// to obtain or keep the booking ID.
        /// </summary>
        private enum SpeicherArt { Keine, IdHolen, Zahlung, Anzahlt, Bezahlt, Storno, Test, Parken }

        #endregion // Enum
    }
}
