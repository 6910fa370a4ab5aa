/*
 * Static data access for the "StandardText" table, shaped like the other table classes. Get,
 * GetHigherIdThen and GetOne return rows as typed objects, while GetDataTable returns them as a
 * DataTable and accepts an optional extra where clause.
 */
namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class StandardText
    {
        private static readonly DalTable<TableDescription.StandardText> table = new DalTable<TableDescription.StandardText>("StandardText");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.StandardText> GetHigherIdThen(int x)
        {
            // Concatenates x into the filter; an ID of 12 produces "ID > 12", and only rows with a
            // larger ID come back.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.StandardText> Get()
        {
            // Unfiltered SELECT over the whole table, sent to DalBase rather than through the
            // DalTable.
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.StandardText>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.StandardText>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.StandardText standardText)
        {
            // Sets the delete flag and saves through UpdateInsertDelete, so deleting follows the
            // same path as inserting and updating.
            standardText._DELETE = true;
            UpdateInsertDelete(standardText);
        }

        /// <summary>
        /// The value returned by DalBase is discarded; the caller gets standardText.ID as it stands
        /// after the call. A null argument returns 0.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.StandardText standardText)
        {
            if (standardText == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, standardText, false);
            return standardText.ID;
        }

        /// <summary>
        /// Returns null for an unknown ID; a second matching row makes SingleOrDefault throw.
        /// </summary>
        public static WelleNex.DbModel.TableDescription.StandardText GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
