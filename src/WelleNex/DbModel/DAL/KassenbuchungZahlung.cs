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
    /// Data access for the RegKassenbuchungZahlung table. Writes also keep
    /// StaticTables.KassenbuchungZahlungen in step with the database.
    /// </summary>
    public static class KassenbuchungZahlung
    {
        private static readonly DalTableSicher<TableDescription.KassenbuchungZahlung> Tabelle =
            new DalTableSicher<TableDescription.KassenbuchungZahlung>("RegKassenbuchungZahlung");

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
        public static ObservableCollection<TableDescription.KassenbuchungZahlung> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        ///#Summary: 
        ///Der erste Zahlungssatz
        ///#CongressCopy: true
        public static TableDescription.KassenbuchungZahlung First(int id)
        {
            var eintraege = Tabelle.GetId(id);
            // Null when no row has this ID.
            var ret = eintraege.Any() ? eintraege[0] : null;
            return ret;
        }

        ///#Summary: 
        ///Alle Sätze
        public static ObservableCollection<TableDescription.KassenbuchungZahlung> Get()
        { return Tabelle.Get(null); }

        ///#Summary:
        ///Erhalte die Tabelle einer einzelnen oder aller Kassenbuchungszahlungen
        ///#Param: 
        ///Anweisung: zusätzliche Anweisung an die permanente Anweisung
        ///tab COMPANY.RegKassenbuchungZahlung kbkz WHERE KASSAID={0} AND SESSIONID={1}
        ///0: KassenbuchungZahlung.ErhalteDataTable("KASSAID=" + _selectedkassa.ID + " AND SESSIONID=" + _selectedkassentag.ID);
        ///1: KassenbuchungZahlung.ErhalteDataTable("KASSAID=" + MainViewModel.Selectedkasse.ID);
        ///#AutoNameWithTilde: Datatable
        ///#CongressCopy:true;
        public static DataTable ErhalteDataTable(string anweisung = null)
        {
            // The condition is passed as text and added to the fixed one. For example, "KASSAID=3
            // AND SESSIONID=7" limits the rows to one till and one session.
            return Tabelle.GetDataTable(anweisung);
        }

        ///#Summary: 
        ///Lese einen Satz nach ID oder alle (ID=0)
        ///#CongressCopy: false
        public static ObservableCollection<TableDescription.KassenbuchungZahlung> GetOneOrAll(int id = 0)
        {
            // 0 selects every row. Any other value goes to the ID lookup.
            return id != 0 ? Tabelle.GetId(id) : Get();
        }

        ///#Summary: 
        ///Update/Insert der KassenbuchungZahlung
        ///#CongressCopy: false
        public static void UpdateInsert(TableDescription.KassenbuchungZahlung element, DateTime? migdat = null)
        {
            try
            {
                // dupletten vermeiden
                if (element.ID > 0)
                {
                    // Drops the cached entry with this ID, so the saved element can be added once
                    // below.
                    var vorhanden = StaticTables.KassenbuchungZahlungen.Collection.FirstOrDefault(x => x.ID == element.ID);
                    if (vorhanden != null)
                    {
                        StaticTables.KassenbuchungZahlungen.Collection.Remove(vorhanden);
                        // neu aufsetzen wegen der listenelement.id!
                    }
                }
                // When migdat is given, it replaces the current time; null gives DateTime.Now. The
                // date is set before the hash so it is covered by it.
                element.Datum = migdat ?? DateTime.Now;
                // A new record is written once before hashing, because the hash must include the
                // ID.
                if (element.ID <= 0)
                    DalBase.SicherheitsUpdateInsert<TableDescription.KassenbuchungZahlung>(Tabelle.TabelleName, element, false);

                //Hash erzeugen
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                //erst jetzt speichern. Hash darf nur mit Hash und ID gemacht werden!!!
                element.ID = DalBase.SicherheitsUpdateInsert<TableDescription.KassenbuchungZahlung>(Tabelle.TabelleName, element, false);
                // The ID from the final save is on the element before it is cached.
                StaticTables.KassenbuchungZahlungen.Collection.Add(element);
            }
            catch (Exception ex)
            {
                Logger.Warning("KassenbuchungPosition Datenbankeintrag fehlgeschlagen: " + ex);
                // Logged and rethrown; the caller sees the failure.
                throw;
            }
        }
    }
}
