using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;

namespace WelleNex.FileUtility
{
    /// <summary>
    /// Grundsätzliche Hilfsfunktionen für den Umgang mit den Dateinamen und dem Dateisystem.
    /// </summary>
    public static class DateienUtility
    {
        public static string GetDirectoryPathById(string rootPath, int id)
        {
            // Id 0 maps to a per-user folder named "0_" plus the Windows user name. Other ids use
            // invariant digits, e.g. 42 becomes root\42.
            return Path.Combine(rootPath, id == 0 ? "0_" + Environment.UserName : id.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Löscht den temporären Dateiordner.
        /// </summary>
        /// <param name="rootPath"></param>
        public static void ClearTempFiles(string rootPath)
        {
            var pathTemp = GetDirectoryPathById(rootPath,0);
            // delete all items in directory include all paramaters
            if (Directory.Exists(pathTemp))
            {
                // Only the id-0 folder of the current user is removed, recursively with all its
                // files.
                Directory.Delete(pathTemp, true);
            }

        }

        /// <summary>
        /// Öffnet die Datei mit dem zugeordneten Programm.
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="fileName"></param>
        /// <param name="id"></param>
        public static void OpenFile(string rootPath, string fileName, int id)
        {
            var path = Path.Combine(GetDirectoryPathById(rootPath, id), fileName);
            var startInfo = new ProcessStartInfo
            {
                FileName = path,
                UseShellExecute = true
            };
            // A missing file is ignored silently instead of letting the shell report an error.
            if (File.Exists(path))
            {
                Process.Start(startInfo);
            }
            
        }

        /// <summary>
        /// Lädt die jeweilige Datei am eingestellten Pfad herunter. Falls eine Datei mit dem gleichen
        /// Namen existiert wird sie überschrieben.
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="fileName"></param>
        /// <param name="id"></param>
        /// <param name="destination"></param>
        public static void DownloadFile(string rootPath, string fileName, int id, string destination)
        {
            var fromPath = Path.Combine(GetDirectoryPathById(rootPath, id), fileName);

            if (File.Exists(fromPath))
            {
                // File.Copy without overwrite throws if the target exists, so the old file is
                // deleted first. A missing source does nothing.
                if (File.Exists(destination))
                {
                    File.Delete(destination);
                }
                File.Copy(fromPath, destination);
            }
        }

        /// <summary>
        /// Ändert die Ids der Ordner im eingestellten Pfad
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public static void MoveFiles(int oldId, int newId, string rootpath)
        {
            var sourcePath = GetDirectoryPathById(rootpath, oldId);

            var targetPath = GetDirectoryPathById(rootpath, newId);

            // This check must stay before the delete below. With equal ids the source folder
            // itself would otherwise be deleted.
            if (oldId == newId)
            {
                return;
            }

            // An existing target folder is removed with all its content, even when no source
            // folder exists to replace it.
            if (Directory.Exists(targetPath))
            {
                Directory.Delete(targetPath, true);
            }

            if (Directory.Exists(sourcePath))
            {
                Directory.Move(sourcePath, targetPath);
            }           
        }

        /// <summary>
        /// Fügt eine ausgewählte Datei dem ausgewählten Datensatz bzw. dem Ordner hinzu.
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="id"></param>
        public static void AddFile(string sourcePath, string rootPath, int id)
        {
            var path = GetDirectoryPathById(rootPath, id);

            if (sourcePath != null) //wenn abgebrochen wird
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                var name = Path.GetFileName(sourcePath);
                // Throws if a file with the same name is already in the folder.
                File.Copy(sourcePath, Path.Combine(path, name));
            }
        }

        /// <summary>
        /// Löscht die Datei am ausgewählten Pfad.
        /// </summary>
        /// <param name="rootpath"></param>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        public static void DeleteFile(string rootpath, int id, string filename)
        {
            File.Delete(Path.Combine(GetDirectoryPathById(rootpath, id), filename));
        }
    }
}
