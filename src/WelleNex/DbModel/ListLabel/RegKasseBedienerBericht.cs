/*
 * Builds per-operator rows for a cash-register report from the operator analysis that
 * RegKasseRechner.Analyse returns for one register, optionally limited by a date range or a day
 * id. An empty analysis is replaced by one placeholder row whose Bediener is "keine Daten
 * vorhanden", so the result always has at least one entry. The rows are returned sorted by
 * operator name.
 */
using WelleNex.DbModel.TableDescription;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseBedienerBericht
    {
        /// <summary>
        /// Null dates and a tagId of 0 are passed unchanged to Analyse, which decides how they
        /// filter.
        /// </summary>
        internal static List<RegKasseBedienerBericht> Create(Kassenkassa kasse, DateTime? datumVon = null, DateTime? datumBis = null, int tagId = 0)
        {
            List<RegKasseBedienerBericht> data = new List<RegKasseBedienerBericht>();

            List<WelleNex.Apps.Kasse.KasseAnalyse> kassenAnalyse = Apps.Kasse.RegKasseRechner.Analyse(Apps.Kasse.RegKasseAnalyse.Bedienerinfo, kasse.ID, datumVon, datumBis, tagId);

            if (!kassenAnalyse.Any())
            {
                kassenAnalyse.Add(new Apps.Kasse.KasseAnalyse()
                {
                    Artikelgruppe = string.Empty,
                    Bediener = "keine Daten vorhanden",
                    BrtNetMwst = new List<WelleNex.Apps.Kasse.KasseBrutNettMwst>(),
                    Menge = 0,
                    Zahlungsart = string.Empty
                });
            }

            // Menge becomes Anzahl. The net, gross and VAT breakdown list is assigned by
            // reference, not copied.
            data = kassenAnalyse
                .Select(s =>
                {

                    return new RegKasseBedienerBericht()
                    {
                        Bediener = s.Bediener,
                        Anzahl = s.Menge,
                        BedienerAufteilung = s.BrtNetMwst
                    };
                })
                .ToList();

            if (!data.Any())
            {
                data.Add(new RegKasseBedienerBericht()
                {
                    Bediener = "keine Daten vorhanden",
                    Anzahl = 0,
                    BedienerAufteilung = new List<WelleNex.Apps.Kasse.KasseBrutNettMwst>()
                });
            }

            // OrderBy uses the default string comparer, which sorts culture-sensitively.
            return data.OrderBy(o => o.Bediener).ToList();
        }

        public string Bediener { get; set; }
        public decimal Anzahl { get; set; }
        public List<WelleNex.Apps.Kasse.KasseBrutNettMwst> BedienerAufteilung { get; set; }

    }
}
