/*
 * Defines the list-entry record (section, sort index, value, colour, account) that WPF views bind
 * to. Most setters raise a change notification only when the value really changes. The colour is
 * stored as a hex string and offered to the UI as a WPF Color through a second property. Setting
 * that Color saves the entry through the data layer straight away and then reloads the shared list
 * cache. Refresh copies the stored state back onto this instance by reflection, and RefreshAll
 * reloads the whole cached list.
 */
namespace WelleNex.DbModel.TableDescription
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Media;
    using DAL;

    #pragma warning disable 0169, 0693

    [Serializable]
    public class List : DbModelBase, ICloneable
    {
        private string _section;
        private string _sortIndex;
        private string _val;
        private string _farbe;
        private string _buchhaltungskonto;

        [DisplayName("SortIndex")]
        public string SortIndex
        {
            get { return _sortIndex; }
            set
            {
                if (_sortIndex != value)
                {
                    _sortIndex = value;
                    OnPropertyChanged("SortIndex");
                }
            }
        }

        [DisplayName("Section")]
        public string Section
        {
            get { return _section; }
            set
            {
                if (_section != value)
                {
                    _section = value;
                    OnPropertyChanged("Section");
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

        [DisplayName("Farbe")]
        public string Farbe
        {
            get { return _farbe; }
            set
            {
                if (value == _farbe)
                    return;
                _farbe = value;
                OnPropertyChanged("Farbe");
            }
        }

        /// <summary>
        /// The Color view of the stored hex string; no separate field backs it.
        /// </summary>
        public Color Farbwahl
        {
            get { return HexZuFarbe(_farbe); }
            set
            {
                // Writes the backing field directly, so only "Farbwahl" is announced and the
                // "Farbe" notification is not raised.
                _farbe = FarbeZuHex(value);
                // Saves the entry at once, before any notification, so picking a colour in the UI
                // takes effect without a separate save step.
                DAL.List.UpdateInsertDelete(this);
                OnPropertyChanged("Farbwahl");
                // Reloads the cached lists so that other views pick up the new colour.
                StaticTables.Lists.Refresh(RefreshArt.Standard);
            }
        }

        private Color HexZuFarbe(string hex)
        {
            // An empty or null string maps to Transparent, so an entry without a colour draws as
            // invisible rather than failing.
            if (string.IsNullOrEmpty(hex))
                return Colors.Transparent;
            object farbe = ColorConverter.ConvertFromString(hex);
            if (farbe != null)
                return (Color)farbe;
            return Colors.Transparent;
        }

        /// <summary>
        /// Builds #AARRGGBB with alpha first; for example A=255, R=255, G=0, B=128 gives
        /// "#FFFF0080", which HexZuFarbe reads back as the same colour.
        /// </summary>
        private string FarbeZuHex(Color farbe) { return "#" + farbe.A.ToString("X2") + farbe.R.ToString("X2") + farbe.G.ToString("X2") + farbe.B.ToString("X2"); }

        [DisplayName("Buchhaltungskonto")]
        public string Buchhaltungskonto
        {
            get { return _buchhaltungskonto; }
            set
            {
                if (value == _buchhaltungskonto)
                    return;
                _buchhaltungskonto = value;
                OnPropertyChanged("Buchhaltungskonto");
            }
        }

        public KassenbuchKasse Kassenbuch { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the same Kassenbuch object as the
        /// original.
        /// </summary>
        public object Clone() { return MemberwiseClone(); }

        public override bool RefreshAll() { return StaticTables.Lists.Refresh(RefreshArt.Standard); }

        public void CHECK() {}

        /// <summary>
        /// If no row has this ID, it returns false and leaves the instance unchanged.
        /// </summary>
        public override bool Refresh()
        {
            List one = DAL.List.GetOne(ID);
            if (one != null)
            {
                // Only readable and writable properties whose types the data layer supports are
                // copied, so setter-less and unsupported members keep their current values.
                var properties = one.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var prop in properties)
                {
                    // Goes through the property setters, so each changed value raises its own
                    // notification to bound views.
                    prop.SetValue(this, prop.GetValue(one));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Val is the display text, for example in combo boxes that show list entries.
        /// </summary>
        public override string ToString() { return Val; }
    }
}
