/*
 * Builds the payment-type rows of a register report. It asks RegKasseRechner.Analyse for a
 * payment-type analysis of one register, optionally limited by a date range and a day ID. Each
 * result becomes a row with the payment type, its quantity and its BrtNetMwst list, and the rows
 * are returned sorted by payment type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseFinanzArtenBericht
    {
        internal static List<RegKasseFinanzArtenBericht> Create(Kassenkassa kasse, DateTime? datumVon = null, DateTime? datumBis = null, int tagId = 0)
        {
            var seiten = new List<RegKasseFinanzArtenBericht>();

            var tmp = RegKasseRechner.Analyse(RegKasseAnalyse.Zahlungsarten, kasse.ID, datumVon, datumBis, tagId);

            // An empty analysis is replaced by one placeholder entry with zero quantity and an
            // empty list, so the printout still shows a row saying that no data exists.
            if (!tmp.Any())
            {
                tmp.Add(new KasseAnalyse() { Artikelgruppe = string.Empty, BrtNetMwst = new List<KasseBrutNettMwst>(), Menge = 0, Zahlungsart = "keine Daten vorhanden" });
            }

            seiten = tmp.Select(s => new RegKasseFinanzArtenBericht()
            {
                ZahlungArt = s.Zahlungsart,
                Anzahl = s.Menge,
                ZahlungsArtenAufteilung = s.BrtNetMwst
            }).ToList();

            if (!seiten.Any())
            {
                seiten.Add(new RegKasseFinanzArtenBericht() { ZahlungArt = "keine Zahlungen vorhanden", Anzahl = 0 });
            }
            return seiten.OrderBy(o => o.ZahlungArt).ToList();
        }


        public string ZahlungArt { get; set; }
        public decimal Anzahl { get; set; }

        public List<KasseBrutNettMwst> ZahlungsArtenAufteilung { get; set; }

    }
}
