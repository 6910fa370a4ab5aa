/*
 * Returns a fixed statement that changes the WiederholungStatus column of DokumentAngebot to the
 * yes/no type.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentAngebotWiederholungsStatusV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentAngebot ALTER COLUMN WiederholungStatus YESNO";
        }
    }
}
