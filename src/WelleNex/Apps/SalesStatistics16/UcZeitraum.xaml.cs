using System;
using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Zeitraum der Umsatzstatistik: Datum von/bis oder ein ganzes Jahr.
    /// </summary>
    public partial class UcZeitraum : UserControl
    {
        public UcZeitraum()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wählt der Benutzer ein Jahr, wird der Zeitraum auf dieses Jahr gesetzt.
        /// </summary>
        private void ComboBoxJahr_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var statistik = DataContext as SalesStatisticsManager16;
            if (statistik == null || !(ComboBoxJahr.SelectedItem is int) || !(ComboBoxJahr.IsDropDownOpen || ComboBoxJahr.IsKeyboardFocusWithin))
            {
                return;
            }

            var jahr = (int)ComboBoxJahr.SelectedItem;
            statistik.DatumVon = new DateTime(jahr, 1, 1);
            statistik.DatumBis = new DateTime(jahr, 12, 31);
            statistik.DatumsFilterAktiv = true;
        }
    }
}
