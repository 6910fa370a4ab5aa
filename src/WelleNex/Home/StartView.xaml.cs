/*
 * Serves the start page of the main window. On each load it fills the reminder list, and its click
 * handlers send the user elsewhere. Document and master-data buttons pass instances to
 * Start.Instance.Zeigen, chosen by the button's Tag string. Settings buttons first call a method
 * on EinstellungenNurEine.Instance and then call ShowDialog on that same instance. The register is
 * shown through ContentView, while employee and register administration, including creating a
 * cashier with NeuerKassier, is gated by NurAdmin.
 */
using System;
using System.Linq;
using System.Windows;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.ListViews.Documents;

namespace WelleNex.Home
{
    /// <summary>
    /// Die Startseite im Hauptfenster.
    /// </summary>
    public partial class StartView
    {
        /// <summary>
        /// WPF raises Loaded again each time the page is put back into the visual tree, for example
        /// when ContentView.StartAnzeigen swaps it back in, so the reminders are queried anew every
        /// time the start page is shown.
        /// </summary>
        public StartView()
        {
            InitializeComponent();
            // die Erinnerungen der Dokumente (DokumentStatusView), die heute fällig sind
            Loaded += (sender, args) => ListBoxErinnerungen.ItemsSource = Common.DatensatzInformationen.GetAktuelleDatensatzInformationen().ToList();
        }

        /// <summary>
        /// Legt einen neuen Mitarbeiter an, der danach in den Kasseneinstellungen einer Registrierkasse
        /// als Kassier zugeordnet werden kann.
        /// </summary>
        public void NeuerKassier()
        {
            var eingabe = new NeuerKassierView();
            // ShowDialog returns null or false when the input dialog is cancelled, and the method
            // then returns without building a Mitarbeiter.
            if (eingabe.ShowDialog() != true) return;

            var kassier = new Mitarbeiter { Vorname = eingabe.Vorname, Nachname = eingabe.Nachname, EmailAdresse = eingabe.Email };
            kassier.PasswortHandler.Passwort.Wert = eingabe.Passwort;
            kassier.PasswortHandler.PasswortErforderlich = true;
            // An e-mail address is required only if one was entered: an empty Email has length 0,
            // which leaves EmailErforderlich false.
            kassier.EmailHandler.EmailErforderlich = eingabe.Email.Length > 0;
            try
            {
                // Creating and saving both sit inside the try block, so an exception from
                // MitarbeiterErstellen or from MitarbeiterHandling.Speichern is logged with its
                // full text and reported in an error box.
                kassier.MitarbeiterErstellen();
                // Das erste Passwort ersetzt der Kassier bei der ersten Anmeldung.
                kassier.IstSetzePasswort = true;
                MitarbeiterHandling.Speichern(kassier);
                Logger.Information("Neuer Kassier angelegt: " + kassier.NamensHandler.Benutzername);
                MessageBox.Show("Der Kassier " + kassier.NamensHandler.Benutzername + " wurde angelegt. Ordnen Sie ihn in den Kasseneinstellungen einer Registrierkasse zu.",
                                "Neuer Kassier", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                Logger.Error("Neuer Kassier konnte nicht gespeichert werden: " + ex);
                MessageBox.Show("Der Kassier konnte nicht gespeichert werden.", "Neuer Kassier", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Liste_Click(object sender, RoutedEventArgs e)
        {
            // Each button carries its target in Tag. The cast needs a string Tag, and a Tag that
            // matches no case leaves the handler doing nothing.
            switch ((string)((FrameworkElement)sender).Tag)
            {
                case "Angebote":
                    // Document lists pass a top list view together with the list view.
                    Start.Instance.Zeigen(OffersTopListView.Instance, OffersListView.Instance);
                    break;
                case "Auftraege":
                    Start.Instance.Zeigen(OrderConfirmationsTopListView.Instance, OrderConfirmationsListView.Instance);
                    break;
                case "Bestellungen":
                    Start.Instance.Zeigen(OrdersTopListView.Instance, OrdersListView.Instance);
                    break;
                case "Lieferscheine":
                    Start.Instance.Zeigen(DeliveryNotesTopListView.Instance, DeliveryNotesListView.Instance);
                    break;
                case "Rechnungen":
                    Start.Instance.Zeigen(InvoicesTopListView.Instance, InvoicesListView.Instance);
                    break;
                case "Gutschriften":
                    Start.Instance.Zeigen(CreditNotesTopListView.Instance, CreditNotesListView.Instance);
                    break;
                case "Kunden":
                    // Customers, suppliers, carriers, expenses and statistics pass null where
                    // document lists pass a top list view.
                    Start.Instance.Zeigen(null, ListViews.Customers.ListView.Instance);
                    break;
                case "Lieferanten":
                    Start.Instance.Zeigen(null, ListViews.Distributors.ListView.Instance);
                    break;
                case "Spediteure":
                    Start.Instance.Zeigen(null, ListViews.Carriers.ListView.Instance);
                    break;
                case "Ausgaben":
                    Start.Instance.Zeigen(null, ListViews.Ausgaben.ListView.Instance);
                    break;
                case "Statistik":
                    Start.Instance.Zeigen(null, Apps.SalesStatistics16.SalesStatisticsView.Instance);
                    break;
                case "Artikel":
                    Start.Instance.Zeigen(ListViews.Products.TopListView.Instance, ListViews.Products.ListView.Instance);
                    break;
            }
        }

        private void ButtonEmail_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine.Instance.FirmaEmail();
            EinstellungenNurEine.Instance.ShowDialog();
        }

        private void Einstellung_Click(object sender, RoutedEventArgs e)
        {
            // This switch only selects what the settings dialog will show. ShowDialog below runs
            // for every Tag, including one matching no case.
            switch ((string)((FrameworkElement)sender).Tag)
            {
                case "Mwst":
                    // The selecting call must come before ShowDialog, because ShowDialog blocks
                    // until the dialog closes.
                    EinstellungenNurEine.Instance.Mehrwertsteuersaetze();
                    break;
                case "Skonto":
                    EinstellungenNurEine.Instance.StandardSkonti();
                    break;
                case "Kassenbuch":
                    EinstellungenNurEine.Instance.Kassenbuecher();
                    break;
                case "Mahnstufen":
                    EinstellungenNurEine.Instance.Mahnstufen();
                    break;
                case "Firmendaten":
                    EinstellungenNurEine.Instance.Firmendaten();
                    break;
                case "Bank":
                    EinstellungenNurEine.Instance.Bankverbindung();
                    break;
                case "Rechnungsarten":
                    EinstellungenNurEine.Instance.Ausgabenrechnungsarten();
                    break;
            }
            EinstellungenNurEine.Instance.ShowDialog();
        }

        private void ButtonWebShop_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine.Instance.WebShop();
            EinstellungenNurEine.Instance.ShowDialog();
        }

        private void ButtonDatensicherung_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine.Instance.Datensicherung();
            EinstellungenNurEine.Instance.ShowDialog();
        }

        private void ButtonKasse_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other tools, the register is not opened as a dialog; ContentView puts it
            // into the main window's content.
            ContentView.Instance.KassenViewOeffnen();
        }

        private void ButtonKassenbuch_Click(object sender, RoutedEventArgs e)
        {
            // Each click builds a new cash book window and waits modally until it closes.
            new Apps.CashBook.CashBookView().ShowDialog();
        }

        private void ButtonNeuerKassier_Click(object sender, RoutedEventArgs e)
        {
            // The cashier, employee and register-settings buttons share this check, so a non-admin
            // gets a message instead of the action.
            if (NurAdmin()) NeuerKassier();
        }

        private void ButtonMitarbeiter_Click(object sender, RoutedEventArgs e)
        {
            if (NurAdmin()) new MitarbeiterView().ShowDialog();
        }

        private void ButtonKasseneinstellungen_Click(object sender, RoutedEventArgs e)
        {
            if (NurAdmin()) new KasseEinstellungenView().ShowDialog();
        }

        private static bool NurAdmin()
        {
            // The check reads StartInitModel.AktuellerBenutzer at click time, not when the page
            // was built.
            if (StartInitModel.AktuellerBenutzer.IstAdmin) return true;
            MessageBox.Show("Nur ein Administrator kann Mitarbeiter und Kassen verwalten.", "WelleNex", MessageBoxButton.OK, MessageBoxImage.Information);
            return false;
        }
    }
}
