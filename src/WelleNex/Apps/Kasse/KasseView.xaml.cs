/*
 * Code-behind of the register's main view. It creates its KasseViewViewModel, makes it the
 * DataContext, and forwards clicks and key presses to it along with the product or group bound to
 * the clicked element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Hauptansicht der Registrierkasse: Kassenbon mit Positionen und Summen, Artikel und Gruppen, Aktionen und
    /// die Überlagerungen der Kasse (Popups, Ausgrauen, Parkhaus, Kassierwechsel). ViewModel: KasseViewViewModel.
    /// </summary>
    public partial class KasseView : UserControl
    {
        public KasseView()
        {
            // The view model exists before InitializeComponent and is set as DataContext
            // afterwards, so KvvmInstance is never null in the handlers.
            KvvmInstance = new KasseViewViewModel();
            InitializeComponent();
            DataContext = KvvmInstance;
        }

        public KasseViewViewModel KvvmInstance { get; private set; }

        private void ProduktClick(object sender, RoutedEventArgs e)
        {
            var produkt = ((FrameworkElement)sender).DataContext as KassenbuchungPositionExtended;
            // Products are added only while a booking is open; clicks on other elements are
            // ignored.
            if (produkt == null || KvvmInstance.AktBuchung == null) return;
            KvvmInstance.PositionHinzufuegen(produkt.IdProdukt);
        }

        private void GruppeClick(object sender, RoutedEventArgs e)
        {
            var gruppe = ((FrameworkElement)sender).DataContext as RegKasseGruppe;
            if (gruppe == null) return;
            // Filters by the group's name rather than by an ID.
            KvvmInstance.ProdukteFiltern(gruppe.Name);
        }

        /// <summary>
        /// Enter in der Artikelsuche: ein eindeutiger Treffer kommt gleich auf den Bon.
        /// </summary>
        private void ProduktSucheKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter with search text acts. The flag is set first, so it is already in place
            // when ProdukteFiltern runs with its second argument true.
            if (e.Key != Key.Enter || string.IsNullOrEmpty(KvvmInstance.ProduktSuchtext)) return;
            KvvmInstance.IstArtikelHinEnter = true;
            KvvmInstance.ProdukteFiltern(KvvmInstance.ProduktSuchtext, true);
        }

        private void BezeichnungClick(object sender, RoutedEventArgs e)
        {
            if (KvvmInstance.AktBuchung == null) return;
            KvvmInstance.BezeichnungAendern();
        }

        private void KassierWechselnClick(object sender, RoutedEventArgs e)
        {
            KvvmInstance.NutzerWechselControllerSichtbar = true;
        }

        private void KassierWechselnSchliessenClick(object sender, RoutedEventArgs e)
        {
            KvvmInstance.NutzerWechselControllerSichtbar = false;
        }

        private void ZurueckClick(object sender, RoutedEventArgs e)
        {
            // Leaves the register through the shared ContentView instance and shows its start
            // page.
            Home.ContentView.Instance.StartAnzeigen();
        }
    }
}
