/*
 * Drives the employee management window: a list of non-deleted employees sorted by full name, plus
 * one selected employee that either comes from that list or was just created. Every change ends in
 * the private Speichern, which writes through MitarbeiterHandling, logs, reloads the list as fresh
 * objects and selects the saved employee again by Id. After a completed save, the selection is
 * therefore an object of the current list, or null. Commands other than new and save run only for
 * an employee that is already stored.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WelleNex.Common;
using WelleNex.DbModel;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Verwaltung der Mitarbeiter (MitarbeiterView): anlegen, Name und E-Mail ändern, Passwort ändern oder zusenden,
    /// Bestätigungscode zusenden, Zugang zurücksetzen, austreten, löschen; dazu der Schalter für den Passwortschutz.
    /// Gespeichert wird über MitarbeiterHandling.Speichern (Mitarbeiter.Parameter).
    /// </summary>
    public class MitarbeiterViewModel : ViewModelBase
    {
        #region Konstruktor

        public MitarbeiterViewModel()
        {
            // A new, unsaved employee is selected with IstNeu set; it does not appear in the list
            // until it has been saved.
            NeuCommand = new RelayCommand(o => Auswaehlen(new Mitarbeiter(), true));
            SpeichernCommand = new RelayCommand(SpeichernExecute, o => AusgewaehlterMitarbeiter != null);
            LoeschenCommand = new RelayCommand(LoeschenExecute, GespeicherterCanExecute);
            PasswortZusendenCommand = new RelayCommand(o => Ausfuehren(m => m.MitarbeiterPasswortZusenden()), GespeicherterCanExecute);
            TokenZusendenCommand = new RelayCommand(o => Ausfuehren(m => m.MitarbeiterTokenZusenden()), GespeicherterCanExecute);
            ZuruecksetzenCommand = new RelayCommand(o => Ausfuehren(m => m.MitarbeiterReset()), GespeicherterCanExecute);
            ListeLaden();
        }

        #endregion

        #region privater Backingfields

        private ObservableCollection<Mitarbeiter> _listeMitarbeiter;
        private Mitarbeiter _ausgewaehlterMitarbeiter;
        private bool _istNeu;

        #endregion

        #region Properties

        public ICommand NeuCommand { get; private set; }
        public ICommand SpeichernCommand { get; private set; }
        public ICommand LoeschenCommand { get; private set; }
        public ICommand PasswortZusendenCommand { get; private set; }
        public ICommand TokenZusendenCommand { get; private set; }
        public ICommand ZuruecksetzenCommand { get; private set; }

        /// <summary>Die Mitarbeiter, die nicht gelöscht sind.</summary>
        public ObservableCollection<Mitarbeiter> ListeMitarbeiter
        {
            get { return _listeMitarbeiter; }
            private set
            {
                _listeMitarbeiter = value;
                OnPropertyChanged("ListeMitarbeiter");
            }
        }

        /// <summary>Der bearbeitete Mitarbeiter (aus der Liste oder neu).</summary>
        public Mitarbeiter AusgewaehlterMitarbeiter
        {
            get { return _ausgewaehlterMitarbeiter; }
            // Any selection made from outside counts as an existing employee, so IstNeu turns
            // false.
            set { Auswaehlen(value, false); }
        }

        public bool IstNeu
        {
            get { return _istNeu; }
            private set
            {
                _istNeu = value;
                OnPropertyChanged("IstNeu");
            }
        }

        public string EmailStatus
        {
            get
            {
                if (AusgewaehlterMitarbeiter == null || IstNeu) return string.Empty;
                return AusgewaehlterMitarbeiter.BoolEmailOkay() ? "E-Mail-Adresse bestätigt" : "E-Mail-Adresse nicht bestätigt";
            }
        }

        /// <summary>
        /// Passwortschutz: Mitarbeiter melden sich beim Start und beim Kassierwechsel mit Passwort an. Einschalten kann
        /// ihn nur, wer selbst ein Passwort hat, damit sich danach jemand anmelden kann.
        /// </summary>
        public bool NutzePasswort
        {
            get { return Settings.Instance.NutzePasswort; }
            set
            {
                StartInitModel.AktuellerBenutzer.MitarbeiterRefresh();
                if (value && !StartInitModel.AktuellerBenutzer.IstLoginfaehig)
                {
                    MessageBox.Show("Bitte vergeben Sie sich zuerst ein Passwort und eine E-Mail-Adresse.", "Passwortschutz");
                }
                else
                {
                    Settings.Instance.NutzePasswort = value;
                    Logger.Information("Passwortschutz " + (value ? "eingeschaltet." : "ausgeschaltet."));
                }
                // Raised in both branches, so a refused switch-on makes the bound check box fall
                // back to the stored value. Switching off is never refused.
                OnPropertyChanged("NutzePasswort");
            }
        }

        #endregion

        #region Methoden

        private void ListeLaden()
        {
            // Builds new Mitarbeiter objects by Id on every call, so objects taken from an earlier
            // list are no longer part of it.
            ListeMitarbeiter = new ObservableCollection<Mitarbeiter>(StaticTables.Employees.Collection
                .Where(x => !x.IstGeloescht).OrderBy(x => x.VollerName).Select(x => new Mitarbeiter(x.ID)));
        }

        private void Auswaehlen(Mitarbeiter mitarbeiter, bool neu)
        {
            // The field is set directly, because the property setter calls this method.
            _ausgewaehlterMitarbeiter = mitarbeiter;
            IstNeu = neu;
            if (mitarbeiter != null)
            {
                // Runs on every selection, including the reselection after a save, and makes the
                // name mandatory each time.
                mitarbeiter.PasswoerterEmailWiederLeeren();
                mitarbeiter.NamensHandler.NameErforderlich = true;
            }
            OnPropertyChanged("AusgewaehlterMitarbeiter");
            OnPropertyChanged("EmailStatus");
        }

        private bool GespeicherterCanExecute(object o)
        {
            return AusgewaehlterMitarbeiter != null && !IstNeu;
        }

        private void SpeichernExecute(object o)
        {
            Mitarbeiter mitarbeiter = AusgewaehlterMitarbeiter;
            PasswortHandling passwort = mitarbeiter.PasswortHandler;
            string email = mitarbeiter.EmailHandler.EmailAdresse.Wert ?? string.Empty;
            // A password is required only if one was typed, or for a new employee while password
            // protection is on. For example, an existing employee saved with an empty password box
            // keeps the old password, because MitarbeiterPasswortAendern is then skipped.
            passwort.PasswortErforderlich = !string.IsNullOrEmpty(passwort.Passwort.Wert) || (IstNeu && Settings.Instance.NutzePasswort);
            mitarbeiter.EmailHandler.EmailErforderlich = email.Length > 0;
            if (!mitarbeiter.NamensHandler.NameErgebnis.Wert || !passwort.PasswortErgebnis.Wert)
            {
                MessageBox.Show("Bitte Vor- und Nachnamen und gegebenenfalls das Passwort zweimal gleich eingeben.", "Mitarbeiter");
                return;
            }

            if (IstNeu)
            {
                mitarbeiter.MitarbeiterErstellen();
            }
            else
            {
                mitarbeiter.Vorname = mitarbeiter.NamensHandler.VornameEdit.Wert;
                mitarbeiter.Nachname = mitarbeiter.NamensHandler.NachnameEdit.Wert;
                if (passwort.PasswortErforderlich) mitarbeiter.MitarbeiterPasswortAendern();
                // A stored null address counts as empty, so leaving an unset address blank does
                // not call MitarbeiterEmailAendern.
                if (email != (mitarbeiter.EmployeeZuMitarbeiter.EmailFirma ?? string.Empty)) mitarbeiter.MitarbeiterEmailAendern();
            }
            Speichern(mitarbeiter);
        }

        private void LoeschenExecute(object o)
        {
            Mitarbeiter mitarbeiter = AusgewaehlterMitarbeiter;
            // Compared by Id, because list objects are rebuilt on every reload and the current
            // user is a different object.
            if (mitarbeiter.Id == StartInitModel.AktuellerBenutzer.Id)
            {
                MessageBox.Show("Der angemeldete Mitarbeiter kann nicht gelöscht werden.", "Mitarbeiter");
                return;
            }
            if (MessageBox.Show(mitarbeiter.NamensHandler.Benutzername + " löschen?", "Mitarbeiter", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            // Deletion only sets the flag and saves. The reload then drops the employee from the
            // list, so the reselection finds nothing and the selection becomes null.
            mitarbeiter.IstGeloescht = true;
            Speichern(mitarbeiter);
        }

        private void Ausfuehren(Action<Mitarbeiter> aktion)
        {
            aktion(AusgewaehlterMitarbeiter);
            Speichern(AusgewaehlterMitarbeiter);
        }

        private void Speichern(Mitarbeiter mitarbeiter)
        {
            // An employee marked as left is not stored while it is the logged-in user. This return
            // also skips the reload, so the selection and its IstNeu flag stay as they are.
            if (mitarbeiter.IstAusgetreten && mitarbeiter.Id == StartInitModel.AktuellerBenutzer.Id)
            {
                MessageBox.Show("Der angemeldete Mitarbeiter kann nicht austreten.", "Mitarbeiter");
                return;
            }
            try
            {
                MitarbeiterHandling.Speichern(mitarbeiter);
                Logger.Information("Mitarbeiter gespeichert: " + mitarbeiter.NamensHandler.Benutzername);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown but not rethrown. The list is still reloaded
                // below, so the selection shows what is actually stored.
                Logger.Error("Mitarbeiter konnte nicht gespeichert werden: " + ex);
                MessageBox.Show("Der Mitarbeiter konnte nicht gespeichert werden.", "Mitarbeiter", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            ListeLaden();
            // For a new employee, MitarbeiterHandling.Speichern has just set the Id, so it is
            // found in the reloaded list and selected as an existing one.
            Auswaehlen(ListeMitarbeiter.FirstOrDefault(x => x.Id == mitarbeiter.Id), false);
        }

        #endregion
    }
}
