/*
 * Gives static access to the ProductMovement table through one shared DalTable instance. Rows can
 * be read by a condition text, as a DataTable or as a checksum, and are written back through
 * UpdateInsertDelete. Delete uses that same write path after setting the record's _DELETE flag.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "ProductMovement" (ProductMovement).
    /// </summary>
    public static class ProductMovement
    {
        /// <summary>
        /// Created once and used by every method here; the string is the table name it works on.
        /// </summary>
        private readonly static DalTable<Db.ProductMovement> table = new DalTable<WelleNex.DbModel.TableDescription.ProductMovement>("ProductMovement");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.ProductMovement> GetHigherIdThen(int x)
        {
            // The condition is x appended to "ID > ", so x = 100 selects the rows whose ID is
            // above 100.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.ProductMovement> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="productMovement"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.ProductMovement productMovement)
        {
            productMovement._DELETE = true;
            // The count returned by UpdateInsertDelete is not passed on by Delete.
            UpdateInsertDelete(productMovement);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.ProductMovement productMovement)
        {
            return table.UpdateInsertDelete(productMovement);
        }

        public static WelleNex.DbModel.TableDescription.ProductMovement GetOne(int id)
        {
            // SingleOrDefault gives null when no row matches and throws when more than one row
            // matches.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
