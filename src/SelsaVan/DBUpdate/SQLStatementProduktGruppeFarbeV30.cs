/*
 * Adds a TEXT(9) column named Farbe to List, which holds at most nine characters.
 */
using WelleNex.DbModel.DBUpdate;
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementProduktGruppeFarbeV30
    {
        public static string getSQLStatement(string targetPath)
        {
            return "ALTER TABLE List ADD Column Farbe TEXT(9)";
        }
    }
}
