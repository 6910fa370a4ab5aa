/*
 * Drops MehrwertsteuerZuweisung, empties Mehrwertsteuer and retypes Customer.Rabatt as
 * DECIMAL(5,2). The drop comes first, so the foreign key that references Mehrwertsteuer rows is
 * gone before they are deleted.
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListUpdateMehrfachMwstV31
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {

                "DROP TABLE MehrwertsteuerZuweisung",
                "DELETE * FROM Mehrwertsteuer",
                "ALTER TABLE Customer ALTER Column Rabatt DECIMAL(5,2)"
            };
        }
    }
}
