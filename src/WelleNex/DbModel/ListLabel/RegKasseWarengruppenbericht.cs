/*
 * Builds the article-group rows of a register report from an article-group analysis by
 * RegKasseRechner.Analyse for one register, with an optional date range and day ID. Each entry is
 * mapped to its group name, quantity and BrtNetMwst list, and the rows are returned sorted by
 * group name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseWarenGruppenbericht
    {
        internal static List<RegKasseWarenGruppenbericht> Create(Kassenkassa kasse, DateTime? datumVon = null, DateTime? datumBis = null, int tagId = 0)
        {
            var tmp = RegKasseRechner.Analyse(RegKasseAnalyse.Artikelgruppen, kasse.ID, datumVon, datumBis, tagId);

            // With no analysis results, a single placeholder entry with empty strings and zero
            // quantity is inserted, so the printout shows a "keine Daten vorhanden" row instead of
            // nothing.
            if (!tmp.Any())
            {
                tmp.Add(new KasseAnalyse() { Artikelgruppe = "keine Daten vorhanden", Bediener = string.Empty, BrtNetMwst = new List<KasseBrutNettMwst>(), Menge = 0, Zahlungsart = string.Empty });
            }

            var auswahl = tmp.Select(s => new RegKasseWarenGruppenbericht()
            {
                ArtikelGruppe = s.Artikelgruppe,
                Menge = s.Menge,
                ArtikelGruppenAufteilung = s.BrtNetMwst
            }).ToList();

            if (!auswahl.Any())
            {
                auswahl.Add(new RegKasseWarenGruppenbericht() { ArtikelGruppe = "keine Daten vorhanden", Menge = 0 });
            }
            
            return  auswahl.OrderBy(o => o.ArtikelGruppe).ToList();
        }
        public string ArtikelGruppe { get; set; }
        public decimal Menge { get; set; }

        public List<KasseBrutNettMwst> ArtikelGruppenAufteilung { get; set; }

    }
}
