/*
 * Reads and writes invoice positions in the DokumentRechnungPosition table through one shared
 * DalTable and DalBase, and converts generic document positions into invoice positions. Inserts,
 * updates and deletes all go through UpdateInsertDelete; Delete only sets the _DELETE flag first.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentRechnungPosition
    {
        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Appends x to "ID &gt; ", so GetHigherIdThen(20) requests positions with IDs 21 and up.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentRechnungPosition> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        /// <summary>
        /// Each base position is wrapped in a new DokumentRechnungPosition; a null input gives an
        /// empty collection, not null.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.DokumentRechnungPosition> ConvertFromBase(ObservableCollection<DbModel.TableDescription.DokumentPosition> aDokumentpositionen)
        {
            var result = new ObservableCollection<DbModel.TableDescription.DokumentRechnungPosition>();
            if (aDokumentpositionen == null) return result;

            foreach (var position in aDokumentpositionen)
            {
                result.Add(new DbModel.TableDescription.DokumentRechnungPosition(position));
            }
            return result;
        }

        /// <summary>
        /// The extra condition and this table's name are passed unchanged to
        /// DokumentPositionen.GetDataTable.
        /// </summary>
        public static DataTable GetDataTable(string addWhere = "")
        {
            return DokumentPositionen.GetDataTable(table.TableName, addWhere);
        }

        public static ObservableCollection<DbModel.TableDescription.DokumentRechnungPosition> Get(string where = "")
        {
            return table.Get(where);
        }

        public static void Delete(DbModel.TableDescription.DokumentRechnungPosition position)
        {
            position._DELETE = true;
            UpdateInsertDelete(position);
        }

        public static int UpdateInsertDelete(DbModel.TableDescription.DokumentRechnungPosition position)
        {
            // A null position returns 0 and writes nothing; otherwise the position's ID after the
            // write is returned.
            if (position == null) return 0;

            DalBase.UpdateInsertDelete(table.TableName, position);
            return position.ID;
        }

        public static DbModel.TableDescription.DokumentRechnungPosition GetOne(int id)
        {
            // Returns null when no row matches and throws when several rows share the ID.
            var myAccessType = table.Get("ID = " + id);
            return myAccessType.SingleOrDefault();
        }

        #region private variable
        private static readonly DalTable<DbModel.TableDescription.DokumentRechnungPosition> table = new DalTable<DbModel.TableDescription.DokumentRechnungPosition>("DokumentRechnungPosition");
        #endregion
    }
}
