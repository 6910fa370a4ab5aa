/*
 * Returns a fixed statement adding a 255-character TemplateDatei text column to DokumentRechnung.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentRechnungV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentRechnung ADD COLUMN TemplateDatei TEXT(255)";
        }
    }
}
