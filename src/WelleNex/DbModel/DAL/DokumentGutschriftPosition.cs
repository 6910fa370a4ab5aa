/*
 * Reads and writes DokumentGutschriftPosition rows. Reads go through a DalTable bound to that name
 * or through DokumentPositionen.GetDataTable, and every change, including a delete, goes through
 * DalBase.UpdateInsertDelete. DokumentGutschrift calls it from its background workers.
 */
namespace WelleNex.DbModel.DAL
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using global::WelleNex.DbModel.TableDescription;

    public static class DokumentGutschriftPosition
    {
        private static readonly DalTable<DbModel.TableDescription.DokumentGutschriftPosition> table = new DalTable<DbModel.TableDescription.DokumentGutschriftPosition>("DokumentGutschriftPosition");

        public static long Checksum()
        {
            return table.Checksum();
        }
        public static ObservableCollection<DbModel.TableDescription.DokumentGutschriftPosition> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        /// <summary>
        /// The table name and the optional extra condition are passed on unchanged; an empty
        /// addWhere is the default.
        /// </summary>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return global::WelleNex.DbModel.DAL.DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        public static ObservableCollection<DbModel.TableDescription.DokumentGutschriftPosition> Get(string where = "")
        {
            return table.Get(where);
        }

        /// <summary>
        /// Flags the position and reuses the write path rather than issuing a separate delete.
        /// </summary>
        public static void Delete(DbModel.TableDescription.DokumentGutschriftPosition position)
        {
            position._DELETE = true;
            UpdateInsertDelete(position);
        }

        /// <summary>
        /// Null returns 0 with no database call; otherwise the result is read from position.ID
        /// after the write, not taken from DalBase's return value.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentGutschriftPosition position)
        {
            if (position == null)
            {
                return 0;
            }

            DalBase.UpdateInsertDelete(table.TableName, position, false);
            return position.ID;
        }

        /// <summary>
        /// Null when no row matches; throws if the ID occurs more than once.
        /// </summary>
        public static DbModel.TableDescription.DokumentGutschriftPosition GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
