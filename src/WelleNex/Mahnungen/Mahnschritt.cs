namespace WelleNex.Mahnungen
{
    /// <summary>
    /// Eine Mahnstufe (1 bis 4) mit den Werten aus den Einstellungen der Firma
    /// (Einstellungen.Settings.MahnschrittLevel1..4): Bezeichnung, Texte, Frist, Mahnspesen und Verzugszinsen.
    /// </summary>
    public class Mahnschritt
    {
        #region Properties

        /// <summary>
        /// Die Mahnstufe; nach diesem Schritt hat die Rechnung diesen MahnStatus.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Bezeichnung der Mahnung (Betreff des Mahnschreibens), z. B. "1. Mahnung".
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Zahlungsbedingungen der Mahnung.
        /// </summary>
        public string Bedingungen { get; set; }

        /// <summary>
        /// Text vor der Aufstellung der offenen Beträge.
        /// </summary>
        public string Vortext { get; set; }

        /// <summary>
        /// Zahlungsfrist der Mahnung in Tagen.
        /// </summary>
        public int Frist { get; set; }

        /// <summary>
        /// Mahnspesen (Betrag in der Währung der Rechnung).
        /// </summary>
        public decimal Mahnspesen { get; set; }

        /// <summary>
        /// Verzugszinsen in Prozent pro Jahr.
        /// </summary>
        public decimal Verzugszinsen { get; set; }

        #endregion
    }
}
