/*
 * Returns a fixed statement adding a 255-character TemplateDatei text column to
 * DokumentGutschrift.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentGutschriftV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentGutschrift ADD COLUMN TemplateDatei TEXT(255)";
        }
    }
}
