/*
 * Returns a fixed statement adding a 255-character TemplateDatei text column to DokumentAuftrag.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentAuftragV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentAuftrag ADD COLUMN TemplateDatei TEXT(255)";
        }
    }
}
