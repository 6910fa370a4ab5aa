/*
 * Static data access for carrier rows, built on one shared DalTable that runs queries from SQL
 * filter strings. Saving a new carrier first compares its number with the stored numbering setting
 * and may ask the user about it. A save then marks as deleted any contact persons that are no
 * longer attached to the carrier. It writes the carrier, writes each remaining contact under the
 * carrier's ID, and finally writes the carrier again. Delete only sets the delete flag and goes
 * through the same save path.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.DAL
{
    public static class Carrier
    {
        private readonly static DalTable<Db.Carrier> table = new DalTable<WelleNex.DbModel.TableDescription.Carrier>("Carrier");

        public static Int64 Checksum()
        {
            return table.Checksum();
        }

        public static ObservableCollection<Db.Carrier> GetHigherIdThen(int x)
        {
            // The filter is built by joining strings, so x = 5 gives "ID > 5".
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static ObservableCollection<Db.Carrier> Get()
        {
            return table.Get("");
        }

        /// <summary>
        /// Delete sets "DELETE" to true in Db 
        /// </summary>
        /// <param name="carrier"></param>
        public static void Delete(WelleNex.DbModel.TableDescription.Carrier carrier)
        {
            // The row is not removed here; the flag is set and the normal save runs, so contact
            // persons are handled as well.
            carrier._DELETE = true;
            UpdateInsertDelete(carrier);
        }

        public static ObservableCollection<Db.Carrier> Get(int id)
        {
            return table.Get(" ID = " + id);
        }

        
        private static void CarrierNumberCheck(Db.Carrier carrier)
        {
            // Refreshing first makes the comparison use the current counter values.
            Einstellungen.Settings.Instance.RefreshNummern();

            string currentNumber = new Dokumente.Hochzaehlen(Einstellungen.Settings.Instance.SpediteursnummerNn).Increment();

            // On a mismatch the user is asked: Yes makes the carrier's number the new pattern, and
            // No leaves the setting unchanged. On a match the setting is updated from the
            // carrier's number.
            if (carrier.Nummer.Value != currentNumber)
            {

                string messageText = Dokumente.Hochzaehlen.GetMessageBoxTextWithExamples(carrier.Nummer.Value, currentNumber);
                System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(messageText, _Resources.Languages.Strings.NUMMERNSYSTEM_HAT_SICH_GEAENDERT, System.Windows.MessageBoxButton.YesNo);
                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    Dokumente.Hochzaehlen hochZaehlen = new Dokumente.Hochzaehlen(carrier.Nummer.Value);
                    Einstellungen.Settings.Instance.SpediteursnummerNn = hochZaehlen.SourceString;
                }
            }
            else
            {
                Dokumente.Hochzaehlen hochZaehlen = new Dokumente.Hochzaehlen(carrier.Nummer.Value);
                Einstellungen.Settings.Instance.SpediteursnummerNn = hochZaehlen.SourceString;
            }
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Carrier carrier)
        {
            if (carrier == null) return 0;

            // Only unsaved carriers, those with ID 0, go through the number check.
            if (carrier.ID == 0)
            {
                CarrierNumberCheck(carrier);
            }

            Db.Carrier carrierDb;
            carrierDb = First(carrier.ID);
            if (carrierDb != null)
            {
                var posToDelte = carrierDb.Ansprechpartner;
                // Stored contacts whose ID is missing from the new list are flagged and saved. For
                // example, stored IDs 3 and 4 with a new list holding only 4 means contact 3 is
                // deleted.
                foreach (Db.Ansprechpartner position in posToDelte.Where(
                    altePosition => carrier.Ansprechpartner.All(
                         neuePosition => neuePosition.ID != altePosition.ID)))
                {
                    position._DELETE = true;
                    Ansprechpartner.UpdateInsertDelete(position);
                }
            }

            // The carrier is saved first so that a new carrier has an ID before its contacts refer
            // to it.
            carrier.ID = table.UpdateInsertDelete(carrier);

            // Null entries in the contact list are skipped.
            foreach (Db.Ansprechpartner position in carrier.Ansprechpartner.Where(position => position != null))
            {
                position.ID_Carrier = carrier.ID;
                Ansprechpartner.UpdateInsertDelete(position);
            }

            // The carrier is written a second time, and the result of that write is returned.
            return table.UpdateInsertDelete(carrier);
        }

        public static Db.Carrier First(int id)
        {
            // Returns null when no row matches.
            var list = Get(id);
            Db.Carrier retVal = null;
            if (list.Count > 0)
            {
                retVal = list[0];
            }
            return retVal;
        }

        public static WelleNex.DbModel.TableDescription.Carrier GetOne(int id)
        {
            // SingleOrDefault throws if the filter matches more than one row; First instead takes
            // the first row.
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }
}
