/*
 * Totals a set of VAT splits for one booking. It sorts them by rate, sums their exact gross, net
 * and VAT amounts, and reports the rate when only one is present. For gross bookings, the VAT
 * total also adds the sum over the splits of rounded gross minus rounded VAT minus rounded net.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleNex.Apps.Kasse
{
    public class KasseBuchungSummen
    {
        public KasseBuchungSummen( IEnumerable<KasseBrutNettMwst> mwstteilungen, bool isBrutto)
        {
            Positionen = mwstteilungen.OrderBy(order => order.MwstSatz).ToList();
            if (isBrutto)
            {
                    _rundungsfehler = Positionen.Sum(x=>x.BruttoBetragGerundet -
                        x.MwStBetragGerundet - x.NettoBetragGerundet);
            }


        }
        public List<KasseBrutNettMwst> Positionen { get; set; }
        /// <summary>
        /// Stays 0 when isBrutto is false, so SummeMwst is then the plain sum.
        /// </summary>
        private readonly decimal _rundungsfehler;

        public decimal SummeBrutto
        {
            get { return Positionen.Sum(x => x.BruttoBetrag); }

        }

        public decimal SummeMwst
        {
            get { return Positionen.Sum(x => x.MwstBetrag)+_rundungsfehler; }

        }

        public decimal SummeNetto
        {
            get { return Positionen.Sum(x => x.NettoBetrag); }
        }

        public IEnumerable<decimal> MwStList
        {
            // Distinct rates in ascending order, because Positionen is already sorted.
            get { return Positionen.GroupBy(x => x.MwstSatz).Select(group => group.Key).ToList();  }
        }

        /// <summary>
        /// Returns null when there are no splits or several different rates; MwStList is rebuilt on
        /// each of its two reads.
        /// </summary>
        public decimal? MwStSatz
        {
            get
            {
                if (MwStList.Count() == 1)
                {
                    return MwStList.First();
                }
                return null;
            }
        }



    }
}
