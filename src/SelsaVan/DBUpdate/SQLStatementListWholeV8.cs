/*
 * Returns statements that add three start-value columns to TeamworkEmployee and then set
 * UrlaubstageStart to 25 and UeberstundenStart to 0 on existing rows. No update is issued for
 * BerechnungStart, a non-null date that defaults to Now().
 */
using System.Collections.Generic;

namespace SelsaVan.DBUpdate
{
    public class SQLStatementListWholeV8
    {
        public static List<string> getSQLStatement(string targetPath)
        {
            return new List<string>()
            {


                "alter table TeamworkEmployee add column [UrlaubstageStart] integer default 25",
                "alter table TeamworkEmployee add column [UeberstundenStart] integer default 0",
                "alter table TeamworkEmployee add column [BerechnungStart] DATETIME default Now() NOT NULL",

                "update TeamworkEmployee set [UrlaubstageStart]=25",
                "update TeamworkEmployee set [UeberstundenStart]=0"
            };
        }
    }
}
