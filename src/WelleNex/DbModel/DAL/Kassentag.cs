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
    /// Data access for the RegKassentag table. Writes keep StaticTables.Kassentage in step with the
    /// database and run inside a lock.
    /// </summary>
    public static class Kassentag
    {
        private static readonly DalTableSicher<TableDescription.Kassentag> Tabelle =
            new DalTableSicher<TableDescription.Kassentag>("RegKassentag");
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
        public static ObservableCollection<TableDescription.Kassentag> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        ///#Summary: 
        ///Zähle die SatzMmenge
        public static int Count()
        {
            // Loads every row just to count them.
            return Tabelle.Get(null).Count();
        }

        ///#Summary: 
        ///Der erste Kassentag
        ///#CongressCopy: true
        public static TableDescription.Kassentag First()
        {
            var eintraege = Tabelle.Get(null);
            // First row in the order Get returns them, or null on an empty table.
            var ret = eintraege.Any() ? eintraege[0] : null;
            return ret;
        }

        ///#Summary: 
        ///Der letzte Kassentag
        ///#CongressCopy: true
        public static TableDescription.Kassentag Last()
        {
            var eintraege = Tabelle.Get(null);
            // Last row by index Count - 1. For example, 5 rows give index 4. Returns null on an
            // empty table.
            var ret = eintraege.Any() ? eintraege[eintraege.Count - 1] : null;
            return ret;
        }

        ///#Summary: 
        ///Lese die KassenbuchungTag
        public static ObservableCollection<TableDescription.Kassentag> Get()
        { return Tabelle.Get(null); }

        ///#Summary:
        ///Erhalte die Tabelle eines einzelnen oder aller Kassentage
        ///#Param: 
        ///Anweisung: zusätzliche Anweisung an die permanente Anweisung
        ///tab COMPANY.RegKassenKassentag kbkt WHERE KASSAID={0} AND SESSIONID={1}
        ///0: Kassentag.ErhalteDataTable("KASSAID=" + _selectedkassa.ID + " AND SESSIONID=" + _selectedkassentag.ID);
        ///1: Kassentag.ErhalteDataTable("KASSAID=" + MainViewModel.Selectedkasse.ID);
        ///#AutoNameWithTilde: Datatable
        ///#CongressCopy:true;
        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            return Tabelle.GetDataTable(anweisung);
        }

        ///#Summary: 
        ///Lese die KassenbuchungTag
        public static ObservableCollection<TableDescription.Kassentag> GetOneOrAll(int id = 0)
        {
            // 0 selects every row. Any other value goes to the ID lookup.
            return id != 0 ? Tabelle.GetId(id) : Get();
        }

        ///#Summary: 
        ///Update/Insert der Kassentag
        ///#CongressCopy: false
        public static int UpdateInsert(TableDescription.Kassentag element)
        {
            if (_lock == null) { _lock = new object(); }
            lock (_lock)
            {
                // Null input returns 0, the same value a failed save returns.
                if (element == null) return 0;
                TableDescription.Kassentag vorhanden = null;
                try
                {
                    // dupletten vermeiden
                    if (element.ID > 0)
                    {
                        // The cached entry is held so it can be restored if saving fails.
                        vorhanden = StaticTables.Kassentage.Collection.FirstOrDefault(x => x.ID == element.ID);
                        if (vorhanden != null)
                        {
                            StaticTables.Kassentage.Collection.Remove(vorhanden);
                            // neu aufsetzen wegen der listenelement.id!
                        }
                    }
                    // A new record is written once before hashing, because the hash must include
                    // the ID. The second write below then stores the hash and supplies the ID.
                    if (element.ID <= 0)
                        DalBase.SicherheitsUpdateInsert<TableDescription.Kassentag>(Tabelle.TabelleName, element, false);

                    //Hash erzeugen
                    element.Hash = Kassenaufgaben.GetHashFromProps(element);
                    //erst jetzt speichern. Hash darf nur mit Hash und ID gemacht werden!!!
                    element.ID = DalBase.SicherheitsUpdateInsert<TableDescription.Kassentag>(Tabelle.TabelleName, element, false);
                    // Re-adds the saved element in place of the removed entry, keeping one cache
                    // entry per ID.
                    StaticTables.Kassentage.Collection.Add(element);
                }
                catch (Exception ex)
                {
                    Logger.Warning("Kassentag Datenbankeintrag fehlgeschlagen: " + ex);
                    // Restores the old entry only when it is not already in the cache.
                    if (vorhanden != null && !StaticTables.Kassentage.Collection.Contains(vorhanden))
                        StaticTables.Kassentage.Collection.Add(vorhanden);
                    // Failures are logged and reported as 0 instead of being rethrown.
                    return 0;
                }
                return element.ID;
            }
        }
    }
}
