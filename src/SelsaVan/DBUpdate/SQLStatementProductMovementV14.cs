/*
 * Returns one statement that adds three integer reference columns, ID_DokumentRechnung,
 * ID_DokumentLieferschein and ID_DokumentGutschrift, to ProductMovement.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementProductMovementV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE ProductMovement ADD COLUMN ID_DokumentRechnung INTEGER, ID_DokumentLieferschein INTEGER, ID_DokumentGutschrift INTEGER";
        }
    }
}
