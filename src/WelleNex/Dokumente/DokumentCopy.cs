using System;
using System.Linq;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;


namespace WelleNex.Dokumente
{
    public static class DokumentCopy<TTarget>
        where TTarget : Dokument
    {
        private static string CreateReferenzText(NumberString sourceBetreff, DateTime? datum)
        {
            return datum == null ? sourceBetreff.Value : sourceBetreff + " " + Strings.VOM + " " + datum.Value.ToShortDateString();
        }

        #region .: AutoCorrect Check :.

        private static bool IsQuantityPosition(DokumentPosition position)
        {
            return position.Product != null && position.Product.Productprices.Count == 1;
        }

        private static int GetFirstDistributerId(DokumentPosition position)
        {
            return position.Product.Productprices.First().ID_Distributor;
        }

        #endregion
    }
}
