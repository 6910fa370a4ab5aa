/*
 * Collects everything for a day-closing printout of one register. This covers the register and the
 * day themselves, the cash report for that day, and the payment-type, operator and article-group
 * lists built for the day's ID with no date range.
 */
using System.Collections.Generic;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    internal class RegKasseTagesabschluss
    {
        internal RegKasseTagesabschluss(Kassentag tag, Kassenkassa kasse)
        {
            Kassa = kasse;
            Kassatag = tag;
            // Only the cash report reads the day object directly; the other lists receive just its
            // ID.
            Kassenbericht = RegKasseKassenbericht.CreateKassenbericht(tag);
            FinanzInfos = RegKasseFinanzArtenBericht.Create(kasse, null, null, tag == null ? 0 : tag.ID);
            BedienerInfos = RegKasseBedienerBericht.Create(kasse, null, null, tag == null ? 0 : tag.ID);
            ArtikelInfos = RegKasseWarenGruppenbericht.Create(kasse, null, null, tag == null ? 0 : tag.ID);
        }

        public Kassenkassa Kassa { get; set; }
        public Kassentag Kassatag { get; set; }
        public List<RegKasseKassenbericht> Kassenbericht { get; set; }
        public List<RegKasseFinanzArtenBericht> FinanzInfos { get; set; }
        public List<RegKasseBedienerBericht> BedienerInfos { get; set; }
        public List<RegKasseWarenGruppenbericht> ArtikelInfos { get; set; }
    }
}
