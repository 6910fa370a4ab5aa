/*
 * Adds an INT ListenPosition column to Mehrwertsteuer and drops Vorsteuerkonto, Umsatzsteuerkonto
 * and UmsatzsteuerID, the three columns that SQLStatementListAnweisungenV24 converted to
 * TEXT(255).
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListMwstPositionV32
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {

                "ALTER TABLE Mehrwertsteuer ADD ListenPosition INT",
                "ALTER TABLE Mehrwertsteuer DROP COLUMN Vorsteuerkonto",
                "ALTER TABLE Mehrwertsteuer DROP COLUMN Umsatzsteuerkonto",
                "ALTER TABLE Mehrwertsteuer DROP COLUMN UmsatzsteuerID",
            };
        }
    }
}
