/*
 * Holds an employee's stored first and last name next to two input fields and keeps a combined
 * validity flag up to date. Any change of an input field's value, and any change of
 * NameErforderlich, runs the same check, which writes a message onto each field and the overall
 * result into NameErgebnis. The stored names only feed the display name and are not part of the
 * check.
 */
using System.ComponentModel;

namespace WelleNex.Common
{
    /// <summary>
    /// Name eines Mitarbeiters: gespeicherter Vor- und Nachname, die Eingabefelder und ihre Prüfung.
    /// </summary>
    public class NamensHandling : ViewModelBase
    {
        #region Konstruktor

        public NamensHandling()
        {
            // All three melders must exist before the handlers are attached and before Pruefen
            // runs, since the check reads both fields and writes NameErgebnis.
            VornameEdit = new VariableMelderString();
            NachnameEdit = new VariableMelderString();
            NameErgebnis = new VariableMelderBool();

            VornameEdit.PropertyChanged += EingabeAenderung;
            NachnameEdit.PropertyChanged += EingabeAenderung;

            // Sets the initial result; with NameErforderlich still false this makes NameErgebnis
            // true.
            Pruefen();
        }

        #endregion

        #region privater Backingfields

        private string _vorname;
        private string _nachname;
        private bool _nameErforderlich;

        #endregion

        #region Properties

        public string Vorname
        {
            get { return _vorname; }
            set
            {
                if (value == _vorname) return;
                _vorname = value;
                OnPropertyChanged("Vorname");
                // Benutzername is derived from both names, so a change of either must report it as
                // well.
                OnPropertyChanged("Benutzername");
            }
        }

        public string Nachname
        {
            get { return _nachname; }
            set
            {
                if (value == _nachname) return;
                _nachname = value;
                OnPropertyChanged("Nachname");
                OnPropertyChanged("Benutzername");
            }
        }

        /// <summary>
        /// Angezeigter Name (Vorname Nachname), z.B. als Empfängername einer Email.
        /// </summary>
        public string Benutzername
        {
            // Null counts as empty and each part is trimmed, then the whole is trimmed again so a
            // missing part leaves no stray space: first name " Ab " and last name null give "Ab" +
            // " " + "", which trims to "Ab".
            get { return ((Vorname ?? string.Empty).Trim() + " " + (Nachname ?? string.Empty).Trim()).Trim(); }
        }

        public VariableMelderString VornameEdit { get; private set; }
        public VariableMelderString NachnameEdit { get; private set; }

        /// <summary>
        /// Ergebnis der Prüfung der Eingaben.
        /// </summary>
        public VariableMelderBool NameErgebnis { get; private set; }

        /// <summary>
        /// Die aktuelle Ansicht verlangt Vor- und Nachname.
        /// </summary>
        public bool NameErforderlich
        {
            get { return _nameErforderlich; }
            set
            {
                if (value.Equals(_nameErforderlich)) return;
                _nameErforderlich = value;
                OnPropertyChanged("NameErforderlich");
                // Changing the requirement re-runs the check at once, so NameErgebnis follows the
                // new rule without waiting for input.
                Pruefen();
            }
        }

        #endregion

        #region private Methoden

        private void EingabeAenderung(object sender, PropertyChangedEventArgs args)
        {
            // Only a change of the entered value triggers a check; other property notifications of
            // the field are ignored.
            if (args.PropertyName == "Wert") Pruefen();
        }

        private void Pruefen()
        {
            if (!NameErforderlich)
            {
                // When no name is required the result is true and the field messages are left as
                // they are.
                NameErgebnis.Wert = true;
                return;
            }

            // Both fields are checked into separate variables before combining, so each gets its
            // message even when the first already fails; a direct && would skip the second.
            bool vornameOkay = FeldPruefen(VornameEdit, "Vorname darf nicht leer sein!");
            bool nachnameOkay = FeldPruefen(NachnameEdit, "Nachname darf nicht leer sein!");
            NameErgebnis.Wert = vornameOkay && nachnameOkay;
        }

        private static bool FeldPruefen(VariableMelderString feld, string meldung)
        {
            // Only null or empty fails; a value made only of spaces counts as filled.
            bool okay = !string.IsNullOrEmpty(feld.Wert);
            feld.SetzeMeldeArt(okay ? MeldeArt.Erfolg : MeldeArt.Hinweis, okay ? string.Empty : meldung);
            return okay;
        }

        #endregion
    }
}
