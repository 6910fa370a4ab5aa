using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Schritt Positionen des Dokumentassistenten: Artikel hinzufügen, Positionen bearbeiten und entfernen.
    /// </summary>
    public partial class StepProductView : UserControl
    {
        private readonly BodyWizardViewModel _viewModel;

        public StepProductView(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            DataContext = vm;
            InitializeComponent();
            ComboBoxArtikel.ItemsSource = StaticTables.Products.Collection.Where(x => !x.Unavailability).OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Hängt den gewählten Artikel an; ohne Auswahl eine freie Position.
        /// </summary>
        private void ButtonHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            var position = _viewModel.PositionHinzufuegen(ComboBoxArtikel.SelectedItem as Product);
            DataGridPositionen.SelectedItem = position;
            ComboBoxArtikel.SelectedItem = null;
        }

        private void ButtonEntfernen_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.PositionEntfernen(DataGridPositionen.SelectedItem as DokumentPosition);
        }

        private void DataGridPositionen_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // erst nach dem Übernehmen der Zeile neu rechnen
            Dispatcher.BeginInvoke(new Action(_viewModel.DokumentGeaendert), DispatcherPriority.Background);
        }
    }
}
