/*
 * Adds TagId and TagDatum to RegKassenjournal, which SQLStatementListRegistrierkasseV27 creates,
 * and ID_RegistrierkasseBuchung to ProductMovement. SQLStatementListRegKasseJournalAnpassungenV35
 * removes both journal columns.
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListRegistrierkasseUpdateV28
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {

                "ALTER TABLE RegKassenjournal ADD Column TagId INTEGER",
                "ALTER TABLE RegKassenjournal ADD Column TagDatum TEXT(255)",
                "ALTER TABLE ProductMovement ADD Column ID_RegistrierkasseBuchung INTEGER"
            };
        }
    }
}
