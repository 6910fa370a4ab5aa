using WelleNex.Apps.Kasse;

namespace WelleNex.Home
{
    /// <summary>
    /// Der Inhalt des Hauptfensters: die Startseite oder die geöffnete Registrierkasse.
    /// </summary>
    public partial class ContentView
    {
        #region Singleton

        private static ContentView _instance;

        public static ContentView Instance
        {
            get { return _instance ?? (_instance = new ContentView()); }
        }

        #endregion

        private ContentView()
        {
            InitializeComponent();
            GeoeffneterStart = new StartView();
            ContentControlAnsicht.Content = GeoeffneterStart;
        }

        #region Eigenschaften

        /// <summary>Die Startseite.</summary>
        public StartView GeoeffneterStart { get; private set; }

        /// <summary>Die geöffnete Registrierkasse; null, solange keine geöffnet wurde.</summary>
        public KasseView OffeneKassenView { get; private set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Öffnet die Registrierkasse (beim ersten Mal wird sie geladen) und zeigt sie im Hauptfenster.
        /// </summary>
        public void KassenViewOeffnen()
        {
            if (OffeneKassenView == null)
            {
                Logger.Information("Registrierkasse wird geöffnet.");
                OffeneKassenView = new KasseView();
            }
            ContentControlAnsicht.Content = OffeneKassenView;
            HauptfensterAufStart();
        }

        /// <summary>
        /// Zeigt die Startseite.
        /// </summary>
        public void StartAnzeigen()
        {
            ContentControlAnsicht.Content = GeoeffneterStart;
            HauptfensterAufStart();
        }

        private static void HauptfensterAufStart()
        {
            if (Start.Instance != null)
            {
                Start.Instance.SwitchContent(SwitchContentType.Home);
            }
        }

        #endregion
    }
}
