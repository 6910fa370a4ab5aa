namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Zeiteinheit einer Rechnungswiederholung. Gespeichert wird der Name in der Spalte
    /// DokumentRechnungWiederholung.Zeit (gelesen ohne Beachtung der Groß-/Kleinschreibung).
    /// </summary>
    public enum Frequenz
    {
        /// <summary>Keine Wiederholung (leerer oder unlesbarer Wert).</summary>
        Nie,
        Tage,
        Monate,
        Jahre
    }
}
