/*
 * Reads and writes VAT lines of cash bookings in the RegKassenbuchungMwst table through a shared
 * DalTableSicher and keeps StaticTables.KassenbuchungMwsteuern in step. Saving replaces the cached
 * copy by ID, stamps the current date, writes new records once, hashes, writes again and adds the
 * record to the cache. On failure it restores the old copy and rethrows.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.Model.Common;

namespace WelleNex.DbModel.DAL
{
    public static class KassenbuchungMwst
    {
        #region Fields

        private static readonly DalTableSicher<WelleNex.DbModel.TableDescription.KassenbuchungMwst> Tabelle = new DalTableSicher<WelleNex.DbModel.TableDescription.KassenbuchungMwst>("RegKassenbuchungMwst");

        #endregion

        #region Public Methods

        public static long Checksum()
        {
            return Tabelle.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungMwst> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        public static WelleNex.DbModel.TableDescription.KassenbuchungMwst First(int id)
        {
            var e = Tabelle.GetId(id);
            // First row with this ID, or null.
            var ret = e.Any() ? e[0] : null;
            return ret;
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungMwst> Get()
        {
            return Tabelle.Get();
        }

        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            return Tabelle.GetDataTable(anweisung);
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.KassenbuchungMwst> GetOneOrAll(int id = 0)
        {
            // A non-zero id selects one record; 0 loads all.
            if (id != 0)
            {
                return Tabelle.GetId(id);
            }
            return Get();
        }

        public static void UpdateInsert(WelleNex.DbModel.TableDescription.KassenbuchungMwst element )
        {
            // Cached copy taken out below, kept so the catch block can put it back.
            WelleNex.DbModel.TableDescription.KassenbuchungMwst entfernen = null;
            try
            {
                if (element.ID > 0)
                {
                    entfernen = StaticTables.KassenbuchungMwsteuern.Collection.FirstOrDefault(x => x.ID == element.ID);
                    if (entfernen != null)
                    {
                        StaticTables.KassenbuchungMwsteuern.Collection.Remove(entfernen);
                    }
                }

                // Unlike Kassenbuchung there is no flag: the date is always set to now.
                element.Datum = DateTime.Now;
                if (element.ID <= 0)
                {
                    // New records get a first write before hashing; its returned ID is not kept,
                    // the second write's is.
                    DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                }

                // The hash is computed after the date is set.
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                element.ID = DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                StaticTables.KassenbuchungMwsteuern.Collection.Add(element);
            }
            catch (Exception e)
            {
                Logger.Warning("KassenbuchungMwst Datenbankeintrag fehlgeschlagen: " + e);
                // The old cached copy is restored only if it is not already there, so it is not
                // added twice.
                if (entfernen != null && !StaticTables.KassenbuchungMwsteuern.Collection.Contains(entfernen))
                {
                    StaticTables.KassenbuchungMwsteuern.Collection.Add(entfernen);
                }
                // The exception still reaches the caller after logging and the cache repair.
                throw;
            }
        }

        #endregion
    }
}
