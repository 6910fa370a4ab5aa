/*
 * Reads and writes rows of the EingangsrechnungPosition table through a shared DalTable and
 * DalBase, exposing the table name, filtered reads, a full-table read and one write path. Delete
 * sets the _DELETE flag and then calls UpdateInsertDelete.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class EingangsrechnungPosition
    {
        #region private variable
        private static readonly DalTable<DbModel.TableDescription.EingangsrechnungPosition> table = new DalTable<DbModel.TableDescription.EingangsrechnungPosition>("EingangsrechnungPosition");
        #endregion

        public static string TableName()
        {
            return table.TableName;
        }

        /// <summary>
        /// Appends x to "ID &gt; ", so GetHigherIdThen(12) requests positions with IDs 13 and up.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.EingangsrechnungPosition> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// Takes no filter and always selects every position of every incoming invoice.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.EingangsrechnungPosition> Get()
        {
            var dataTableCollection = DalBase.SQL_select<DbModel.TableDescription.EingangsrechnungPosition>(
                    "SELECT * FROM " + table.TableName);
            return new ObservableCollection<DbModel.TableDescription.EingangsrechnungPosition>(dataTableCollection);
        }

        public static void Delete(DbModel.TableDescription.EingangsrechnungPosition eingangsrechnungPosition)
        {
            eingangsrechnungPosition._DELETE = true;
            UpdateInsertDelete(eingangsrechnungPosition);
        }

        /// <summary>
        /// A null position returns 0 and writes nothing; otherwise the position's ID after the
        /// write is returned.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.EingangsrechnungPosition eingangsrechnungPosition)
        {
            if (eingangsrechnungPosition == null) return 0;

            DalBase.UpdateInsertDelete(table.TableName, eingangsrechnungPosition);
            return eingangsrechnungPosition.ID;
        }

        public static DbModel.TableDescription.EingangsrechnungPosition GetOne(int id)
        {
            var myAccessType = table.Get("ID = " + id);
            // Null when no row matches; SingleOrDefault throws if more than one row has the ID.
            return myAccessType.SingleOrDefault();
        }
    }
}
