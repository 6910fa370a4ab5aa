namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Ansicht der Kassenverwaltung in den Einstellungen (KasseViewModel): keine Kasse gewählt, neue Kasse, Kasse bearbeiten.
    /// </summary>
    public enum KasseAnsicht
    {
        Keine,
        Neu,
        Edit
    }
}
