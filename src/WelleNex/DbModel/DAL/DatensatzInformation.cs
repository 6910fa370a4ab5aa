/*
 * Gives static access to the DatensatzInformation table through one shared DalTable bound to that
 * table name. Lookups turn an ID into a WHERE fragment, and deletion reuses the same write call as
 * inserts and updates.
 */
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DatensatzInformation
    {
        private static readonly DalTable<TableDescription.DatensatzInformation> table
            = new DalTable<TableDescription.DatensatzInformation>("DatensatzInformation");

        public static System.Collections.ObjectModel.ObservableCollection<TableDescription.DatensatzInformation> GetHigherIdThen(
            int id)
        {
            // Keeps only rows whose ID is strictly above id, so id 5 returns rows from ID 6
            // upward.
            return table.Get("ID > " + id);
        }

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static System.Data.DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<TableDescription.DatensatzInformation> Get()
        {
            return table.Get();
        }

        public static TableDescription.DatensatzInformation GetOne(int id)
        {
            var informationen = table.Get("ID = " + id);

            // SingleOrDefault returns null when no row has this ID and throws if more than one row
            // matches.
            return informationen.SingleOrDefault();
        }

        public static void Delete(TableDescription.DatensatzInformation datensatzInformation)
        {
            // Deletion only sets the flag on the object, so the shared write call below has to see
            // it.
            datensatzInformation._DELETE = true;
            UpdateInsertDelete(datensatzInformation);
        }

        public static int UpdateInsertDelete(TableDescription.DatensatzInformation datensatzInformation)
        {
            return table.UpdateInsertDelete(datensatzInformation);
        }
    }
}
