/*
 * Static data access for the "Provision" table. Each member delegates either to one shared
 * DalTable or to DalBase, using the table name that DalTable holds. Checksum, Get and
 * GetHigherIdThan match the delegate signatures TableHandler takes. A TableHandler can therefore
 * reload every row when the checksum changes, or append only the rows above its highest ID.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class Provision
    {
        private static readonly DalTable<TableDescription.Provision> table = new DalTable<TableDescription.Provision>("Provision");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision> Get()
        {
            // Reads every row with an unfiltered SELECT built from the table name and wraps the
            // result in a new collection.
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Provision>("SELECT * FROM " + table.TableName));
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision> GetHigherIdThan(int x)
        {
            // The filter is built by concatenation, so x = 5 gives "ID > 5". TableHandler passes
            // the highest ID it already holds, or 0 when its collection is empty.
            return table.Get("ID > " + x);
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Provision provision)
        {
            provision._DELETE = true;
            UpdateInsertDelete(provision);
        }

        /// <summary>
        /// The ID returned by DalBase is written back into the object before it is returned. A null
        /// argument returns 0 without calling the database.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Provision provision)
        {
            if (provision == null)
                return 0;
            provision.ID = DalBase.UpdateInsertDelete(table.TableName, provision, false);
            return provision.ID;
        }

        public static WelleNex.DbModel.TableDescription.Provision GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
