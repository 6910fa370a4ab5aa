namespace WelleNex.Extensions.ElementState
{
    /// <summary>
    /// Wie lange sich ein Element seine Werte merkt.
    /// </summary>
    public enum ElementStateMode
    {
        /// <summary>Nur solange das Programm läuft.</summary>
        Memory,
        /// <summary>Auch über das Programmende hinaus (ElementStateOperations.Save/Load).</summary>
        Persist
    }
}
