/*
 * Data access for the ActionLog table. Every method forwards to one shared DalTable, building
 * filters by appending an integer to "ID > " or "ID = ". Saving passes on only entries without a
 * positive ID.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class ActionLog
    {
        private readonly static DalTable<Db.ActionLog> table = new DalTable<WelleNex.DbModel.TableDescription.ActionLog>("ActionLog");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.ActionLog> Get()
        {
            return table.Get("");
        }

        public static ObservableCollection<Db.ActionLog> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }


        public static void Delete(WelleNex.DbModel.TableDescription.ActionLog actionLog)
        {
            actionLog._DELETE = true;
            UpdateInsertDelete(actionLog);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.ActionLog actionLog)
        {
            if (actionLog == null) return 0;

            // A positive ID is returned at once without calling the table, even for entries
            // flagged by Delete, so only entries with ID 0 or below reach the table.
            if (actionLog.ID > 0) return actionLog.ID;

            return table.UpdateInsertDelete(actionLog);
        }


        public static WelleNex.DbModel.TableDescription.ActionLog GetOne(int id)
        {
            // Returns null when no row matches; SingleOrDefault throws if several do.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
