/*
 * Passes the three password boxes of the login screen to the password handler of the employee
 * selected in the shared login view model. When that selection changes, all three boxes are
 * emptied so typed text never carries over to another employee.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Anmeldung eines Mitarbeiters (ViewModel: LoPaEmViewModel.Instance).
    /// PasswordBox lässt sich nicht binden, daher werden die Eingaben hier an das PasswortHandling übergeben.
    /// </summary>
    public partial class LoginPasswortEmailControl : UserControl
    {
        public LoginPasswortEmailControl()
        {
            InitializeComponent();
            DataContext = LoPaEmViewModel.Instance;
            // Weak subscription filtered on the selection property, so the singleton view model
            // does not keep this control alive, and other property changes leave the boxes alone.
            PropertyChangedEventManager.AddHandler(LoPaEmViewModel.Instance, MitarbeiterGewechselt, "AusgewaehlterMitarbeiter");
        }

        private static Mitarbeiter AusgewaehlterMitarbeiter
        {
            get { return LoPaEmViewModel.Instance.AusgewaehlterMitarbeiter; }
        }

        private void MitarbeiterGewechselt(object sender, PropertyChangedEventArgs e)
        {
            PbPasswort.Clear();
            PbPasswortAlt.Clear();
            PbPasswortErneut.Clear();
        }

        private void PbPasswort_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The selected employee is read from the singleton on every keystroke. Text typed
            // while no employee is selected is dropped.
            if (AusgewaehlterMitarbeiter != null) AusgewaehlterMitarbeiter.PasswortHandler.Passwort.Wert = PbPasswort.Password;
        }

        private void PbPasswortAlt_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (AusgewaehlterMitarbeiter != null) AusgewaehlterMitarbeiter.PasswortHandler.PasswortAlt.Wert = PbPasswortAlt.Password;
        }

        private void PbPasswortErneut_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (AusgewaehlterMitarbeiter != null) AusgewaehlterMitarbeiter.PasswortHandler.PasswortErneut.Wert = PbPasswortErneut.Password;
        }
    }
}
