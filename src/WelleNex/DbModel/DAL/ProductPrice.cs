/*
 * Reads and writes the ProductPrice table through one static DalTable, offering filtered reads, a
 * checksum, a DataTable view and a single write method. Deleting a price is a write of the same
 * record with its _DELETE flag set, not a separate call.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "ProductPrice" (ProductPrice).
    /// </summary>
    public static class ProductPrice
    {
        /// <summary>
        /// Shared by all methods here; the string names the table behind Db.ProductPrice.
        /// </summary>
        private readonly static DalTable<Db.ProductPrice> table = new DalTable<WelleNex.DbModel.TableDescription.ProductPrice>("ProductPrice");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.ProductPrice> GetHigherIdThen(int x)
        {
            // Appends x to "ID > ", so x = 0 returns every row with a positive ID.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.ProductPrice> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="productPrice"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.ProductPrice productPrice)
        {
            productPrice._DELETE = true;
            // The flag is set on the caller's object itself, so it stays set after this call
            // returns.
            UpdateInsertDelete(productPrice);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.ProductPrice productPrice)
        {
            return table.UpdateInsertDelete(productPrice);
        }

        public static WelleNex.DbModel.TableDescription.ProductPrice GetOne(int id)
        {
            // Null when no row has this ID; more than one match makes SingleOrDefault throw.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
