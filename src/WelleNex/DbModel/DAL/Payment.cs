/*
 * Gives static access to the Payment table; all reads, checksums and saves pass through one shared
 * DalTable, and ID lookups are written as filter text.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "Payment" (Payment).
    /// </summary>
    public static class Payment
    {
        private readonly static DalTable<Db.Payment> table = new DalTable<WelleNex.DbModel.TableDescription.Payment>("Payment");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Payment> GetHigherIdThen(int x)
        {
            // For example, x = 100 asks for ID > 100.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Payment> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="zahlung"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Payment zahlung)
        {
            // Marks the record and saves it, so a delete is just an UpdateInsertDelete call on the
            // flagged object.
            zahlung._DELETE = true;
            UpdateInsertDelete(zahlung);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Payment zahlung)
        {
            return table.UpdateInsertDelete(zahlung);
        }

        public static WelleNex.DbModel.TableDescription.Payment GetOne(int id)
        {
            // Returns null when no row matches the ID; SingleOrDefault throws if several do.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
