/*
 * Returns paired statements for six report and document tables: each pair adds a 255-character
 * Template text column and then fills it with an empty string. Each update needs the column that
 * the alter just before it creates, so a pair must stay in this order. Without the update,
 * existing rows would hold null instead of ''.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV4
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {
                "Alter Table InRptHeads add column Template text(255)",
                "update InRptHeads set Template=''",
                
                "Alter Table OffRptHeads add column Template text(255)",
                "update OffRptHeads set Template=''",                
                
                "Alter Table DokumentAuftrag add column Template text(255)",
                "update DokumentAuftrag set Template=''",                
                
                "Alter Table DokumentLieferschein add column Template text(255)",
                "update DokumentLieferschein set Template=''",

                "Alter Table DokumentGutschrift add column Template text(255)",
                "update DokumentGutschrift set Template=''",                

                "Alter Table DokumentBestellung add column Template text(255)",
                "update DokumentBestellung set Template=''"                
            };
        }
    }
}
