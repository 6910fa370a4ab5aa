/*
 * Reads and writes the Notiz table by forwarding each call to a single static DalTable, with ID
 * conditions passed as filter text.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "Notiz" (Notiz).
    /// </summary>
    public static class Notiz
    {
        private readonly static DalTable<Db.Notiz> table = new DalTable<WelleNex.DbModel.TableDescription.Notiz>("Notiz");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Notiz> GetHigherIdThen(int x)
        {
            // For x = 40 the filter reads ID > 40, so only rows with higher IDs are returned.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Notiz> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="notiz"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Notiz notiz)
        {
            // The flag is set on the passed object before saving, so the caller's instance stays
            // marked as deleted afterwards.
            notiz._DELETE = true;
            UpdateInsertDelete(notiz);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Notiz notiz)
        {
            return table.UpdateInsertDelete(notiz);
        }

        public static WelleNex.DbModel.TableDescription.Notiz GetOne(int id)
        {
            // Returns null when the ID is not found; more than one match makes SingleOrDefault
            // throw.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
