namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahlliste der Kunden.
    /// </summary>
    public partial class KundenAuswahl : AuswahlListe
    {
        public KundenAuswahl()
        {
            InitializeComponent();
        }
    }
}
