using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WelleNex.Apps.Kasse;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// ViewModel von LoginPasswortEmailControl (Login, Passwort, Email): Mitarbeiter wählen, Passwort eingeben,
    /// Prüfung über PasswortHandling/HashHandling. Nach erfolgreicher Anmeldung ist der Mitarbeiter
    /// StartInitModel.AktuellerBenutzer, seine Anmeldedaten sind gespeichert und CloseRequested meldet
    /// der Ansicht, dass sie sich schließen kann (ebenso Abbrechen über CloseCommand).
    /// </summary>
    public class LoPaEmViewModel : ViewModelBase
    {
        #region Enums

        /// <summary>
        /// Wofür angemeldet wird; bestimmt die Auswahl der Mitarbeiter.
        /// </summary>
        public enum LpeAnsicht
        {
            /// <summary>Kassier wechseln: die Mitarbeiter der Registrierkasse des aktuellen Benutzers</summary>
            Regkasse,
            /// <summary>Anmeldung beim Programmstart: alle Mitarbeiter, die nicht gelöscht sind</summary>
            Programmstart
        }

        /// <summary>
        /// Teil der Anmeldung.
        /// </summary>
        public enum LpeUnterAnsicht
        {
            /// <summary>Passwort eingeben</summary>
            Keine,
            /// <summary>Altes Passwort eingeben und neues setzen</summary>
            PasswortSetzen
        }

        #endregion

        #region Konstruktor und Singleton

        private static LoPaEmViewModel _instance;

        public static LoPaEmViewModel Instance
        {
            get { return _instance ?? (_instance = new LoPaEmViewModel()); }
        }

        private LoPaEmViewModel()
        {
            MitarbeiterHandler = new MitarbeiterHandling();
            AnmeldenCommand = new RelayCommand(AnmeldenExecute, AnmeldenCanExecute);
        }

        #endregion

        #region privater Backingfields

        private LpeAnsicht _ansicht;
        private LpeUnterAnsicht _startUnterAnsicht;
        private LpeUnterAnsicht _unterAnsicht;
        private bool _passwortMerkenErlaubt;
        private Mitarbeiter _ausgewaehlterMitarbeiter;

        #endregion

        #region Properties

        public MitarbeiterHandling MitarbeiterHandler { get; private set; }

        public ICommand AnmeldenCommand { get; private set; }

        public LpeAnsicht Ansicht
        {
            get { return _ansicht; }
            private set
            {
                _ansicht = value;
                OnPropertyChanged("Ansicht");
                OnPropertyChanged("Ueberschrift");
            }
        }

        public LpeUnterAnsicht UnterAnsicht
        {
            get { return _unterAnsicht; }
            private set
            {
                _unterAnsicht = value;
                OnPropertyChanged("UnterAnsicht");
            }
        }

        public string Ueberschrift
        {
            get
            {
                switch (Ansicht)
                {
                    case LpeAnsicht.Regkasse:
                        return "Kassier wechseln";
                    default:
                        return "Anmeldung";
                }
            }
        }

        /// <summary>
        /// Der Mitarbeiter, der sich anmeldet.
        /// </summary>
        public Mitarbeiter AusgewaehlterMitarbeiter
        {
            get { return _ausgewaehlterMitarbeiter; }
            set
            {
                _ausgewaehlterMitarbeiter = value;
                if (value != null) MitarbeiterVorbereiten(value);
                else UnterAnsicht = _startUnterAnsicht;
                OnPropertyChanged("AusgewaehlterMitarbeiter");
                OnPropertyChanged("PasswortSichtbar");
                OnPropertyChanged("PasswortSetzenSichtbar");
                OnPropertyChanged("PasswortMerkenSichtbar");
                OnPropertyChanged("PasswortBeschriftung");
            }
        }

        public bool PasswortSichtbar
        {
            get { return AusgewaehlterMitarbeiter != null && AusgewaehlterMitarbeiter.PasswortHandler.PasswortErforderlich; }
        }

        public bool PasswortSetzenSichtbar
        {
            get { return PasswortSichtbar && UnterAnsicht == LpeUnterAnsicht.PasswortSetzen; }
        }

        public bool PasswortMerkenSichtbar
        {
            get { return _passwortMerkenErlaubt && Settings.Instance.NutzePasswort && AusgewaehlterMitarbeiter != null; }
        }

        public string PasswortBeschriftung
        {
            get { return PasswortSetzenSichtbar ? "Neues Passwort" : "Passwort"; }
        }

        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// Bereitet die Anmeldung vor: lädt die Mitarbeiter der Ansicht, noch keiner ist ausgewählt.
        /// </summary>
        /// <param name="ansicht">Wofür angemeldet wird</param>
        /// <param name="unteransicht">PasswortSetzen: jeder Mitarbeiter setzt bei der Anmeldung ein neues Passwort</param>
        /// <param name="passwortMerkenErlaubt">Ein gemerktes Passwort gilt (Anmeldung ohne Eingabe); an einer
        /// gemeinsam benutzten Kasse nicht</param>
        public void AnsichtInitiieren(LpeAnsicht ansicht, LpeUnterAnsicht unteransicht, bool passwortMerkenErlaubt)
        {
            Ansicht = ansicht;
            _startUnterAnsicht = unteransicht;
            _passwortMerkenErlaubt = passwortMerkenErlaubt;
            MitarbeiterHandler.MitarbeiterLaden(ErhalteEmployees(ansicht));
            AusgewaehlterMitarbeiter = null;
        }

        #endregion

        #region private Methoden

        private static IEnumerable<Employee> ErhalteEmployees(LpeAnsicht ansicht)
        {
            switch (ansicht)
            {
                case LpeAnsicht.Regkasse:
                    return RegKasseInstance.ErhalteKassenEmployees();
                case LpeAnsicht.Programmstart:
                    return DbModel.StaticTables.Employees.Collection.Where(x => !x.IstGeloescht);
                default:
                    return Enumerable.Empty<Employee>();
            }
        }

        /// <summary>
        /// Leert die Eingaben und legt fest, was der gewählte Mitarbeiter eingeben muss.
        /// </summary>
        private void MitarbeiterVorbereiten(Mitarbeiter mitarbeiter)
        {
            PasswortHandling passwort = mitarbeiter.PasswortHandler;
            bool nutzePasswort = Settings.Instance.NutzePasswort;
            bool setzen = nutzePasswort && (passwort.PasswortSetzen || _startUnterAnsicht == LpeUnterAnsicht.PasswortSetzen);
            // MitarbeiterAlsAktuell merkt sich Environment.UserName in Maschine.
            bool gemerkt = _passwortMerkenErlaubt && passwort.PasswortMerken && passwort.LetzteLoginErfolg
                           && passwort.Maschine == Environment.UserName;

            mitarbeiter.PasswoerterEmailWiederLeeren();
            passwort.LoginModus = true;
            passwort.AltesPasswortErforderlich = setzen;
            passwort.PasswortErforderlich = nutzePasswort && (setzen || !gemerkt);
            UnterAnsicht = setzen ? LpeUnterAnsicht.PasswortSetzen : LpeUnterAnsicht.Keine;
            mitarbeiter.ErgebnisAenderung(this, null);
        }

        private bool AnmeldenCanExecute(object parameter)
        {
            return AusgewaehlterMitarbeiter != null && AusgewaehlterMitarbeiter.MitarbeiterErgebnis;
        }

        private void AnmeldenExecute(object parameter)
        {
            Mitarbeiter neuer = AusgewaehlterMitarbeiter;
            if (neuer == null) return;
            neuer.ErgebnisAenderung(this, null);
            if (!neuer.MitarbeiterErgebnis) return;

            Mitarbeiter bisheriger = StartInitModel.AktuellerBenutzer;
            if (bisheriger != null && bisheriger.Id != neuer.Id)
            {
                bisheriger.MitarbeiterLetzterLogout();
                MitarbeiterHandler.AnmeldedatenSpeichern(bisheriger);
            }

            neuer.MitarbeiterAlsAktuell();
            MitarbeiterHandler.AnmeldedatenSpeichern(neuer);

            AusgewaehlterMitarbeiter = null;
            CloseCommand.Execute(null);
        }

        #endregion
    }
}
