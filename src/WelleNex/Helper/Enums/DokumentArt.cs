namespace WelleNex.Helper.Enums
{
    /// <summary>
    /// Art eines Dokuments, z. B. für die Prüfung auf doppelte Betreff-Nummern (Dokument.CheckForDoubleNumber).
    /// </summary>
    public enum DokumentArt
    {
        Rechnung,
        Lieferschein,
        Gutschrift,
        Angebot,
        Auftrag,
        Bestellung
    }
}
