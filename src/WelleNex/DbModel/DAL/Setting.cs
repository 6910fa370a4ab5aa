/*
 * Static data access for the "Setting" table. One DalTable supplies the table name, the checksum,
 * the filtered reads and the DataTable view, while saving goes through DalBase. Get, GetOne and
 * GetHigherIdThen all read from that same table.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class Setting
    {
        private static readonly DalTable<TableDescription.Setting> table = new DalTable<TableDescription.Setting>("Setting");

        public static long Checksum()
        {
            return table.Checksum();
        }

        /// <summary>
        /// Returns the rows whose ID is above x. For x = 0 that is every row with a positive ID.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Setting> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Setting> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Setting>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Setting>("SELECT * FROM " + table.TableName));
        }

        /// <summary>
        /// Only sets the flag; the row is removed by the UpdateInsertDelete call that follows, as
        /// DbModelBase describes.
        /// </summary>
        public static void Delete(WelleNex.DbModel.TableDescription.Setting setting)
        {
            setting._DELETE = true;
            UpdateInsertDelete(setting);
        }

        /// <summary>
        /// dontCheck is passed to DalBase unchanged and defaults to false. The method returns the
        /// object's ID as it stands after the call, or 0 for null.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Setting setting, bool dontCheck = false)
        {
            if (setting == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, setting, dontCheck);
            return setting.ID;
        }

        /// <summary>
        /// SingleOrDefault returns null when no row has this ID and throws if the filter matches
        /// more than one row.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.Setting GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
