using Form = System.Windows.Forms;
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using WelleNex.Model.Common;

// ReSharper disable CheckNamespace

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access for the RegKassenjournal table. Unlike the other Kassen tables here, saving
    /// touches no StaticTables cache.
    /// </summary>
    public static class Kassenjournal
    {
        private static readonly DalTableSicher<TableDescription.Kassenjournal> Tabelle =
            new DalTableSicher<TableDescription.Kassenjournal>("RegKassenjournal");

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
        public static ObservableCollection<TableDescription.Kassenjournal> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        ///#Summary: 
        ///Der erste Journalsatz
        ///#CongressCopy: true
        public static TableDescription.Kassenjournal First()
        {
            var eintraege = Tabelle.Get(null);
            // Takes the first row in the order Get returns them, or null on an empty table.
            var ret = eintraege.Any() ? eintraege.FirstOrDefault() : null;
            return ret;
        }

        ///#Summary: 
        ///Der letzte Journalsatz
        ///#CongressCopy: true
        public static TableDescription.Kassenjournal Last()
        {
            var eintraege = Tabelle.Get(null);
            // Takes the last row in the same order as First, or null on an empty table.
            var ret = eintraege.Any() ? eintraege.LastOrDefault() : null;
            return ret;
        }

        ///#Summary:
        ///Erhalte die Tabelle eines einzelnen oder aller Kassenjournalsätze
        ///#Param: 
        ///Anweisung: zusätzliche Anweisung an die permanente Anweisung
        ///tab COMPANY.RegKassenjournal kbkp WHERE KASSAID={0} AND SESSIONID={1}
        ///0: Kassenjournal.ErhalteDataTable("KASSAID=" + _selectedkassa.ID + " AND SESSIONID=" + _selectedkassentag.ID);
        ///1: Kassenjournal.ErhalteDataTable("KASSAID=" + MainViewModel.Selectedkasse.ID);
        ///#AutoNameWithTilde: Datatable
        ///#CongressCopy:true;
        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            // The condition is added as text to the fixed one, built by the caller as in the
            // examples above.
            return Tabelle.GetDataTable(anweisung);
        }

        ///#Summary: 
        ///Alle Sätze
        public static ObservableCollection<TableDescription.Kassenjournal> Get()
        { return Tabelle.Get(null); }

        ///#Summary: 
        ///Lese einen Satz nach ID oder alle (ID=0)
        ///#CongressCopy: false
        public static ObservableCollection<TableDescription.Kassenjournal> GetOneOrAll(int id = 0)
        {
            // 0 selects every row. Any other value goes to the ID lookup.
            return id != 0 ? Tabelle.GetId(id) : Get();
        }

        ///#Summary: 
        ///Update/Insert vom Kassenjournal
        ///#CongressCopy: false
        public static void UpdateInsert(TableDescription.Kassenjournal element)
        {
            try
            {
                // The timestamp is set before hashing so the hash covers it.
                element.Datum = DateTime.Now;

                // A new journal entry is written once before hashing, because the hash must
                // include the ID.
                if (element.ID <= 0)
                    DalBase.SicherheitsUpdateInsert<TableDescription.Kassenjournal>(Tabelle.TabelleName, element, false);

                //Hash erzeugen
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                //erst jetzt speichern. Hash darf nur mit Hash und ID gemacht werden!!!
                DalBase.SicherheitsUpdateInsert<TableDescription.Kassenjournal>(Tabelle.TabelleName, element, false);
            }
            catch (Exception ex)
            {
                // Failures are only logged, not rethrown. The caller gets no sign that the entry
                // was not written.
                Logger.Warning("Kassenjournal Datenbankeintrag fehlgeschlagen: " + ex);
            }
        }
    }
}
