/*
 * This code-behind for the cash register settings window prepares the shared
 * KasseViewModel.Instance and binds to it. It passes the selected Kassenkassa to the view model
 * and starts the add-on hint and the signature card demo from buttons.
 */
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Kasse;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Fenster der Kasseneinstellungen (ViewModel: KasseViewModel.Instance): Registrierkassen und ihre Kassiere,
    /// die Geräte dieses Arbeitsplatzes, das Zusatzpaket Registrierkasse und der Test der Signaturkarte.
    /// </summary>
    public partial class KasseEinstellungenView
    {
        public KasseEinstellungenView()
        {
            InitializeComponent();
            // Initiieren runs before DataContext is set, so the first evaluation of the bindings
            // sees the prepared state. Every new window calls it again on the same shared
            // instance.
            KasseViewModel.Instance.Initiieren();
            DataContext = KasseViewModel.Instance;
        }

        private void ListBoxKassen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var kasse = ListBoxKassen.SelectedItem as Kassenkassa;
            // A cleared selection leaves AktuelleKassenkassa unchanged.
            if (kasse != null) KasseViewModel.Instance.AktuelleKassenkassa = kasse;
        }

        private void ButtonZusatzpaket_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.ZusatzpaketHinweis(CredentialManager.Credential.Registrierkasse);
        }

        private void ButtonSignaturkarte_Click(object sender, RoutedEventArgs e)
        {
            // A new ATrustDemo is created on every click.
            new ATrustDemo().RunAtrustDemo();
        }
    }
}
