/*
 * Turns one cash-register booking into receipt data: a list of line items and a list of VAT
 * totals. Both lists share a legend that maps each VAT rate to a letter. RegKasseBon builds the
 * legend first, walking the booking's VAT entries from the lowest rate up. It then creates the
 * lines from credit entries or from regular positions, depending on the booking type. Each line
 * and VAT row finds its letter through SteuerZeichen in that shared legend, and a booking without
 * lines gets one placeholder line.
 */
using System.Collections.Generic;
using System.Linq;
using WelleNex.Dokumente;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseBon
    {
        Kassenbuchung _buchung;
        List<WelleNex.Apps.Kasse.KasseBrutNettMwst> _listMwSt;

        public RegKasseBon(Kassenbuchung buchung)
        {

            List<KeyValuePair<decimal, string>> legende = new List<KeyValuePair<decimal, string>>();

            // The first legend letter is A, and Hochzaehlen produces the next letter after each
            // rate, so the lowest rate always gets A.
            string legendNameLetter = "A";

            // If one rate appears twice, two legend entries exist for it; SteuerZeichen takes the
            // first match, so both show the letter of the first occurrence.
            foreach (var vt in buchung.BuchungMwsteuern.OrderBy(o => o.Mwst))
            {
                legende.Add(new KeyValuePair<decimal, string>(vt.Mwst, legendNameLetter));

                //Zeichen inkrementieren
                var incrementLegend = new Hochzaehlen(legendNameLetter);
                incrementLegend.Increment();
                legendNameLetter = incrementLegend.SourceString;
            }


            // Credit bookings take their lines from BuchungGutschriften; every other booking type
            // takes them from BuchungPositionen.
            if (buchung.BuchungTyp == RegKasseTyp.Gutschrift)
            {
                //Positionen
                this.Positionen = new List<RegKasseBonPositionen>(buchung.BuchungGutschriften.Select((pos) =>
                {
                    return new RegKasseBonPositionen(pos, legende);
                }));
            }
            else
            {
                //Positionen
                this.Positionen = new List<RegKasseBonPositionen>(buchung.BuchungPositionen.Select((pos) =>
                {
                    return new RegKasseBonPositionen(pos, legende);
                }));
            }

            if (!Positionen.Any())
            {
                // Placeholder line that sets only Name; every other value is left at the default
                // of a new KassenbuchungPosition.
                Positionen.Add(new RegKasseBonPositionen(new KassenbuchungPosition { Name = "keine Positionen vorhanden" }, legende));
            }

            //MwSt
            this.MwSt = new List<RegKasseBonMwSt>(buchung.BuchungMwsteuern.Select((vat) =>
            {
                return new RegKasseBonMwSt(vat, legende);
            }));
        }

        public List<RegKasseBonPositionen> Positionen { get; set; }
        public List<RegKasseBonMwSt> MwSt { get; set; }

    }

    class RegKasseBonMwSt
    {

        public RegKasseBonMwSt(KassenbuchungMwst vat, List<KeyValuePair<decimal, string>> legende)
        {
            this.Legende = legende;
            this.MwSt = vat.Mwst;
            this.Betrag = vat.Betrag;
            this.Netto = vat.Netto;
            this.Brutto = vat.Brutto;
        }

        /// <summary>
        /// Builds a VAT row from analysis totals instead of a booking, taking the rounded net and
        /// gross amounts.
        /// </summary>
        public RegKasseBonMwSt(WelleNex.Apps.Kasse.KasseBrutNettMwst vat, List<KeyValuePair<decimal, string>> legende)
        {
            this.Legende = legende;
            this.MwSt = vat.MwstSatz;
            this.Betrag = vat.MwstBetrag;
            this.Netto = vat.NettoBetragGerundet;
            this.Brutto = vat.BruttoBetragGerundet;
        }

        public decimal MwSt { get; set; }
        public decimal Betrag { get; set; }
        public decimal Netto { get; set; }
        public decimal Brutto { get; set; }

        private List<KeyValuePair<decimal, string>> Legende { get; set; }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so 20.0 matches a legend key of 20.00. With a
        /// legend of 10→A and 20→B, a rate of 20 gives B. A rate that is not in the legend gives
        /// null, because the default KeyValuePair has a null Value.
        /// </summary>
        public string SteuerZeichen
        {
            get
            {
                return Legende.FirstOrDefault(w => w.Key == MwSt).Value;
            }
        }
    }

    class RegKasseBonPositionen
    {
        public RegKasseBonPositionen(KassenbuchungPosition position, List<KeyValuePair<decimal, string>> legende)
        {
            this.idProduct = position.IdProdukt;
            this.Legende = legende;
            // A positive discount is appended to the name using the format "#.00" and the current
            // culture. For example, Rabatt 5 gives "Brot (5.00 Rabatt)" where the point is the
            // decimal separator, while 0.5 gives ".50" because # drops the leading zero.
            this.Name = position.Name + (position.Rabatt > 0 ? " (" + position.Rabatt.ToString("#.00") + " Rabatt)" : "");
            this.Nummer = position.Nummer;
            this.Gruppe = position.Gruppe;
            this.Position = position.Position;
            this.MwSt = position.Mwst;
            this.Preis = position.Preis;
            this.Menge = position.Menge;
            this.Summe = position.Summe;
            this.Rabatt = position.Rabatt;
            this.Einheit = position.Einheit;
        }

        public RegKasseBonPositionen(KassenbuchungGutschrift position, List<KeyValuePair<decimal, string>> legende)
        {
            // The product id is found through the booking position that this credit line
            // references, using StaticTables. If no position matches, the id is 0.
            this.idProduct = StaticTables.KassenbuchungPositionen.Collection.Where(x => x.ID == position.IdKassenbuchungPosition).Select(x => x.IdProdukt).FirstOrDefault();
            this.Legende = legende;
            // Unlike regular lines, credit lines get no discount suffix on their name, and their
            // Einheit is left empty.
            this.Name = position.Name;
            this.Nummer = position.Nummer;
            this.Gruppe = position.Gruppe;
            this.Position = position.Position;
            this.MwSt = position.Mwst;
            this.Preis = position.Preis;
            this.Menge = position.Menge;
            this.Summe = position.Summe;
            this.Rabatt = position.Rabatt;
            this.Einheit = string.Empty;
        }

        public string Name { get; set; }
        public string Nummer { get; set; }
        public string Gruppe { get; set; }
        public int Position { get; set; }
        public decimal MwSt { get; set; }
        public decimal Preis { get; set; }
        public decimal Menge { get; set; }
        public decimal Summe { get; set; }
        public decimal Rabatt { get; set; }

        private List<KeyValuePair<decimal, string>> Legende { get; set; }

        private int idProduct { get; set; }

        public string SteuerZeichen
        {
            get
            {
                return Legende.FirstOrDefault(w => w.Key == MwSt).Value;
            }
        }

        public string Einheit { get; set; }

        /// <summary>
        /// Searches StaticTables.Products on every read instead of storing the text. An id with no
        /// matching product gives an empty string.
        /// </summary>
        public string Beschreibung
        {
            get
            {

                if (StaticTables.Products.Collection.FirstOrDefault(w => w.ID == idProduct) == null)
                {
                    return string.Empty;
                }
                else
                {
                    return StaticTables.Products.Collection.FirstOrDefault(w => w.ID == idProduct).Description;
                }
            }

        }
    }
}
