/*
 * Returns statements that first create the DocumentStatus table and then set the status field of
 * existing orders, delivery notes, credit notes, purchase orders and offers to 0; the five updates
 * touch separate tables and do not depend on each other.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV3
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            // The ID column is an auto-numbered primary key, and CreateTime and RememberDate are
            // non-null with a current-time default, so inserts may leave them out.
            return new List<string>()
            {
                "CREATE TABLE DocumentStatus(ID COUNTER CONSTRAINT " +
                "PrimaryKey PRIMARY KEY, " +
                "DocumentID long, "+
                "DocumentType long, "+
                "Comment text(255), "+
                "CreateTime DATETIME DEFAULT NOW() NOT NULL, "+
                "RememberMe BIT, "+
                "RememberDate DATETIME DEFAULT NOW() NOT NULL)",

                "update DokumentAuftrag set Status=0",
                "update DokumentLieferschein set Status=0",
                "update DokumentGutschrift set Status=0",
                "update DokumentBestellung set Status=0",
                "update Offers set Stat=0"
            };
        }
    }
}
