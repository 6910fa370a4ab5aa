/*
 * Represents one business day of a cash register: the register ID, the opening and closing
 * balances, their difference and whether the day is closed. The register constructor stamps the
 * inherited Datum with the current time. Setters notify only on a real change, and Clone copies
 * the record.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Kassentag : DbModelBasis, ICloneable
    {
        #region declare
        private int _idKassenkassa;
        private decimal _anfangsbestand;
        private decimal _endbestand;
        private decimal _differenz;
        private bool _istAbgeschlossen;
        #endregion
        #region consructor
        public Kassentag() {}

        /// <summary>
        /// Datum receives DateTime.Now, the local time including the time of day. The zero and
        /// false assignments equal the fields' defaults, so the setters return early and raise no
        /// notification for them.
        /// </summary>
        public Kassentag(int idkassa)
        {
            Datum               = DateTime.Now;
            IdKassenkassa       = idkassa;
            Anfangsbestand      = 0;
            Endbestand          = 0;
            Differenz           = 0;
            IstAbgeschlossen    = false;
        }
        #endregion
        #region Properties
        public int IdKassenkassa
        {
            get { return _idKassenkassa; }
            set
            {
                if (value == _idKassenkassa) return;
                _idKassenkassa = value;
                OnPropertyChanged();
            }
        }

        public decimal Anfangsbestand
        {
            get { return _anfangsbestand; }
            set
            {
                if (value == _anfangsbestand) return;
                _anfangsbestand = value;
                OnPropertyChanged();
            }
        }

        public decimal Endbestand
        {
            get { return _endbestand; }
            set
            {
                if (value == _endbestand) return;
                _endbestand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored as assigned; it is not computed from Anfangsbestand and Endbestand.
        /// </summary>
        public decimal Differenz
        {
            get { return _differenz; }
            set
            {
                if (value == _differenz) return;
                _differenz = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Only a flag; nothing here stops later changes to the balances once it is set.
        /// </summary>
        public bool IstAbgeschlossen
        {
            get { return _istAbgeschlossen; }
            set
            {
                if (value.Equals(_istAbgeschlossen)) return;
                _istAbgeschlossen = value;
                OnPropertyChanged();
            }
        }
        #endregion
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
