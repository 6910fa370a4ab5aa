/*
 * Builds the list of statements that turn the LieferAdresse column into a memo column in seven
 * tables: Customer, OffRptHeads, InRptHeads and four Dokument tables. Every call builds a new
 * list, so a caller may change it without affecting later calls.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV1
    {
        public static List<string> getSQLStatement(string targetPath)
        {                        
            return new List<string>()
            {
                "Alter Table Customer alter LieferAdresse memo",
                "Alter table OffRptHeads alter LieferAdresse memo",
                "Alter table DokumentAuftrag alter LieferAdresse memo",
                "Alter table DokumentBestellung alter LieferAdresse memo",
                "Alter table DokumentGutschrift alter LieferAdresse memo",
                "Alter table DokumentLieferschein alter LieferAdresse memo",
                "Alter table InRptHeads alter LieferAdresse memo"
            };
        }
    }
}
