/*
 * A dialog that collects a new cashier's name, e-mail and password, and closes with a positive
 * result only when both names and the password are filled.
 */
using System.Windows;

namespace WelleNex.Home
{
    /// <summary>
    /// Eingabe von Name, E-Mail und erstem Passwort eines neuen Kassiers.
    /// </summary>
    public partial class NeuerKassierView
    {
        public NeuerKassierView()
        {
            InitializeComponent();
            TextBoxVorname.Focus();
        }

        public string Vorname
        {
            // Names and e-mail are trimmed, so input made only of spaces counts as empty.
            get { return TextBoxVorname.Text.Trim(); }
        }

        public string Nachname
        {
            get { return TextBoxNachname.Text.Trim(); }
        }

        public string Email
        {
            get { return TextBoxEmail.Text.Trim(); }
        }

        public string Passwort
        {
            // The password is returned untrimmed.
            get { return PasswordBoxPasswort.Password; }
        }

        private void ButtonAnlegen_Click(object sender, RoutedEventArgs e)
        {
            // Die Kassenverwaltung zeigt nur Mitarbeiter mit Vor- und Nachnamen.
            if (Vorname.Length == 0 || Nachname.Length == 0 || Passwort.Length == 0)
            {
                MessageBox.Show("Bitte Vor- und Nachnamen und ein Passwort eingeben.", Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Setting DialogResult closes a window shown with ShowDialog; the e-mail is not
            // checked.
            DialogResult = true;
        }
    }
}
