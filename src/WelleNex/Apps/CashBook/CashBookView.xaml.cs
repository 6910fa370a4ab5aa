/*
 * Code-behind of the cashbook window: binds to the shared CashBookViewModel and asks for
 * confirmation before the two delete actions run.
 */
using System.Windows;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.CashBook
{
    /// <summary>
    /// Fenster des Kassenbuchs (ViewModel: CashBookViewModel.Instance): die Einträge eines Kassenbuchs anlegen,
    /// bearbeiten, löschen und drucken.
    /// </summary>
    public partial class CashBookView
    {
        public CashBookView()
        {
            InitializeComponent();
            // Initiieren picks the cashbook and loads its entries before DataContext is set, so
            // the bindings start with filled data.
            CashBookViewModel.Instance.Initiieren();
            DataContext = CashBookViewModel.Instance;
        }

        private void ButtonEintragLoeschen_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing without an entry being edited; otherwise deletes only after the user
            // answers Yes.
            if (CashBookViewModel.Instance.AktuellerEintrag == null
                || MessageBox.Show(Strings.WOLLEN_SIE_DEN_EINTRAG_WIRKLICH_LOESCHEN, Strings.KASSENBUCH, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;
            CashBookViewModel.Instance.EintragLoeschen();
        }

        private void ButtonKassenbuchLoeschen_Click(object sender, RoutedEventArgs e)
        {
            // Deleting a cashbook also removes all of its entries, which is why this prompt uses
            // the warning icon; nothing happens without a selected cashbook.
            if (CashBookViewModel.Instance.AktuelleKasse == null
                || MessageBox.Show(Strings.ACHTUNG_WENN_SIE_DIESES_KASSENBUCH_LOESCHEN_USW, Strings.KASSENBUCH, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;
            CashBookViewModel.Instance.KassenbuchLoeschen();
        }
    }
}
