/*
 * Reads a named table, optionally filtered, into a DataTable via DalBase.
 */
namespace WelleNex.DbModel.DAL
{
    using System.Data;

    public static class DokumentPositionen
    {
        public static DataTable GetDataTable(string tableName, string addWhere = "")
        {
            // Null or empty addWhere adds no clause, so every row is read.
            string where = string.IsNullOrEmpty(addWhere) ? "" : " WHERE " + addWhere;
            DataTable table = DalBase.SQL_select_DataTable("SELECT * FROM " + tableName + where);

            return table;
        }
    }
}
