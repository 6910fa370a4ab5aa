/*
 * Returns one update that fills TeamworkProvision rows whose Provisionsbetrag and Verechnet are 0
 * with the linked InRptDetails Summe times Prozent / 100; for example, Summe 200 and Prozent 5
 * give 10.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV5
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
                        
            {
                "UPDATE TeamworkProvision tp SET tp.Provisionsbetrag = (SELECT ird.Summe/100*tp.Prozent FROM InRptDetails ird WHERE tp.InRptDetailID = ird.ID) WHERE Provisionsbetrag = 0 AND Verechnet = 0"
            };

        }
    }
}
