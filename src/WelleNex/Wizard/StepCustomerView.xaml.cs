/*
 * Lets the user pick the document's customer, or for orders (DokumentBestellung) its supplier,
 * from a list filtered by a search box. The choice is handed to the wizard view model through
 * KundeUebernehmen or LieferantUebernehmen. The contact-person button opens a separate selection
 * dialog and passes its result along the same two calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Schritt Kunde des Dokumentassistenten: Auswahl des Kunden (bei Bestellungen des Lieferanten) und seine Anschrift.
    /// </summary>
    public partial class StepCustomerView : UserControl
    {
        private readonly BodyWizardViewModel _viewModel;

        public StepCustomerView(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            DataContext = vm;
            InitializeComponent();
            // Fills the list with every entry before the user types anything.
            Filtern(string.Empty);
        }

        private bool IstBestellung
        {
            get { return _viewModel.NewDocument is DokumentBestellung; }
        }

        private void Filtern(string suche)
        {
            // The document type decides the source table. Both branches are sorted by name and
            // cast to object, so one list can hold either customers or suppliers.
            IEnumerable<object> auswahl = IstBestellung
                ? StaticTables.Distributors.Collection.Where(x => Passt(x.Name, x.Nummer, suche)).OrderBy(x => x.Name).Cast<object>()
                : StaticTables.Customers.Collection.Where(x => Passt(x.Name, x.Nummer, suche)).OrderBy(x => x.Name).Cast<object>();
            // ToList takes a fresh snapshot each time the search text changes.
            ListBoxAuswahl.ItemsSource = auswahl.ToList();
        }

        private static bool Passt(string name, NumberString nummer, string suche)
        {
            // A blank search matches everything. Otherwise the trimmed text is looked for
            // case-insensitively in the name or number, so " 10 " matches number "10023" or name
            // "Halle 10".
            if (string.IsNullOrWhiteSpace(suche)) return true;
            suche = suche.Trim();
            return (name ?? string.Empty).IndexOf(suche, System.StringComparison.CurrentCultureIgnoreCase) >= 0
                   || (nummer != null && (nummer.Value ?? string.Empty).IndexOf(suche, System.StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void TextBoxSuche_TextChanged(object sender, TextChangedEventArgs e)
        {
            Filtern(TextBoxSuche.Text);
        }

        private void ButtonUebernehmen_Click(object sender, RoutedEventArgs e)
        {
            // The list holds only one kind of entry, so at most one of the two casts succeeds.
            // With nothing selected, neither call is made.
            var kunde = ListBoxAuswahl.SelectedItem as Customer;
            if (kunde != null)
            {
                _viewModel.KundeUebernehmen(kunde);
                return;
            }
            var lieferant = ListBoxAuswahl.SelectedItem as Distributor;
            if (lieferant != null)
            {
                _viewModel.LieferantUebernehmen(lieferant);
            }
        }

        /// <summary>
        /// Übernimmt die Anschrift eines Ansprechpartners des ausgewählten (sonst des übernommenen) Kunden bzw. Lieferanten.
        /// </summary>
        private void ButtonAnsprechpartner_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = _wiAnsprechpartner.Instance;
            // A list selection wins. Otherwise orders fall back to the document's supplier and
            // other documents to its customer, so the two are never mixed.
            var kunde = ListBoxAuswahl.SelectedItem as Customer ?? (IstBestellung ? null : _viewModel.NewDocument.Customer);
            var lieferant = ListBoxAuswahl.SelectedItem as Distributor ?? (IstBestellung ? _viewModel.NewDocument.Distributor : null);
            if (kunde != null)
            {
                auswahl.SetData(kunde);
                auswahl.ShowDialog();
                // The result only reaches the wizard if the dialog was confirmed.
                if (auswahl.DialogResult)
                {
                    _viewModel.KundeUebernehmen(auswahl.GetDataCustomer());
                }
            }
            else if (lieferant != null)
            {
                auswahl.SetData(lieferant);
                auswahl.ShowDialog();
                if (auswahl.DialogResult)
                {
                    _viewModel.LieferantUebernehmen(auswahl.GetDataDistributor());
                }
            }
        }
    }
}
