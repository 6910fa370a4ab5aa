/*
 * Static data access for the Mehrwertsteuer table: every method forwards to one shared DalTable
 * bound to that table name, and ID conditions are built as filter text.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "Mehrwertsteuer" (Mehrwertsteuer).
    /// </summary>
    public static class Mehrwertsteuer
    {
        /// <summary>
        /// Created once and shared by all callers of this class.
        /// </summary>
        private readonly static DalTable<Db.Mehrwertsteuer> table = new DalTable<WelleNex.DbModel.TableDescription.Mehrwertsteuer>("Mehrwertsteuer");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Mehrwertsteuer> GetHigherIdThen(int x)
        {
            // The filter is text; for example, x = 12 gives ID > 12.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Mehrwertsteuer> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="mehrwertsteuer"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Mehrwertsteuer mehrwertsteuer)
        {
            // Deleting is a save with _DELETE set, so it runs through the same UpdateInsertDelete
            // path as any other write.
            mehrwertsteuer._DELETE = true;
            UpdateInsertDelete(mehrwertsteuer);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Mehrwertsteuer mehrwertsteuer)
        {
            return table.UpdateInsertDelete(mehrwertsteuer);
        }

        public static WelleNex.DbModel.TableDescription.Mehrwertsteuer GetOne(int id)
        {
            // SingleOrDefault returns null when no row has this ID and throws if more than one
            // does.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
