/*
 * Reads and writes incoming invoices in the Eingangsrechnung table together with their positions,
 * payments and Skonto entries, all on the calling thread. UpdateInsertDelete writes the invoice
 * row, reloads the stored copy to delete children that are no longer in the in-memory lists, then
 * writes each remaining non-null child with the invoice's ID as parent. Delete flags the invoice
 * and its children and then goes through the same path.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class Eingangsrechnung
    {
        #region private variable
        private static readonly DalTable<DbModel.TableDescription.Eingangsrechnung> table = new DalTable<DbModel.TableDescription.Eingangsrechnung>("Eingangsrechnung");
        #endregion

        public static string TableName()
        {
            return table.TableName;
        }

        /// <summary>
        /// Appends x to "ID &gt; ", so GetHigherIdThen(50) requests rows with IDs 51 and up.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.Eingangsrechnung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        /// <summary>
        /// With the default id of -1 no WHERE clause is added and every incoming invoice is
        /// returned; any other value restricts the query to that ID.
        /// </summary>
        public static ObservableCollection<DbModel.TableDescription.Eingangsrechnung> Get(int id = -1)
        {
            string query = "SELECT * FROM " + table.TableName;
            if (id != -1)
                query += " WHERE ID = " + id;
            var dataTableCollection = DalBase.SQL_select<DbModel.TableDescription.Eingangsrechnung>(query);
            return new ObservableCollection<DbModel.TableDescription.Eingangsrechnung>(dataTableCollection);
        }

        /// <summary>
        /// Payments are written as deleted immediately, while positions and Skonto entries are only
        /// flagged here and written later by UpdateInsertDelete along with the invoice.
        /// </summary>
        public static void Delete(DbModel.TableDescription.Eingangsrechnung eingangsrechnung)
        {
            eingangsrechnung._DELETE = true;
            foreach (DbModel.TableDescription.EingangsrechnungZahlung zahlung in eingangsrechnung.EingangsrechnungenZahlungen)
            {
                zahlung._DELETE = true;
                EingangsrechnungZahlung.UpdateInsertDelete(zahlung);
            }
            foreach (DbModel.TableDescription.EingangsrechnungPosition position in eingangsrechnung.EingangsrechnungenPositionen.Where(position => position != null))
                position._DELETE = true;
            foreach (DbModel.TableDescription.EingangsrechnungSkonto skonto in eingangsrechnung.EingangsrechnungenSkonto.Where(skonto => skonto != null))
                skonto._DELETE = true;
            UpdateInsertDelete(eingangsrechnung);
        }

        /// <summary>
        /// Returns the first row loaded by Get(id), or null when none matches.
        /// </summary>
        public static DbModel.TableDescription.Eingangsrechnung First(int id)
        {
            ObservableCollection<DbModel.TableDescription.Eingangsrechnung> collection = Get(id);
            DbModel.TableDescription.Eingangsrechnung oEingangsrechnung = null;
            if (collection.Count > 0) oEingangsrechnung = collection[0];
            return oEingangsrechnung;
        }

        /// <summary>
        /// Returns eingangsrechnung.ID after the invoice row and all of its children have been
        /// written.
        /// </summary>
        public static int UpdateInsertDelete(DbModel.TableDescription.Eingangsrechnung eingangsrechnung)
        {
            DalBase.UpdateInsertDelete(table.TableName, eingangsrechnung);
            // Children are matched by ID: a stored child whose ID appears in none of the in-memory
            // children is deleted, so stored payments 3 and 4 against in-memory payment 4 delete
            // payment 3.
            DbModel.TableDescription.Eingangsrechnung rechnungInDb = First(eingangsrechnung.ID);
            if (rechnungInDb != null)
            {
                foreach (DbModel.TableDescription.EingangsrechnungPosition altePosition in rechnungInDb.EingangsrechnungenPositionen.Where(
                    altePosition => eingangsrechnung.EingangsrechnungenPositionen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    EingangsrechnungPosition.Delete(altePosition);
                }

                foreach (DbModel.TableDescription.EingangsrechnungSkonto altePosition in rechnungInDb.EingangsrechnungenSkonto.Where(
                    altePosition => eingangsrechnung.EingangsrechnungenSkonto.All(neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    EingangsrechnungSkonto.Delete(altePosition);
                }

                foreach (DbModel.TableDescription.EingangsrechnungZahlung altePosition in rechnungInDb.EingangsrechnungenZahlungen.Where(
                    altePosition => eingangsrechnung.EingangsrechnungenZahlungen.All(neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    EingangsrechnungZahlung.Delete(altePosition);
                }
            }

            // Each non-null child gets the invoice's current ID as parent before it is written,
            // and children flagged by Delete are written here with their delete flag set.
            foreach (DbModel.TableDescription.EingangsrechnungPosition position in eingangsrechnung.EingangsrechnungenPositionen.Where(
                        position => position != null))
            {
                position.ID_Eingangsrechnung = eingangsrechnung.ID;
                EingangsrechnungPosition.UpdateInsertDelete(position);
            }
            foreach (DbModel.TableDescription.EingangsrechnungZahlung zahlung in eingangsrechnung.EingangsrechnungenZahlungen.Where(
                        zahlung => zahlung != null))
            {
                zahlung.ID_Eingangsrechnung = eingangsrechnung.ID;
                EingangsrechnungZahlung.UpdateInsertDelete(zahlung);
            }
            foreach (DbModel.TableDescription.EingangsrechnungSkonto skonto in eingangsrechnung.EingangsrechnungenSkonto.Where(
                        skonto => skonto != null))
            {
                skonto.ID_Eingangsrechnung = eingangsrechnung.ID;
                EingangsrechnungSkonto.UpdateInsertDelete(skonto);
            }

            return eingangsrechnung.ID;
        }

        public static DbModel.TableDescription.Eingangsrechnung GetOne(int id)
        {
            var myAccessType = table.Get("ID = " + id);
            // Null when no row matches; SingleOrDefault throws if more than one row has the ID.
            return myAccessType.SingleOrDefault();
        }
    }
}
