/*
 * Wraps one shared DalTable instance for the DokumentAngebotPosition table in static methods.
 * These read rows by condition or ID, return the table checksum and write a row. Delete sets a
 * flag on the row and then writes it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class DokumentAngebotPosition
    {
        //die statische Tabelle enthält alle Informationen zu den Angebotspositionen
        private static readonly DalTable<TableDescription.DokumentAngebotPosition> table
            = new DalTable<TableDescription.DokumentAngebotPosition>("DokumentAngebotPosition");

        public static ObservableCollection<TableDescription.DokumentAngebotPosition> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<TableDescription.DokumentAngebotPosition> Get(string where = "")
        {
            return table.Get(where);
        }

        /// <summary>
        /// Deletion is a normal write with _DELETE set on the passed object; the object stays
        /// flagged and the returned count is discarded.
        /// </summary>
        public static void Delete(TableDescription.DokumentAngebotPosition dokumentAngebotPosition)
        {
            dokumentAngebotPosition._DELETE = true;
            UpdateInsertDelete(dokumentAngebotPosition);
        }

        public static int UpdateInsertDelete(TableDescription.DokumentAngebotPosition dokumentAngebotPosition)
        {
            if (dokumentAngebotPosition == null)
            {
                return 0;
            }

            return table.UpdateInsertDelete(dokumentAngebotPosition);
        }

        /// <summary>
        /// SingleOrDefault returns null when no row has this ID and throws
        /// InvalidOperationException when more than one does.
        /// </summary>
        public static TableDescription.DokumentAngebotPosition GetOne(int id)
        {
            var w = table.Get("ID = " + id);
            return w.SingleOrDefault();
        }
    }
}
