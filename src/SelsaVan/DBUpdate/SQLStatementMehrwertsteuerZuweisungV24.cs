/*
 * Creates MehrwertsteuerZuweisung, which pairs a Land text with a Mehrwertsteuer row by foreign
 * key; ID_Mehrwertsteuer gets -1 when an insert omits it.
 */
using WelleNex.DbModel.DBUpdate;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementMehrwertsteuerZuweisungV24
    {
        public static string getSQLStatement(string targetPath)
        {
            return "CREATE TABLE MehrwertsteuerZuweisung ([ID] AUTOINCREMENT, [ID_Mehrwertsteuer] INTEGER DEFAULT -1, [Land] TEXT(255), PRIMARY KEY (ID), FOREIGN KEY (ID_Mehrwertsteuer) REFERENCES Mehrwertsteuer(ID))";
        }
    }
}
