using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die Mitarbeiter, die in der Anmeldung (LoPaEmViewModel) zur Auswahl stehen,
    /// und das Speichern ihrer Anmeldedaten in der Tabelle Employee.
    /// </summary>
    public class MitarbeiterHandling : ViewModelBase
    {
        #region Konstruktor

        public MitarbeiterHandling()
        {
            _anzeigeMitarbeiter = new ObservableCollection<Mitarbeiter>();
        }

        #endregion

        #region Properties

        private ObservableCollection<Mitarbeiter> _anzeigeMitarbeiter;

        /// <summary>
        /// Mitarbeiter, die sich in der aktuellen Ansicht anmelden können.
        /// </summary>
        public ObservableCollection<Mitarbeiter> AnzeigeMitarbeiter
        {
            get { return _anzeigeMitarbeiter; }
            private set
            {
                if (Equals(value, _anzeigeMitarbeiter)) return;
                _anzeigeMitarbeiter = value;
                OnPropertyChanged("AnzeigeMitarbeiter");
            }
        }

        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// Füllt die Auswahl mit den Mitarbeitern zu den gegebenen Datensätzen.
        /// </summary>
        public void MitarbeiterLaden(IEnumerable<Employee> employees)
        {
            AnzeigeMitarbeiter = new ObservableCollection<Mitarbeiter>(employees.Select(x => new Mitarbeiter(x.ID)));
        }

        /// <summary>
        /// Schreibt die Anmeldedaten (Passwort-Hash, Bestätigung, Merken, Login/Logout) in den Employee-Datensatz.
        /// </summary>
        public void AnmeldedatenSpeichern(Mitarbeiter mitarbeiter)
        {
            Employee employee = mitarbeiter.EmployeeZuMitarbeiter;
            if (employee == null) return;

            employee.Passwort = mitarbeiter.PasswortHandler.PasswortHash;
            employee.Token = mitarbeiter.EmailHandler.EmailTokenHash;
            employee.EmailBestaetigt = mitarbeiter.EmailHandler.EmailBestaetigt;
            employee.Maschine = mitarbeiter.PasswortHandler.Maschine;
            employee.IstSetzePasswort = mitarbeiter.PasswortHandler.PasswortSetzen;
            employee.IstMerkePasswort = mitarbeiter.PasswortHandler.PasswortMerken;
            employee.LetzteLoginErfolg = mitarbeiter.LetzteLoginErfolg;
            employee.LetzteLogin = mitarbeiter.LetzteLogin;
            employee.LetzteLogout = mitarbeiter.LetzteLogout;
            DbModel.DAL.Employee.UpdateInsertDelete(employee);
        }

        /// <summary>
        /// Legt den Mitarbeiter in der Tabelle Employee an oder schreibt ihn zurück (Spalten in der Reihenfolge von
        /// Mitarbeiter.Parameter); ein neuer Mitarbeiter erhält dabei seine Id.
        /// </summary>
        public static void Speichern(Mitarbeiter mitarbeiter)
        {
            int id;
            DbModel.DAL.DalBase.SQL_insert_update("Employee", mitarbeiter.Id, Spalten, mitarbeiter.Parameter(), out id);
            mitarbeiter.Id = id;
            DbModel.StaticTables.Employees.Refresh(DbModel.RefreshArt.Erzwingen);
        }

        private static readonly string[] Spalten =
        {
            "Vorname", "Nachname", "EmailFirma", "Passwort", "Token", "EmailBestaetigt", "Maschine", "IstSetzePasswort",
            "IstGeloescht", "IstMerkePasswort", "IstAdmin", "IstAusgetreten", "LetzteLoginErfolg", "LetzteLogin", "LetzteLogout"
        };

        #endregion
    }
}
