/*
 * Returns a fixed statement that changes the WiederholungStatus column of DokumentGutschrift to
 * the yes/no type.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentGutschriftWiederholungsStatusV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentGutschrift ALTER COLUMN WiederholungStatus YESNO";
        }
    }
}
