/*
 * Static data access for the "Umsatzstatistikuvarechnung" table, parallel to the incoming-invoice
 * variant. Checksum returns a double, GetHigherIdThen returns a List copy, and every write,
 * including deletion, goes through DalBase.UpdateInsertDelete.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class Umsatzstatistikuvarechnung
    {
        private static readonly DalTable<TableDescription.Umsatzstatistikuvarechnung> table = new DalTable<TableDescription.Umsatzstatistikuvarechnung>("Umsatzstatistikuvarechnung");

        public static double Checksum()
        {
            // The checksum value is returned as a double.
            return table.Checksum();
        }

        public static List<TableDescription.Umsatzstatistikuvarechnung> GetHigherIdThen(int x)
        {
            // Filter "ID > x" by concatenation; ToList produces a new List that is separate from
            // the collection table.Get returns.
            return table.Get("ID > " + x).ToList();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            // Passes the optional where clause, empty by default, through to the DalTable.
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung> Get()
        {
            // Unfiltered read of the whole table through DalBase.
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung umsatzstatistikuvarechnung)
        {
            // Setting the flag before saving turns the save into a delete.
            umsatzstatistikuvarechnung._DELETE = true;
            UpdateInsertDelete(umsatzstatistikuvarechnung);
        }

        /// <summary>
        /// Returns 0 for null; otherwise returns the ID held by the object after DalBase has
        /// processed it, ignoring DalBase's own return value.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung umsatzstatistikuvarechnung)
        {
            if (umsatzstatistikuvarechnung == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, umsatzstatistikuvarechnung, false);
            return umsatzstatistikuvarechnung.ID;
        }
    }
}
