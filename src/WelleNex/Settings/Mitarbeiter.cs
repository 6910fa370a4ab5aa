/*
 * Holds one employee's account state for login and account management by combining a name handler,
 * a password handler and an email handler, and filling them from the cached Employee row whose ID
 * equals Id. The handlers' result objects are watched through PropertyChangedEventManager, and
 * every notification recomputes MitarbeiterErgebnis, the overall validity of the form. The
 * workflow methods (create, reset, login, logout, password and email changes) write fresh hashes
 * or tokens into the handlers, send the matching email where needed, and then clear the plain-text
 * input fields. Parameter() flattens the stored state into an ordered array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using WelleNex.Apps.Kasse;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.FileUtility;

namespace WelleNex.Einstellungen
{
    public class Mitarbeiter: ViewModelBase
    {
        #region Konstruktor
        /// <summary>
        /// Leaves Id at 0 and loads nothing, so EmployeeZuMitarbeiter stays null unless a row with
        /// ID 0 exists.
        /// </summary>
        public Mitarbeiter()
        {
            PasswortHandler = new PasswortHandling();
            EmailHandler = new EmailHandling();
            NamensHandler = new NamensHandling();
            // A remembered password survives only if it was remembered, the last login succeeded
            // and the stored machine equals this machine's name. For example, remembered and
            // successful but stored on another machine gives false.
            PasswortHandler.PasswortMerken = PasswortHandler.PasswortMerken
                && PasswortHandler.LetzteLoginErfolg
                && (PasswortHandler.Maschine == Environment.MachineName);
            // Subscriptions are filtered by property name, so only changes to "Wert" on the result
            // objects, or to "PasswortMerken" on the password handler, trigger a recompute.
            PropertyChangedEventManager.AddHandler(PasswortHandler.PasswortErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(PasswortHandler, ErgebnisAenderung, "PasswortMerken");
            PropertyChangedEventManager.AddHandler(EmailHandler.EmailAdresseErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(EmailHandler.EmailTokenErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(NamensHandler.NameErgebnis, ErgebnisAenderung, "Wert");
        }

        public Mitarbeiter(int idzusetzen)
        {
            PasswortHandler = new PasswortHandling();
            EmailHandler = new EmailHandling();
            NamensHandler = new NamensHandling();
            PasswortHandler.PasswortMerken = PasswortHandler.PasswortMerken
                && PasswortHandler.LetzteLoginErfolg
                && (PasswortHandler.Maschine == Environment.MachineName);
            PropertyChangedEventManager.AddHandler(PasswortHandler.PasswortErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(PasswortHandler, ErgebnisAenderung, "PasswortMerken");
            PropertyChangedEventManager.AddHandler(EmailHandler.EmailAdresseErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(EmailHandler.EmailTokenErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(NamensHandler.NameErgebnis, ErgebnisAenderung, "Wert");
            // -1 means no employee to load; the object then keeps Id 0 and empty handler state.
            if (idzusetzen != -1)
            {
                Id = idzusetzen;
                MitarbeiterRefresh();
            }
        }

        #endregion

        #region Konstanten und Inizialisierungen

        /// <summary>
        /// Shared by all instances and created on first use inside ErgebnisAenderung, so every
        /// instance's recompute goes through the same lock.
        /// </summary>
        private static object _lock;

        #endregion

        #region privater Backingfields

        private bool _istAdmin;
        private DateTime _letzteLogin;
        private DateTime _letzteLogout;
        private bool _mitarbeiterErgebnis;

        #endregion

        #region Properties

        /// <summary>
        /// Each part counts as okay when it is not required or when its result's Wert is true. For
        /// example, a required name with NameErgebnis.Wert false makes MitarbeiterErgebnis false,
        /// while an email that is not required passes whatever its result says.
        /// </summary>
        public void ErgebnisAenderung(object sender, PropertyChangedEventArgs args)
        {
            if (_lock == null) _lock = new object();
            lock(_lock)
            {
                bool NameOkay = (!NamensHandler.NameErforderlich || NamensHandler.NameErgebnis.Wert);
                bool PasswortOkay = (!PasswortHandler.PasswortErforderlich || PasswortHandler.PasswortErgebnis.Wert);
                bool TokenOkay = (!EmailHandler.EmailFreischaltenModus || EmailHandler.EmailTokenErgebnis.Wert);
                bool EmailOkay = (!EmailHandler.EmailErforderlich || EmailHandler.EmailAdresseErgebnis.Wert);
                MitarbeiterErgebnis = (NameOkay && PasswortOkay && TokenOkay && EmailOkay);
            }
        }

        public int Id { get; set; }
        public NamensHandling NamensHandler { get; set; }
        public PasswortHandling PasswortHandler { get; set; }
        public EmailHandling EmailHandler { get; set; }

        public string Vorname
        {
            // Write-only: sets both the stored name and the edit field to the same value, turning
            // null into an empty string.
            set { NamensHandler.VornameEdit.Wert = (NamensHandler.Vorname = value ?? string.Empty); }
        }

        public string Nachname
        {
            set { NamensHandler.NachnameEdit.Wert = (NamensHandler.Nachname = value ?? string.Empty); }
        }

        public string EmailAdresse
        {
            // Only the edit value is set; the email handler keeps no separate stored address here.
            set { EmailHandler.EmailAdresse.Wert = (value ?? string.Empty); }
        }

        public string PasswortHash
        {
            set { PasswortHandler.PasswortHash = (value ?? string.Empty); }
        }

        public string EmailTokenHash
        {
            set { EmailHandler.EmailTokenHash = (value ?? string.Empty); }
        }

        public string EmailBestaetigt
        {
            set { EmailHandler.EmailBestaetigt = (value ?? string.Empty); }
        }

        public string Maschine
        {
            set { PasswortHandler.Maschine = (value ?? string.Empty); }
        }

        public bool IstMerkePasswort
        {
            set { PasswortHandler.PasswortMerken = value; }
        }

        public bool IstSetzePasswort
        {
            set { PasswortHandler.PasswortSetzen = value; }
        }

        public bool LetzteLoginErfolg
        {
            get { return PasswortHandler.LetzteLoginErfolg; }
            set { PasswortHandler.LetzteLoginErfolg = value; }
        }

        public bool IstGeloescht { get; set; }

        public bool IstAusgetreten { get; set; }

        public bool IstKeinMitarbeiter { get; set; }

        /// <summary>
        /// True only when the password hash, email address, first name and last name are all
        /// non-empty. The deleted and left flags are not checked.
        /// </summary>
        public bool IstLoginfaehig
        {
            get
            {
                bool passwortOkay = !String.IsNullOrEmpty(PasswortHandler.PasswortHash);
                bool emailOkay = !String.IsNullOrEmpty(EmailHandler.EmailAdresse.Wert);
                bool vornameOkay = !String.IsNullOrEmpty(NamensHandler.Vorname);
                bool nachnameOkay = !String.IsNullOrEmpty(NamensHandler.Nachname);
                return (passwortOkay && emailOkay && vornameOkay && nachnameOkay);
            }
        }

        public bool IstAdmin
        {
            // While the settings turn password use off, every employee reads as admin. The setter
            // still stores the real flag, and Parameter() saves that field rather than this
            // getter.
            get { return (!Einstellungen.Settings.Instance.NutzePasswort) || _istAdmin; }
            set
            {
                // Unchanged values raise no notification, unlike MitarbeiterErgebnis, which
                // notifies on every set.
                if (value.Equals(_istAdmin)) return;
                _istAdmin = value;
                OnPropertyChanged("IstAdmin");
            }
        }

        public DateTime LetzteLogin
        {
            get { return _letzteLogin; }
            set
            {
                if (value.Equals(_letzteLogin)) return;
                _letzteLogin = value;
                OnPropertyChanged("LetzteLogin");
            }
        }

        public DateTime LetzteLogout
        {
            get { return _letzteLogout; }
            set
            {
                if (value.Equals(_letzteLogout)) return;
                _letzteLogout = value;
                OnPropertyChanged("LetzteLogout");
            }
        }

        public bool MitarbeiterErgebnis
        {
            get { return _mitarbeiterErgebnis; }
            set
            {
                _mitarbeiterErgebnis = value;
                OnPropertyChanged("MitarbeiterErgebnis");
            }
        }

        public Employee EmployeeZuMitarbeiter
        {
            // Linear search of the static employee collection. Returns null when no row has this
            // ID, which the register-logging checks below rely on.
            get { return StaticTables.Employees.Collection.FirstOrDefault(x => x.ID == Id); }
        }

        public string BildPfad()
        {
            // Looks for a file named after the Id with any extension; for Id 7 the pattern is
            // "7.*". When several match, the first entry Directory.GetFiles returns is used.
            if (!Paths.MitarbeiterBilderOrdner.Existiert()) return null;
            string[] dateien = Directory.GetFiles(Paths.MitarbeiterBilderOrdner.AbsoluterPfadIntern, Id + ".*", SearchOption.TopDirectoryOnly);
            if (dateien.Length == 0) return null;
            return dateien[0];
        }

        public BitmapImage Bild
        {
            get
            {
                string pfad = BildPfad();
                // Without a picture, a relative resource path is used as the default image.
                if (string.IsNullOrEmpty(pfad)) pfad = "../../../_Resources/128/businesspeople2.png";
                return new BitmapImage(new Uri(pfad, UriKind.RelativeOrAbsolute));
            }
        }
        #endregion

        #region öffentliche Methoden
        /// <summary>
        /// Copies the row through the write-only setters into the handlers and does nothing when no
        /// row matches. IstGeloescht and IstKeinMitarbeiter are not loaded here.
        /// </summary>
        public void MitarbeiterRefresh()
        {
            Employee test = EmployeeZuMitarbeiter;
            if (test != null)
            {
                Vorname = test.Vorname;
                Nachname = test.Nachname;
                EmailAdresse = test.EmailFirma;
                PasswortHash = test.Passwort;
                EmailTokenHash = test.Token;
                EmailBestaetigt = test.EmailBestaetigt;
                Maschine = test.Maschine;
                IstMerkePasswort = test.IstMerkePasswort;
                IstSetzePasswort = test.IstSetzePasswort;
                LetzteLoginErfolg = test.LetzteLoginErfolg;
                IstAusgetreten = test.IstAusgetreten;
                IstAdmin = test.IstAdmin;
                LetzteLogin = test.LetzteLogin;
                LetzteLogout = test.LetzteLogout;
            }
        }

        /// <summary>
        /// The edited names are committed first so that the email greeting uses them. The
        /// confirmation and the machine are cleared, so a new employee starts unconfirmed and
        /// without a remembered login.
        /// </summary>
        public void MitarbeiterErstellen()
        {
            NamensHandler.Vorname = NamensHandler.VornameEdit.Wert;
            NamensHandler.Nachname = NamensHandler.NachnameEdit.Wert;
            EmailHandler.EmailBestaetigt = string.Empty;
            Maschine = string.Empty;
            if (PasswortHandler.PasswortErforderlich) GenerierePasswortHash();
            if (EmailHandler.EmailErforderlich) GeneriereTokenUndTokenHash();
            // Sent whether or not a token was generated above; the plain values are cleared only
            // after sending.
            SendeEmail(EmailInhalt.EmailToken);
            PasswoerterEmailWiederLeeren();
        }

        /// <summary>
        /// The random plain password must still be in Passwort.Wert when the email is built.
        /// PasswortSetzen marks it to be replaced at the next login.
        /// </summary>
        public void MitarbeiterPasswortZusenden()
        {
            PasswortHandler.Passwort.Wert = PasswortHandler.ZufallsPasswort();
            GenerierePasswortHash();
            PasswortHandler.PasswortSetzen = true;
            SendeEmail(EmailInhalt.KennwortVergessen);
            PasswoerterEmailWiederLeeren();
        }

        public void MitarbeiterTokenZusenden()
        {
            GeneriereTokenUndTokenHash();
            SendeEmail(EmailInhalt.TokenVergessen);
            PasswoerterEmailWiederLeeren();
        }

        /// <summary>
        /// Overwrites the hash and token without sending mail or clearing fields, so the new token
        /// stays in EmailToken.Wert.
        /// </summary>
        public void MitarbeiterReset()
        {
            IstAdmin = false;
            PasswortHandler.PasswortHash = PasswortHandler.ErstelleHash();
            string[] tokenundhash = EmailHandler.ErstelleTokenUndHash();
            EmailHandler.EmailToken.Wert = tokenundhash[0];
            EmailHandler.EmailTokenHash = tokenundhash[1];
        }

        public void MitarbeiterAlsAktuell()
        {
            Maschine = PasswortHandler.PasswortMerken ? Environment.UserName : string.Empty;
            LetzteLoginErfolg = PasswortHandler.PasswortMerken;
            LetzteLogin = DateTime.Now;
            // Storing the entered token as the confirmation value is what BoolEmailOkay later
            // checks against the token hash.
            if (EmailHandler.TokenErforderlich) EmailHandler.EmailBestaetigt = EmailHandler.EmailToken.Wert;
            if (PasswortHandler.AltesPasswortErforderlich)
            {
                GenerierePasswortHash();
                PasswortHandler.PasswortSetzen = false;
            }
            // From here on this instance is the current user that other code reads, for example
            // MitarbeiterPasswortAendern's log line.
            StartInitModel.AktuellerBenutzer = this;
            PasswortHandler.LoginModus = false;
            PasswoerterEmailWiederLeeren();

            // Register logging happens only when the register credential is active and a matching
            // Employee row exists.
            if (CredentialManager.Credential.Registrierkasse.Aktiv && this.EmployeeZuMitarbeiter != null)
            {
                RegKasseLogger.Mitarbeiter(this).Edit(RegKasseLogger.LogTatDetail.Login, "");
            }
        }

        /// <summary>
        /// Records the logout time and, under the same conditions as login, writes a logout
        /// register entry.
        /// </summary>
        public void MitarbeiterLetzterLogout()
        {
            LetzteLogout = DateTime.Now;
            if (CredentialManager.Credential.Registrierkasse.Aktiv && this.EmployeeZuMitarbeiter != null)
            {
                RegKasseLogger.Mitarbeiter(this).Edit(RegKasseLogger.LogTatDetail.Logout, "");
            }
        }

        /// <summary>
        /// A new token and a cleared confirmation make the changed address unconfirmed until the
        /// new code is entered.
        /// </summary>
        public void MitarbeiterEmailAendern()
        {
            GeneriereTokenUndTokenHash();
            EmailHandler.EmailBestaetigt = string.Empty;
            SendeEmail(EmailInhalt.EmailToken);
            PasswoerterEmailWiederLeeren();
        }

        /// <summary>
        /// Needs a current user with an Employee row and a row for this employee, because both
        /// VollerName lookups are dereferenced directly. Clearing the machine and the last-login
        /// flag means the password is not remembered at the next start.
        /// </summary>
        public void MitarbeiterPasswortAendern()
        {
            Logger.Information(
            "Passwort geaendert - Mitarbeiter von: "
            + StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter.VollerName
            + "Mitarbeiter für: " + this.EmployeeZuMitarbeiter.VollerName
            + " Passwort leer: " + ((this.PasswortHandler.Passwort.Wert == String.Empty)
                ? "leer" : "passwort vorhanden"));
            GenerierePasswortHash();
            Maschine = string.Empty;
            LetzteLoginErfolg = false;
            PasswoerterEmailWiederLeeren();
        }

        /// <summary>
        /// The hash is whatever ErstelleHash derives from the handler's current password state, so
        /// the password field must be filled before this is called.
        /// </summary>
        private void GenerierePasswortHash()
        {
            PasswortHandler.PasswortHash = PasswortHandler.ErstelleHash();
        }

        /// <summary>
        /// Index 0 is the plain token and index 1 is its hash. The plain token stays in
        /// EmailToken.Wert until PasswoerterEmailWiederLeeren runs.
        /// </summary>
        private void GeneriereTokenUndTokenHash()
        {
            string[] tokenundhash = EmailHandler.ErstelleTokenUndHash();
            EmailHandler.EmailToken.Wert = tokenundhash[0];
            EmailHandler.EmailTokenHash = tokenundhash[1];
        }

        /// <summary>
        /// True when the stored confirmation value verifies against the stored token hash using
        /// SHA-1.
        /// </summary>
        public bool BoolEmailOkay() //bestätigt
        {
            return HashHandling.Verifiziere(EmailHandler.EmailBestaetigt, EmailHandler.EmailTokenHash, HashHandling.HashAlgorithmus.Sha1);
        }

        /// <summary>
        /// Clears only the plain-text inputs; the address, names and stored hashes are kept.
        /// </summary>
        public void PasswoerterEmailWiederLeeren()
        {
            PasswortHandler.Passwort.Wert = string.Empty;
            PasswortHandler.PasswortAlt.Wert = string.Empty;
            PasswortHandler.PasswortErneut.Wert = string.Empty;
            EmailHandler.EmailToken.Wert = string.Empty;
            EmailHandler.EmailAdresseErneut.Wert = string.Empty;
        }

        /// <summary>
        /// Fifteen values in a fixed order, so reordering changes which value ends up at each
        /// index. The admin value is the raw field, not the IstAdmin getter.
        /// </summary>
        public object[] Parameter()
        {
            var liste = new List<object>
            {
                NamensHandler.Vorname,
                NamensHandler.Nachname,
                EmailHandler.EmailAdresse.Wert,
                PasswortHandler.PasswortHash,
                EmailHandler.EmailTokenHash,
                EmailHandler.EmailBestaetigt,
                PasswortHandler.Maschine,
                PasswortHandler.PasswortSetzen,
                IstGeloescht,
                PasswortHandler.PasswortMerken,
                _istAdmin,
                IstAusgetreten,
                LetzteLoginErfolg,
                LetzteLogin,
                LetzteLogout,
            };
            return liste.ToArray();
        }

        /// <summary>
        /// The two token cases send the same text. KennwortVergessen puts the plain password into
        /// the mail, so it has to run before the fields are cleared. Every case returns true.
        /// </summary>
        public bool SendeEmail(EmailInhalt inhalt)
        {
            switch (inhalt)
            {
                case EmailInhalt.EmailToken:
                    EmailHandler.SendeEmailIntern(EmailHandler.EmailAdresse.Wert, NamensHandler.Benutzername,
                        "Bestätigungsemail", string.Format(
                            "Hallo {0} {1}! \n\n mit folgendem Bestätigungscode kannst du deinen WelleNex-Zugang freischalten! \n\n\n Bestätigungscode: {2} \n\n\n Mit freundlichen Grüßen \n Dein WelleNex-Administrator",
                            NamensHandler.Vorname, NamensHandler.Nachname, EmailHandler.EmailToken.Wert));
                    break;
                case EmailInhalt.KennwortVergessen:
                    EmailHandler.SendeEmailIntern(EmailHandler.EmailAdresse.Wert, NamensHandler.Benutzername,
                        "Bestätigungsemail", string.Format(
                            "Hallo {0} {1}! \n\n mit folgendem Passwort kannst du bei deinem nächsten Login dein Passwort für WelleNex setzen! \n\n\n Altes Passwort: {2} \n\n\n Mit freundlichen Grüßen \n Dein WelleNex-Administrator",
                            NamensHandler.Vorname, NamensHandler.Nachname, PasswortHandler.Passwort.Wert));
                    break;
                case EmailInhalt.TokenVergessen:
                    EmailHandler.SendeEmailIntern(EmailHandler.EmailAdresse.Wert, NamensHandler.Benutzername,
                        "Bestätigungsemail", string.Format(
                            "Hallo {0} {1}! \n\n mit folgendem Bestätigungscode kannst du deinen WelleNex-Zugang freischalten! \n\n\n Bestätigungscode: {2} \n\n\n Mit freundlichen Grüßen \n Dein WelleNex-Administrator",
                            NamensHandler.Vorname, NamensHandler.Nachname, EmailHandler.EmailToken.Wert));
                    break;
            }
            return true;
        }

        #endregion

        protected override void InitDesigner()
        {
        }

        protected override void InitProduction()
        {
        }
    }
}
