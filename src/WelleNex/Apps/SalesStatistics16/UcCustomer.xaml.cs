using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahl der Kundenstatistik: beste Kunden, einzelner Kunde, Kundengruppe, Artikel pro Kunde.
    /// </summary>
    public partial class UcCustomer : UserControl
    {
        public UcCustomer()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
        }
    }
}
