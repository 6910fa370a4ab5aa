/*
 * Returns statements that add an Urlaubstage integer column to TeamworkEmployee with a default of
 * 25, and then set 25 on every existing row.
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV7
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {
                "alter table TeamworkEmployee add column [Urlaubstage] integer default 25",
                "update TeamworkEmployee set [Urlaubstage]=25"
            };
        }
    }
}
