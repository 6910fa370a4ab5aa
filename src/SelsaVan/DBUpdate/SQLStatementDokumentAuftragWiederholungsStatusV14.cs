/*
 * Returns a fixed statement that changes the WiederholungStatus column of DokumentAuftrag to the
 * yes/no type.
 */
namespace SelsaVan.DBUpdate
{
    public class SQLStatementDokumentAuftragWiederholungsStatusV14
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE DokumentAuftrag ALTER COLUMN WiederholungStatus YESNO";
        }
    }
}
