/*
 * Builds a read-only snapshot of a register customer: either a placeholder for sales without a
 * customer, or one copied from a Customer record. Both constructors fill every property, and then
 * derive the display name and the postcode-plus-city string through the private helpers. The
 * snapshot's Id then drives two lookups: the customer-specific prices from the static
 * ProductPrices table, and a one-line log description. Id 0 marks the placeholder, so both lookups
 * return empty results for it.
 */
using System.Collections.Generic;
using System.Linq;
using static WelleNex.DbModel.StaticTables;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.Kasse
{
    public class RegKasseKunde
    {

        /// <summary>
        /// When keinkunde is false the constructor returns at once, so every property keeps its
        /// default (0, null or false), including Name and PlzOrt.
        /// </summary>
        public RegKasseKunde(bool keinkunde)
        {
            if (keinkunde == false)
                return;

            Id = 0;
            Vorname = WelleNex._Resources.Languages.Strings.KEIN;
            Nachname = WelleNex._Resources.Languages.Strings.KUNDE;
            Firma = string.Empty;
            // The placeholder name is built with the same joining rules as a real customer's name,
            // from the two resource strings and no company.
            Name = ErhalteKundeName(WelleNex._Resources.Languages.Strings.KEIN, WelleNex._Resources.Languages.Strings.KUNDE, string.Empty);
            Nummer = string.Empty;
            Gruppe = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
            PlzOrt = string.Empty;
            Rabatt = null;
            KeineMwSt = false;
            Uid = string.Empty;
        }

        public RegKasseKunde(Customer customer)
        {
            bool keinkunde = (customer == null);

            Id = keinkunde ? 0 : customer.ID;
            Vorname = keinkunde ? WelleNex._Resources.Languages.Strings.KEIN : customer.Vorname;
            Nachname = keinkunde ? WelleNex._Resources.Languages.Strings.KUNDE : customer.Nachname;
            Firma = keinkunde ? string.Empty : customer.Firma;
            // This must run after Vorname, Nachname and Firma are assigned, because it reads those
            // properties and not the customer directly.
            Name = ErhalteKundeName(Vorname, Nachname, Firma);
            Nummer = keinkunde ? string.Empty : customer.Nummer.Value;
            Gruppe = keinkunde ? string.Empty : customer.Gruppe;
            Plz = keinkunde ? string.Empty : customer.PLZ;
            Ort = keinkunde ? string.Empty : customer.Ort;
            // This must run after Plz and Ort are set, for the same reason.
            PlzOrt = ErhalteKundePlzOrt(Plz, Ort);
            Rabatt = keinkunde ? null : (decimal?)customer.Rabatt;
            KeineMwSt = keinkunde ? false : customer.NotUseMwst;
            Uid = keinkunde ? string.Empty : customer.UID;
        }

        public int Id { get; private set; }
        public string Vorname { get; private set; }
        public string Nachname { get; private set; }
        public string Firma { get; private set; }
        public string Name { get; private set; }
        public string Nummer { get; private set; }
        public string Gruppe { get; private set; }
        public string Plz { get; private set; }
        public string Ort { get; private set; }
        public string PlzOrt { get; private set; }
        public decimal? Rabatt { get; private set; }
        public bool KeineMwSt { get; private set; }
        public string Uid { get; private set; }

        /// <summary>
        /// The Id &gt; 0 test sits inside the filter, so a placeholder customer (Id 0) always gets
        /// an empty list rather than prices stored with customer ID 0.
        /// </summary>
        public List<ProductPrice> ErhalteAlleSpezifischePreise()
        {
            //Zuerst preise vom kunden holen
            List<ProductPrice> prices = ProductPrices.Collection
                .Where(x => Id > 0 && x.ID_Customer == Id).ToList();
            return prices;
        }

        /// <summary>
        /// Joins postcode and city with one space, or returns whichever part is present, trimmed;
        /// for example "1010" and "Wien" give "1010 Wien".
        /// </summary>
        private string ErhalteKundePlzOrt(string plz, string ort)
        {
            if (string.IsNullOrEmpty(plz))
                return ort.Trim();

            if (string.IsNullOrEmpty(ort))
                return plz.Trim();

            return (plz + " " + ort).Trim(); 
        }

        /// <summary>
        /// Joins first name, last name and company with single spaces, skipping blank parts.
        /// Carriage returns are then dropped and line feeds become spaces, so a multi-line company
        /// name fits on one line; for example "Max", "Muster", "Firma A" give "Max Muster Firma A".
        /// </summary>
        private string ErhalteKundeName(string vor, string nach, string firma)
        {
            string kunde = string.Empty;
            string vorname = string.IsNullOrEmpty(vor.Trim()) ? string.Empty : vor.Trim();
            string vornameLeer = string.IsNullOrEmpty(vorname) ? string.Empty : " ";
            string nachname = string.IsNullOrEmpty(nach.Trim()) ? string.Empty : nach.Trim();
            kunde = kunde + vorname + vornameLeer + nachname;

            string namensLeer = (string.IsNullOrEmpty(kunde)) ? string.Empty : " ";
            string firmaname = string.IsNullOrEmpty(firma.Trim()) ? string.Empty : firma.Trim();
            kunde = kunde + namensLeer + firmaname;
            kunde = kunde.Replace("\r", string.Empty);
            kunde = kunde.Replace("\n", " ");

            return kunde;
        }

        public string ErhalteLoggerString()
        {
            string zz = string.Empty;
            string zzplzOrt = string.Empty;
            string zzRabatt = string.Empty;
            string zzmwst = string.Empty;

            // Optional parts are added only when set, each led by a comma; for example: "Name:Max
            // Muster(Uid:U1),Addresse:1010 Wien,Rabatt:5,Keine Mwst".
            if (Id != 0)
            {
                if (!string.IsNullOrEmpty(Uid))
                    zz = string.Format("(Uid:{0})", Uid);

                if (!string.IsNullOrEmpty(PlzOrt))
                    zzplzOrt = string.Format(",Addresse:{0}", PlzOrt);

                if (Rabatt != null)
                    zzRabatt = string.Format(",Rabatt:{0}", Rabatt.Value);

                if (KeineMwSt == true)
                    zzmwst = ",Keine Mwst";
            }


            // A placeholder customer produces no log text at all.
            if (Id == 0)
                return string.Empty;
            else
                return string.Format("Name:{0}{1}{2}{3}{4}", Name, zz, zzplzOrt, zzRabatt, zzmwst);

        }

    }
}
