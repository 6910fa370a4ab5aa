/*
 * Records one payment within a booking: the payment type as text, the amount due and the amount
 * received. Einnahme derives what actually counts as taken in from those two. Setters notify only
 * on a real change, and Clone copies all fields.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class KassenbuchungZahlung : DbModelBasis, ICloneable
    {
        #region declare
        /// <summary>
        /// Despite its name, this field backs IdKassenbuchung.
        /// </summary>
        private int     _idKassenkassa;
        private string  _art;
        private decimal _betrag;
        private decimal _erhalten;
        #endregion
        #region constructor
        public KassenbuchungZahlung() {}

        public KassenbuchungZahlung(int idkassenbuchung, string art, decimal betrag, decimal erhalten)
        {
            IdKassenbuchung = idkassenbuchung;
            Art             = art;
            Betrag          = betrag;
            Erhalten        = erhalten;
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

        public string Art
        {
            get { return _art; }
            set
            {
                if (value == _art) return;
                _art = value;
                OnPropertyChanged();
            }
        }

        public decimal Betrag
        {
            get { return _betrag; }
            set
            {
                if (value == _betrag) return;
                _betrag = value;
                OnPropertyChanged();
            }
        }

        public decimal Erhalten
        {
            get { return _erhalten; }
            set
            {
                if (value == _erhalten) return;
                _erhalten = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The smaller of Erhalten and Betrag. Betrag 20 with Erhalten 50 gives 20, and Erhalten 15
        /// gives 15. It is not notified when either input changes, so bindings must be refreshed
        /// some other way.
        /// </summary>
        public decimal Einnahme
        {
            get { return Erhalten > Betrag ? Betrag : Erhalten; }
        }
        #endregion

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
