/*
 * Static data access for the "SkontoZuweisung" table. Reads go through one DalTable, except Get,
 * which sends its own SELECT to DalBase. Saving and deleting both end in
 * DalBase.UpdateInsertDelete, and deleting sets the object's _DELETE flag first.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class SkontoZuweisung
    {
        /// <summary>
        /// One instance shared by every call; its TableName is used to build the SQL in Get and the
        /// save call.
        /// </summary>
        private static readonly DalTable<TableDescription.SkontoZuweisung> table = new DalTable<TableDescription.SkontoZuweisung>("SkontoZuweisung");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.SkontoZuweisung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.SkontoZuweisung> Get()
        {
            // Builds "SELECT * FROM " plus the table name and copies the rows into a new
            // ObservableCollection, so adding to it writes nothing back.
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.SkontoZuweisung>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.SkontoZuweisung>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.SkontoZuweisung skontoZuweisung)
        {
            skontoZuweisung._DELETE = true;
            UpdateInsertDelete(skontoZuweisung);
        }

        /// <summary>
        /// Null returns 0 and nothing is saved. Otherwise the object's ID is read after DalBase has
        /// handled it; whatever DalBase returns is ignored.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.SkontoZuweisung skontoZuweisung)
        {
            if (skontoZuweisung == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, skontoZuweisung, false);
            return skontoZuweisung.ID;
        }

        /// <summary>
        /// Null when no row matches; throws when more than one row has this ID.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.SkontoZuweisung GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
