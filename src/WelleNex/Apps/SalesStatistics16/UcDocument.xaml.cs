using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahl der Geschäftsvorgänge: Ausgangsrechnungen, Ausgaben, Angebote, Aufträge, Lieferscheine, Gutschriften, Bestellungen, Kassenbuchungen, Kassengutschriften.
    /// </summary>
    public partial class UcDocument : UserControl
    {
        public UcDocument()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
        }
    }
}
