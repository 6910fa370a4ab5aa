/*
 * This class holds an ini file in memory as an ordered list of sections, each a case-insensitive
 * key/value dictionary. The constructor parses the file once. GetSetting and AddSetting work only
 * on this copy, and SaveSettings rewrites the whole file from it. Comments, blank lines and lines
 * before the first section are not kept, so saving drops them. Read and write errors are logged
 * and not thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Liest und schreibt eine Ini-Datei ([Abschnitt], Schluessel=Wert).
    /// </summary>
    public class IniReader
    {
        private readonly string _pfad;
        /// <summary>
        /// A list is used instead of a dictionary so that sections keep their file order when they
        /// are saved; new sections are appended at the end.
        /// </summary>
        private readonly List<KeyValuePair<string, Dictionary<string, string>>> _abschnitte = new List<KeyValuePair<string, Dictionary<string, string>>>();

        public IniReader(string pfad)
        {
            _pfad = pfad;
            try
            {
                if (!File.Exists(pfad)) return;
                Dictionary<string, string> abschnitt = null;
                foreach (var zeile in File.ReadAllLines(pfad, Encoding.UTF8))
                {
                    var text = zeile.Trim();
                    // Lines are trimmed first, so a ";" comment may be indented.
                    if (text.Length == 0 || text.StartsWith(";")) continue;
                    if (text.StartsWith("[") && text.EndsWith("]"))
                    {
                        // A repeated header in any letter case returns the existing dictionary, so
                        // the keys are merged. For example, "[a]", "x=1", "[A]", "x=2" leaves one
                        // section with x=2.
                        abschnitt = Abschnitt(text.Substring(1, text.Length - 2), true);
                        continue;
                    }
                    var gleich = text.IndexOf('=');
                    // Lines before the first header and lines without "=" are skipped. A line is
                    // split at the first "=", so "k=a=b" gives key "k" and value "a=b".
                    if (abschnitt == null || gleich < 0) continue;
                    abschnitt[text.Substring(0, gleich).Trim()] = text.Substring(gleich + 1).Trim();
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorOhnePath("Ini-Datei " + pfad + " konnte nicht gelesen werden: " + ex.Message);
            }
        }

        /// <returns>Der Wert, oder null, wenn der Schlüssel fehlt.</returns>
        public string GetSetting(string abschnitt, string schluessel)
        {
            var werte = Abschnitt(abschnitt, false);
            string wert;
            return werte != null && werte.TryGetValue(schluessel, out wert) ? wert : null;
        }

        public void AddSetting(string abschnitt, string schluessel, string wert)
        {
            // A null value is stored as empty. CR characters are removed and LF is replaced by a
            // space so that the value stays on one line, for example "a\r\nb" becomes "a b".
            Abschnitt(abschnitt, true)[schluessel] = (wert ?? string.Empty).Replace("\r", string.Empty).Replace("\n", " ");
        }

        public void SaveSettings()
        {
            try
            {
                var text = new StringBuilder();
                foreach (var abschnitt in _abschnitte)
                {
                    text.Append('[').Append(abschnitt.Key).AppendLine("]");
                    foreach (var eintrag in abschnitt.Value)
                    {
                        text.Append(eintrag.Key).Append('=').AppendLine(eintrag.Value);
                    }
                    text.AppendLine();
                }
                var ordner = Path.GetDirectoryName(_pfad);
                // The target folder is created first when the path contains a directory.
                if (!string.IsNullOrEmpty(ordner)) Directory.CreateDirectory(ordner);
                File.WriteAllText(_pfad, text.ToString(), Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Logger.ErrorOhnePath("Ini-Datei " + _pfad + " konnte nicht gespeichert werden: " + ex.Message);
            }
        }

        private Dictionary<string, string> Abschnitt(string name, bool anlegen)
        {
            foreach (var abschnitt in _abschnitte)
            {
                // This is a linear, case-insensitive search. With anlegen false, an unknown name
                // returns null, which GetSetting treats as a missing key.
                if (string.Equals(abschnitt.Key, name, StringComparison.OrdinalIgnoreCase)) return abschnitt.Value;
            }
            if (!anlegen) return null;
            var neu = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _abschnitte.Add(new KeyValuePair<string, Dictionary<string, string>>(name, neu));
            return neu;
        }
    }
}
