/*
 * Returns a fixed statement that changes the WiederholungStatus column of DokumentRechnung to the
 * yes/no type.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentRechnungWiederholungsStatusV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentRechnung ALTER COLUMN WiederholungStatus YESNO";
        }
    }
}
