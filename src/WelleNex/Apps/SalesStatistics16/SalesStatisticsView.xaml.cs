namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Die Verkaufsstatistik: Auswahl (Kunden, Artikel, Zahlungen, Umsatz, Dokumente) links, Vorschau rechts.
    /// ViewModel: SalesStatisticsManager16. Einmal vorhanden, da das ViewModel seine Bedienelemente und die Vorschau nur einmal hat.
    /// </summary>
    public partial class SalesStatisticsView
    {
        private static SalesStatisticsView _instance;

        public SalesStatisticsView()
        {
            InitializeComponent();
            DataContext = SalesStatisticsManager16.Instance;
            // beginnt mit der Umsatzprognose; die übrigen Bereiche sind über ihre Schaltflächen erreichbar
            SalesStatisticsManager16.Instance.SwitchContent(SalesStatisticsManager16.ContentInhalte.Turnover);
        }

        public static SalesStatisticsView Instance
        {
            get { return _instance ?? (_instance = new SalesStatisticsView()); }
        }
    }
}
