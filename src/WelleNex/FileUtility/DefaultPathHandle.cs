using System.IO;

namespace WelleNex.FileUtility
{
    /// <summary>
    /// Wird verwendet um den alten Pfad zu holen und um einen neuen zu setzen.
    /// </summary>
    public class DefaultPathHandle
    {
        private readonly IDefaultPathDescriptor _defaultPathDescriptor;

        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        public DefaultPathHandle()
        {
        }

        /// <summary>
        /// Standardkonstruktor.
        /// </summary>
        /// <param name="defaultPathDescriptor">Schnittstelle welche die Bearbeitung vereinfacht.</param>
        public DefaultPathHandle(IDefaultPathDescriptor defaultPathDescriptor)
        {
            // A null descriptor, as with the parameterless constructor, makes reads return empty
            // and writes do nothing.
            _defaultPathDescriptor = defaultPathDescriptor;
        }

        /// <summary>
        /// Entscheidet ob der angegebene Pfad valide ist.
        /// Es wird überprüft ob der Pfad nicht leer ist bzw. ein Ordner vorhanden.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsPathValid(string path)
        {
            return !string.IsNullOrEmpty(path) && Directory.Exists(path);
        }

        /// <summary>
        /// Default-Ordner lesen
        /// </summary>
        public string GetDefaultPath()
        {
            var path = _defaultPathDescriptor?.GetDefaultPath();
            // Null, empty or non-existent folders all come back as an empty string, never as null.
            if (!IsPathValid(path))
            {
                return string.Empty;
            }
            return path;
        }

        /// <summary>
        /// Default-Ordner setzen
        /// </summary>
        public void SetDefaultPath(string path)
        {
            // Invalid paths are dropped silently, so the stored default keeps its old value.
            if(IsPathValid(path))
            {
                _defaultPathDescriptor?.SetDefaultPath(path);
            }
        }
    }
}
