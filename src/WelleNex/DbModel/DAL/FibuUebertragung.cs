// ReSharper disable CheckNamespace
using Form = System.Windows.Forms;

using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;
namespace WelleNex.DbModel.DAL
{
    public static class FibuUebertragung
    {
        /// <summary>
        /// Single wrapper for this table, reused by all methods below; its TableName feeds both the
        /// SELECT text and the shared update routine.
        /// </summary>
        private static readonly DalTable<TableDescription.FibuUebertragung> Table =
            new DalTable<TableDescription.FibuUebertragung>("FibuUebertragung");
        ///#CongressCopy: true
        public static long Checksum()
        {
            return Table.Checksum();
        }

        ///#CongressCopy: true
        public static ObservableCollection<TableDescription.FibuUebertragung> GetHigherIdThen(int x)
        {
            // Builds the filter by string concatenation; with x = 12 the filter is "ID > 12".
            return Table.Get("ID > " + x);
        }

        #region Get What (Erhalte Was)
        public static DataTable GetDataTable(string addWhere = "")
        {
            // The optional filter text goes to the wrapper unchanged; the default is an empty
            // string.
            return Table.GetDataTable(addWhere);
        }

        ///#CongressCopy: true
        public static ObservableCollection<TableDescription.FibuUebertragung> Get()
        {
            // Selects every column of every row, with the table name taken from the wrapper, and
            // returns the result as a new observable collection.
            var list = DalBase.SQL_select<TableDescription.FibuUebertragung>("SELECT * FROM " + Table.TableName);
            return new ObservableCollection<TableDescription.FibuUebertragung>(list);
        }

        ///#Summary: löscht den Eintrag true in _DELETE des Datensatzes aus der Tabelle und dann richtig löschen
        ///#CongressCopy: false
        public static void Delete(TableDescription.FibuUebertragung fibuu)
        {
            // The flag is changed on the passed object itself, so the caller's instance stays
            // marked for deletion after this returns.
            fibuu._DELETE = true;
            UpdateInsertDelete(fibuu);
        }

        #endregion
        #region DB-Manipulation Update/Insert
        ///#CongressCopy: false
        public static int UpdateInsertDelete(TableDescription.FibuUebertragung fibuu)
        {
            // With no record there is nothing to write, so 0 is returned instead of an ID.
            if (fibuu == null) return 0;

            DalBase.UpdateInsertDelete(Table.TableName, fibuu, false);

            return fibuu.ID;
        }

        ///#CongressCopy: true
        public static TableDescription.FibuUebertragung  GetOne(int id)
        {
            // For id = 7 the filter is "ID = 7"; no match gives null and a duplicate match makes
            // SingleOrDefault throw.
            return Table.Get("ID = " + id).SingleOrDefault();
        }
        #endregion
    }
}
