/*
 * Returns a fixed statement adding a 255-character TemplateDatei text column to
 * DokumentLieferschein.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentLieferscheinV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentLieferschein ADD COLUMN TemplateDatei TEXT(255)";
        }
    }
}
