/*
 * Reads and writes cash bookings in the RegKassenbuchung table through a shared DalTableSicher and
 * mirrors each successful save in StaticTables.Kassenbuchungen. Saving replaces the cached copy,
 * can set the date, and writes new records first to obtain an ID. It then moves a booking out of
 * the Erstellt status, hashes it and writes it again.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using WelleNex.DbModel.TableDescription;
using WelleNex.Model.Common;

namespace WelleNex.DbModel.DAL
{
    public static class Kassenbuchung
    {
        #region Fields

        private static readonly DalTableSicher<WelleNex.DbModel.TableDescription.Kassenbuchung> Tabelle = new DalTableSicher<WelleNex.DbModel.TableDescription.Kassenbuchung>("RegKassenbuchung");

        #endregion

        #region Public Methods

        public static long Checksum()
        {
            return Tabelle.Checksum();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.Kassenbuchung> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        public static WelleNex.DbModel.TableDescription.Kassenbuchung First(int id)
        {
            var e = Tabelle.GetId(id);
            // Null when no booking has this ID, otherwise the first match.
            var ret = e.Any() ? e[0] : null;
            return ret;
        }

        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            return Tabelle.GetDataTable(anweisung);
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.Kassenbuchung> Get()
        {
            return Tabelle.Get();
        }

        public static ObservableCollection<WelleNex.DbModel.TableDescription.Kassenbuchung> GetOneOrAll(int id = 0)
        {
            // id 0 returns all bookings; any other value looks up that ID.
            if (id != 0)
            {
                return Tabelle.GetId(id);
            }
            return Get();
        }

        /// <summary>
        /// Datensatz auf Platte sichern und auch im Gedächtnis ablegen
        /// </summary>
        /// <param name="element"></param>
        /// <param name="datumsupdate">Datum soll auf aktuelles Datum gesetzt werden</param>
        /// <returns></returns>
        public static int UpdateInsert(WelleNex.DbModel.TableDescription.Kassenbuchung element, bool datumsupdate)
        {
            // Cached copy removed below; restored in the catch block if the save fails.
            WelleNex.DbModel.TableDescription.Kassenbuchung entfernen = null;
            try
            {
                if (element.ID > 0)
                {
                    entfernen = StaticTables.Kassenbuchungen.Collection.FirstOrDefault(x => x.ID == element.ID);
                    if (entfernen != null)
                    {
                        StaticTables.Kassenbuchungen.Collection.Remove(entfernen);
                    }
                }

                if (datumsupdate)
                {
                    element.Datum = DateTime.Now;
                }

                if (element.ID <= 0)
                {
                    // The ID from this first write is stored on the element, so the element
                    // carries it into the status change, the hash and the second write.
                    element.ID = DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                }
                
                // Only Erstellt is changed: a Gutschrift booking becomes WartetAufGutschrift and
                // any other type becomes Geschlossen; bookings already in another status keep it.
                if (element.BuchungStatus == RegKasseStatus.Erstellt)
                {
                    element.BuchungStatus = element.BuchungTyp.Equals(RegKasseTyp.Gutschrift)
                        ? RegKasseStatus.WartetAufGutschrift
                        : RegKasseStatus.Geschlossen;
                }

                // The hash is computed after the ID, date and status are set.
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                element.ID = DalBase.SicherheitsUpdateInsert(Tabelle.TabelleName, element);
                // Added at the end of the cache whether the save was an insert or an update.
                StaticTables.Kassenbuchungen.Collection.Add(element);
                return element.ID;
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; callers see 0 instead of an exception.
                Logger.Warning("Kassenbuchung Datenbankeintrag fehlgeschlagen: " + e);
                if (entfernen != null && !StaticTables.Kassenbuchungen.Collection.Contains(entfernen))
                {
                    StaticTables.Kassenbuchungen.Collection.Add(entfernen);
                }
            }
            return 0;
        }

        #endregion
    }
}
