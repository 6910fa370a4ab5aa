using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Zugriff auf die Tabelle "PayReminderLog" (Mahnung) samt ihren Zahlungen (PayReminderLogPayment).
    /// </summary>
    public static class PayReminderLog
    {
        private readonly static DalTable<Db.Mahnung> table = new DalTable<WelleNex.DbModel.TableDescription.Mahnung>("PayReminderLog");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Mahnung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Mahnung> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="mahnung"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Mahnung mahnung)
        {
            mahnung._DELETE = true;
            UpdateInsertDelete(mahnung);
        }

        /// <summary>
        /// Speichert die Mahnung und danach ihre Zahlungen mit der ID der Mahnung
        /// (die Zahlungen werden beim Erstellen der Mahnung noch ohne ID angelegt).
        /// Wird die Mahnung gelöscht, werden ihre Zahlungen mitgelöscht.
        /// </summary>
        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Mahnung mahnung)
        {
            if (mahnung == null) return 0;

            var zahlungen = mahnung.Zahlungen.Where(zahlung => zahlung != null).ToList();

            table.UpdateInsertDelete(mahnung);

            foreach (Db.MahnungsZahlung zahlung in zahlungen)
            {
                if (mahnung._DELETE)
                {
                    zahlung._DELETE = true;
                }
                zahlung.ID_PayReminderLog = mahnung.ID;
                PayReminderLogPayment.UpdateInsertDelete(zahlung);
            }

            return mahnung.ID;
        }

        public static WelleNex.DbModel.TableDescription.Mahnung GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
