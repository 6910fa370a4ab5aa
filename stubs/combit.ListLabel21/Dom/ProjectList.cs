// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces the DOM of a list project (ProjectList with its regions and paper). The stand-in keeps
// the regions in the project file as simple "key=value" lines that it writes itself; other lines of the
// file are kept as they are.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace combit.ListLabel21.Dom
{
    public enum LlDomFileMode
    {
        Open
    }

    public enum LlDomAccessMode
    {
        ReadWrite
    }

    public class ProjectList
    {
        private const string Praefix = "Region.";

        private readonly List<string> _fremdeZeilen = new List<string>();
        private string _datei;

        public ProjectList(ListLabel listLabel)
        {
            Regions = new RegionCollection();
        }

        public RegionCollection Regions { get; private set; }

        /// <summary>Öffnet die Projektdatei; fehlt sie oder hat sie keine Bereiche, gibt es einen Standardbereich (A4).</summary>
        public void Open(string file, LlDomFileMode fileMode, LlDomAccessMode accessMode, bool saveAsOnClose)
        {
            if(string.IsNullOrEmpty(file)) {
                throw new ArgumentException("Keine Projektdatei angegeben.", nameof(file));
            }

            var regionen = new SortedDictionary<int, ProjectRegion>();
            _fremdeZeilen.Clear();

            if(File.Exists(file)) {
                foreach(var zeile in File.ReadAllLines(file, Encoding.UTF8)) {
                    if(!LeseZeile(zeile, regionen)) {
                        _fremdeZeilen.Add(zeile);
                    }
                }
            }

            Regions.Liste.Clear();
            Regions.Liste.AddRange(regionen.Values);
            if(Regions.Liste.Count == 0) {
                Regions.Liste.Add(new ProjectRegion());
            }
            _datei = file;
        }

        /// <summary>Schreibt die Bereiche in die geöffnete Projektdatei; ohne geöffnete Datei geschieht nichts.</summary>
        public void Save()
        {
            if(_datei == null) {
                return;
            }

            var text = new StringBuilder();
            foreach(var zeile in _fremdeZeilen) {
                text.AppendLine(zeile);
            }
            for(var i = 0; i < Regions.Liste.Count; i++) {
                var paper = Regions.Liste[i].Paper;
                text.AppendLine(Schluessel(i, "Paper.Format") + "=" + paper.Format);
                text.AppendLine(Schluessel(i, "Paper.Extent.Horizontal") + "=" + paper.Extent.Horizontal);
                text.AppendLine(Schluessel(i, "Paper.Extent.Vertical") + "=" + paper.Extent.Vertical);
            }

            var ordner = Path.GetDirectoryName(Path.GetFullPath(_datei));
            if(!string.IsNullOrEmpty(ordner)) {
                Directory.CreateDirectory(ordner);
            }
            File.WriteAllText(_datei, text.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Gibt die Projektdatei frei.</summary>
        public void Close()
        {
            _datei = null;
            _fremdeZeilen.Clear();
            Regions.Liste.Clear();
        }

        private static string Schluessel(int index, string name)
        {
            return Praefix + index.ToString(CultureInfo.InvariantCulture) + "." + name;
        }

        private static bool LeseZeile(string zeile, SortedDictionary<int, ProjectRegion> regionen)
        {
            var gleich = zeile.IndexOf('=');
            if(!zeile.StartsWith(Praefix, StringComparison.Ordinal) || gleich < 0) {
                return false;
            }

            var schluessel = zeile.Substring(Praefix.Length, gleich - Praefix.Length);
            var wert = zeile.Substring(gleich + 1);
            var punkt = schluessel.IndexOf('.');
            int index;
            if(punkt < 0 || !int.TryParse(schluessel.Substring(0, punkt), NumberStyles.None, CultureInfo.InvariantCulture, out index)) {
                return false;
            }

            ProjectRegion region;
            if(!regionen.TryGetValue(index, out region)) {
                region = new ProjectRegion();
                regionen[index] = region;
            }

            switch(schluessel.Substring(punkt + 1)) {
                case "Paper.Format":
                    region.Paper.Format = wert;
                    return true;
                case "Paper.Extent.Horizontal":
                    region.Paper.Extent.Horizontal = wert;
                    return true;
                case "Paper.Extent.Vertical":
                    region.Paper.Extent.Vertical = wert;
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>Die Bereiche eines Projekts; ein Index außerhalb liefert null.</summary>
    public class RegionCollection
    {
        internal readonly List<ProjectRegion> Liste = new List<ProjectRegion>();

        internal RegionCollection()
        {
        }

        public ProjectRegion this[int index]
        {
            get { return index >= 0 && index < Liste.Count ? Liste[index] : null; }
        }
    }

    /// <summary>Ein Bereich (Region) eines Projekts.</summary>
    public class ProjectRegion
    {
        internal ProjectRegion()
        {
            Paper = new RegionPaper();
        }

        public RegionPaper Paper { get; private set; }
    }

    /// <summary>Das Papier eines Bereichs; Format ist die Papier-Nummer des Druckers (9 = A4).</summary>
    public class RegionPaper
    {
        internal RegionPaper()
        {
            Format = "9";
            Extent = new PaperExtent();
        }

        public string Format { get; set; }

        public PaperExtent Extent { get; private set; }
    }

    /// <summary>Die Größe des Papiers in 1/1000 mm.</summary>
    public class PaperExtent
    {
        internal PaperExtent()
        {
            Horizontal = "210000";
            Vertical = "297000";
        }

        public string Horizontal { get; set; }

        public string Vertical { get; set; }
    }
}
