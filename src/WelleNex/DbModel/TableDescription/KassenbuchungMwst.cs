/*
 * Holds one tax-rate line of a booking: the rate and the tax, net and gross amounts for that rate.
 * Each setter notifies only on a real change. Clone copies the whole line.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class KassenbuchungMwst : DbModelBasis, ICloneable
    {
        #region declare
        private int     _idKassenbuchung;
        private decimal _mwst;
        private decimal _betrag;
        private decimal _netto;
        private decimal _brutto;
        #endregion

        #region constructor

        public KassenbuchungMwst() {}

        /// <summary>
        /// The amounts are stored as given and not checked against each other. For example, netto
        /// 100, betrag 20 and brutto 100 would be kept unchanged, so whoever builds this object
        /// owns their consistency.
        /// </summary>
        public KassenbuchungMwst(int idkassenbuchung, decimal mwst, decimal betrag,  decimal netto, decimal brutto)
        {
            IdKassenbuchung = idkassenbuchung;
            Mwst            = mwst;
            Betrag          = betrag;
            Netto           = netto;
            Brutto          = brutto;
        }

        #endregion

        #region Properties
        public int IdKassenbuchung
        {
            get { return _idKassenbuchung; }
            set
            {
                if (value == _idKassenbuchung) return;
                _idKassenbuchung = value;
                OnPropertyChanged();
            }
        }

        public decimal Mwst
        {
            get { return _mwst; }
            set
            {
                if (value == _mwst) return;
                _mwst = value;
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

        public decimal Netto
        {
            get { return _netto; }
            set
            {
                if (value == _netto) return;
                _netto = value;
                OnPropertyChanged();
            }
        }

        public decimal Brutto
        {
            get { return _brutto; }
            set
            {
                if (value == _brutto) return;
                _brutto = value;
                OnPropertyChanged();
            }
        }

        #endregion
        #region Funktionen

        /// <summary>
        /// All fields are value types, so this shallow copy is fully independent of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
