/*
 * Describes one product group for the cash register: its name, its item count, a label such as
 * "Obst(3)" for name Obst and count 3, and a colour. The colour is looked up in Lists.Collection
 * by group name, unless FarbenVerwenden is off.
 */
using System.Linq;
using static WelleNex.DbModel.StaticTables;

namespace WelleNex.Apps.Kasse
{
    public class RegKasseGruppe
    {
        public RegKasseGruppe()
        {
        }

        public RegKasseGruppe(string name, int anzahl, string farbe)
        {
            Name = name;
            Anzahl = anzahl;
            Farbe = ErhalteProduktfarbe(farbe);
        }

        public string Name { get; set; }

        public int Anzahl { get; set; }

        /// <summary>
        /// Throws if Name is null, which it is after the parameterless constructor until it is set.
        /// </summary>
        public bool IstFavGruppe { get { return Name.Equals("Favoriten"); } }

        private string _farbe;

        public string Farbe
        {
            get
            {
                if (!string.IsNullOrEmpty(_farbe))
                {
                    return _farbe;
                }
                return "#FFFFFFFF";
            }
            set { _farbe = value; }
        }

        public string Anzeige { get { return string.Format("{0}({1})", Name, Anzahl); } }

        private static string ErhalteProduktfarbe(string gruppenname)
        {
            var listProdukt = Lists.Collection.FirstOrDefault(x => x.Val == gruppenname);

            return listProdukt == null || !Einstellungen.Settings.Instance.FarbenVerwenden ? string.Empty : listProdukt.Farbe;
        }
    }
}
