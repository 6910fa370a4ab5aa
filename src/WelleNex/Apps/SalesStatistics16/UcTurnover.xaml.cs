using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahl der Umsatzstatistik: Prognose, Jahres-, Monats- und Tagesübersicht.
    /// </summary>
    public partial class UcTurnover : UserControl
    {
        public UcTurnover()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
        }
    }
}
