/*
 * Maps one turnover statistic record: creation, last-edit and start dates, the flags
 * IstAbgeschlossen, IstUeberarbeitung, Quartal and Soll, and two decimal amounts. Each setter
 * raises OnPropertyChanged only when the value actually changes. CHECK fills any empty date with
 * the current time, and Clone gives a copy.
 */
using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Umsatzstatistikuva : DbModelBase, ICloneable
    {
        #region private fields

        private decimal _einfuhrumsatzsteuer;

        private DateTime? _erstellungsdatum;

        private bool _istAbgeschlossen;

        private bool _istUeberarbeitung;

        private DateTime? _letztesBearbeitungsdatum;

        private bool _quartal;

        private bool _soll;

        private DateTime? _startDatum;

        private decimal _text;
        #endregion

        #region properties

        /// <summary>
        /// Every property here uses the same setter pattern: the field is assigned and
        /// OnPropertyChanged raised only when the new value differs, so assigning the same value
        /// again is silent.
        /// </summary>
        [DisplayName("IstAbgeschlossen")]
        public bool IstAbgeschlossen
        {
            get { return _istAbgeschlossen; }
            set
            {
                if (_istAbgeschlossen != value)
                {
                    _istAbgeschlossen = value;
                    OnPropertyChanged("IstAbgeschlossen");
                }
            }
        }

        [DisplayName("LetztesBearbeitungsdatum")]
        public DateTime? LetztesBearbeitungsdatum
        {
            get { return _letztesBearbeitungsdatum; }
            set
            {
                // For nullable dates, the lifted != treats two nulls as equal and null versus a
                // date as different. Clearing a set date therefore raises the event, while
                // clearing an empty one does not.
                if (_letztesBearbeitungsdatum != value)
                {
                    _letztesBearbeitungsdatum = value;
                    OnPropertyChanged("LetztesBearbeitungsdatum");
                }
            }
        }

        [DisplayName("Quartal")]
        public bool Quartal
        {
            get { return _quartal; }
            set
            {
                if (_quartal != value)
                {
                    _quartal = value;
                    OnPropertyChanged("Quartal");
                }
            }
        }

        [DisplayName("Erstellungsdatum")]
        public DateTime? Erstellungsdatum
        {
            get { return _erstellungsdatum; }
            set
            {
                if (_erstellungsdatum != value)
                {
                    _erstellungsdatum = value;
                    OnPropertyChanged("Erstellungsdatum");
                }
            }
        }

        [DisplayName("StartDatum")]
        public DateTime? StartDatum
        {
            get { return _startDatum; }
            set
            {
                if (_startDatum != value)
                {
                    _startDatum = value;
                    OnPropertyChanged("StartDatum");
                }
            }
        }

        [DisplayName("Einfuhrumsatzsteuer")]
        public decimal Einfuhrumsatzsteuer
        {
            get { return _einfuhrumsatzsteuer; }
            set
            {
                // Decimal equality ignores scale: with 1.0 stored, assigning 1.00 compares equal,
                // so the field keeps 1.0 and no event fires.
                if (_einfuhrumsatzsteuer != value)
                {
                    _einfuhrumsatzsteuer = value;
                    OnPropertyChanged("Einfuhrumsatzsteuer");
                }
            }
        }

        [DisplayName("Soll")]
        public bool Soll
        {
            get { return _soll; }
            set
            {
                if (_soll != value)
                {
                    _soll = value;
                    OnPropertyChanged("Soll");
                }
            }
        }

        [DisplayName("IstUeberarbeitung")]
        public bool IstUeberarbeitung
        {
            get { return _istUeberarbeitung; }
            set
            {
                if (_istUeberarbeitung != value)
                {
                    _istUeberarbeitung = value;
                    OnPropertyChanged("IstUeberarbeitung");
                }
            }
        }

        [DisplayName("Text")]
        public decimal Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone; the fields declared here are all value types, so the copy's own values
        /// change independently of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }


        /// <summary>
        /// Fills each empty date with the current local time and keeps dates that are already set.
        /// Each fill goes through the setter, so it raises a change notification.
        /// </summary>
        public void CHECK()
        {
            if (LetztesBearbeitungsdatum == null)
            {
                LetztesBearbeitungsdatum = DateTime.Now;
            }

            if (Erstellungsdatum == null)
            {
                Erstellungsdatum = DateTime.Now;
            }

            if (StartDatum == null)
            {
                // DateTime.Now is read separately for each of the three dates, so the filled
                // values can differ by a few ticks.
                StartDatum = DateTime.Now;
            }
        }
    }
}
