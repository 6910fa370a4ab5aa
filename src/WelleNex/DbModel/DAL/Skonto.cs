/*
 * Gives static access to the Skonto table through a single DalTable: reads by condition, checksum
 * and DataTable export, plus one write method. Delete marks the record through _DELETE and hands
 * it to that write method.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "Skonto" (Skonto).
    /// </summary>
    public static class Skonto
    {
        /// <summary>
        /// One instance per process, shared by every method here.
        /// </summary>
        private readonly static DalTable<Db.Skonto> table = new DalTable<WelleNex.DbModel.TableDescription.Skonto>("Skonto");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Skonto> GetHigherIdThen(int x)
        {
            // Example: x = 25 builds the condition "ID > 25".
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Skonto> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="skonto"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Skonto skonto)
        {
            // The caller's object keeps _DELETE = true after the call.
            skonto._DELETE = true;
            UpdateInsertDelete(skonto);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Skonto skonto)
        {
            return table.UpdateInsertDelete(skonto);
        }

        public static WelleNex.DbModel.TableDescription.Skonto GetOne(int id)
        {
            // Returns null when nothing matches; several matches make SingleOrDefault throw.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
