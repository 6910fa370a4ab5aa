/*
 * Keeps dated copies of the main database in the database folder and limits how many of them
 * remain. DoBackup builds today's entries for the Main and Zusatz kinds, copies only the Main one,
 * and then prunes both kinds. ErstelleManuellesBackup writes a named copy of the main database and
 * does no pruning. The nested AutoBackupDatei works in two directions: built from a date and a
 * kind it derives the backup file name, and built from an existing path it checks the name against
 * its kind's pattern and reads the date back out, which pruning uses to sort by age.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelleNex.FileUtility;

namespace WelleNex.Backup
{
    public static class AutoBackup
    {
        #region Felder

        /// <summary>
        /// Used as an infix in Zusatz backup names and, with the dot removed, as the name part
        /// IsBackupDatei looks for.
        /// </summary>
        private const string ZusatzinfoBackupName = ".zi";

        /// <summary>
        /// Number of backups kept per kind; pruning only starts once a kind has more than this.
        /// </summary>
        private const int MaxCount = 3;

        /// <summary>
        /// Used both to list candidate files and to recheck each file's exact extension, so a file
        /// with any other extension is never treated as a backup.
        /// </summary>
        private static readonly string[] DatabaseExtensions = { ".mdb", ".accdb" };

        /// <summary>
        /// The kind decides the file name pattern, which IsBackupDatei uses to tell Main and Zusatz
        /// backups apart.
        /// </summary>
        private enum AutoBackupDatein
        {
            Main,
            Zusatz,
            MainManuell
        }

        #endregion

        /// <summary>
        /// Erstellt ein Backup.
        /// </summary>
        public static void DoBackup()
        {
            // Both entries use today's date with no time part, so a second run on the same day
            // targets the same file name and replaces it.
            var jetztHeute = new List<AutoBackupDatei>
            {
                new AutoBackupDatei(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, AutoBackupDatein.Zusatz, Paths.DatenbankKundenZusatz),
                new AutoBackupDatei(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, AutoBackupDatein.Main, Paths.DatenbankMain)
            };

            foreach (AutoBackupDatei abd in jetztHeute)
            {
                // Only the Main entry is copied here; the Zusatz entry is only used to prune
                // existing Zusatz backups.
                if (abd.BackupDatei != AutoBackupDatein.Zusatz)
                {
                    // A false result also covers a missing source file and a failed delete of the
                    // previous same-day copy, since BackupErstellen short-circuits.
                    if (!abd.BackupErstellen())
                    {
                        Logger.Warning(String.Format("Beim Erstellen des Backups der Datei {0}, ist ein Fehler aufgetreten.", abd.WelleNexDatei.Name));
                    }
                }
                // Runs after the copy, so today's new file counts toward the limit and, as the
                // newest, is kept.
                LoescheAeltesteBackupDatei(abd.BackupDatei);
            }
        }

        /// <summary>
        /// Erstellt eine List von Dateien im Ordner "Datenbank"
        /// </summary>
        /// <param name="extensions">Extensions, die gefunden werden sollen.</param>
        /// <returns><see cref="List{String}"/></returns>
        private static IEnumerable<string> DateienImDatabaseOrdner(IEnumerable<string> extensions)
        {
            var dbFiles = new List<string>();
            foreach (var extension in extensions)
            {
                // Only the folder's top level is searched; the same folder also holds the live
                // databases, so callers must filter the results by name.
                dbFiles.AddRange(Directory.GetFiles(Paths.DatenbankOrdner.AbsoluterPfadIntern, "*" + extension, SearchOption.TopDirectoryOnly));
            }

            return dbFiles;
        }

        /// <summary>
        /// Erstellt eine manuelle Backupdatei.
        /// </summary>
        /// <param name="name">Name des Backup.</param>
        public static void ErstelleManuellesBackup(string name)
        {
            // Timestamp becomes today's date, so the file name is the given name, an underscore,
            // yyyy.MM.dd and the main database's extension.
            var backupDatei = new AutoBackupDatei(name, AutoBackupDatein.MainManuell, Paths.DatenbankMain);
            // The result is ignored, so a failed manual backup is not reported.
            backupDatei.BackupErstellen();
        }

        /// <summary>
        /// Löscht die nicht mehr benötigten Backups.
        /// </summary>
        private static void LoescheAeltesteBackupDatei(AutoBackupDatein autoBackupDatein)
        {

            List<AutoBackupDatei> vorhandeneBackupDateien;
            try
            {
                // Every file is wrapped with the kind being pruned, so a file only counts if its
                // name fits that kind's pattern.
                vorhandeneBackupDateien = DateienImDatabaseOrdner(DatabaseExtensions)
                    .Select(datei => new AutoBackupDatei(datei, autoBackupDatein))
                    .Where(abd => abd.IsBackupDatei()).ToList();

                if (vorhandeneBackupDateien.Count <= MaxCount)
                {
                    return;
                }

                // Newest first, so the oldest backups end up at the end of the list.
                vorhandeneBackupDateien = vorhandeneBackupDateien.OrderByDescending(x => x.Timestamp).ToList();
                int anzahl = vorhandeneBackupDateien.Count;
                // Deletes from the end until MaxCount entries remain; with 5 backups, indexes 4
                // and 3 are deleted and the three newest stay.
                while (anzahl > MaxCount)
                {
                    anzahl--;
                    // The result of the delete is ignored, so a file that cannot be deleted stays
                    // on disk without a warning.
                    vorhandeneBackupDateien[anzahl].Loeschen();
                }
            }
            catch
            {
                // Any exception, from listing the folder or from deleting, ends pruning for this
                // kind; deletes that already happened stay done.
                Logger.Warning("Beim Löschen der ältesten Backups ist ein Fehler aufgetreten.");
            }
        }

        /// <summary>
        /// Interne Klasse, um auf die Infos der Backup oder kb16 zugreifen zu können.
        /// </summary>
        private class AutoBackupDatei
        {
            /// <summary>
            /// Initialisiert <see cref="AutoBackupDatei"/>.
            /// </summary>
            /// <param name="jahr"><see cref="Year"/></param>
            /// <param name="monat"><see cref="Month"/></param>
            /// <param name="tag"><see cref="Day"/></param>
            /// <param name="backupDatei"><see cref="BackupDatei"/></param>
            /// <param name="welleNexDatei"><see cref="WelleNexDatei"/></param>
            public AutoBackupDatei(int jahr, int monat, int tag, AutoBackupDatein backupDatei, Objekt welleNexDatei)
            {
                // Midnight of the given day, matching the date-only form read back from file
                // names.
                Timestamp = new DateTime(jahr, monat, tag);
                BackupDatei = backupDatei;
                WelleNexDatei = welleNexDatei;
            }

            /// <summary>
            /// Initialisiert <see cref="AutoBackupDatei"/>.
            /// </summary>
            /// <param name="bezeichnung">Manuelle Bezeichnung</param>
            /// <param name="backupDatei"><see cref="BackupDatei"/></param>
            /// <param name="welleNexDatei"><see cref="WelleNexDatei"/></param>
            public AutoBackupDatei(string bezeichnung, AutoBackupDatein backupDatei, Objekt welleNexDatei)
            {
                Timestamp = DateTime.Now.Date;
                ManuelleBezeichnung = bezeichnung;
                BackupDatei = backupDatei;
                WelleNexDatei = welleNexDatei;
            }

            /// <summary>
            /// Initialisiert <see cref="AutoBackupDatei"/>.
            /// </summary>
            /// <param name="path">Pfad zum Backup</param>
            /// <param name="backupDatei"><see cref="BackupDatei"/></param>
            public AutoBackupDatei(string path, AutoBackupDatein backupDatei)
            {
                // Path is set before the check because IsBackupDatei reads DateiPfadUndName.
                BackupDatei = backupDatei;
                DateiPfadUndName = path;
                // If the name does not fit the kind's pattern, Timestamp keeps its default value.
                if (!IsBackupDatei())
                    return;

                string path2 = Path.GetFileNameWithoutExtension(path);
                System.Diagnostics.Debug.Assert(path2 != null, "filename != null");

                // Safe to index parts[2] here because IsBackupDatei has already confirmed at least
                // three parts.
                var parts = path2.Split('.');
                var dateTimeString = string.Join(".", parts[0], parts[1], parts[2]);

                DateTime date;
                // TryParse uses the current culture; if parsing fails, Timestamp keeps its
                // default.
                if (DateTime.TryParse(dateTimeString, out date))
                {
                    Timestamp = date;
                }
            }

            /// <summary>
            /// Überprüft, ob die Datei einem Backup entspricht.
            /// </summary>
            /// <returns><see cref="Boolean"/> <c>true</c> falls ja, <c>false</c> falls nein.</returns>
            public bool IsBackupDatei()
            {
                string fileExtension = Path.GetExtension(DateiPfadUndName);
                // The extension comparison is exact and case-sensitive.
                if (fileExtension == null || !DatabaseExtensions.Any(x => x.Equals(fileExtension)))
                {
                    return false;
                }

                var filename = Path.GetFileNameWithoutExtension(DateiPfadUndName);
                if (string.IsNullOrEmpty(filename))
                {
                    return false;
                }

                try
                {
                    // Names with fewer than three dot parts, such as a plain database name, throw
                    // on parts[2] and fall into the catch, which returns false.
                    var parts = filename.Split('.');
                    var dateTimeString = string.Join(".", parts[0], parts[1], parts[2]);

                    DateTime date;
                    switch (filename.Split('.').Length)
                    {
                        // Three parts, as in yyyy.MM.dd, is the Main pattern.
                        case 3:
                            return BackupDatei == AutoBackupDatein.Main && DateTime.TryParse(dateTimeString, out date);
                        // Four parts, as in yyyy.MM.dd.zi, is the Zusatz pattern, and one of them
                        // must be the zi marker.
                        case 4:
                            return BackupDatei == AutoBackupDatein.Zusatz && DateTime.TryParse(dateTimeString, out date) && parts.Contains(ZusatzinfoBackupName.Replace(".", string.Empty));
                        default:
                            return false;
                    }
                }
                catch
                {
                    // parst irgendeine Datei
                    return false;
                }
            }

            /// <summary>
            /// Art des AutoBackups.
            /// </summary>
            public AutoBackupDatein BackupDatei { get; set; }

            /// <summary>
            /// Timestamp des Backups.
            /// </summary>
            public DateTime Timestamp { get; set; }

            /// <summary>
            /// Zugriff auf die WelleNex-Datei.
            /// </summary>
            public Objekt WelleNexDatei { get; set; }

            /// <summary>
            /// Manuelle Bezeichnung des Backups.
            /// </summary>
            private string ManuelleBezeichnung { get; set; }

            /// <summary>
            /// Endung der Datei.
            /// </summary>
            private string BackupEndung
            {
                // Copies the live database's extension, so a backup keeps the same file type as
                // its source.
                get
                {
                    switch (BackupDatei)
                    {
                        case AutoBackupDatein.Main:
                            return Path.GetExtension(Paths.DatenbankMain.AbsoluterPfadIntern);
                        case AutoBackupDatein.Zusatz:
                            return Path.GetExtension(Paths.DatenbankKundenZusatz.AbsoluterPfadIntern);
                        case AutoBackupDatein.MainManuell:
                            // manuelle Backups haben nur eine .mdb, da alte Versionen sowieso von ALTNETDLLReg nicht akzeptiert werden.
                            return Path.GetExtension(Paths.DatenbankMain.AbsoluterPfadIntern);
                    }
                    // Reached only for a kind not listed above.
                    return string.Empty;
                }
            }

            /// <summary>
            /// Path zum Backup-Ordner.
            /// </summary>
            private string BackupPfad
            {
                // Every kind resolves to the database folder, so backups sit next to the live
                // databases.
                get
                {
                    switch (BackupDatei)
                    {
                        case AutoBackupDatein.Main:
                        case AutoBackupDatein.Zusatz:
                        case AutoBackupDatein.MainManuell:
                            return Paths.DatenbankOrdner.AbsoluterPfadIntern;
                    }
                    return string.Empty;
                }
            }

            /// <summary>
            /// Löscht die Datei <see cref="DateiPfadUndName"/>
            /// </summary>
            /// <returns><see cref="Boolean"/> <c>true</c>, falls die Datei gelöscht wurde, <c>false</c> falls sie nicht gelöscht wurde.</returns>
            public bool Loeschen()
            {
                // Used both to prune old backups and to clear the target before a new copy.
                return Paths.DateiLoeschen(DateiPfadUndName);
            }

            /// <summary>
            /// Erstellt eine Kopie der kb16 oder main.mdb / Startup.mdb.
            /// </summary>
            /// <returns><see cref="Boolean"/> <c>true</c>, falls das Backup angelegt wurde, <c>false</c> falls nicht.</returns>
            public bool BackupErstellen()
            {
                // Order matters: the source is checked first, then any existing file at the target
                // path is removed, and only then is the copy made. If the delete returns false, no
                // copy is made.
                return WelleNexDatei.Existiert() && Loeschen() && WelleNexDatei.Kopieren(DateiPfadUndName, true);
            }

            private string _dateiPfadUndName;
            /// <summary>
            /// Pfad zur Backup-Datei
            /// </summary>
            public string DateiPfadUndName
            {
                // When no path was set, the name is rebuilt from kind and Timestamp on each access
                // and not stored.
                get { return _dateiPfadUndName ?? GetDateiPfadUndName(); }
                set { _dateiPfadUndName = value; }
            }

            private string GetDateiPfadUndName()
            {
                switch (BackupDatei)
                {
                    case AutoBackupDatein.Main:
                        // Gives yyyy.MM.dd followed by the main database's extension, which is the
                        // three-part name that IsBackupDatei accepts as Main.
                        return Path.Combine(BackupPfad, Timestamp.ToString("yyyy.MM.dd") + BackupEndung);
                    case AutoBackupDatein.Zusatz:
                        // The .zi infix adds a fourth dot part, which keeps Zusatz backups apart
                        // from Main backups.
                        return Path.Combine(BackupPfad, Timestamp.ToString("yyyy.MM.dd") + ZusatzinfoBackupName + BackupEndung);
                    case AutoBackupDatein.MainManuell:
                        // The manual name comes before the date, joined with an underscore.
                        return Path.Combine(BackupPfad, ManuelleBezeichnung + "_" + Timestamp.ToString("yyyy.MM.dd") + BackupEndung);
                }
                // Reached only for a kind not listed above.
                return string.Empty;
            }
        }
    }
}
