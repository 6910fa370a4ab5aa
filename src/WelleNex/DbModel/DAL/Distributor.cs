/*
 * Gives static access to the Distributor table and saves a distributor together with its
 * Ansprechpartner and Productprices child rows. A save loads the stored version first and deletes
 * children that are gone from the in-memory lists. It then writes the distributor to get its ID
 * and writes each child with that ID as its parent key. A new distributor first goes through a
 * numbering check against the supplier counter in Settings, which can ask the user through a
 * message box.
 */
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.DAL
{
    public static class Distributor
    {
        //die statische Tabelle enthält alle Informationen zu den Distributors
        private static readonly DalTable<TableDescription.Distributor> table
            = new DalTable<TableDescription.Distributor>("Distributor");

        public static ObservableCollection<TableDescription.Distributor> GetHigherIdThen(int x)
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
        /// Returns null when no row matches; unlike GetOne it takes the first row and does not
        /// throw on duplicates.
        /// </summary>
        public static TableDescription.Distributor First(int id)
        {
            var distributor = Get(id);

            TableDescription.Distributor dt = null;

            if (distributor.Count > 0)
            {
                dt = distributor[0];
            }

            return dt;
        }

        public static ObservableCollection<TableDescription.Distributor> Get()
        {
            return table.Get();
        }

        public static void Delete(TableDescription.Distributor distributor)
        {
            distributor._DELETE = true;
            UpdateInsertDelete(distributor);
        }

        public static ObservableCollection<TableDescription.Distributor> Get(int id)
        {
            return table.Get(" ID = " + id);
        }

        /// <summary>
        /// Asks Settings for fresh numbers and increments the stored supplier counter to get the
        /// number a new distributor should have, then compares it with the number the user entered.
        /// </summary>
        private static void DistributorNumberCheck(TableDescription.Distributor distributor)
        {
            Settings.Instance.RefreshNummern();
            var refreshedNumber = new Hochzaehlen(Settings.Instance.LieferantennummerNn).Increment();
            if (distributor.Nummer.Value != refreshedNumber)
            {
                // The numbers differ, so the user is shown both numbers with examples and asked
                // whether the entered number should become the new numbering base.
                string meldungstext =
                    Hochzaehlen.GetMessageBoxTextWithExamples (distributor.Nummer.Value, refreshedNumber);
                MessageBoxResult result = MessageBox.Show(meldungstext,
                                          Strings.NUMMERNSYSTEM_HAT_SICH_GEAENDERT,
                                          MessageBoxButton.YesNo);

                // On No the counter setting stays as it was and the distributor is still saved
                // with its own number.
                if (result == MessageBoxResult.Yes)
                {
                    var num = new Hochzaehlen(distributor.Nummer.Value);
                    Settings.Instance.LieferantennummerNn = num.SourceString;
                }
            }
            else
            {
                // When the numbers match, the distributor's number becomes the stored counter
                // base, so the next new distributor continues from it.
                var num = new Hochzaehlen(distributor.Nummer.Value);
                Settings.Instance.LieferantennummerNn = num.SourceString;
            }
        }

        public static int UpdateInsertDelete(TableDescription.Distributor distributor)
        {
            if (distributor == null)
            {
                return 0;
            }

            // An ID of 0 marks an object that has never been saved, and only such objects go
            // through the numbering check.
            var isInsert = (distributor.ID == 0);

            if (isInsert)
            {
                DistributorNumberCheck(distributor);
            }

            // The stored version has to be read before the distributor is written, because the
            // children to delete are found by comparing it with the current lists.
            var alterDistributor = Distributor.First(distributor.ID);

            if (alterDistributor != null)
            {
                //Positionen löschen, die es nicht mehr gibt
                foreach (var altePosition in alterDistributor.Ansprechpartner.Where(
                    altePosition => distributor.Ansprechpartner.All(neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    altePosition._DELETE = true;
                    Ansprechpartner.UpdateInsertDelete(altePosition);
                }

                // A stored price whose ID no longer appears in the new list is flagged and
                // written, so that it is deleted; the same rule applies to the contacts above.
                foreach (var altePosition in alterDistributor.Productprices.Where(
                    altePosition => distributor.Productprices.All(neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    altePosition._DELETE = true;
                    ProductPrice.UpdateInsertDelete(altePosition);
                }
            }

            // Writing the parent first provides the ID that the children need. On an insert this
            // replaces the 0 that was used for the lookup above.
            distributor.ID = table.UpdateInsertDelete(distributor);

            foreach (var position in distributor.Ansprechpartner.Where(position => position != null))
            {
                // Every child is pointed at the distributor's ID before its write, so new children
                // get the key that was just assigned.
                position.ID_Distributor = distributor.ID;
                Ansprechpartner.UpdateInsertDelete(position);
            }

            foreach (var position in distributor.Productprices.Where(position => position != null))
            {
                position.ID_Distributor = distributor.ID;
                ProductPrice.UpdateInsertDelete(position);
            }

            return distributor.ID;
        }

        public static TableDescription.Distributor GetOne(int id)
        {
            var w = table.Get("ID = " + id);
            // Throws if more than one row has this ID.
            return w.SingleOrDefault();
        }

    }
}
