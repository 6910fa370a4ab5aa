/*
 * Selection list of forwarders; its entries and chosen item are bound through the AuswahlListe
 * base properties.
 */
namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahlliste der Spediteure.
    /// </summary>
    public partial class SpediteurAuswahl : AuswahlListe
    {
        public SpediteurAuswahl()
        {
            InitializeComponent();
        }
    }
}
