namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Die Verkaufsstatistik: Auswahl (Kunden, Artikel, Zahlungen, Umsatz, Dokumente) links, Vorschau rechts.
    /// ViewModel: SalesStatisticsManager16.
    /// </summary>
    public partial class SalesStatisticsView
    {
        public SalesStatisticsView()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
        }
    }
}
