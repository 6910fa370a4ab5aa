/*
 * Returns one statement that changes the MahnStatus column of the Invoices table to the long
 * integer type.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV9
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {
                "ALTER TABLE Invoices ALTER COLUMN MahnStatus long"

            };
        }
    }
}
