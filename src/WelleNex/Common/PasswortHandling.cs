using System.ComponentModel;

namespace WelleNex.Common
{
    /// <summary>
    /// Passwort eines Mitarbeiters: gespeicherter gesalzener Hash (Spalte Employee.Passwort),
    /// die Eingabefelder und ihre Prüfung.
    /// Im Login-Modus wird das eingegebene Passwort gegen den Hash geprüft; muss ein neues Passwort
    /// gesetzt werden (AltesPasswortErforderlich), wird das alte gegen den Hash geprüft und das neue
    /// muss zweimal gleich eingegeben werden. Außerhalb des Login-Modus wird nur ein neues Passwort
    /// (mit Wiederholung) verlangt.
    /// </summary>
    public class PasswortHandling : ViewModelBase
    {
        #region Konstanten

        /// <summary>
        /// Algorithmus der Passwort-Hashes.
        /// </summary>
        private const HashHandling.HashAlgorithmus Algorithmus = HashHandling.HashAlgorithmus.Sha256;

        private const int ZufallsPasswortLaenge = 10;

        #endregion

        #region Konstruktor

        public PasswortHandling()
        {
            Passwort = new VariableMelderString();
            PasswortAlt = new VariableMelderString();
            PasswortErneut = new VariableMelderString();
            PasswortErgebnis = new VariableMelderBool();

            Passwort.PropertyChanged += EingabeAenderung;
            PasswortAlt.PropertyChanged += EingabeAenderung;
            PasswortErneut.PropertyChanged += EingabeAenderung;

            Pruefen();
        }

        #endregion

        #region privater Backingfields

        private bool _passwortMerken;
        private bool _letzteLoginErfolg;
        private bool _passwortSetzen;
        private bool _passwortErforderlich;
        private bool _altesPasswortErforderlich;
        private bool _loginModus;
        private string _maschine;
        private string _passwortHash;

        #endregion

        #region Properties

        public VariableMelderString Passwort { get; private set; }
        public VariableMelderString PasswortAlt { get; private set; }
        public VariableMelderString PasswortErneut { get; private set; }

        /// <summary>
        /// Ergebnis der Prüfung der Eingaben.
        /// </summary>
        public VariableMelderBool PasswortErgebnis { get; private set; }

        /// <summary>
        /// Gespeicherter Hash (HashHandling-Form "algorithmus$salz$hash").
        /// </summary>
        public string PasswortHash
        {
            get { return _passwortHash; }
            set
            {
                if (value == _passwortHash) return;
                _passwortHash = value;
                OnPropertyChanged("PasswortHash");
                Pruefen();
            }
        }

        /// <summary>
        /// Der Mitarbeiter will beim nächsten Login ohne Passwort angemeldet werden.
        /// </summary>
        public bool PasswortMerken
        {
            get { return _passwortMerken; }
            set
            {
                if (value.Equals(_passwortMerken)) return;
                _passwortMerken = value;
                OnPropertyChanged("PasswortMerken");
            }
        }

        /// <summary>
        /// Der letzte Login war erfolgreich und hat das Passwort gemerkt.
        /// </summary>
        public bool LetzteLoginErfolg
        {
            get { return _letzteLoginErfolg; }
            set
            {
                if (value.Equals(_letzteLoginErfolg)) return;
                _letzteLoginErfolg = value;
                OnPropertyChanged("LetzteLoginErfolg");
            }
        }

        /// <summary>
        /// Der Mitarbeiter muss beim nächsten Login ein neues Passwort setzen (Spalte IstSetzePasswort).
        /// </summary>
        public bool PasswortSetzen
        {
            get { return _passwortSetzen; }
            set
            {
                if (value.Equals(_passwortSetzen)) return;
                _passwortSetzen = value;
                OnPropertyChanged("PasswortSetzen");
            }
        }

        /// <summary>
        /// Die aktuelle Ansicht verlangt ein Passwort.
        /// </summary>
        public bool PasswortErforderlich
        {
            get { return _passwortErforderlich; }
            set
            {
                if (value.Equals(_passwortErforderlich)) return;
                _passwortErforderlich = value;
                OnPropertyChanged("PasswortErforderlich");
                Pruefen();
            }
        }

        /// <summary>
        /// Das alte Passwort muss eingegeben werden, das neue zweimal.
        /// </summary>
        public bool AltesPasswortErforderlich
        {
            get { return _altesPasswortErforderlich; }
            set
            {
                if (value.Equals(_altesPasswortErforderlich)) return;
                _altesPasswortErforderlich = value;
                OnPropertyChanged("AltesPasswortErforderlich");
                Pruefen();
            }
        }

        /// <summary>
        /// Die Eingabe wird gegen den gespeicherten Hash geprüft (Anmeldung).
        /// </summary>
        public bool LoginModus
        {
            get { return _loginModus; }
            set
            {
                if (value.Equals(_loginModus)) return;
                _loginModus = value;
                OnPropertyChanged("LoginModus");
                Pruefen();
            }
        }

        /// <summary>
        /// Rechner bzw. Benutzer, auf dem das Passwort gemerkt wurde.
        /// </summary>
        public string Maschine
        {
            get { return _maschine; }
            set
            {
                if (value == _maschine) return;
                _maschine = value;
                OnPropertyChanged("Maschine");
            }
        }

        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// Gesalzener Hash des eingegebenen (neuen) Passworts.
        /// </summary>
        public string ErstelleHash()
        {
            return HashHandling.ErstelleHash(Passwort.Wert, null, Algorithmus);
        }

        /// <summary>
        /// Zufälliges Passwort, z.B. zum Zusenden bei vergessenem Passwort.
        /// </summary>
        public string ZufallsPasswort()
        {
            return HashHandling.ZufaelligeZeichenfolge(ZufallsPasswortLaenge);
        }

        #endregion

        #region private Methoden

        private void EingabeAenderung(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "Wert") Pruefen();
        }

        private void Pruefen()
        {
            if (!PasswortErforderlich)
            {
                PasswortErgebnis.Wert = true;
                return;
            }

            if (LoginModus && !AltesPasswortErforderlich)
            {
                PasswortErgebnis.Wert = GespeichertesPasswortPruefen(Passwort);
                return;
            }

            bool altesOkay = !AltesPasswortErforderlich || GespeichertesPasswortPruefen(PasswortAlt);
            bool neuesOkay = NeuesPasswortPruefen();
            PasswortErgebnis.Wert = altesOkay && neuesOkay;
        }

        private bool GespeichertesPasswortPruefen(VariableMelderString eingabe)
        {
            if (string.IsNullOrEmpty(eingabe.Wert))
            {
                eingabe.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                return false;
            }

            bool richtig = HashHandling.Verifiziere(eingabe.Wert, PasswortHash, Algorithmus);
            eingabe.SetzeMeldeArt(richtig ? MeldeArt.Erfolg : MeldeArt.Fehler,
                richtig ? string.Empty : "Das Passwort ist nicht korrekt!");
            return richtig;
        }

        private bool NeuesPasswortPruefen()
        {
            if (string.IsNullOrEmpty(Passwort.Wert))
            {
                Passwort.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                PasswortErneut.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                return false;
            }

            Passwort.SetzeMeldeArt(MeldeArt.Erfolg, string.Empty);
            bool gleich = Passwort.Wert.Equals(PasswortErneut.Wert);
            PasswortErneut.SetzeMeldeArt(gleich ? MeldeArt.Erfolg : MeldeArt.Hinweis,
                gleich ? "Passwörter stimmen überein." : "Passwörter stimmen nicht überein!");
            return gleich;
        }

        #endregion
    }
}
