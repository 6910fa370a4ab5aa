/*
 * Writes log entries to the console and to a log file that is rewritten newest-first and trimmed
 * to MaxLines earlier lines. It also keeps per-button click counters in an INI file. The four
 * level methods pass the calling member, file and line to CreateNewLogEntry, which builds a tag,
 * formats a LogEntry as one semicolon-separated line and hands it to WriteToLog. WriteToLog
 * rebuilds the whole file through a temp file under a lock. ErrorOhnePath skips the configured
 * paths and appends to prelog.txt in the install root.
 */
using System;
using System.Linq;
using System.IO;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using System.Runtime.CompilerServices;
using SelsaVan.DBUpdate;

namespace WelleNex
{
    public static class Logger
    {
        /// <summary>
        /// Enum.GetName turns the value into the second field of each line, for example "WARNING".
        /// </summary>
        private enum LogType
        {
            DEBUG = 0,
            INFORMATION,
            WARNING,
            ERROR
        }

        /// <summary>
        /// Holds one log line; its properties are set only in the constructor, and the timestamp is
        /// taken when the entry is created, not when it is written.
        /// </summary>
        private class LogEntry
        {
            public LogEntry(LogType type, string tag, string message)
            {
                Type = type;
                Tag = tag;
                Message = message;
                Timestamp = DateTime.Now;
            }

            private LogType Type { get; set; }
            private string Tag { get; set; }
            private string Message { get; set; }
            private DateTime Timestamp { get; set; }

            public override string ToString()
            {
                string type = Enum.GetName(typeof(LogType), Type);

                // "H" gives the 24-hour hour without a leading zero, so nine o'clock shows as
                // "9:05:00", while minutes and seconds always have two digits.
                string date = this.Timestamp.ToString("dd.MM.yy H:mm:ss");
                

                return String.Join(";", new[] { date, type, Tag, Message });// Anordnung so, dass beim Öffnen mit WelleNex-direkt Begriff " Type " nicht genutzt wird --> macht ERROR
            }
        }

        //-------------------------------------------------------------------------

        private const int MaxLines = 10000;
        private static readonly Object SyncSettingsLog = new Object();//Wird verwendet um das Loggen synchron zu halten wenn zwei Threads loggen.
        /// <summary>
        /// A separate lock for the statistics file, so counter updates and log writes don't wait on
        /// each other.
        /// </summary>
        static private readonly Object SyncStatsLog = new Object();

        /// <summary>
        /// Set on the first WriteToLog call so the start banner is written once per process run; it
        /// is never reset.
        /// </summary>
        static private bool Initialisiert = false;

        /// <summary>
        /// The Caller* parameters are filled in from the calling site, so callers pass only a
        /// message. A non-empty customTag replaces the automatic "file:line member()" tag.
        /// </summary>
        public static void Debug(string message, string customTag = "", [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int line = -1)
        {
            CreateNewLogEntry(message, customTag, LogType.DEBUG, memberName, filePath, line);
        }

        public static void Information(string message, string customTag = "", [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int line = -1)
        {
            CreateNewLogEntry(message, customTag, LogType.INFORMATION, memberName, filePath, line);
        }

        public static void Warning(string message, string customTag = "", [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int line = -1)
        {
            CreateNewLogEntry(message, customTag, LogType.WARNING, memberName, filePath, line);
        }

        public static void Error(string message, string customTag = "", [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int line = -1)
        {
            CreateNewLogEntry(message, customTag, LogType.ERROR, memberName, filePath, line);
        }

        /// <summary>
        /// Increments the counter stored under buttonUidAndName in the ButtonClickStatistics
        /// section. A missing or non-numeric value counts as 0, so the first click stores "1" and a
        /// stored "7" becomes "8".
        /// </summary>
        public static void Statistik(string buttonUidAndName)
        {
            // With no configured stats path, statistics are turned off without notice.
            if (string.IsNullOrEmpty(Paths.StatsDatei.AbsoluterPfadIntern))
            {
                return;
            }

            // Erstellen runs before the existence check; if the file still does not exist
            // afterwards, the click is not counted.
            Paths.StatsDatei.Erstellen();

            if (!Paths.StatsDatei.Existiert())
            {
                return;
            }


            // The lock makes the read, increment and save sequence atomic between threads in this
            // process, so two clicks at the same moment both count.
            lock (SyncStatsLog)
            {
                try
                {
                    IniReader iniStats = new IniReader(Paths.StatsDatei.AbsoluterPfadIntern);

                    string before = iniStats.GetSetting("ButtonClickStatistics", buttonUidAndName);

                    int value = 0;

                    if (!string.IsNullOrEmpty(before))
                    {
                        if (!int.TryParse(before, out value))
                        {
                            value = 0;
                        }
                    }

                    iniStats.AddSetting("ButtonClickStatistics", buttonUidAndName, (++value).ToString());

                    iniStats.SaveSettings();
                }
                catch
                {
                    // A failure while reading or saving the INI is reported as an Information
                    // entry instead of reaching the caller.
                    Information("Fehler beim Eintrag in die Statistik!");
                }
            }
        }

        /// <summary>
        /// Uses the same path guard as Statistik: with no configured log file, or one that cannot
        /// be created, the entry is dropped entirely, including its console output.
        /// </summary>
        private static void CreateNewLogEntry(string message, string customTag, LogType type, string memberName, string filePath, int line)
        {
            if (string.IsNullOrEmpty(Paths.LogDatei.AbsoluterPfadIntern))
            {
                return;
            }

            Paths.LogDatei.Erstellen();

            if (!Paths.LogDatei.Existiert()){
                return;
            }
            

            string tag;

            // Only an exactly empty customTag triggers the automatic tag; a null tag is passed on
            // as is and String.Join writes it as an empty field.
            if (customTag == "")
            {
                tag = filePath.Replace("C:\\Entwickler", "") + ":" + line + " " + memberName + "()";
            }
            else
            {
                tag = customTag;
            }


            LogEntry entry = new LogEntry(type, tag, message);

            // The line reaches the console even when the file write in WriteToLog later fails
            // without notice.
            Console.WriteLine(entry.ToString());

            WriteToLog(entry.ToString());
        }

        //nur bei Fehlern ohne Properties.Settings.Default.OrdnerAllgemein zu gebrauchen!
        public static void ErrorOhnePath(string message)
        {
            // Skips the LogDatei checks and the trimmed log, and appends straight to prelog.txt.
            CreateNewLogEntryOhnePath(message, LogType.ERROR);
        }

        //aufruf in Logger.cs bei *Fehlern in Ini.cs
        private static void CreateNewLogEntryOhnePath(string message, LogType type){

            // A fixed tag takes the place of the caller file, line and member.
            LogEntry entry = new LogEntry(type, "FEHLER VOR INITIIERUNG: ", message);                       
           
            // Built from Paths.InstallRoot alone, so it does not depend on LogDatei's configured
            // path.
            string logPath = Path.Combine(Paths.InstallRoot, "prelog.txt");

            // Append mode adds to the file and creates it if it is missing. Unlike WriteToLog
            // there is no lock or size limit, and exceptions from opening or writing go to the
            // caller.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(logPath, true))
            {
                file.Write(entry.ToString()); 
                file.Close();
            }
        }

        /// <summary>
        /// Makes the new line the first line of the file: it writes the message to a temp file,
        /// then copies up to MaxLines existing lines after it, then copies the temp file over the
        /// log. With 10000 lines already present, the result is the message plus the first 10000
        /// old lines, so the oldest line is dropped and the file never holds more than MaxLines + 1
        /// lines.
        /// </summary>
        private static void WriteToLog(string message)
        {
            // The flag is set before the recursive call so the recursion stops after one level.
            // The banner is written first, so it ends up just below the first real entry.
            if (!Initialisiert)
            {
                Initialisiert = true;
                WriteToLog(string.Format("--------------- Logger {0} started ---------------", DateTime.Now));
            }

            // Makes the read, rewrite and copy sequence one step between threads; without the
            // lock, two writers could copy over each other's result and lose a line.
            lock (SyncSettingsLog)
            {
                // Every exception in this block is swallowed, so a failed rewrite only loses this
                // entry's file copy and the caller never sees the failure.
                try
                {
                    // Regeln durch Anwender oder Admins können zur Folge haben, dass dieser Datei-Vorgang scheitert
                    string tempFile = Path.GetTempFileName();
                    // GetTempFileName creates an empty file with a unique name in the user's temp
                    // folder.
                    using (StreamWriter outFile = new StreamWriter(tempFile))
                    {
                        // The reader needs the live log to exist, which the Erstellen check in
                        // CreateNewLogEntry ensures before any call reaches here.
                        using (StreamReader reader = new StreamReader(Paths.LogDatei.AbsoluterPfadIntern))
                        {
                            outFile.WriteLine(message);
                            // The loop always runs MaxLines times and stops reading once the old
                            // file is used up, so short logs are copied whole.
                            for(int i=0;i<MaxLines; i++)
                                {
                                if (!reader.EndOfStream)
                                    {
                                    outFile.WriteLine(reader.ReadLine());
                                }
                            }

                            // Closing both streams here releases the handles before File.Copy
                            // overwrites the log; the using blocks would close them only after the
                            // copy.
                            outFile.Close();
                            reader.Close();
                            File.Copy(tempFile, Paths.LogDatei.AbsoluterPfadIntern, true);
                            File.Delete(tempFile);
                        }
                    }
                }
                catch { }
            }
        }

    }
}
