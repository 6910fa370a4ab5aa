/*
 * Builds SELECT statements as plain strings from column, table and clause fragments.
 */
using System.Linq;

namespace WelleNex.DbModel
{
    public static class DbSyntax
    {
        /// <summary>
        /// Clauses are emitted as WHERE (joined with AND), then GROUP BY, then ORDER BY. A null
        /// array omits its clause, null columns give "*", and an empty table name gives an empty
        /// string. Example: columns {"a"}, table "t", where {"x=1","y=2"} yield "SELECT a FROM t
        /// WHERE x=1 AND y=2".
        /// </summary>
        public static string DbSelect(string[] spalten, string tabelle, string[] where, string[] order, string[] group)
        {
            if (string.IsNullOrEmpty(tabelle))
                return string.Empty;

            var spaltenstring = spalten != null ? string.Join(",", spalten) : "*";
            var wherestring = where !=null ? string.Format(" WHERE {0}", string.Join(" AND ", where)) : string.Empty;
            var orderstring = order != null ? string.Format(" ORDER BY {0}", string.Join(",", order)) : string.Empty;
            var groupstring = group != null ? string.Format(" GROUP BY {0}", string.Join(",", group)) : string.Empty;

            return string.Format("SELECT {0} FROM {1}{2}{3}{4}", spaltenstring, tabelle, wherestring, groupstring, orderstring);
        }

        public static string DbSelect(string tabelle)
        {
            return DbSelect(null, tabelle, null, null, null);
        }
    }
}
