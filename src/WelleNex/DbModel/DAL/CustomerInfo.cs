// ReSharper disable CheckNamespace
using Form = System.Windows.Forms;

using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;
namespace WelleNex.DbModel.DAL
{
    public static class CustomerInfo
    {
        /// <summary>
        /// Table wrapper shared by every method in this class; its TableName also supplies the
        /// table name for the raw SQL in Get and for the shared update call.
        /// </summary>
        private static readonly DalTable<TableDescription.CustomerInfo> Table =
            new DalTable<TableDescription.CustomerInfo>("CustomerInfo");
        ///#CongressCopy: true
        public static long Checksum()
        {
            return Table.Checksum();
        }

        ///#CongressCopy: true
        public static ObservableCollection<TableDescription.CustomerInfo> GetHigherIdThen(int x)
        {
            // The int is appended directly into the filter text, so x = 5 builds "ID > 5".
            return Table.Get("ID > " + x);
        }

        #region Get What (Erhalte Was)
        public static DataTable GetDataTable(string addWhere = "")
        {
            return Table.GetDataTable(addWhere);
        }

        ///#CongressCopy: true
        public static ObservableCollection<TableDescription.CustomerInfo> Get()
        {
            // Reads the whole table with no WHERE clause, then copies the returned list into a new
            // observable collection.
            var list = DalBase.SQL_select<TableDescription.CustomerInfo>("SELECT * FROM " + Table.TableName);
            return new ObservableCollection<TableDescription.CustomerInfo>(list);
        }

        ///#Summary: löscht den Eintrag true in _DELETE des Datensatzes aus der Tabelle und dann richtig löschen
        ///#CongressCopy: false
        public static void Delete(TableDescription.CustomerInfo info)
        {
            // The flag is set on the caller's object before the shared routine runs, so that
            // routine receives the record already marked for deletion.
            info._DELETE = true;
            UpdateInsertDelete(info);
        }

        #endregion
        #region DB-Manipulation Update/Insert
        ///#CongressCopy: false
        public static int UpdateInsertDelete(TableDescription.CustomerInfo info)
        {
            // A null record returns 0 and never reaches the database call.
            if (info == null) return 0;

            DalBase.UpdateInsertDelete(Table.TableName, info, false);

            // The ID is read from the object after the shared call has run on it.
            return info.ID;
        }

        ///#CongressCopy: true
        public static TableDescription.CustomerInfo  GetOne(int id)
        {
            // SingleOrDefault returns null when no row has this ID and throws if more than one
            // does.
            return Table.Get("ID = " + id).SingleOrDefault();
        }
        #endregion
    }
}
