/*
 * Reads and writes one setting, identified by section and key, either in the user's Ini file or in
 * the cached Setting table, and supplies a default when nothing is stored. Database values come
 * from the StaticTables cache rather than from a query on each read. Changes made by other
 * workstations therefore appear only after that cache is refreshed.
 */
using System.Linq;
using WelleNex.DbModel;
using WelleNex.FileUtility;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Eine Einstellung, gespeichert in der Ini-Datei des Benutzers (dieser Arbeitsplatz) oder in der Tabelle
    /// Setting der Datenbank (für alle Arbeitsplätze der Firma), jeweils nach Abschnitt und Schlüssel.
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// One lock shared by all instances, since every Ini setting reads and writes the same
        /// file. It serialises access only within this process.
        /// </summary>
        private static readonly object IniSperre = new object();

        public enum Source
        {
            IniFile,
            Datenbank
        }

        public enum ValueType
        {
            /// <summary>Text, leer wenn nicht gesetzt.</summary>
            String,
            /// <summary>Zahl als Text ("0"/"1" für Schalter), "0" wenn nicht gesetzt.</summary>
            StringInt
        }

        private readonly string _region;
        private readonly string _key;
        private readonly Source _source;
        private readonly ValueType _valueType;

        public Setting(string region, string key, Source source, ValueType valueType)
        {
            _region = region;
            _key = key;
            _source = source;
            _valueType = valueType;
        }

        public string Value
        {
            get
            {
                var wert = _source == Source.IniFile ? IniLesen() : DatenbankZeile()?.Val;
                // Only null gets the default; an empty string from either store is returned as is.
                // For example, an empty database value of a StringInt setting reads as "" and not
                // "0".
                if (wert != null) return wert;
                return _valueType == ValueType.StringInt ? "0" : string.Empty;
            }
            set
            {
                if (_source == Source.IniFile)
                {
                    IniSchreiben(value);
                    return;
                }
                var zeile = DatenbankZeile() ?? new DbModel.TableDescription.Setting { Section = _region, Key = _key };
                // Decided before writing, so the row is added to the cache only when it was not
                // found there, and never twice.
                var neu = zeile.ID <= 0;
                zeile.Val = value;
                DbModel.DAL.Setting.UpdateInsertDelete(zeile);
                if (neu)
                {
                    StaticTables.Settings.Collection.Add(zeile);
                }
            }
        }

        private DbModel.TableDescription.Setting DatenbankZeile()
        {
            return StaticTables.Settings.Collection.FirstOrDefault(x => x.Section == _region && x.Key == _key);
        }

        private string IniLesen()
        {
            lock (IniSperre)
            {
                return new IniReader(Paths.EinstellungenDatei.AbsoluterPfadIntern).GetSetting(_region, _key);
            }
        }

        private void IniSchreiben(string wert)
        {
            lock (IniSperre)
            {
                var ini = new IniReader(Paths.EinstellungenDatei.AbsoluterPfadIntern);
                ini.AddSetting(_region, _key, wert);
                ini.SaveSettings();
            }
        }
    }
}
