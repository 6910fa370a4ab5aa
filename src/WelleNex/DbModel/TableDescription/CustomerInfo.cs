/*
 * Holds one customer-info row as a bindable object and can reload it from the database. Each
 * setter stores a value and raises a change notification only when the value actually differs.
 * Refresh loads the row with the inherited ID through DAL.CustomerInfo.GetOne and copies it onto
 * this instance by reflection. RefreshAll reloads the whole static customer-info table instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using WelleNex.Annotations;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class CustomerInfo : DbModelBase
    {
        private int _iD_Customer;
        private DateTime? _datum;
        private string _beschreibung;
        private string _bearbeiter;
        private bool _istAktiv;

        #region Properties

        public int ID_Customer
        {
            get { return _iD_Customer; }
            set
            {
                // The early return means that assigning the current value raises no
                // PropertyChanged, so refreshing with unchanged data stays silent.
                if (value == _iD_Customer) return;
                _iD_Customer = value;
                OnPropertyChanged();
            }
        }

        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                // Nullable.Equals treats two nulls as equal, and a null and a date as different,
                // so clearing or setting the date notifies only on a real change.
                if (Nullable.Equals(value, _datum)) return;
                _datum = value;
                OnPropertyChanged();
            }
        }

        public string Beschreibung
        {
            get { return _beschreibung; }
            set
            {
                if (value == _beschreibung) return;
                _beschreibung = value;
                OnPropertyChanged();
            }
        }

        public string Bearbeiter
        {
            get { return _bearbeiter; }
            set
            {
                if (value == _bearbeiter) return;
                _bearbeiter = value;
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
        /// Forwards to the base so that [CallerMemberName] fills in the name of the calling setter.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Properties that can be both read and written and have a type
        /// DalBase.IsDataBaseSupportedType accepts are copied from the loaded item through this
        /// object's setters, so only changed values raise notifications. Returns false, leaving
        /// everything untouched, when GetOne finds no row.
        /// </summary>
        public override bool Refresh()
        {
            var dbItem = DAL.CustomerInfo.GetOne(ID);
            if (dbItem != null)
            {
                IEnumerable<PropertyInfo> propertiesWithAttributes = dbItem.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (PropertyInfo propertieswithAttributes in propertiesWithAttributes)
                    propertieswithAttributes.SetValue(this, propertieswithAttributes.GetValue(dbItem));

                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the shared CustomerInfo table with RefreshArt.Standard rather than just this
        /// row, and passes on that call's result.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.CustomerInfo.Refresh(RefreshArt.Standard);
        }
    }
}
