/*
 * Add-on package page of the license window. It lists the package states, opens the license
 * viewer, and passes a trimmed serial key on to the upgrade step. It lives inside the MirageStart
 * window it receives and closes that window through its DialogResult.
 */
using System.Linq;
using System.Windows;
using WelleNex.Common;
using WelleNex.Credentials;

namespace WelleNex.Mirage
{
    /// <summary>
    /// Lizenzseite der Zusatzpakete: zeigt, welche Pakete aktiviert sind, registriert und aktiviert ein Paket mit seiner
    /// Seriennummer (Schritt MirageUpgrade) und zeigt die Lizenz (LicHandler.ZeigeLizenzViewer).
    /// </summary>
    public partial class ModuleAktivieren
    {
        private readonly MirageStart _mirageStart;

        public ModuleAktivieren(MirageStart mirageStart, string schluessel)
        {
            _mirageStart = mirageStart;
            InitializeComponent();
            TextBoxSchluessel.Text = schluessel;

            LicHandler lizenz = CredentialManager.LicHandler;
            Credential credential = CredentialManager.Credential;
            // Each of the eight packages becomes a line "Name: state". The state is aktiviert when
            // a license handler exists and reports the package's LizenzCode as activated.
            // Otherwise it is im Test when the package is Aktiv, and nicht aktiviert in all other
            // cases.
            ItemsControlModule.ItemsSource = new[]
                {
                    credential.Kassenbuch, credential.Registrierkasse, credential.ERechnung, credential.Fibu,
                    credential.Lager, credential.Provisionen, credential.RechnungWiederholung, credential.Skonto
                }
                .Select(modul => modul.Name + ": " + (lizenz != null && lizenz.IstBereitsAktiviert(modul.LizenzCode)
                    ? "aktiviert" : modul.Aktiv ? "im Test" : "nicht aktiviert"))
                .ToList();
        }

        private void ButtonLizenz_Click(object sender, RoutedEventArgs e)
        {
            LicHandler lizenz = CredentialManager.LicHandler;
            if (lizenz == null)
            {
                // Without a license handler there is no license to show, so only a warning
                // appears.
                MessageBox.Show("Es liegt keine gültige Lizenzdatei vor.", "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            lizenz.ZeigeLizenzViewer();
        }

        private void ButtonAktivieren_Click(object sender, RoutedEventArgs e)
        {
            // Surrounding spaces are removed before the key goes to the MirageUpgrade step.
            StartInitModel.Instance.SwitchContentMirage(StartInitModel.Schritte.MirageUpgrade, TextBoxSchluessel.Text.Trim());
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the MirageStart window with the result false.
            _mirageStart.DialogResult = false;
        }
    }
}
