/*
 * Returns a fixed statement adding a 255-character TemplateDatei text column to DokumentAngebot.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentAngebotV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentAngebot ADD COLUMN TemplateDatei TEXT(255)";
        }
    }
}
