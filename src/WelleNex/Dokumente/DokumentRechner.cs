/*
 * Computes a document's totals split by VAT rate, either for the whole document or once per main
 * group of positions. Berechnung sorts the non-alternative positions into one BetragAufteilung per
 * VAT rate and wraps them in DokumentSummen. It then changes those same bucket objects in a fixed
 * order: weighted discount and surcharge, shipping, then discount and surcharge at a fixed rate.
 * Each bucket stores only a net amount, so gross and VAT are always derived from net and the rate.
 * SummeVersandkosten, SummeRabatt and SummeZuschlag are totals kept alongside the buckets, not
 * derived from them.
 */
using System.Collections.Generic;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Dokumente
{
    public static class DokumentRechner
    {
        /// <summary>
        /// Gives the share of betrag in gesamtBetrag, e.g. 300 of 400 gives 0.75. A zero total
        /// gives weight 0 instead of dividing by zero.
        /// </summary>
        private static decimal GetGewichtung(decimal gesamtBetrag, decimal betrag)
        {
            return gesamtBetrag != 0
                       ? betrag/gesamtBetrag
                       : 0;
        }

        /// <summary>
        /// Line total after a percentage discount, e.g. price 10, quantity 3 and 20 percent give
        /// 10*3*0.8 = 24.
        /// </summary>
        private static decimal PositionsBetrag(decimal einzelpreis, decimal menge, decimal rabattProzent)
        {
            return einzelpreis*menge*(1 - rabattProzent/100);
        }

        /// <summary>
        /// Returns one DokumentSummen per main group, keyed by that group's name.
        /// </summary>
        public static Dictionary<string, DokumentSummen> BerechnungUeberGruppen(Dokument dokument)
        {
            var gruppenSummen = new Dictionary<string, DokumentSummen>();
            // A null HauptGruppe is treated as "", so positions without a group share one entry.
            // GroupBy keys are distinct, so the later Add cannot hit a duplicate key.
            foreach (var kapitel in dokument.Positionen.GroupBy(position => (position.HauptGruppe ?? "")))
            {
                // Each group is computed on a clone whose shipping, net discount and net surcharge
                // are zeroed, so those document-level amounts are left out of group totals.
                // RabattProzent and ZuschlagProzent stay set on the clone.
                var kapitelDokument = (Dokument) dokument.Clone();
                kapitelDokument.VersandkostenNetto = 0;
                kapitelDokument.RabattNetto = 0;
                kapitelDokument.ZuschlagNetto = 0;

                // Dispatcher.Invoke runs the delegate on the WPF application's dispatcher thread
                // and blocks until it finishes. The dictionary is therefore filled before the next
                // group starts. This requires Application.Current to exist.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        kapitelDokument.Positionen = new System.Collections.ObjectModel.ObservableCollection<DokumentPosition>(kapitel);
                        gruppenSummen.Add(kapitel.Key, Berechnung(kapitelDokument));
                    }
                    );
            }
            return gruppenSummen;
        }

        public static DokumentSummen Berechnung(Dokument dokument)
        {
            // A missing document or position list yields null rather than empty totals, so callers
            // must check for it.
            if (dokument == null || dokument.Positionen == null) return null;

            const int DecimalPlaces = 2;
            var listeAnBetraegen = new List<BetragAufteilung>();

            // Alternative positions are not counted in any total.
            foreach (DokumentPosition position in dokument.Positionen.Where(position => !position.IsAlternativposition))
            {
                BetragAufteilung aufteilung;
                // One bucket per distinct VAT rate. Positions with an equal MwStProzent add into
                // the same bucket.
                if (listeAnBetraegen.All(x => x.MwStSatz != position.MwStProzent))
                {
                    aufteilung = new BetragAufteilung(position.MwStProzent);
                    listeAnBetraegen.Add(aufteilung);
                }
                else
                {
                    aufteilung = listeAnBetraegen.First(x => x.MwStSatz == position.MwStProzent);
                }

                if (dokument.IsBrutto)
                {
                    // For gross documents, += goes through the BruttoBetrag setter, which turns
                    // the new gross back into net. For example, gross 119 at 19 percent stores net
                    // 100.
                    aufteilung.BruttoBetrag += System.Math.Round(position.SummeBrutto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                }
                else
                {
                    aufteilung.NettoBetrag += System.Math.Round(position.SummeNettoUngerundet, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                }
            }

            // The constructor builds a new sorted list, but it holds the same bucket objects.
            // Later changes through summen.Aufteilungen therefore act on these buckets.
            var summen = new DokumentSummen(listeAnBetraegen, dokument.IsBrutto);

            // The total is read once before the loop, so every bucket is weighted against the
            // total before any discount or surcharge is applied.
            decimal summeDesDokumentes = dokument.IsBrutto ? summen.SummeBrutto : summen.SummeNetto;

            foreach (BetragAufteilung aufteilung in summen.Aufteilungen)
            {
                decimal summeDesAufteilungsschritt = dokument.IsBrutto ? aufteilung.BruttoBetrag : aufteilung.NettoBetrag;
                // With net 300 at 19 percent and 100 at 7 percent, the weights are 0.75 and 0.25.
                // RabattNetto 40 is then split 30 and 10. A 10 percent discount adds 0.1*400*0.75
                // = 30 more to the first bucket.
                decimal gewichtung = GetGewichtung(summeDesDokumentes, summeDesAufteilungsschritt);
                // A rate of -1 spreads the discount over all VAT rates in proportion to their
                // share instead of booking it at one rate.
                if (dokument.RabattMwStProzent == -1)
                {
                    if (dokument.RabattNetto!=0 || dokument.RabattProzent!=0)
                    {
                        decimal gewichtetRabattNetto = 0;
                        if (dokument.RabattNetto!=0) gewichtetRabattNetto = dokument.RabattNetto*gewichtung;
                        if (dokument.RabattProzent!=0) gewichtetRabattNetto += (dokument.RabattProzent/100)*summeDesDokumentes*gewichtung;
                        if (dokument.IsBrutto)
                        {
                            aufteilung.BruttoBetrag -= System.Math.Round(gewichtetRabattNetto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            aufteilung.NettoBetrag -= System.Math.Round(gewichtetRabattNetto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                        }
                        // The bucket is reduced by the rounded share, but SummeRabatt adds the
                        // unrounded share.
                        summen.SummeRabatt += gewichtetRabattNetto;
                    }
                }

                if (dokument.ZuschlagMwStProzent == -1)
                {
                    if (dokument.ZuschlagNetto!=0 || dokument.ZuschlagProzent!=0)
                    {
                        decimal gewichteterZuschlagNetto = 0;
                        if (dokument.ZuschlagNetto!=0) gewichteterZuschlagNetto = dokument.ZuschlagNetto*gewichtung;
                        if (dokument.ZuschlagProzent!=0) gewichteterZuschlagNetto += (dokument.ZuschlagProzent/100)*summeDesDokumentes*gewichtung;
                        if (dokument.IsBrutto)
                        {
                            aufteilung.BruttoBetrag += System.Math.Round(gewichteterZuschlagNetto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            aufteilung.NettoBetrag += System.Math.Round(gewichteterZuschlagNetto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                        }
                        summen.SummeZuschlag += gewichteterZuschlagNetto;
                    }
                }
            }

            // Shipping is booked on the bucket for its VAT rate, and a bucket is created if that
            // rate has none yet.
            decimal? versandMwst = dokument.GetVersandkostenMwstProzent();
            if (versandMwst != null)
            {
                decimal versandBetrag = dokument.VersandkostenNetto;
                BetragAufteilung aufteilung = SelectOrAddAufteilung(summen.Aufteilungen, (decimal)versandMwst);
                if (dokument.IsBrutto)
                {
                    // In gross documents, the bucket receives shipping as a gross amount computed
                    // from the net amount, e.g. net 10 at 19 percent adds 11.90.
                    aufteilung.BruttoBetrag += System.Math.Round((versandBetrag*((decimal) versandMwst/100+1)), DecimalPlaces, System.MidpointRounding.AwayFromZero);
                    summen.SummeVersandkosten += System.Math.Round((versandBetrag*((decimal) versandMwst/100+1)), DecimalPlaces, System.MidpointRounding.AwayFromZero);
                }
                else
                {
                    aufteilung.NettoBetrag += System.Math.Round(versandBetrag, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                    // SummeVersandkosten receives the gross shipping amount in both branches, even
                    // though the net bucket receives only the net amount.
                    summen.SummeVersandkosten += System.Math.Round((versandBetrag * ((decimal)versandMwst / 100 + 1)), DecimalPlaces, System.MidpointRounding.AwayFromZero);
                }
            }

            // When a single rate is set, the whole discount goes to that rate's bucket. It is
            // subtracted from NettoBetrag in both modes, and the percentage part is based on
            // SummePositionenNetto.
            decimal? rabattMwst = dokument.GetRabattMwStProzent();
            if (rabattMwst != null)
            {
                BetragAufteilung aufteilung = SelectOrAddAufteilung(summen.Aufteilungen, (decimal)rabattMwst);
                aufteilung.NettoBetrag -= dokument.RabattNetto;
                summen.SummeRabatt += dokument.RabattNetto;
                decimal rabatt = System.Math.Round(dokument.RabattProzent/100*dokument.SummePositionenNetto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                aufteilung.NettoBetrag -= rabatt;
                summen.SummeRabatt += rabatt;
            }
            decimal? zuschlagMwst = dokument.GetZuschlagMwStProzent();
            if (zuschlagMwst != null)
            {
                BetragAufteilung aufteilung = SelectOrAddAufteilung(summen.Aufteilungen, (decimal)zuschlagMwst);
                aufteilung.NettoBetrag += dokument.ZuschlagNetto;
                summen.SummeZuschlag += dokument.ZuschlagNetto;
                decimal zuschlag = System.Math.Round(dokument.ZuschlagProzent / 100 * dokument.SummePositionenNetto, DecimalPlaces, System.MidpointRounding.AwayFromZero);
                aufteilung.NettoBetrag += zuschlag;
                summen.SummeZuschlag += zuschlag;
            }

            return summen;
        }

        /// <summary>
        /// Returns the bucket for mwst. If none exists, a new one is appended after the sorted
        /// entries, so the list is then no longer in rate order.
        /// </summary>
        private static BetragAufteilung SelectOrAddAufteilung(List<BetragAufteilung> listeAnBetraegen, decimal mwst)
        {
            BetragAufteilung aufteilung;
            if (listeAnBetraegen.All(x => x.MwStSatz != mwst))
            {
                aufteilung = new BetragAufteilung(mwst);
                listeAnBetraegen.Add(aufteilung);
            }
            else
            {
                aufteilung = listeAnBetraegen.First(x => x.MwStSatz == mwst);
            }
            return aufteilung;
        }

        /// <summary>
        /// Holds one VAT rate and its net amount. VAT, gross and the rounded variants are all
        /// recomputed from NettoBetrag on each read.
        /// </summary>
        public class BetragAufteilung
        {
            private const int DecimalPlaces = 2;

            public BetragAufteilung(decimal mwstSatz)
            {
                MwStSatz = mwstSatz;
            }

            public decimal MwStSatz { get; private set; }
            public decimal MwStBetrag { get { return NettoBetrag*MwStSatz/100; } }
            public decimal MwStBetragGerundet
            {
                get { return System.Math.Round(NettoBetrag*MwStSatz/100, DecimalPlaces, System.MidpointRounding.AwayFromZero); }
            }
            public decimal NettoBetrag { get; set; }

            public decimal BruttoBetragGerundet
            {
                get { return System.Math.Round(NettoBetrag + MwStBetrag, DecimalPlaces, System.MidpointRounding.AwayFromZero); }
            }
            public decimal NettoBetragGerundet
            {
                get { return System.Math.Round(NettoBetrag, DecimalPlaces, System.MidpointRounding.AwayFromZero); }
            }
            public decimal BruttoBetrag
            {
                get { return NettoBetrag + MwStBetrag; }
                // Setting a gross value stores the net amount gross/(1+rate/100), so reading
                // BruttoBetrag back gives the same value up to decimal precision.
                set { NettoBetrag = value/(MwStSatz/100 + 1); }
            }
        }

        /// <summary>
        /// Document totals over the VAT buckets. The sums are computed on every read, so they
        /// reflect bucket changes made after construction.
        /// </summary>
        public class DokumentSummen
        {
            private readonly decimal _rundungsfehler;
            private readonly bool _isBrutto;
            public readonly List<BetragAufteilung> Aufteilungen;

            public DokumentSummen(List<BetragAufteilung> aufteilungen, bool isBrutto)
            {
                Aufteilungen = aufteilungen.OrderBy(order => order.MwStSatz).ToList();
                _isBrutto = isBrutto;
                if (isBrutto)
                {
                    // Rounding difference captured once at construction, in gross mode only. For
                    // example, net 1.024 at 19 percent gives rounded gross 1.22, VAT 0.19 and net
                    // 1.02, so the difference is 0.01.
                    _rundungsfehler = Aufteilungen.Sum(x => x.BruttoBetragGerundet - x.MwStBetragGerundet - x.NettoBetragGerundet);
                }
            }

            public decimal SummeBrutto { get { return Aufteilungen.Sum(x => x.BruttoBetrag); } }
            // Rundungsausgleich erst beim Abruf: Rabatt, Zuschlag und Versandkosten ändern die Aufteilungen nach dem Konstruktor
            public decimal SummeMwst { get { return Aufteilungen.Sum(x => x.MwStBetragGerundet) + (_isBrutto ? Aufteilungen.Sum(x => x.BruttoBetragGerundet - x.MwStBetragGerundet - x.NettoBetragGerundet) : 0); } }
            public decimal SummeNetto { get { return Aufteilungen.Sum(x => x.NettoBetrag); } }
            /// <summary>
            /// Distinct VAT rates of all buckets, including ones added after construction.
            /// </summary>
            public List<decimal> MwStList { get { return Aufteilungen.GroupBy(x => x.MwStSatz).Select(group => group.Key).ToList(); } }
            /// <summary>
            /// These totals are set only by Berechnung and are not derived from the buckets.
            /// </summary>
            public decimal SummeVersandkosten { get; set; }
            public decimal SummeRabatt { get; set; }
            public decimal SummeZuschlag { get; set; }
        }
    }
}
