namespace WelleNex.Mirage
{
    /// <summary>
    /// Ergebnis der Online-Prüfung der Lizenz.
    /// </summary>
    public enum Lizenzierungsstati
    {
        /// <summary>Nicht geprüft oder nicht ermittelbar.</summary>
        Unbekannt,
        /// <summary>Lizenz in Ordnung.</summary>
        InOrdnung,
        /// <summary>Seriennummer gesperrt (Antwort 3018).</summary>
        Gesperrt
    }
}
