/*
 * Static data access for the "Umsatzstatistikuvaeingangsrechnung" table. One DalTable serves the
 * checksum, the filtered reads and the DataTable, while Get and the save path call DalBase
 * directly with that DalTable's table name. Delete reuses the save path after setting the flag.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class Umsatzstatistikuvaeingangsrechnung
    {
        private static readonly DalTable<TableDescription.Umsatzstatistikuvaeingangsrechnung> table = new DalTable<TableDescription.Umsatzstatistikuvaeingangsrechnung>("Umsatzstatistikuvaeingangsrechnung");

        public static double Checksum()
        {
            // Returns the table's checksum as a double.
            return table.Checksum();
        }

        public static List<TableDescription.Umsatzstatistikuvaeingangsrechnung> GetHigherIdThen(int x)
        {
            // Rows with an ID above x, copied into a new List; x = 0 returns every row with a
            // positive ID.
            return table.Get("ID > " + x).ToList();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            // addWhere defaults to an empty string and is handed to the DalTable unchanged.
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung> Get()
        {
            // Sends a plain "SELECT * FROM" on the table name to DalBase and wraps the rows in a
            // new collection.
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung umsatzstatistikuvaeingangsrechnung)
        {
            // Marks the row with _DELETE; the UpdateInsertDelete call below performs the deletion.
            umsatzstatistikuvaeingangsrechnung._DELETE = true;
            UpdateInsertDelete(umsatzstatistikuvaeingangsrechnung);
        }

        /// <summary>
        /// Null yields 0. Otherwise DalBase saves with false as its third argument, and the
        /// object's ID after the call is returned.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung umsatzstatistikuvaeingangsrechnung)
        {
            if (umsatzstatistikuvaeingangsrechnung == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, umsatzstatistikuvaeingangsrechnung, false);
            return umsatzstatistikuvaeingangsrechnung.ID;
        }
    }
}
