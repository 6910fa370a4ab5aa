/*
 * Stores one line of a credit note as a copy of a booking position: name, number, group, line
 * position, tax rate, price, quantity, total and discount. The copying constructor pulls these
 * from a KassenbuchungPosition. Each setter raises a change notification only on a real change.
 * Clone gives a shallow copy.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class KassenbuchungGutschrift : DbModelBasis, ICloneable
    {
        #region declare

        private int		_idGutschrift;
        private int		_idKassenbuchungPosition;
        private string	_name;
        private string	_nummer;
        private string	_gruppe;
        private int     _position;
        private decimal _mwst;
        private decimal _preis;
        private decimal _menge;
        private decimal _summe;
        private decimal _rabatt;
        #endregion

        #region constructor
        public KassenbuchungGutschrift() {}

        /// <summary>
        /// pos must not be null, because its members are read directly. The parameter goes into
        /// IdGutschrift, and the position's own ID goes into IdKassenbuchungPosition. Summe and
        /// Rabatt are taken over as stored and not recomputed from Preis and Menge, so the line
        /// keeps the position's figures even if they do not agree.
        /// </summary>
        public KassenbuchungGutschrift(int idkassenbuchung, KassenbuchungPosition pos)
        {
            IdGutschrift            = idkassenbuchung;
            IdKassenbuchungPosition = pos.ID;
            Name                    = pos.Name;
            Nummer                  = pos.Nummer;
            Gruppe                  = pos.Gruppe;
            Position                = pos.Position;
            Mwst                    = pos.Mwst;
            Preis                   = pos.Preis;
            Menge                   = pos.Menge;
            Summe                   = pos.Summe;
            Rabatt                  = pos.Rabatt;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Links the line to its credit note; it is filled from the constructor's first argument.
        /// </summary>
        public int IdGutschrift
        {
            get { return _idGutschrift; }
            set
            {
                if (value == _idGutschrift) return;
                _idGutschrift = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Keeps the ID of the booking position this line was copied from.
        /// </summary>
        public int IdKassenbuchungPosition
        {
            get { return _idKassenbuchungPosition; }
            set
            {
                if (value == _idKassenbuchungPosition) return;
                _idKassenbuchungPosition = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        public string Nummer
        {
            get { return _nummer; }
            set
            {
                if (value == _nummer) return;
                _nummer = value;
                OnPropertyChanged();
            }
        }

        public string Gruppe
        {
            get { return _gruppe; }
            set
            {
                if (value == _gruppe) return;
                _gruppe = value;
                OnPropertyChanged();
            }
        }

        public int Position
        {
            get { return _position; }
            set
            {
                if (value == _position) return;
                _position = value;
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

        /// <summary>
        /// Decimal == compares numeric value and ignores scale. Assigning 2.50m when 2.5m is stored
        /// returns early, so the stored value keeps scale 1 and no notification is raised. The same
        /// holds for every decimal setter here.
        /// </summary>
        public decimal Preis
        {
            get { return _preis; }
            set
            {
                if (value == _preis) return;
                _preis = value;
                OnPropertyChanged();
            }
        }

        public decimal Menge
        {
            get { return _menge; }
            set
            {
                if (value == _menge) return;
                _menge = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A stored value, not derived: changing Preis, Menge or Rabatt does not update it.
        /// </summary>
        public decimal Summe
        {
            get { return _summe; }
            set
            {
                if (value == _summe) return;
                _summe = value;
                OnPropertyChanged();
            }
        }

        public decimal Rabatt
        {
            get { return _rabatt; }
            set
            {
                if (value == _rabatt) return;
                _rabatt = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Funktionen
        /// <summary>
        /// A shallow copy, which is enough here because every field is a value type or an immutable
        /// string.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
