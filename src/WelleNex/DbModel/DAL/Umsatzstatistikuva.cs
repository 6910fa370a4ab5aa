/*
 * Static data access for the "Umsatzstatistikuva" table. Checksum is declared as double, and
 * GetHigherIdThen returns a List rather than an ObservableCollection. Get still returns an
 * ObservableCollection, and saving and deleting go through DalBase.UpdateInsertDelete.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class Umsatzstatistikuva
    {
        private static readonly DalTable<TableDescription.Umsatzstatistikuva> table = new DalTable<TableDescription.Umsatzstatistikuva>("Umsatzstatistikuva");

        /// <summary>
        /// The value from table.Checksum is returned as a double.
        /// </summary>
        public static double Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Umsatzstatistikuva> GetHigherIdThen(int x)
        {
            // ToList copies the collection from table.Get into a new List, so changes to the
            // returned list do not reach that collection.
            return table.Get("ID > " + x).ToList<WelleNex.DbModel.TableDescription.Umsatzstatistikuva>();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuva> Get()
        {
            // Reads all rows with an unfiltered SELECT on the table name through DalBase.
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuva>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Umsatzstatistikuva>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Umsatzstatistikuva umsatzstatistikuva)
        {
            // Deleting only sets _DELETE and saves; the removal happens in that save.
            umsatzstatistikuva._DELETE = true;
            UpdateInsertDelete(umsatzstatistikuva);
        }

        /// <summary>
        /// Passes false to DalBase and returns the object's ID afterwards; a null argument returns
        /// 0 without touching the database.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Umsatzstatistikuva umsatzstatistikuva)
        {
            if (umsatzstatistikuva == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, umsatzstatistikuva, false);
            return umsatzstatistikuva.ID;
        }
    }
}
