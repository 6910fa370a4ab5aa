/*
 * Bundles the three analysis lists for a register period: payment types, article groups and
 * operators. Each list is built by its own Create call with the same register, date range and day
 * filter, and a missing Kassentag is passed on as day ID 0.
 */
using System;
using System.Collections.Generic;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.ListLabel
{
    class RegKasseMonatsBericht
    {
        public RegKasseMonatsBericht(Kassenkassa kassa, Kassentag kassentag = null, DateTime? datumvon = null, DateTime? datumbis = null)
        {
            FinanzArtenBericht = RegKasseFinanzArtenBericht.Create(kassa, datumvon, datumbis, kassentag == null ? 0 : kassentag.ID);
            WarenGruppenBericht = RegKasseWarenGruppenbericht.Create(kassa, datumvon, datumbis, kassentag == null ? 0 : kassentag.ID);
            BedienerBericht = RegKasseBedienerBericht.Create(kassa, datumvon, datumbis, kassentag == null ? 0 : kassentag.ID);
        }
        public List<RegKasseFinanzArtenBericht> FinanzArtenBericht { get; set; }
        public List<RegKasseWarenGruppenbericht> WarenGruppenBericht { get; set; }
        public List<RegKasseBedienerBericht> BedienerBericht { get; set; }
    }
}
