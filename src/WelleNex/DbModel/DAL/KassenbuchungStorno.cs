using Form = System.Windows.Forms;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using WelleNex.Model.Common;

// ReSharper disable CheckNamespace

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Data access for the RegKassenbuchungStorno table. Writes also keep
    /// StaticTables.KassenbuchungStornos in step with the database.
    /// </summary>
    public static class KassenbuchungStorno
    {
        private static readonly DalTableSicher<TableDescription.KassenbuchungStorno> Tabelle =
            new DalTableSicher<TableDescription.KassenbuchungStorno>("RegKassenbuchungStorno");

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
        public static ObservableCollection<TableDescription.KassenbuchungStorno> GetHigherIdThen(int id)
        {
            return Tabelle.GetIdHigherThan(id);
        }

        ///#Summary: 
        ///Der erste Stornosatz
        ///#CongressCopy: true
        public static TableDescription.KassenbuchungStorno First(int id)
        {
            var eintraege = Tabelle.GetId(id);
            // Null when no row has this ID.
            var ret = eintraege.Any() ? eintraege[0] : null;
            return ret;
        }

        ///#Summary: 
        ///Alle Sätze
        public static ObservableCollection<TableDescription.KassenbuchungStorno> Get()
        { return Tabelle.Get(null); }

        ///#Summary: 
        ///Lese einen Satz nach ID oder alle (ID=0)
        ///#CongressCopy: false
        public static ObservableCollection<TableDescription.KassenbuchungStorno> GetOneOrAll(int id = 0)
        {
            // 0 selects every row. Any other value goes to the ID lookup.
            return id != 0 ? Tabelle.GetId(id) : Get();
        }

        ///#Summary: 
        ///Update/Insert vom KassenbuchungStorno
        ///#CongressCopy: true
        public static void UpdateInsert(TableDescription.KassenbuchungStorno element)
        {
            TableDescription.KassenbuchungStorno vorhanden = null;
            try
            {
                // dupletten vermeiden
                if (element.ID > 0)
                {
                    // The matching cached entry is held in a variable so it can be put back if
                    // saving fails.
                    vorhanden = StaticTables.KassenbuchungStornos.Collection.FirstOrDefault(x => x.ID == element.ID);
                    if (vorhanden != null)
                    {
                        StaticTables.KassenbuchungStornos.Collection.Remove(vorhanden);
                        // neu aufsetzen wegen der listenelement.id!
                    }
                }
                // Set before hashing so the timestamp is part of the hash.
                element.Datum = DateTime.Now;
                // A new record is written once before hashing, because the hash must include the
                // ID.
                if (element.ID <= 0)
                    DalBase.SicherheitsUpdateInsert<TableDescription.KassenbuchungStorno>(Tabelle.TabelleName, element, false);

                //Hash erzeugen
                element.Hash = Kassenaufgaben.GetHashFromProps(element);
                //erst jetzt speichern. Hash darf nur mit Hash und ID gemacht werden!!!
                DalBase.SicherheitsUpdateInsert<TableDescription.KassenbuchungStorno>(Tabelle.TabelleName, element, false);
                StaticTables.KassenbuchungStornos.Collection.Add(element);
            }
            catch (Exception ex)
            {
                Logger.Warning("KassenbuchungPosition Datenbankeintrag fehlgeschlagen: " + ex);
                // The removed entry is put back only if it is not already present, so the cache
                // keeps one entry for this ID. The exception is then rethrown.
                if (vorhanden != null && !StaticTables.KassenbuchungStornos.Collection.Contains(vorhanden))
                    StaticTables.KassenbuchungStornos.Collection.Add(vorhanden);
                throw;
            }
        }
    }
}
