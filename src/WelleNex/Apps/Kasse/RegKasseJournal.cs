/*
 * View model of the cash journal window for the register of the signed-in cashier, which is taken
 * from KvvmInstance on every access. Four visibility flags, set together through AnsichtSetzen,
 * decide which panel is shown: the day's journal, deposit or withdrawal, credit note, or day
 * close. A separate payout overlay reports the outcome of a booking, and its OK command returns to
 * the journal. Changing JournalDatum or returning to the journal refreshes the cached booking
 * tables and rebuilds the day's lists. Deposits and withdrawals need an open register day, which
 * OffenerKassentag creates when the cashier's status allows it; closing the day recomputes the
 * target cash balance before the counted amount is saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// ViewModel des Kassenjournals (WindowJournal): Belege, Kassenbewegungen und Journaleinträge eines Tages,
    /// Bon-Duplikat, Gutschrift zu einem bezahlten Beleg (RegKasseGutschrift), Bar-Einlage und -Entnahme
    /// (UserControlBarEinAusgang), Tagesabschluss (UserControlTagesabschluss) und die Berichte der Kassa.
    /// </summary>
    public class RegKasseJournal : ViewModelBase
    {
        #region Felder

        /// <summary>
        /// The active panel; BewegungSpeichern reads it to tell a deposit from a withdrawal.
        /// </summary>
        private RegKasseJournalAnsicht _aktuelleAnsicht;
        private bool _auswahlSichtbar;
        private bool _bewegungSichtbar;
        private bool _gutschriftSichtbar;
        private bool _tagesabschlussSichtbar;

        /// <summary>
        /// Assigned directly in the constructor, so the constructor does not trigger JournalLaden;
        /// the property setter does.
        /// </summary>
        private DateTime? _journalDatum;
        private ObservableCollection<Kassenbuchung> _journalBuchungen;
        private ObservableCollection<Kassenbewegung> _journalBewegungen;
        private ObservableCollection<Kassenjournal> _journalEintraege;
        private Kassenbuchung _journalAktuelleBuchung;
        private RegKasseGutschrift _gutschrift;

        private string _auszahlungText;
        private string _auszahlungUeberschrift;
        private bool _auszahlungSichtbar;
        private bool _auszahlungOkaySichtbar;

        private string _bewegungUeberschrift;
        private RegKasseZahlArt _bewegungTyp;
        private decimal? _bewegungBetrag;
        private string _bewegungText;
        private string _bewegungHinweis;

        /// <summary>
        /// Day-close state: the register day shown, the parts of its target balance, the counted
        /// amount, and whether closing is allowed.
        /// </summary>
        private Kassentag _tagKassentag;
        private string _tagText;
        private decimal _tagAnfangsbestand;
        private decimal _tagEinlagen;
        private decimal _tagEntnahmen;
        private decimal _tagBarUmsatz;
        private decimal _tagBarGutschriften;
        private decimal _tagSollbestand;
        private decimal? _tagIstbestand;
        private string _tagHinweis;
        private bool _tagAbschliessenMoeglich;

        /// <summary>
        /// Report range, initialised to the first day of the current month through today.
        /// </summary>
        private DateTime? _berichtVon;
        private DateTime? _berichtBis;

        #endregion

        #region Konstruktor

        /// <summary>
        /// No load happens here, so the lists stay empty until the date changes or the journal
        /// panel is switched to.
        /// </summary>
        public RegKasseJournal(WindowJournal fenster, KasseViewViewModel kvvm)
        {
            Fenster = fenster;
            KvvmInstance = kvvm;

            AnsichtCommand = new RelayCommand(AnsichtExecute, CanExecute);
            // Cancel always returns to the journal, which drops any open credit note and reloads
            // the day.
            AbbrechenCommand = new RelayCommand(o => SwitchJournalAnsicht(RegKasseJournalAnsicht.Auswahl), CanExecute);
            SchliessenCommand = new RelayCommand(o => Fenster.Close(), CanExecute);
            // A duplicate needs a stored booking, meaning an ID greater than 0.
            DuplikatCommand = new RelayCommand(DuplikatExecute, o => JournalAktuelleBuchung != null && JournalAktuelleBuchung.ID > 0);
            GutschriftCommand = new RelayCommand(o => GutschriftOeffnen(), o => GutschriftMoeglich);
            // Stays disabled while the payout overlay is visible, and until the credit note has at
            // least one new position.
            GutschreibenCommand = new RelayCommand(GutschreibenExecute, o => Gutschrift != null && Gutschrift.PosilisteNeu.Any() && !AuszahlungSichtbar);
            AuszahlungOkayCommand = new RelayCommand(AuszahlungOkayExecute, CanExecute);
            BewegungSpeichernCommand = new RelayCommand(BewegungSpeichernExecute, CanExecute);
            TagesabschlussCommand = new RelayCommand(o => TagesabschlussOeffnen(), CanExecute);
            TagAbschliessenCommand = new RelayCommand(TagAbschliessenExecute, o => TagAbschliessenMoeglich);
            BerichtCommand = new RelayCommand(BerichtExecute, CanExecute);

            // Payment types offered for a deposit or withdrawal; only Bar movements count in the
            // day's target balance.
            BewegungTypen = new List<RegKasseZahlArt> { RegKasseZahlArt.Bar, RegKasseZahlArt.EcKarte, RegKasseZahlArt.Gutschein };
            _journalDatum = DateTime.Today;
            BerichtVon = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            BerichtBis = DateTime.Today;

            BarEinAusgangController = new UserControlBarEinAusgang(this);
            TagesabschlussController = new UserControlTagesabschluss(this);
        }

        #endregion

        #region Eigenschaften

        public KasseViewViewModel KvvmInstance { get; private set; }

        private WindowJournal Fenster { get; set; }

        /// <summary>
        /// The signed-in cashier as held by the main view model, read anew each time.
        /// </summary>
        private Employee Mitarbeiter
        {
            get { return KvvmInstance.AktEmployee; }
        }

        /// <summary>
        /// Die Kassa des angemeldeten Kassiers.
        /// </summary>
        public Kassenkassa Kassa
        {
            // Recomputed on every read: null without a cashier, otherwise the register held by the
            // main view model or, failing that, the one the register service finds for the
            // cashier.
            get
            {
                if (Mitarbeiter == null) return null;
                return KvvmInstance.AktKassenkassa ?? RegKasseInstance.DbKassenkassa(Mitarbeiter);
            }
        }

        public string Titel
        {
            // Because the title is computed, JournalLaden refreshes it with an explicit
            // notification at its end.
            get { return "Kassenjournal - Kassa: " + (Kassa == null ? "Unbekannt" : Kassa.Bezeichnung); }
        }

        public UserControlBarEinAusgang BarEinAusgangController { get; private set; }

        public UserControlTagesabschluss TagesabschlussController { get; private set; }

        #region Ansichten

        public RegKasseJournalAnsicht AktuelleAnsicht
        {
            get { return _aktuelleAnsicht; }
            // Raises its notification on every set, even for the same value, unlike the visibility
            // flags below.
            private set
            {
                _aktuelleAnsicht = value;
                OnPropertyChanged("AktuelleAnsicht");
            }
        }

        public bool AuswahlSichtbar
        {
            get { return _auswahlSichtbar; }
            private set
            {
                // Equal values return early, so setting the same flag again raises no
                // notification.
                if (value == _auswahlSichtbar) return;
                _auswahlSichtbar = value;
                OnPropertyChanged("AuswahlSichtbar");
            }
        }

        public bool BewegungSichtbar
        {
            get { return _bewegungSichtbar; }
            private set
            {
                if (value == _bewegungSichtbar) return;
                _bewegungSichtbar = value;
                OnPropertyChanged("BewegungSichtbar");
            }
        }

        public bool GutschriftSichtbar
        {
            get { return _gutschriftSichtbar; }
            private set
            {
                if (value == _gutschriftSichtbar) return;
                _gutschriftSichtbar = value;
                OnPropertyChanged("GutschriftSichtbar");
            }
        }

        public bool TagesabschlussSichtbar
        {
            get { return _tagesabschlussSichtbar; }
            private set
            {
                if (value == _tagesabschlussSichtbar) return;
                _tagesabschlussSichtbar = value;
                OnPropertyChanged("TagesabschlussSichtbar");
            }
        }

        #endregion

        #region Journal

        /// <summary>
        /// Der Tag, dessen Belege, Bewegungen und Journaleinträge gezeigt werden.
        /// </summary>
        public DateTime? JournalDatum
        {
            get { return _journalDatum; }
            set
            {
                // Only a real change reloads; setting the same day again does nothing, and setting
                // null empties the lists.
                if (Equals(value, _journalDatum)) return;
                _journalDatum = value;
                OnPropertyChanged("JournalDatum");
                JournalLaden();
            }
        }

        public ObservableCollection<Kassenbuchung> JournalBuchungen
        {
            // Created on first read, so bindings never see null before the first load.
            get { return _journalBuchungen ?? (_journalBuchungen = new ObservableCollection<Kassenbuchung>()); }
            private set
            {
                _journalBuchungen = value;
                OnPropertyChanged("JournalBuchungen");
            }
        }

        public ObservableCollection<Kassenbewegung> JournalBewegungen
        {
            get { return _journalBewegungen ?? (_journalBewegungen = new ObservableCollection<Kassenbewegung>()); }
            private set
            {
                _journalBewegungen = value;
                OnPropertyChanged("JournalBewegungen");
            }
        }

        public ObservableCollection<Kassenjournal> JournalEintraege
        {
            get { return _journalEintraege ?? (_journalEintraege = new ObservableCollection<Kassenjournal>()); }
            private set
            {
                _journalEintraege = value;
                OnPropertyChanged("JournalEintraege");
            }
        }

        /// <summary>
        /// Der gewählte Beleg (Grundlage für Duplikat und Gutschrift).
        /// </summary>
        public Kassenbuchung JournalAktuelleBuchung
        {
            get { return _journalAktuelleBuchung; }
            set
            {
                // The positions, payments and credit availability are computed from this booking
                // and have no notifications of their own, so they are raised here.
                if (Equals(value, _journalAktuelleBuchung)) return;
                _journalAktuelleBuchung = value;
                OnPropertyChanged("JournalAktuelleBuchung");
                OnPropertyChanged("JournalPositionen");
                OnPropertyChanged("JournalZahlungen");
                OnPropertyChanged("GutschriftMoeglich");
            }
        }

        /// <summary>
        /// Positionen des gewählten Belegs (bei Gutschriften die gutgeschriebenen Positionen).
        /// </summary>
        public IEnumerable JournalPositionen
        {
            get
            {
                // Returns a non-generic sequence because the two branches yield different
                // collections: credited items for a credit note, positions otherwise.
                if (JournalAktuelleBuchung == null) return new List<object>();
                if (JournalAktuelleBuchung.BuchungTyp == RegKasseTyp.Gutschrift) return JournalAktuelleBuchung.BuchungGutschriften;
                return JournalAktuelleBuchung.BuchungPositionen;
            }
        }

        public IEnumerable<KassenbuchungZahlung> JournalZahlungen
        {
            // An empty list without a selection, so bindings never get null.
            get { return JournalAktuelleBuchung == null ? new List<KassenbuchungZahlung>() : (IEnumerable<KassenbuchungZahlung>)JournalAktuelleBuchung.BuchungZahlungen; }
        }

        #endregion

        #region Gutschrift

        public RegKasseGutschrift Gutschrift
        {
            get { return _gutschrift; }
            private set
            {
                _gutschrift = value;
                OnPropertyChanged("Gutschrift");
            }
        }

        /// <summary>
        /// Zum gewählten Beleg ist eine Gutschrift möglich: bezahlter Beleg mit noch nicht gutgeschriebenen Positionen.
        /// </summary>
        public bool GutschriftMoeglich
        {
            get
            {
                var buchung = JournalAktuelleBuchung;
                // Needs a stored, paid receipt with at least one position whose quantity exceeds
                // what has been credited. For example, quantity 3 with credits of 1 and 1 still
                // allows a credit; with credits of 1 and 2 it does not.
                return buchung != null && buchung.ID > 0
                       && buchung.BuchungTyp == RegKasseTyp.Beleg && buchung.BuchungStatus == RegKasseStatus.Bezahlt
                       && buchung.BuchungPositionen.Any(x => x.Menge > x.Gutschrift.Sum(g => g.Menge));
            }
        }

        #endregion

        #region Auszahlung (Überlagerung)

        public string AuszahlungText
        {
            get { return _auszahlungText; }
            set
            {
                if (value == _auszahlungText) return;
                _auszahlungText = value;
                OnPropertyChanged("AuszahlungText");
            }
        }

        public string AuszahlungUeberschrift
        {
            get { return _auszahlungUeberschrift; }
            set
            {
                if (value == _auszahlungUeberschrift) return;
                _auszahlungUeberschrift = value;
                OnPropertyChanged("AuszahlungUeberschrift");
            }
        }

        public bool AuszahlungSichtbar
        {
            get { return _auszahlungSichtbar; }
            set
            {
                if (value == _auszahlungSichtbar) return;
                _auszahlungSichtbar = value;
                OnPropertyChanged("AuszahlungSichtbar");
            }
        }

        public bool AuszahlungOkaySichtbar
        {
            get { return _auszahlungOkaySichtbar; }
            set
            {
                if (value == _auszahlungOkaySichtbar) return;
                _auszahlungOkaySichtbar = value;
                OnPropertyChanged("AuszahlungOkaySichtbar");
            }
        }

        #endregion

        #region Einlage / Entnahme

        public string BewegungUeberschrift
        {
            get { return _bewegungUeberschrift; }
            private set
            {
                _bewegungUeberschrift = value;
                OnPropertyChanged("BewegungUeberschrift");
            }
        }

        public List<RegKasseZahlArt> BewegungTypen { get; private set; }

        public RegKasseZahlArt BewegungTyp
        {
            get { return _bewegungTyp; }
            set
            {
                _bewegungTyp = value;
                OnPropertyChanged("BewegungTyp");
            }
        }

        public decimal? BewegungBetrag
        {
            get { return _bewegungBetrag; }
            set
            {
                _bewegungBetrag = value;
                OnPropertyChanged("BewegungBetrag");
            }
        }

        public string BewegungText
        {
            get { return _bewegungText; }
            set
            {
                _bewegungText = value;
                OnPropertyChanged("BewegungText");
            }
        }

        public string BewegungHinweis
        {
            get { return _bewegungHinweis; }
            private set
            {
                _bewegungHinweis = value;
                OnPropertyChanged("BewegungHinweis");
            }
        }

        #endregion

        #region Tagesabschluss

        public Kassentag TagKassentag
        {
            get { return _tagKassentag; }
            private set
            {
                _tagKassentag = value;
                OnPropertyChanged("TagKassentag");
            }
        }

        public string TagText
        {
            get { return _tagText; }
            private set
            {
                _tagText = value;
                OnPropertyChanged("TagText");
            }
        }

        public decimal TagAnfangsbestand
        {
            get { return _tagAnfangsbestand; }
            private set
            {
                _tagAnfangsbestand = value;
                OnPropertyChanged("TagAnfangsbestand");
            }
        }

        public decimal TagEinlagen
        {
            get { return _tagEinlagen; }
            private set
            {
                _tagEinlagen = value;
                OnPropertyChanged("TagEinlagen");
            }
        }

        public decimal TagEntnahmen
        {
            get { return _tagEntnahmen; }
            private set
            {
                _tagEntnahmen = value;
                OnPropertyChanged("TagEntnahmen");
            }
        }

        public decimal TagBarUmsatz
        {
            get { return _tagBarUmsatz; }
            private set
            {
                _tagBarUmsatz = value;
                OnPropertyChanged("TagBarUmsatz");
            }
        }

        public decimal TagBarGutschriften
        {
            get { return _tagBarGutschriften; }
            private set
            {
                _tagBarGutschriften = value;
                OnPropertyChanged("TagBarGutschriften");
            }
        }

        /// <summary>
        /// Soll-Bestand der Kassenlade: Anfangsbestand + Bar-Einlagen - Bar-Entnahmen + Barzahlungen - Gutschriften.
        /// </summary>
        public decimal TagSollbestand
        {
            get { return _tagSollbestand; }
            private set
            {
                _tagSollbestand = value;
                OnPropertyChanged("TagSollbestand");
                // TagDifferenz is computed from this value, so it is notified too.
                OnPropertyChanged("TagDifferenz");
            }
        }

        /// <summary>
        /// Gezählter Bestand der Kassenlade (wird Endbestand des Kassentags).
        /// </summary>
        public decimal? TagIstbestand
        {
            get { return _tagIstbestand; }
            set
            {
                _tagIstbestand = value;
                OnPropertyChanged("TagIstbestand");
                OnPropertyChanged("TagDifferenz");
            }
        }

        public decimal? TagDifferenz
        {
            // Null until a count is entered; for example, a count of 480 against a target of 500
            // gives -20.
            get { return TagIstbestand.HasValue ? TagIstbestand.Value - TagSollbestand : (decimal?)null; }
        }

        public string TagHinweis
        {
            get { return _tagHinweis; }
            private set
            {
                _tagHinweis = value;
                OnPropertyChanged("TagHinweis");
            }
        }

        public bool TagAbschliessenMoeglich
        {
            get { return _tagAbschliessenMoeglich; }
            private set
            {
                _tagAbschliessenMoeglich = value;
                OnPropertyChanged("TagAbschliessenMoeglich");
            }
        }

        #endregion

        #region Berichte

        public DateTime? BerichtVon
        {
            get { return _berichtVon; }
            set
            {
                _berichtVon = value;
                OnPropertyChanged("BerichtVon");
            }
        }

        public DateTime? BerichtBis
        {
            get { return _berichtBis; }
            set
            {
                _berichtBis = value;
                OnPropertyChanged("BerichtBis");
            }
        }

        #endregion

        #endregion

        #region Commands

        public ICommand AnsichtCommand { get; private set; }
        public ICommand AbbrechenCommand { get; private set; }
        public ICommand SchliessenCommand { get; private set; }
        public ICommand DuplikatCommand { get; private set; }
        public ICommand GutschriftCommand { get; private set; }
        public ICommand GutschreibenCommand { get; private set; }
        public ICommand AuszahlungOkayCommand { get; private set; }
        public ICommand BewegungSpeichernCommand { get; private set; }
        public ICommand TagesabschlussCommand { get; private set; }
        public ICommand TagAbschliessenCommand { get; private set; }
        public ICommand BerichtCommand { get; private set; }

        /// <summary>
        /// Used by the commands that are always enabled.
        /// </summary>
        private bool CanExecute(object o)
        {
            return true;
        }

        private void AnsichtExecute(object o)
        {
            RegKasseJournalAnsicht ansicht;
            // The parameter is an enum name as text, matched without regard to case; for example,
            // "einlage" selects Einlage. Null or unknown names are ignored.
            if (o == null || !Enum.TryParse(o.ToString(), true, out ansicht)) return;
            SwitchJournalAnsicht(ansicht);
        }

        private void DuplikatExecute(object o)
        {
            // Repeats the CanExecute check because Execute can be called directly.
            if (JournalAktuelleBuchung == null || JournalAktuelleBuchung.ID < 1) return;
            // Hands the stored booking's ID to the register's receipt printing.
            RegKasseInstance.RegKasseBondruck(JournalAktuelleBuchung.ID, false, true);
        }

        private void GutschreibenExecute(object o)
        {
            if (Gutschrift == null || !Gutschrift.PosilisteNeu.Any()) return;
            // The credit note's own command does the booking; this only forwards the parameter.
            Gutschrift.GutschreibenCommand.Execute(o);
        }

        private void AuszahlungOkayExecute(object o)
        {
            // Hides the overlay and returns to the journal, which reloads it so a new booking
            // shows up in the lists.
            AuszahlungSichtbar = false;
            AuszahlungOkaySichtbar = false;
            SwitchJournalAnsicht(RegKasseJournalAnsicht.Auswahl);
        }

        private void BewegungSpeichernExecute(object o)
        {
            BewegungSpeichern();
        }

        private void TagAbschliessenExecute(object o)
        {
            TagAbschliessen();
        }

        private void BerichtExecute(object o)
        {
            PrintViewPrintType ppt;
            // Same pattern as AnsichtExecute, with print type names instead.
            if (o == null || !Enum.TryParse(o.ToString(), true, out ppt)) return;
            BerichtDrucken(ppt);
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Wechselt die Ansicht: Auswahl (Journal des Tages) oder Einlage/Entnahme.
        /// </summary>
        public void SwitchJournalAnsicht(RegKasseJournalAnsicht ansicht)
        {
            switch (ansicht)
            {
                // Deposit and withdrawal share one panel; only the heading and AktuelleAnsicht
                // tell them apart. The form is reset on each switch, with Bar as the default
                // payment type.
                case RegKasseJournalAnsicht.Einlage:
                case RegKasseJournalAnsicht.Entnahme:
                    AktuelleAnsicht = ansicht;
                    BewegungUeberschrift = ansicht == RegKasseJournalAnsicht.Einlage ? "Einlage in die Kassa" : "Entnahme aus der Kassa";
                    BewegungTyp = RegKasseZahlArt.Bar;
                    BewegungBetrag = null;
                    BewegungText = string.Empty;
                    BewegungHinweis = string.Empty;
                    AnsichtSetzen(false, true, false, false);
                    break;
                // Every other value, Auswahl included, shows the journal, drops any open credit
                // note and reloads the day.
                default:
                    AktuelleAnsicht = RegKasseJournalAnsicht.Auswahl;
                    Gutschrift = null;
                    AnsichtSetzen(true, false, false, false);
                    JournalLaden();
                    break;
            }
        }

        /// <summary>
        /// All four flags are set in one call, so only the requested panel stays visible.
        /// </summary>
        private void AnsichtSetzen(bool auswahl, bool bewegung, bool gutschrift, bool tagesabschluss)
        {
            AuswahlSichtbar = auswahl;
            BewegungSichtbar = bewegung;
            GutschriftSichtbar = gutschrift;
            TagesabschlussSichtbar = tagesabschluss;
        }

        /// <summary>
        /// Lädt Belege, Kassenbewegungen und Journaleinträge der Kassa zum gewählten Tag.
        /// </summary>
        private void JournalLaden()
        {
            // The selection is kept by ID because the reload builds new collections. The booking
            // is selected again if it still belongs to the day; otherwise nothing is selected.
            var gewaehlt = JournalAktuelleBuchung == null ? 0 : JournalAktuelleBuchung.ID;
            JournalAktuelleBuchung = null;

            var kassa = Kassa;
            // Without a register or a day, all three lists become empty.
            if (kassa == null || JournalDatum == null)
            {
                JournalBuchungen = new ObservableCollection<Kassenbuchung>();
                JournalBewegungen = new ObservableCollection<Kassenbewegung>();
                JournalEintraege = new ObservableCollection<Kassenjournal>();
                return;
            }
            var tag = JournalDatum.Value.Date;

            // All cached booking tables are refreshed together before the day's rows are read.
            StaticTables.Kassenbuchungen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungPositionen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungZahlungen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungMwsteuern.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungGutschrift.Refresh(RefreshArt.Standard);
            StaticTables.Kassenbewegungen.Refresh(RefreshArt.Standard);

            // Bookings and movements are limited to this register and day, newest first; rows
            // without a date are left out.
            JournalBuchungen = new ObservableCollection<Kassenbuchung>(
                StaticTables.Kassenbuchungen.Collection
                    .Where(x => x.IdKassenkassa == kassa.ID && x.Datum != null && x.Datum.Value.Date == tag)
                    .OrderByDescending(x => x.Datum));

            JournalBewegungen = new ObservableCollection<Kassenbewegung>(
                StaticTables.Kassenbewegungen.Collection
                    .Where(x => x.IdKassenkassa == kassa.ID && x.Datum != null && x.Datum.Value.Date == tag)
                    .OrderByDescending(x => x.Datum));

            // Journal entries are read through the data layer and filtered by day alone, highest
            // ID first.
            JournalEintraege = new ObservableCollection<Kassenjournal>(
                DbModel.DAL.Kassenjournal.Get()
                    .Where(x => x.Datum != null && x.Datum.Value.Date == tag)
                    .OrderByDescending(x => x.ID));

            JournalAktuelleBuchung = JournalBuchungen.FirstOrDefault(x => x.ID == gewaehlt);
            // Titel depends on Kassa, which may have changed since the last load.
            OnPropertyChanged("Titel");
        }

        /// <summary>
        /// Öffnet die Gutschrift zum gewählten Beleg. Ein Rabatt auf den Beleg gilt anteilig auch für die Gutschrift.
        /// </summary>
        private void GutschriftOeffnen()
        {
            // Same check as the command's, for calls that bypass it.
            if (!GutschriftMoeglich) return;
            var buchung = JournalAktuelleBuchung;
            // The payout text starts at zero for each new credit note.
            AuszahlungText = string.Format("Auszahlung: {0:c}", 0m);
            Gutschrift = new RegKasseGutschrift(this);
            // The discount becomes a percentage of the gross before discount; for example,
            // SummeBrutto 90 with Rabatt 10 gives 10 / 100 * 100 = 10 %. The second check prevents
            // division by zero.
            if (buchung.Rabatt > 0 && buchung.SummeBrutto + buchung.Rabatt > 0)
            {
                Gutschrift.RabattProzent = buchung.Rabatt / (buchung.SummeBrutto + buchung.Rabatt) * 100m;
            }
            AnsichtSetzen(false, false, true, false);
        }

        /// <summary>
        /// Bucht die Einlage oder Entnahme als Kassenbewegung, schreibt sie ins Journal und druckt den Beleg.
        /// </summary>
        private void BewegungSpeichern()
        {
            // Does nothing unless the deposit or withdrawal panel is active.
            if (AktuelleAnsicht != RegKasseJournalAnsicht.Einlage && AktuelleAnsicht != RegKasseJournalAnsicht.Entnahme) return;
            // Missing, zero and negative amounts are refused; the direction comes from the panel,
            // not from the sign.
            if (!BewegungBetrag.HasValue || BewegungBetrag.Value <= 0)
            {
                BewegungHinweis = "Bitte einen Betrag größer als 0 angeben.";
                return;
            }

            string fehler;
            // May create today's register day as a side effect; when it returns null, the reason
            // is shown instead.
            var tag = OffenerKassentag(out fehler);
            if (tag == null)
            {
                BewegungHinweis = fehler;
                return;
            }

            // Cannot be null here, since OffenerKassentag returns a day only when a cashier is
            // signed in.
            var mitarbeiter = Mitarbeiter;
            // The panel kind is stored as the movement kind, which TagWerteBerechnen later uses to
            // separate deposits from withdrawals.
            var bewegung = new Kassenbewegung(tag.IdKassenkassa, tag.ID, mitarbeiter.ID, mitarbeiter.Vorname, mitarbeiter.Nachname,
                                              BewegungText ?? string.Empty, AktuelleAnsicht, BewegungBetrag.Value, BewegungTyp);
            DbModel.DAL.Kassenbewegung.UpdateInsert(bewegung, true);
            // An ID below 1 after saving means the row was not stored; nothing is then logged or
            // printed.
            if (bewegung.ID < 1)
            {
                BewegungHinweis = "Die Kassenbewegung konnte nicht gespeichert werden.";
                return;
            }

            // EinlageBar, EinlageEcKarte, ..., EntnahmeGutschein
            RegKasseLogger.LogTatDetail detail;
            // The log detail name joins the panel and the payment type; a combination without a
            // matching enum value is logged as Keine.
            if (!Enum.TryParse(AktuelleAnsicht.ToString() + BewegungTyp, out detail)) detail = RegKasseLogger.LogTatDetail.Keine;
            RegKasseLogger.Beleg(bewegung, mitarbeiter).Add(detail);

            // Printing uses the stored ID, so it comes only after a successful save.
            RegKasseInstance.RegKasseBelegdruck(bewegung.ID, true, false);

            // The overlay shows the receipt number and amount; its OK command returns to the
            // journal.
            AuszahlungUeberschrift = (AktuelleAnsicht == RegKasseJournalAnsicht.Einlage ? "Einlage" : "Entnahme") + " gebucht";
            AuszahlungText = string.Format("Beleg Nr. {0}: {1:c}", bewegung.Belegnummer, bewegung.Betrag);
            AuszahlungOkaySichtbar = true;
            AuszahlungSichtbar = true;
        }

        /// <summary>
        /// Der offene Kassentag der Kassa des Kassiers; wird angelegt, wenn heute noch keiner besteht.
        /// </summary>
        private Kassentag OffenerKassentag(out string fehler)
        {
            // The message stays empty whenever a day is returned.
            fehler = string.Empty;
            var mitarbeiter = Mitarbeiter;
            if (mitarbeiter == null)
            {
                fehler = "Kein Kassier angemeldet.";
                return null;
            }
            // The cashier's register data is refreshed first, so the status checks see the current
            // state.
            mitarbeiter.AktualisiereKassenInfos();
            if (mitarbeiter.RegKaKassa == null)
            {
                fehler = "Dem Kassier ist keine Registrierkasse zugewiesen.";
                return null;
            }
            if (mitarbeiter.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteAbgeschlossen)
            {
                fehler = "Der Kassentag ist bereits abgeschlossen.";
                return null;
            }
            // When today's day may be created, it is created and the data is refreshed again; the
            // final check then confirms that a day exists and is still open.
            if (mitarbeiter.RegKaKassaTagStatus == Employee.RegKaTagStatus.HeuteErstellbar)
            {
                RegKasseInstance.DbKassentagErstellen(mitarbeiter.RegKaKassa, mitarbeiter);
                mitarbeiter.AktualisiereKassenInfos();
            }
            // Also covers every other status, including a creation that produced no day.
            if (mitarbeiter.RegKaKassaTag == null || mitarbeiter.RegKaKassaTag.IstAbgeschlossen)
            {
                fehler = "Für die Kassa gibt es keinen offenen Kassentag.";
                return null;
            }
            return mitarbeiter.RegKaKassaTag;
        }

        /// <summary>
        /// Öffnet den Tagesabschluss des laufenden Kassentags und rechnet den Soll-Bestand.
        /// </summary>
        private void TagesabschlussOeffnen()
        {
            // Clears the previous run's values first, so a failed lookup shows no stale figures.
            TagIstbestand = null;
            TagKassentag = null;
            TagAbschliessenMoeglich = false;
            TagText = string.Empty;

            var mitarbeiter = Mitarbeiter;
            if (mitarbeiter != null) mitarbeiter.AktualisiereKassenInfos();
            // Unlike OffenerKassentag, this creates no register day.
            var tag = mitarbeiter == null ? null : mitarbeiter.RegKaKassaTag;
            if (tag == null)
            {
                TagHinweis = "Für die Kassa gibt es keinen offenen Kassentag.";
            }
            else
            {
                TagKassentag = tag;
                TagText = string.Format("Kassa {0}, Kassentag vom {1:d}", mitarbeiter.RegKaKassa == null ? string.Empty : mitarbeiter.RegKaKassa.Bezeichnung, tag.Datum);
                TagWerteBerechnen(tag);
                // An already closed day can be viewed but not closed again.
                TagAbschliessenMoeglich = !tag.IstAbgeschlossen;
                TagHinweis = tag.IstAbgeschlossen ? "Der Kassentag ist bereits abgeschlossen." : "Bitte den gezählten Bestand der Kassenlade eingeben.";
            }
            // The panel opens even without a day, showing only the hint.
            AnsichtSetzen(false, false, false, true);
        }

        private void TagWerteBerechnen(Kassentag tag)
        {
            StaticTables.Kassenbewegungen.Refresh(RefreshArt.Standard);
            StaticTables.Kassenbuchungen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungZahlungen.Refresh(RefreshArt.Standard);

            // Only cash movements count toward the drawer; card and voucher movements are left
            // out.
            var bewegungen = StaticTables.Kassenbewegungen.Collection.Where(x => x.IdKassentag == tag.ID && x.BewegungTyp == RegKasseZahlArt.Bar).ToList();
            var buchungen = StaticTables.Kassenbuchungen.Collection.Where(x => x.IdKassentag == tag.ID).ToList();
            // Cash takings count only payments on receipts, not payments on credit notes.
            var belege = buchungen.Where(x => x.BuchungTyp == RegKasseTyp.Beleg).Select(x => x.ID).ToList();
            // Payments store their type as text, so the enum name is compared.
            var bar = RegKasseZahlArt.Bar.ToString();

            TagAnfangsbestand = tag.Anfangsbestand;
            TagEinlagen = bewegungen.Where(x => x.BewegungArt == RegKasseJournalAnsicht.Einlage).Sum(x => x.Betrag);
            TagEntnahmen = bewegungen.Where(x => x.BewegungArt == RegKasseJournalAnsicht.Entnahme).Sum(x => x.Betrag);
            TagBarUmsatz = StaticTables.KassenbuchungZahlungen.Collection.Where(x => x.Art == bar && belege.Contains(x.IdKassenbuchung)).Sum(x => x.Einnahme);
            // Credit notes are subtracted with their full gross total, whatever payment type they
            // used.
            TagBarGutschriften = buchungen.Where(x => x.BuchungTyp == RegKasseTyp.Gutschrift).Sum(x => x.SummeBrutto);
            // Example: start 200 + deposits 50 - withdrawals 30 + cash takings 400 - credits 20
            // gives a target of 600. This is set last, so the TagDifferenz notification sees the
            // final value.
            TagSollbestand = TagAnfangsbestand + TagEinlagen - TagEntnahmen + TagBarUmsatz - TagBarGutschriften;
        }

        /// <summary>
        /// Schließt den Kassentag ab: Endbestand (gezählt), Differenz zum Soll, Journal, Abschluss am
        /// Kartenterminal und Druck des Tagesabschlusses.
        /// </summary>
        private void TagAbschliessen()
        {
            var tag = TagKassentag;
            var mitarbeiter = Mitarbeiter;
            // Nothing happens without a day, for a closed day, or without a cashier.
            if (tag == null || tag.IstAbgeschlossen || mitarbeiter == null) return;
            if (!TagIstbestand.HasValue)
            {
                TagHinweis = "Bitte den gezählten Bestand der Kassenlade eingeben.";
                return;
            }

            // Recomputed just before closing, so bookings made since the panel opened are
            // included.
            TagWerteBerechnen(tag);
            tag.Endbestand = TagIstbestand.Value;
            // Same formula as TagDifferenz; for example, a count of 590 against a target of 600
            // stores -10.
            tag.Differenz = TagIstbestand.Value - TagSollbestand;
            tag.IstAbgeschlossen = true;
            // The day is saved as closed before the log entry, the main view model's BkAbschluss
            // call and the printout.
            DbModel.DAL.Kassentag.UpdateInsert(tag);
            RegKasseLogger.Kassentag(tag, mitarbeiter).Edit(RegKasseLogger.LogTatDetail.Abgeschlossen,
                string.Format("Soll: {0:c}, Endbestand: {1:c}, Differenz: {2:c}", TagSollbestand, tag.Endbestand, tag.Differenz));
            TagAbschliessenMoeglich = false;

            KvvmInstance.BkAbschluss();
            // The register is looked up in the cache by the day's register ID and is null if it is
            // not there.
            var kassa = StaticTables.Kassenkassen.Collection.FirstOrDefault(x => x.ID == tag.IdKassenkassa);
            RegKasseInstance.RegistrierkassaAusdruck(PrintViewPrintType.Tagesabschluss, kassa, tag, mitarbeiter, true);
            KvvmInstance.SetzeAktKassenkassa();

            // The overlay reports the stored end balance and difference; OK returns to the
            // journal.
            AuszahlungUeberschrift = "Kassentag abgeschlossen";
            AuszahlungText = string.Format("Endbestand: {0:c}, Differenz: {1:c}", tag.Endbestand, tag.Differenz);
            AuszahlungOkaySichtbar = true;
            AuszahlungSichtbar = true;
        }

        /// <summary>
        /// Zeigt einen Bericht der Kassa: den Tagesabschluss des gewählten Journaltags oder einen Bericht über den Zeitraum.
        /// </summary>
        private void BerichtDrucken(PrintViewPrintType ppt)
        {
            var kassa = Kassa;
            if (kassa == null) return;
            // The day-close report uses the register day of the journal date; every other report
            // uses BerichtVon to BerichtBis.
            if (ppt == PrintViewPrintType.Tagesabschluss)
            {
                if (JournalDatum == null) return;
                StaticTables.Kassentage.Refresh(RefreshArt.Standard);
                // If several days exist for the same register and date, the last one in the cache
                // is used; without one, nothing is printed.
                var tag = StaticTables.Kassentage.Collection.LastOrDefault(
                    x => x.IdKassenkassa == kassa.ID && x.Datum != null && x.Datum.Value.Date == JournalDatum.Value.Date);
                if (tag == null) return;
                RegKasseInstance.RegistrierkassaAusdruck(ppt, kassa, tag, Mitarbeiter, false);
                return;
            }
            if (BerichtVon == null || BerichtBis == null) return;
            // The booking tables are refreshed before the range report, and no register day is
            // passed for it.
            StaticTables.Kassenbuchungen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungPositionen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungZahlungen.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungMwsteuern.Refresh(RefreshArt.Standard);
            StaticTables.KassenbuchungGutschrift.Refresh(RefreshArt.Standard);
            RegKasseInstance.RegistrierkassaAusdruck(ppt, kassa, null, Mitarbeiter, false, BerichtVon, BerichtBis);
        }

        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }

        #endregion
    }
}
