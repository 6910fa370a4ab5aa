/*
 * Reads and writes DokumentLieferscheinPosition rows. Reads go through a DalTable bound to that
 * name or through DokumentPositionen.GetDataTable, and inserts, updates and deletes all go through
 * DalBase.UpdateInsertDelete. DokumentLieferschein calls it from its background workers.
 */
namespace WelleNex.DbModel.DAL
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using global::WelleNex.Common;
    using global::WelleNex.DbModel.TableDescription;
    using global::WelleNex.ExceptionHandler;

    public static class DokumentLieferscheinPosition
    {
        private static readonly DalTable<DbModel.TableDescription.DokumentLieferscheinPosition> table = new DalTable<DbModel.TableDescription.DokumentLieferscheinPosition>("DokumentLieferscheinPosition");

        public static long Checksum()
        {
            return table.Checksum();
        }
        public static ObservableCollection<DbModel.TableDescription.DokumentLieferscheinPosition> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        /// <summary>
        /// The table name and the optional extra condition go unchanged to
        /// DokumentPositionen.GetDataTable.
        /// </summary>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return global::WelleNex.DbModel.DAL.DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        /// <summary>
        /// An empty where string is handed directly to table.Get.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentLieferscheinPosition> Get(string where = "")
        {
            return table.Get(where);
        }

        /// <summary>
        /// Deleting only sets the flag and reuses the common write path.
        /// </summary>
        public static void Delete(DbModel.TableDescription.DokumentLieferscheinPosition position)
        {
            position._DELETE = true;
            UpdateInsertDelete(position);
        }

        /// <summary>
        /// Null yields 0 with no database call; otherwise position.ID is read back after DalBase
        /// has written the row.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentLieferscheinPosition position)
        {
            if (position == null)
            {
                return 0;
            }

            DalBase.UpdateInsertDelete(table.TableName, position, false);
            return position.ID;
        }

        /// <summary>
        /// SingleOrDefault returns null for no match and throws on duplicate IDs.
        /// </summary>
        public static DbModel.TableDescription.DokumentLieferscheinPosition GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
