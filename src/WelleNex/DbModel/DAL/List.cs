// ReSharper disable CheckNamespace
using Form = System.Windows.Forms;

using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Static access to the "List" table. Reads go through DalTable or DalBase, and writes keep the
    /// cached StaticTables.Lists collection in step with the database.
    /// </summary>
    public static class List
    {
        private static readonly DalTable<TableDescription.List> table = new DalTable<TableDescription.List>("List");
        ///#CongressCopy: true
        public static long Checksum()
        {
            return table.Checksum();
        }

        ///#CongressCopy: true
        public static ObservableCollection<TableDescription.List> GetHigherIdThen(int x)
        {
            // The filter is built by concatenation, so x = 40 yields the condition "ID > 40".
            return table.Get("ID > " + x);
        }

        #region Get What (Erhalte Was)
        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        ///#CongressCopy: true
        public static ObservableCollection<TableDescription.List> Get()
        {
            // Reads every row with a direct SELECT on the table name and wraps the result in a new
            // ObservableCollection.
            var list = DalBase.SQL_select<TableDescription.List>("SELECT * FROM " + table.TableName);
            return new ObservableCollection<TableDescription.List>(list);
        }

        ///#Summary: löscht den Eintrag true in _DELETE des Datensatzes aus der Tabelle und dann richtig löschen
        ///#CongressCopy: false
        public static void Delete(TableDescription.List listentry)
        {
            // Deleting runs through the normal write path with the flag set, so the entry is
            // removed from the cache and not added back.
            listentry._DELETE = true;
            UpdateInsertDelete(listentry);
        }

        #endregion
        #region DB-Manipulation Update/Insert
        ///#CongressCopy: false
        public static int UpdateInsertDelete(TableDescription.List listentry)
        {
            // A null entry returns 0 and touches neither the database nor the cache.
            if (listentry == null) return 0;

            // dupletten vermeiden
            if (listentry.ID > 0)
            {
                // Drops any cached object with the same ID first, so re-adding after the write
                // leaves exactly one entry per ID.
                var vorhanden = StaticTables.Lists.Collection.FirstOrDefault(x => x.ID == listentry.ID);
                if (vorhanden != null)
                {
                    StaticTables.Lists.Collection.Remove(vorhanden);
                    // neu aufsetzen wegen der listenelement.id!
                }
            }
            // The value returned by DalBase replaces the ID before the entry is re-cached.
            listentry.ID = DalBase.UpdateInsertDelete(table.TableName, listentry, false);
            if (!listentry._DELETE)
                StaticTables.Lists.Collection.Add(listentry);

            return listentry.ID;
        }

        ///#CongressCopy: true
        public static TableDescription.List  GetOne(int id)
        {
            // SingleOrDefault returns null when no row matches and throws if several rows share
            // the ID.
            return table.Get("ID = " + id).SingleOrDefault();
        }
        #endregion
    }
}
