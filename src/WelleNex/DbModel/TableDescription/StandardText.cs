/*
 * Maps a standard text row (category, key and text value), with change notifications on each
 * setter, and looks up the default text for a document type and text kind in the cached
 * StandardTexts table. Refresh reloads one row by ID through the data layer and copies its
 * database-typed properties into this instance. RefreshAll reloads the whole cached table instead.
 */
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    using System;
    using System.Linq;
    using WelleNex.DbModel.DAL;
    using WelleNex.DbModel.TableDescription;
    using System.Reflection;
    [Serializable]
    public class StandardText : DbModelBase, ICloneable
    {
        /// <summary>
        /// Art eines Standardtexts eines Dokuments; ihr Name steht in der Spalte Category.
        /// </summary>
        public enum StandardTextType
        {
            /// <summary>Zahlungsbedingungen</summary>
            PayCondition,
            /// <summary>Extratext</summary>
            ExtraText,
            /// <summary>Vortext</summary>
            ShortText,
            /// <summary>Schlusstext</summary>
            EndText
        }

        #region private fields

        private string _category;

        private string _key;

        private string _val;
        #endregion

        #region properties
        [DisplayName("Category")]
        public string Category
        {
            get { return _category; }
            set
            {
                if (_category != value)
                {
                    _category = value;
                    OnPropertyChanged("Category");
                }
            }
        }

        [DisplayName("Key")]
        public string Key
        {
            get { return _key; }
            set
            {
                if (_key != value)
                {
                    _key = value;
                    OnPropertyChanged("Key");
                }
            }
        }

        [DisplayName("Val")]
        public string Val
        {
            get { return _val; }
            set
            {
                if (_val != value)
                {
                    _val = value;
                    OnPropertyChanged("Val");
                }
            }
        }

        /// <summary>
        /// Der Text (Spalte Val). Nur lesbar, damit das DAL keine eigene Spalte daraus macht.
        /// </summary>
        public string Value
        {
            get { return Val; }
        }
        #endregion

        /// <summary>
        /// Liefert den Standardtext einer Art für einen Dokumenttyp:
        /// Category ist der Name der Art (z.B. "PayCondition"), Key der Klassenname des Dokumenttyps (z.B. "DokumentRechnung").
        /// Gibt es mehrere solche Zeilen, gilt die zuletzt angelegte (höchste ID). Ohne Eintrag null.
        /// </summary>
        public static StandardText GetDefaultStandardText(Type dokumentTyp, StandardTextType art)
        {
            if (dokumentTyp == null)
            {
                return null;
            }

            // The enum member name is the Category value: for example, PayCondition gives
            // "PayCondition".
            var kategorie = art.ToString();

            // Null entries in the cache are skipped, and category and key compare
            // case-insensitively, so a row with Key "dokumentrechnung" still matches
            // typeof(DokumentRechnung).
            return StaticTables.StandartTexts.Collection
                .Where(text => text != null
                               && string.Equals(text.Category, kategorie, StringComparison.OrdinalIgnoreCase)
                               && string.Equals(text.Key, dokumentTyp.Name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(text => text.ID)
                .LastOrDefault();
        }

        /// <summary>
        /// Shallow copy: reference-typed fields, including any inherited from DbModelBase, point to
        /// the same objects as in the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Reloads this row by its own ID. When the data layer finds no row, it returns false and
        /// leaves the instance unchanged.
        /// </summary>
        public override bool Refresh()
        {
            var newest = WelleNex.DbModel.DAL.StandardText.GetOne(this.ID);

            if (newest != null)
            {
                // Only readable and writable properties whose type the data layer can store are
                // copied, so read-only properties such as Value are skipped.
                var propertysList = newest.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var property in propertysList)
                {
                    // Writing through the setters raises a change notification for each value that
                    // differs from the current one.
                    property.SetValue(this, property.GetValue(newest));
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reloads the entire cached StandardTexts table in standard refresh mode, not just this
        /// row.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.StandartTexts.Refresh(RefreshArt.Standard);
        }



        public void CHECK()
        {

        }
    }
}
