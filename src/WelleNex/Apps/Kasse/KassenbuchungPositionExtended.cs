/*
 * Wraps a cash-register booking line with display data (barcode, image path, favourite flag, group
 * colour) and offers nullable views of quantity, price and VAT for editing. Three constructors
 * build it from a catalogue product, from an existing booking line or from a credit-note line.
 * Each sets every base field before calling AktualisiereWerte(false, true), so that call sees a
 * complete line. Only the product path fills the display fields. UpdateInsert later attaches the
 * line to a booking id and calls AktualisiereWerte(true, false).
 */
using System.ComponentModel;
using System.Linq;
using static WelleNex.DbModel.StaticTables;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.Kasse
{
    public class KassenbuchungPositionExtended : KassenbuchungPosition
    {
        public KassenbuchungPositionExtended(Product product, decimal menge = 0, decimal? rbprozent = null)
        {
            // A line built from a product starts with ID, IdKassenbuchung and Position at -1, and
            // IdKassenbuchung stays -1 until UpdateInsert supplies the booking id.
            ID = -1;
            IdKassenbuchung = -1;
            IdProdukt = product.ID;
            Name = product.Name;
            Nummer = product.CodeNr.Value;
            Gruppe = product.Category;
            Position = -1;
            Mwst = product.VAT;
            OriginalMwst = product.VAT;
            OriginalIstBrutto = product.IsBrutto;
            OriginalEp = product.SalesPrice;
            ManuellerEp = null;
            // The current price starts equal to OriginalEp, with no manual or customer-specific
            // price.
            Preis = product.SalesPrice;
            KundeSpezPreis = null;
            Menge = menge;
            Summe = 0;
            Rabatt = 0;
            RabattInEuro = null;
            RabattInProzent = rbprozent;
            KundeKeineMwst = false;
            KundeRabattProzent = null;
            AktualisiereWerte(false, true);
            Barcode = product.BarCodeNr;
            Bildpfad = product.PhotoPath;
            Farbe = ErhalteProduktfarbe(product);
            IstFavorit = product.IstFavorit;
        }

        /// <summary>
        /// The display fields are not copied here, so Farbe returns its fallback value.
        /// </summary>
        public KassenbuchungPositionExtended(KassenbuchungPosition position)
        {
            ID = position.ID;
            IdKassenbuchung = position.IdKassenbuchung;
            IdProdukt = position.IdProdukt;
            Name = position.Name;
            Nummer = position.Nummer;
            Gruppe = position.Gruppe;
            Position = position.Position;
            Mwst = position.Mwst;
            OriginalMwst = position.OriginalMwst;
            OriginalIstBrutto = position.OriginalIstBrutto;
            OriginalEp = position.OriginalEp;
            ManuellerEp = position.ManuellerEp;
            Preis = position.Preis;
            KundeSpezPreis = position.KundeSpezPreis;
            Menge = position.Menge;
            Summe = position.Summe;
            Rabatt = position.Rabatt;
            RabattInEuro = position.RabattInEuro;
            RabattInProzent = position.RabattInProzent;
            KundeKeineMwst = position.KundeKeineMwst;
            KundeRabattProzent = position.KundeRabattProzent;
            AktualisiereWerte(false, true);
        }

        public KassenbuchungPositionExtended(KassenbuchungGutschrift position)
        {
            ID = position.ID;
            // The credit-note id goes into IdKassenbuchung, and IdProdukt is -1 because a credit
            // line has no product link. The stored price serves as both original and current
            // price, taken as gross.
            IdKassenbuchung = position.IdGutschrift;
            IdProdukt = -1;
            Name = position.Name;
            Nummer = position.Nummer;
            Gruppe = position.Gruppe;
            Position = position.Position;
            Mwst = position.Mwst;
            OriginalMwst = position.Mwst;
            OriginalIstBrutto = true;
            OriginalEp = position.Preis;
            ManuellerEp = null;
            Preis = position.Preis;
            KundeSpezPreis = null;
            Menge = position.Menge;
            Summe = position.Summe;
            Rabatt = position.Rabatt;
            // Rabatt is copied, but the euro and percent discount inputs are cleared.
            RabattInEuro = null;
            RabattInProzent = null;
            KundeKeineMwst = false;
            KundeRabattProzent = null;
            AktualisiereWerte(false, true);
        }

        public string Barcode { get; set; }

        public string Bildpfad { get; set; }

        public bool IstFavorit { get; set; }

        public decimal? MengeNullbar
        {
            get { return Menge; }
            set
            {
                // A cleared input (null) becomes quantity 0, so the getter never reads back as
                // null. The price and VAT wrappers below follow the same rule.
                Menge = value.HasValue ? value.Value : 0;
                OnPropertyChanged("MengeNullbar");
            }
        }

        public decimal? PreisNullbar
        {
            get { return Preis; }
            set
            {
                Preis = value.HasValue ? value.Value : 0;
                OnPropertyChanged("PreisNullbar");
            }
        }

        public decimal? MwstNullbar
        {
            get { return Mwst; }
            set
            {
                Mwst = value.HasValue ? value.Value : 0;
                OnPropertyChanged("MwstNullbar");
            }
        }

        private string _farbe;

        public string Farbe
        {
            get
            {
                if (!string.IsNullOrEmpty(_farbe))
                {
                    return _farbe;
                }
                // A null or empty colour falls back to this fixed value.
                return "#FFFFFFFF";
            }
            set
            {
                if (value == _farbe) { return; }
                _farbe = value;
                OnPropertyChanged("Farbe");
            }
        }

        private static string ErhalteProduktfarbe(Product product)
        {
            // Takes the first entry whose Val equals the product category. It returns empty when
            // none matches or when FarbenVerwenden is off, leaving Farbe on its fallback.
            var listProdukt = Lists.Collection.FirstOrDefault(x => x.Val == product.Category);

            return listProdukt == null || !Einstellungen.Settings.Instance.FarbenVerwenden ? string.Empty : listProdukt.Farbe;
        }

        public void UpdateInsert(int buchungsid)
        {
            // The booking id is set before AktualisiereWerte(true, false) runs, so that call sees
            // it.
            IdKassenbuchung = buchungsid;
            AktualisiereWerte(true, false);
        }
    }
}
