/*
 * Returns a fixed statement that changes the WiederholungStatus column of DokumentBestellung to
 * the yes/no type.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentBestellungWiederholungsStatusV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentBestellung ALTER COLUMN WiederholungStatus YESNO";
        }
    }
}
