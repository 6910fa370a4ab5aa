/*
 * Holds one setting as a Section, Key and Val string triple with change notification. It can be
 * reloaded in place from DAL.Setting by ID, or by reloading the whole StaticTables.Settings table.
 */
using System;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Setting : DbModelBase, ICloneable
    {
        private string _key;
        private string _section;
        private string _val;

        #region properties

        [System.ComponentModel.DisplayName("Key")]
        public string Key
        {
            get { return _key; }
            set
            {
                // String == compares text, so reassigning the same text, or null over null, raises
                // no PropertyChanged; Section and Val use the same guard.
                if (_key == value) return;
                _key = value;
                OnPropertyChanged("Key");
            }
        }

        [System.ComponentModel.DisplayName("Section")]
        public string Section
        {
            get { return _section; }
            set
            {
                if (_section == value) return;
                _section = value;
                OnPropertyChanged("Section");
            }
        }

        [System.ComponentModel.DisplayName("Val")]
        public string Val
        {
            get { return _val; }
            set
            {
                if (_val == value) return;
                _val = value;
                OnPropertyChanged("Val");
            }
        }

        #endregion

        #region public methods

        public object Clone()
        {
            // Shallow copy: the string references are shared, but strings are immutable, so
            // setting a property on the clone replaces its reference instead of altering the
            // source.
            return MemberwiseClone();
        }

        #endregion

        public override bool RefreshAll()
        {
            return StaticTables.Settings.Refresh(RefreshArt.Standard);
        }

        public override bool Refresh()
        {
            // Returns false and leaves this instance unchanged when no row has this ID. Otherwise
            // it copies every public read-write property of a DAL-supported type, raising
            // notifications for those that change.
            var other = DAL.Setting.GetOne(ID);
            if (other != null)
            {
                var propertyInfos = other.GetType().GetProperties().Where(
                    x => x.CanRead && x.CanWrite && DAL.DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var propertyInfo in propertyInfos)
                    propertyInfo.SetValue(this, propertyInfo.GetValue(other));
                return true;
            }
            return false;
        }

        public void CHECK()
        {
        }
    }
}
