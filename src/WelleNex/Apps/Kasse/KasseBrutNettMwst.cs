/*
 * Splits one amount at a given VAT rate into gross, net and VAT parts, keeping both exact values
 * and values rounded to the configured number of decimal places. KasseBrutNettMwst recomputes
 * every part from a single amount whenever it is built or adjusted, so the exact parts always
 * match each other. The rounded net is then corrected so that rounded net plus rounded VAT equals
 * rounded gross. KasseString takes the rounded values and formats them as percent or currency
 * strings.
 */
using System;
using WelleNex.Einstellungen;

namespace WelleNex.Apps.Kasse
{
    public class KasseBrutNettMwst
    {
        /// <summary>
        /// istnetto selects whether betrag is read as net (true) or gross (false, the default).
        /// </summary>
        public KasseBrutNettMwst(decimal mwstSatz, decimal betrag,bool istnetto=false)
        {
            MwstSatz = mwstSatz;
            SetzeBetragUndBerechne(betrag,istnetto);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this is already set when the
        /// constructor calls SetzeBetragUndBerechne; it is read once per instance.
        /// </summary>
        private readonly int _decimalPlaces = Settings.Instance.Nachkommapositionen;
        public decimal MwstSatz { get; private set; }
        public decimal MwstBetrag { get; private set; }
        public decimal NettoBetrag { get; private set; }
        public decimal BruttoBetrag { get; private set; }
        public decimal MwStBetragGerundet { get; private set; }
        public decimal BruttoBetragGerundet { get; private set; }
        public decimal NettoBetragGerundet { get; private set; }

        void SetzeBetragUndBerechne(decimal betrag, bool istnetto)
        {
            // Example at 19%: gross 119 gives net 119 / 1.19 = 100; net 100 gives gross 119.
            BruttoBetrag = istnetto ? betrag*(1 + MwstSatz/100) : betrag;
            NettoBetrag = istnetto ? betrag : betrag/(1 + MwstSatz/100);
            // VAT is always taken from the net, so for gross input it equals gross minus net up to
            // decimal precision.
            MwstBetrag = NettoBetrag * MwstSatz / 100;
           
            BruttoBetragGerundet = Math.Round(BruttoBetrag, _decimalPlaces, MidpointRounding.AwayFromZero);
            NettoBetragGerundet = Math.Round(NettoBetrag, _decimalPlaces, MidpointRounding.AwayFromZero);
            MwStBetragGerundet = Math.Round(MwstBetrag, _decimalPlaces, MidpointRounding.AwayFromZero);
            // Example with two decimal places, net 0.055 at 10%: gross 0.0605 rounds to 0.06, net
            // to 0.06, VAT 0.0055 to 0.01, so the error is 0.01 and the net becomes 0.05.
            var rundungsfehler = NettoBetragGerundet + MwStBetragGerundet - BruttoBetragGerundet;
            

            var rundung = rundungsfehler;
            if (rundung != 0)
            {
                // Only the net absorbs the difference, leaving the rounded gross and VAT as
                // rounded.
                NettoBetragGerundet -= rundung;
            }


        }

        /// <summary>
        /// Adds to the exact gross, not the rounded one, and recomputes as gross input even if the
        /// split was built from a net amount.
        /// </summary>
        public void BruttoBetragSummierenMit(decimal brutto)
        {
            SetzeBetragUndBerechne(BruttoBetrag + brutto, false);
        }

        public void BruttoBetragSubtrahierenMit(decimal brutto)
        {
            SetzeBetragUndBerechne(BruttoBetrag - brutto, false);
        }

        /// <summary>
        /// Builds a new snapshot of the rounded values on each access; later changes to this split
        /// do not update it.
        /// </summary>
        public KasseString Strings
        {
            get { return new KasseString(MwstSatz, BruttoBetragGerundet, NettoBetragGerundet, MwStBetragGerundet); }
        }

    }
    

    public class KasseString
    {
        public KasseString(decimal? mwst, decimal? brutto, decimal? netto, decimal? mwstbetrag = null)
        {
            Mwst = mwst;
            MwstBetrag = mwstbetrag;
            Brutto = brutto;
            Netto = netto;
        }

        public decimal? Mwst { get; set; }
        public decimal? MwstBetrag { get; set; }
        public decimal? Brutto { get; set; }
        public decimal? Netto { get; set; }

        public string StrMwst
        {
            get { return GetString(Mwst, true); }
        }

        /// <summary>
        /// Prefers the given VAT amount; otherwise uses Brutto minus Netto, which is null, and so
        /// shown as 0, if either is null.
        /// </summary>
        public string StrDiffBrutto
        {
            get
            {
            if(MwstBetrag!=null) return GetString(MwstBetrag);
							return GetString(Brutto - Netto); }
        }

        public string StrBrutto
        {
            get { return GetString(Brutto); }
        }

        public string StrNetto
        {
            get { return GetString(Netto); }
        }

        /// <summary>
        /// Null is shown as 0. The percent form drops trailing zeros, so 19 becomes "19% " with a
        /// trailing space; otherwise the current culture's currency format is used.
        /// </summary>
        public static string GetString(decimal? wert, bool istprozent = false)
        {
            if (wert == null)
                wert = 0;
            return string.Format(istprozent ? "{0:0.##}% " : "{0:c}", wert);
        }

    }

}
