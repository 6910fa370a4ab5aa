/*
 * Creates CustomerInfo with an AUTOINCREMENT primary key, a DATETIME, two TEXT(255) columns and a
 * YESNO flag; ID_Customer ties each row to Customer(ID).
 */
using WelleNex.DbModel.DBUpdate;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementCustomerInfoV25
    {
        public static string getSQLStatement(string targetPath)
        {
            return @"CREATE TABLE CustomerInfo ([ID] AUTOINCREMENT, [ID_Customer] INTEGER, [Datum] DATETIME, [Beschreibung] TEXT(255), [Bearbeiter] TEXT(255), [IstAktiv] YESNO, PRIMARY KEY (ID), FOREIGN KEY (ID_Customer) REFERENCES Customer(ID))";
        }
    }
}
