namespace WelleNex.FileUtility
{
    /// <summary>
    /// Beschreibt, wo ein Objekt seinen Standard-Ordner (z.B. für PDF-Dateien) liest und speichert.
    /// Wird von DefaultPathHandle verwendet.
    /// </summary>
    public interface IDefaultPathDescriptor
    {
        /// <summary>
        /// Den gespeicherten Standard-Ordner lesen.
        /// </summary>
        string GetDefaultPath();

        /// <summary>
        /// Den Standard-Ordner speichern.
        /// </summary>
        void SetDefaultPath(string path);
    }
}
