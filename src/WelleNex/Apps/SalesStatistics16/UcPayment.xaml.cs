using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahl der Zahlungsstatistik: offene Posten, Eingänge, Ausgänge, Kassenzahlungen, wahlweise für eine Person.
    /// </summary>
    public partial class UcPayment : UserControl
    {
        public UcPayment()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
        }
    }
}
