/*
 * Loads the embedded tab-separated place tables into a shared static list and looks up town names
 * by postal code. Init reads every manifest resource ending in ".tab", removes carriage returns
 * and splits it into lines. Each line becomes a GeoDataEntry, and only lines with 16 columns and
 * level 7 or 8 are kept. FindeOrte loads the list on its first call, then filters it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using WelleNex._Resources;

namespace WelleNex.GeoData
{
    public class GeoDataEntry
    {
        private readonly string[] _lineArray;

        public GeoDataEntry(string line)
        {
            _lineArray = line.Split('\t');
        }

        public string Plz
        {
            get { return Get(GeoDataInformation.Plz); }
        }

        public string Name
        {
            get { return Get(GeoDataInformation.Name); }
        }

        public bool IsValid
        {
            get { return _lineArray.Length == 16; }
        }

        public bool IsValidTown
        {
            get
            {
                string level = Get(GeoDataInformation.Level);
                return level == "8" || level == "7";
            }
        }

        public string Get(GeoDataInformation type)
        {
            return _lineArray[(int)type];
        }
    }

    public static class GeoDataFinder
    {
        public static ReadOnlyCollection<GeoDataEntry> GeoData;
        private static List<GeoDataEntry> _entries;

        public static void Init()
        {
            _entries = new List<GeoDataEntry>();
            // GeoData wraps this same list, so entries added below show through it; calling Init
            // again replaces both.
            GeoData = new ReadOnlyCollection<GeoDataEntry>(_entries);

            // Die Orte kommen aus den eingebetteten OpenGeoDB-Tabellen (*.tab) des Programms.
            Assembly assembly = typeof(GeoDataFinder).Assembly;
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".tab")))
            {
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                {
                    LoadEntriesFromResource(reader.ReadToEnd().Replace("\r", string.Empty));
                }
            }
        }

        /// <summary>
        /// Die Orte einer Postleitzahl (die Spalte Plz hält eine oder mehrere, durch Komma getrennt);
        /// lädt die Orte beim ersten Aufruf.
        /// </summary>
        public static List<string> FindeOrte(string plz)
        {
            if (_entries == null)
                Init();
            plz = (plz ?? string.Empty).Trim();
            // A blank postal code matches nothing, and each comma part must match exactly:
            // "10115,10117" matches "10117" but not "1011".
            return _entries.Where(entry => plz.Length > 0 && entry.Plz.Split(',').Contains(plz)).Select(entry => entry.Name).ToList();
        }

        private static void LoadEntriesFromResource(string resource)
        {
            foreach (var line in resource.Split('\n'))
            {
                // Because of the short-circuit, IsValidTown reads the Level column only for
                // 16-column lines, so a blank trailing line is skipped without an index error.
                GeoDataEntry entry = new GeoDataEntry(line);

                // first condition for entries that are valid
                // second condition for entries that have the level 7 or 8 (= towns)
                if (entry.IsValid && entry.IsValidTown)
                    _entries.Add(entry);
            }
        }
    }
}
