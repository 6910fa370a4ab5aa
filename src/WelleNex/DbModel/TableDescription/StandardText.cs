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
        #endregion

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public override bool Refresh()
        {
            var newest = WelleNex.DbModel.DAL.StandardText.GetOne(this.ID);

            if (newest != null)
            {
                var propertysList = newest.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var property in propertysList)
                {
                    property.SetValue(this, property.GetValue(newest));
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool RefreshAll()
        {
            return StaticTables.StandartTexts.Refresh(RefreshArt.Standard);
        }



        public void CHECK()
        {

        }
    }
}
