/*
 * Returns a fixed statement that adds a bit column named IsAlternativposition to the
 * DokumentAuftragPosition table.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentAuftragPositionV13
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentAuftragPosition ADD COLUMN IsAlternativposition BIT";
        }
    }
}
