/*
 * Reads and writes cash movements in the RegKassenbewegung table through a shared DalTableSicher,
 * and keeps the in-memory StaticTables.Kassenbewegungen in line with each save. A save replaces
 * any cached copy with the same ID, can stamp the current date, assigns a receipt number when none
 * is set, hashes the record, writes it and adds it to the cache. Receipt numbers come from the
 * cash register's NaechsteBelegNummer or, if that is empty, from the last numbered movement of the
 * same register, and the register's counter is advanced and saved each time.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Model.Common;

namespace WelleNex.DbModel.DAL
{
    public static class Kassenbewegung
    {
        #region Fields

        /// <summary>
        /// The table name differs from the class name; writes use its TabelleName.
        /// </summary>
        private static readonly DalTableSicher<WelleNex.DbModel.TableDescription.Kassenbewegung> Tabelle = new DalTableSicher<WelleNex.DbModel.TableDescription.Kassenbewegung>("RegKassenbewegung");

        #endregion

        #region Public Methods

        public static long Checksum()
        {
            return Tabelle.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.Kassenbewegung> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        public static WelleNex.DbModel.TableDescription.Kassenbewegung First(int id)
        {
            var e = Tabelle.GetId(id);
            // GetId returns a collection; its first entry or null is returned.
            var ret = e.Any() ? e[0] : null;
            return ret;
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.Kassenbewegung> Get()
        {
            return Tabelle.Get();
        }

        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            return Tabelle.GetDataTable(anweisung);
        }

        /// <summary>
        /// Liste aller Kassenbewegungen oder alle Positionen einer Kassenbewegung. <br />
        /// Letzteres wenn Argument id und id > 0
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Liste der Kassenbewegungen oder aller Positionen einer Kassenbewegung</returns>
        public static ObservableCollection<WelleNex.DbModel.TableDescription.Kassenbewegung> GetOneOrAll(int id = 0)
        {
            // Any non-zero id, negative ones included, is looked up by ID; only 0 means all rows.
            if (id != 0)
            {
                return Tabelle.GetId(id);
            }
            return Get();
        }

        /// <summary>
        /// Nächste Nummer zum Speichern holen.
        /// Entweder aus Kassenkassa oder hochzählen von letzter Bewegung mit gleicher IdKassenkassa
        /// </summary>
        /// <param name="kassaid"></param>
        /// <returns></returns>
        private static string NaechstenummerHochzaehlen(int kassaid)
        {
            var kassa = Kassenkassa.First(kassaid);
            if (kassa == null)
            {
                // Unknown register: an empty number is returned and no counter is saved.
                return string.Empty;
            }
            var ret = string.Empty;
            if (string.IsNullOrEmpty(kassa.NaechsteBelegNummer))
            {
                var all = GetOneOrAll();
                // Scans all movements and takes the last one in collection order for this register
                // that already has a number.
                var last = all.LastOrDefault(x => x.IdKassenkassa == kassaid && !string.IsNullOrEmpty(x.Belegnummer));
                // With no such movement the sequence starts at "1".
                ret = last == null ? "1" : new Hochzaehlen(last.Belegnummer).Increment();
            }
            else
            {
                ret = kassa.NaechsteBelegNummer;
            }

            // The counter stored is one Increment step past the number handed out, so the next
            // call gets the following number.
            var hz = new Hochzaehlen(ret);
            hz.Increment();
            kassa.NaechsteBelegNummer = hz.SourceString;
            Kassenkassa.UpdateInsert(kassa, false);

            return ret;
        }

        /// <summary>
        /// Datensatz auf Platte sichern und auch im Gedächtnis ablegen
        /// </summary>
        /// <param name="element"></param>
        /// <param name="datumsupdate">Datum soll auf aktuelles Datum gesetzt werden</param>
        /// <returns></returns>
        public static int UpdateInsert(WelleNex.DbModel.TableDescription.Kassenbewegung element,bool datumsupdate)
        {
            // Holds the cached copy taken out below so it can be put back if the save fails.
            WelleNex.DbModel.TableDescription.Kassenbewegung entfernen = null;
            try
            {
                if (element.ID > 0)
                {
                    entfernen = StaticTables.Kassenbewegungen.Collection.FirstOrDefault(x => x.ID == element.ID);
                    if (entfernen != null)
                    {
                        StaticTables.Kassenbewegungen.Collection.Remove(entfernen);
                    }
                }

                if (datumsupdate)
                {
                    element.Datum = DateTime.Now;
                }

                if (element.ID <= 0)
                {
                    // New records are written once before the receipt number and hash are set.
                    DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                }

                if (string.IsNullOrEmpty(element.Belegnummer))
                {
                    // An existing receipt number is kept; only an empty one draws a new number,
                    // which also advances the register's counter.
                    element.Belegnummer = NaechstenummerHochzaehlen(element.IdKassenkassa);
                }

                // The hash is taken after Datum and Belegnummer are final for this save.
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                element.ID = DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                StaticTables.Kassenbewegungen.Collection.Add(element);
                return element.ID;
            }
            catch (Exception e)
            {
                // Failures are logged, not rethrown: the cached copy is restored if missing and 0
                // is returned.
                Logger.Warning("Kassenbewegung Datenbankeintrag fehlgeschlagen: " + e);
                if (entfernen != null && !StaticTables.Kassenbewegungen.Collection.Contains(entfernen))
                {
                    StaticTables.Kassenbewegungen.Collection.Add(entfernen);
                }
            }
            return 0;
        }

        #endregion
    }
}
