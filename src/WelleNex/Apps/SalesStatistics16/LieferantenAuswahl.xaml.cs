/*
 * Selection list of suppliers; its entries and chosen item come through the AuswahlListe base
 * properties.
 */
namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahlliste der Lieferanten.
    /// </summary>
    public partial class LieferantenAuswahl : AuswahlListe
    {
        public LieferantenAuswahl()
        {
            InitializeComponent();
        }
    }
}
