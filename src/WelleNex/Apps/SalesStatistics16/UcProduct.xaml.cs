using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahl der Artikelstatistik: beste Artikel, einzelner Artikel, Artikelgruppe summiert, Artikel pro Gruppe.
    /// </summary>
    public partial class UcProduct : UserControl
    {
        public UcProduct()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
        }
    }
}
