/*
 * Data access for the PayReminderLogPayment table, holding MahnungsZahlung objects; each method
 * hands its work to one static DalTable for that table.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "PayReminderLogPayment" (MahnungsZahlung).
    /// </summary>
    public static class PayReminderLogPayment
    {
        /// <summary>
        /// The table name given here is the one that every query and save of this class uses.
        /// </summary>
        private readonly static DalTable<Db.MahnungsZahlung> table = new DalTable<WelleNex.DbModel.TableDescription.MahnungsZahlung>("PayReminderLogPayment");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.MahnungsZahlung> GetHigherIdThen(int x)
        {
            // The condition is built as text; for example, x = 7 yields ID > 7.
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.MahnungsZahlung> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="mahnungsZahlung"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.MahnungsZahlung mahnungsZahlung)
        {
            // Deletion goes through UpdateInsertDelete with _DELETE set, the same path
            // PayReminderLog takes when it deletes payments together with their reminder.
            mahnungsZahlung._DELETE = true;
            UpdateInsertDelete(mahnungsZahlung);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.MahnungsZahlung mahnungsZahlung)
        {
            return table.UpdateInsertDelete(mahnungsZahlung);
        }

        public static WelleNex.DbModel.TableDescription.MahnungsZahlung GetOne(int id)
        {
            // SingleOrDefault gives null for an unknown ID and an exception for several matching
            // rows.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
