/*
 * Copies one cash movement into a flat receipt row. Grund is taken from the movement's Text and
 * BewegungsArt from its Art; the employee names, receipt number and amount keep their own names.
 */
using WelleNex.Dokumente;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseBeleg
    {
        public RegKasseBeleg(Kassenbewegung bewegung)
        {
            this.MitarbeiterVorname = bewegung.MitarbeiterVorname;
            this.MitarbeiterNachname = bewegung.MitarbeiterNachname;
            this.Belegnummer = bewegung.Belegnummer;
            this.Grund = bewegung.Text;
            this.BewegungsArt = bewegung.Art;
            this.Betrag = bewegung.Betrag;
        }

        public string MitarbeiterVorname { get; set; }
        public string MitarbeiterNachname { get; set; }
        public string Belegnummer { get; set; }
        public string Grund { get; set; }
        public string BewegungsArt { get; set; }
        public decimal Betrag { get; set; }
    }
}
