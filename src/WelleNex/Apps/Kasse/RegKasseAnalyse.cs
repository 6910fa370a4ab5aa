namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Art der Auswertung der Kassenbuchungen (RegKasseRechner.Analyse): je Artikelgruppe, je Zahlungsart oder je Bediener.
    /// </summary>
    public enum RegKasseAnalyse
    {
        Artikelgruppen,
        Zahlungsarten,
        Bedienerinfo
    }
}
