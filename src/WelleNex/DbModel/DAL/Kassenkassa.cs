using Form = System.Windows.Forms;
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using WelleNex.Model.Common;
// ReSharper disable CheckNamespace

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access for the RegKassenkassa table. Writes keep StaticTables.Kassenkassen in step with
    /// the database and run inside a lock.
    /// </summary>
    public static class Kassenkassa
    {
        private static readonly DalTableSicher<TableDescription.Kassenkassa> Tabelle =
            new DalTableSicher<TableDescription.Kassenkassa>("RegKassenkassa");

        private static object _lock;

        ///#Summary: 
        ///Prüfsumme
        ///#CongressCopy: true
        public static long Checksum()
        {
            return Tabelle.Checksum();
        }

        ///#Summary: 
        ///Lese alle Sätze mit einer höheren ID
        ///#CongressCopy: false
        public static ObservableCollection<TableDescription.Kassenkassa> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        ///#Summary: 
        ///Die Kassa mit der angegebenen ID
        ///#CongressCopy: true
        public static TableDescription.Kassenkassa First(int id)
        {
            var eintraege = Tabelle.Get(null);
            // Loads all rows and searches them in memory. Returns null when no row has this ID.
            var ret = eintraege.FirstOrDefault(x => x.ID == id);
            return ret;
        }

        ///#Summary: 
        ///Die erste Kassa
        ///#CongressCopy: true
        public static TableDescription.Kassenkassa First()
        {
            var eintraege = Tabelle.Get(null);
            // First row in the order Get returns them, or null on an empty table.
            var ret = (eintraege.Any() ? eintraege[0] : null);
            return ret;
        }

        ///#Summary: 
        ///Alle Sätze
        public static ObservableCollection<TableDescription.Kassenkassa> Get()
        { return Tabelle.Get(null); }

        ///#Summary:
        ///Erhalte die Tabelle einer einzelnen oder aller Kassen
        ///#Param: 
        ///Anweisung: zusätzliche Anweisung an die permanente Anweisung
        ///tab COMPANY.RegKassenkassa kbkz WHERE KASSAID={0} AND SESSIONID={1}
        ///0: Kassenkassa.ErhalteDataTable("KASSAID=" + _selectedkassa.ID + " AND SESSIONID=" + _selectedkassentag.ID);
        ///1: Kassenkassa.ErhalteDataTable("KASSAID=" + MainViewModel.Selectedkasse.ID);
        ///#AutoNameWithTilde: Datatable
        ///#CongressCopy:true;
        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            return Tabelle.GetDataTable(anweisung);
        }

        ///#Summary: 
        ///Lese einen Satz nach ID oder alle (ID=0)
        ///#CongressCopy: false
        public static ObservableCollection<TableDescription.Kassenkassa> GetOneOrAll(int id = 0)
        {
            return id != 0 ? Tabelle.GetId(id) : Get();
        }

        ///#Summary: 
        ///Update/Insert der Kassenkasse
        ///#CongressCopy: false
        public static int UpdateInsert(TableDescription.Kassenkassa element, bool loeschen = false)
        {
            if (_lock == null) { _lock = new object(); }
            lock (_lock)
            {
                // Null input returns 0, the same value as a failed save, so callers treat 0 as
                // "not saved".
                if (element == null) return 0;
                TableDescription.Kassenkassa vorhanden = null;
                try
                {
                    // dupletten vermeiden
                    if (element.ID > 0)
                    {
                        // The cached entry is kept so it can be restored if the save fails.
                        vorhanden = StaticTables.Kassenkassen.Collection.FirstOrDefault(x => x.ID == element.ID);
                        if (vorhanden != null)
                        {
                            StaticTables.Kassenkassen.Collection.Remove(vorhanden);
                            // neu aufsetzen wegen der listenelement.id!
                        }
                    }
                    // Set before hashing so the timestamp is covered by the hash.
                    element.Datum = DateTime.Now;
                    // loeschen only sets IstGeloescht. The row stays, and it is saved and cached
                    // like any other update.
                    if (loeschen) element.IstGeloescht = true;  // nicht löschen!

                    // A new record is written once before hashing, because the hash must include
                    // the ID.
                    if (element.ID <= 0)
                        DalBase.SicherheitsUpdateInsert<TableDescription.Kassenkassa>(Tabelle.TabelleName, element, false);

                    //Hash erzeugen
                    element.Hash = Kassenaufgaben.GetHashFromProps(element);
                    //erst jetzt speichern. Hash darf nur mit Hash und ID gemacht werden!!!
                    DalBase.SicherheitsUpdateInsert<TableDescription.Kassenkassa>(Tabelle.TabelleName, element, false);
                    // Replaces the entry removed above, leaving one cache entry per ID.
                    StaticTables.Kassenkassen.Collection.Add(element);
                }
                catch (Exception ex)
                {
                    Logger.Warning("Kassenkassa Datenbankeintrag fehlgeschlagen: " + ex);
                    // Puts the old entry back only if it is missing, so a failed save does not
                    // lose it from the cache.
                    if (vorhanden != null && !StaticTables.Kassenkassen.Collection.Contains(vorhanden))
                        StaticTables.Kassenkassen.Collection.Add(vorhanden);
                    // Failures are not rethrown; 0 signals them.
                    return 0;
                }
                return element.ID;
            }
        }
    }
}
