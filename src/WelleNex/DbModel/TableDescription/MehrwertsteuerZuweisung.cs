/*
 * Represents one VAT rate assignment: a percentage, a default flag, the input-tax account, the
 * output-tax account, a tax ID and an active flag. Each setter updates its field and raises a
 * change notification only when the new value differs. A copy constructor clones another instance,
 * optionally keeping its ID. Refresh reloads the values from the data layer by the current ID,
 * copying them over by reflection.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class MehrwertsteuerZuweisung : DbModelBase
    {
        #region declare
        private decimal _prozent;
        private bool    _istStandardMwst;
        private string _vorsteuerkonto;
        private string _umsatzsteuerkonto;
        private string _umsatzsteuerId;
        private bool    _istAktiv;

        #endregion

        #region constructor
        public MehrwertsteuerZuweisung() {}

        /// <summary>
        /// Only the rate and the default flag are set, so the strings stay null and IstAktiv stays
        /// false; new MehrwertsteuerZuweisung(19m, true) is therefore inactive.
        /// </summary>
        public MehrwertsteuerZuweisung(decimal prozent, bool standard)
        {
            Prozent          = prozent;
            IstStandardMwst  = standard;
        }

        /// <summary>
        /// A null source leaves a blank instance. Values are read from the source's fields but
        /// written through this object's setters, so each non-default value raises a notification
        /// here. Without withSameId the ID is left as the base class sets it.
        /// </summary>
        public MehrwertsteuerZuweisung(MehrwertsteuerZuweisung mwst, bool withSameId) : this()
        {
            if (mwst == null)
                return;
            if (withSameId)
                ID = mwst.ID;
            Prozent                 = mwst._prozent;
            IstStandardMwst         = mwst._istStandardMwst;
            Vorsteuerkonto          = mwst._vorsteuerkonto;
            Umsatzsteuerkonto       = mwst._umsatzsteuerkonto;
            UmsatzsteuerId          = mwst._umsatzsteuerId;
            IstAktiv                = mwst._istAktiv;
        }

        #endregion

        #region Properties

        public decimal Prozent
        {
            get { return _prozent; }
            set
            {
                // Decimal equality is numeric, so setting 19.0m when 19m is stored counts as equal
                // and raises no notification.
                if (value == _prozent) return;
                _prozent = value;
                OnPropertyChanged();
            }
        }

        public bool IstStandardMwst
        {
            get { return _istStandardMwst; }
            set
            {
                if (value.Equals(_istStandardMwst)) return;
                _istStandardMwst = value;
                OnPropertyChanged();
            }
        }

        public string Vorsteuerkonto
        {
            get { return _vorsteuerkonto; }
            set
            {
                // String equality compares content, so an equal copy is ignored, but null and ""
                // count as different.
                if (value == _vorsteuerkonto) return;
                _vorsteuerkonto = value;
                OnPropertyChanged();
            }
        }

        public string Umsatzsteuerkonto
        {
            get { return _umsatzsteuerkonto; }
            set
            {
                if (value == _umsatzsteuerkonto) return;
                _umsatzsteuerkonto = value;
                OnPropertyChanged();
            }
        }

        public string UmsatzsteuerId
        {
            get { return _umsatzsteuerId; }
            set
            {
                if (value == _umsatzsteuerId) return;
                _umsatzsteuerId = value;
                OnPropertyChanged();
            }
        }

        public bool IstAktiv
        {
            get { return _istAktiv; }
            set
            {
                if (value.Equals(_istAktiv)) return;
                _istAktiv = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so Prozent's setter reports
        /// "Prozent".
        /// </summary>
        [NotifyPropertyChangedInvocator]
        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        public override bool Refresh()
        {
            // Looks up the stored row by the current ID. If nothing comes back, this object is
            // left unchanged and false is returned.
            var dbItem = DAL.Mehrwertsteuer.GetOne(ID);
            if (dbItem != null)
            {
                // Takes each readable, writable property of the loaded object whose type DalBase
                // accepts. It then sets the property of the same name on this object, skipping
                // names this type lacks. Because values go through the setters, only the changed
                // ones notify.
                IEnumerable<PropertyInfo> propertiesWithAttributes = dbItem.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (PropertyInfo propertieswithAttributes in propertiesWithAttributes)
                    GetType().GetProperty(propertieswithAttributes.Name)?.SetValue(this, propertieswithAttributes.GetValue(dbItem));

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true without loading anything.
        /// </summary>
        public override bool RefreshAll()
        {
            return true;
        }
    }
}
