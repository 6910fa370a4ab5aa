namespace WelleNex.Landania
{
    /// <summary>
    /// Anrede einer Partei im Inkassoauftrag.
    /// </summary>
    public enum Geschlecht
    {
        Firma,
        Herr,
        Frau
    }
}
