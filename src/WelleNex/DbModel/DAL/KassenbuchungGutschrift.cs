/*
 * Data access for credit-note records in the RegKassenbuchungGutschrift table through a shared
 * DalTableSicher. Each successful save is also added to StaticTables.KassenbuchungGutschrift. The
 * class is not static, but all its members are.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.Model.Common;

namespace WelleNex.DbModel.DAL
{
    public class KassenbuchungGutschrift
    {
        #region Fields

        private static readonly DalTableSicher<WelleNex.DbModel.TableDescription.KassenbuchungGutschrift> Tabelle = new DalTableSicher<WelleNex.DbModel.TableDescription.KassenbuchungGutschrift>("RegKassenbuchungGutschrift");

        #endregion

        #region Public Methods

        public static long Checksum()
        {
            return Tabelle.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungGutschrift> GetHigherIdThen(int id)
        {
            // Rows whose ID is greater than id.
            return Tabelle.GetIdHigherThan(id);
        }

        public static WelleNex.DbModel.TableDescription.KassenbuchungGutschrift First(int id)
        {
            var e = Tabelle.GetId(id);
            // First match or null.
            var ret = e.Any() ? e[0] : null;
            return ret;
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungGutschrift> Get()
        {
            return Tabelle.Get();
        }

        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            return Tabelle.GetDataTable(anweisung);
        }

        /// <summary>
        /// Datensatz auf Platte sichern und auch im Gedächtnis ablegen
        /// </summary>
        /// <param name="element"></param>
        public static void UpdateInsert(WelleNex.DbModel.TableDescription.KassenbuchungGutschrift element)
        {
            try
            {
                // The date is always reset to now; there is no option to keep it.
                element.Datum = DateTime.Now;
                // Written once without a hash and again after the hash is set; neither call's
                // returned ID is stored on the element.
                DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                // No cached entry is removed first, so the collection gains one entry per
                // successful call.
                StaticTables.KassenbuchungGutschrift.Collection.Add(element);
            }
            catch (Exception e)
            {
                Logger.Warning("KassenbuchungGutschrift Datenbankeintrag fehlgeschlagen: " + e);
                // Unlike Kassenbuchung, failures are rethrown after logging.
                throw;
            }
        }

        #endregion

        public static WelleNex.DbModel.TableDescription.KassenbuchungGutschrift GetWhereIdPosition(int id)
        {
            // Looks up by the booking position, not the credit note's own ID; only the first match
            // is returned, or null when there is none.
            var e = Tabelle.Get(string.Format("IdKassenbuchungPosition = {0}", id));
            if (!e.Any())
            {
                return null;
            }
            var ret = e[0];
            return ret;
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungGutschrift> GetOneOrAll(int id = 0)
        {
            // 0 means all records; any other id is a direct ID lookup.
            if (id != 0)
            {
                return Tabelle.GetId(id);
            }
            return Get();
        }
    }
}
