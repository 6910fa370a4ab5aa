namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Auswahlliste der Artikel.
    /// </summary>
    public partial class ArtikelAuswahl : AuswahlListe
    {
        public ArtikelAuswahl()
        {
            InitializeComponent();
        }
    }
}
