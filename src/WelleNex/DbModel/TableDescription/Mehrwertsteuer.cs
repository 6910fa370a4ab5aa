/*
 * Describes one VAT rate with its percentage, a default flag, a list position and an active flag,
 * as a bindable object that can reload itself from the database. Some setters also notify
 * dependent names, so that move and remove controls re-read their state. EntfernenSichtbar checks
 * the shared StaticTables.Mehrwertsteuer collection, so it depends on the other rates as well.
 * Refresh copies the database row onto this instance, and two Clone variants produce shallow
 * copies.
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
    public class Mehrwertsteuer : DbModelBase, ICloneable
    {
        #region declare
        private decimal _prozent;
        private bool    _istStandardMwst;
        private int     _listenPosition;
        private bool    _istAktiv;
        #endregion

        #region constructor
        public Mehrwertsteuer(){}

        /// <summary>
        /// Creates an active, non-default rate at the given list position.
        /// </summary>
        public Mehrwertsteuer(decimal prozent, int pos)
        {
            Prozent          = prozent;
            IstStandardMwst  = false;
            IstAktiv         = true;
            ListenPosition   = pos;
        }

        /// <summary>
        /// ListenPosition stays 0 here, so the caller must place the rate in the list.
        /// </summary>
        public Mehrwertsteuer(decimal prozent, bool standard)
        {
            Prozent          = prozent;
            IstStandardMwst  = standard;
            IstAktiv         = true;
        }

        /// <summary>
        /// A null source returns a default instance, with IstAktiv false and Prozent 0. Without
        /// withSameId the ID keeps its default, so the copy counts as a separate record. Values are
        /// read from the source's fields, which here hold the same as its properties.
        /// </summary>
        public Mehrwertsteuer(Mehrwertsteuer mwst, bool withSameId) : this()
        {
            if (mwst == null)
                return;
            if (withSameId)
                ID = mwst.ID;
            Prozent                 = mwst._prozent;
            IstStandardMwst         = mwst._istStandardMwst;
            ListenPosition          = mwst._listenPosition;
            IstAktiv                = mwst._istAktiv;
        }
        #endregion
        #region Properties
        public decimal Prozent
        {
            get { return _prozent; }
            set
            {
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

        /// <summary>
        /// Also notifies RaufMoeglich and RunterMoeglich, so that anything bound to those names
        /// re-reads them after a move.
        /// </summary>
        public int ListenPosition
        {
            get { return _listenPosition; }
            set
            {
                if (value == _listenPosition) return;
                _listenPosition = value;
                OnPropertyChanged();
                OnPropertyChanged("RaufMoeglich");
                OnPropertyChanged("RunterMoeglich");
            }
        }
 
        /// <summary>
        /// Also notifies EntfernenSichtbar, but only on this instance. The other rates, whose value
        /// depends on the same count, are not notified.
        /// </summary>
        public bool IstAktiv
        {
            get { return _istAktiv; }
            set
            {
                if (value.Equals(_istAktiv)) return;
                _istAktiv = value;
                OnPropertyChanged();
                OnPropertyChanged("EntfernenSichtbar");
            }
        }
        /// <summary>
        /// Counts the active rates in the shared collection on every read. Four active rates give
        /// Visible; deactivating one leaves 3, which gives Hidden, so at most three active rates
        /// remain protected from removal.
        /// </summary>
        public Visibility EntfernenSichtbar 
        {
            get { return StaticTables.Mehrwertsteuer.Collection.Count(x => x.IstAktiv) <= 3 ? Visibility.Hidden : Visibility.Visible; }
        }
        #endregion
        [NotifyPropertyChangedInvocator]
        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Same reflection copy as elsewhere: the row with this ID is loaded, and every readable
        /// and writable property of a supported database type is written through its setter.
        /// Returns false and changes nothing when no row is found.
        /// </summary>
        public override bool Refresh()
        {
            var dbItem = DAL.Mehrwertsteuer.GetOne(ID);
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
        /// Reloads the whole shared Mehrwertsteuer table with RefreshArt.Standard, not just this
        /// rate, and passes on the result.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.Mehrwertsteuer.Refresh(RefreshArt.Standard);
        }

        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The copy keeps the original's ID and all other values, and only Prozent is replaced
        /// through the setter. The result shares its ID with the source until a caller changes it.
        /// </summary>
        public Mehrwertsteuer Clone(decimal prozent)
        {
            Mehrwertsteuer clone = (Mehrwertsteuer)this.MemberwiseClone();
            clone.Prozent = prozent;
            return clone;
        }
        #endregion
    }
}
