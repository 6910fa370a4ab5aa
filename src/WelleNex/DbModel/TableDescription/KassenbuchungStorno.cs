/*
 * Records the cancellation of a booking by holding only the booking's ID, with notify-on-change
 * and a shallow Clone.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class KassenbuchungStorno : DbModelBasis, ICloneable
    {
        #region declare
        /// <summary>
        /// Despite its name, this field backs IdKassenbuchung.
        /// </summary>
        private int _idKassenkassa;
        #endregion

        #region constructor
        public KassenbuchungStorno() {}

        public KassenbuchungStorno(int idkassenbuchung)
        {
         
            IdKassenbuchung = idkassenbuchung;
        }
        #endregion

        #region Properties
        public int IdKassenbuchung
        {
            get { return _idKassenkassa; }
            set
            {
                if (value == _idKassenkassa) return;
                _idKassenkassa = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Functions
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
