/*
 * Maps a link row between a turnover statistic record and an incoming invoice position, holding
 * both IDs, an optional loaded object for each, and a status string. The ID and Status setters
 * raise change notifications only on real changes. The two object properties are plain
 * auto-properties and raise none.
 */
using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Umsatzstatistikuvaeingangsrechnung : DbModelBase, ICloneable
    {
        #region private fields

        private int _idEingangsrechnungenPositionen;

        private int _idUmsatzstatistikUva;

        private string _status;
        #endregion

        #region properties
        [DisplayName("ID_UmsatzstatistikUVA")]
        public int ID_UmsatzstatistikUVA
        {
            get { return _idUmsatzstatistikUva; }
            set
            {
                if (_idUmsatzstatistikUva != value)
                {
                    _idUmsatzstatistikUva = value;
                    OnPropertyChanged("ID_UmsatzstatistikUVA");
                }
            }
        }

        /// <summary>
        /// Plain auto-property: setting it neither raises a notification nor updates
        /// ID_UmsatzstatistikUVA, so the ID and the object are kept in step only by whoever assigns
        /// them.
        /// </summary>
        [DisplayName("UmsatzstatistikUVA")]
        public Umsatzstatistikuva UmsatzstatistikUVA { get; set; }

        [DisplayName("ID_EingangsrechnungPosition")]
        public int ID_EingangsrechnungPosition
        {
            get { return _idEingangsrechnungenPositionen; }
            set
            {
                if (_idEingangsrechnungenPositionen != value)
                {
                    _idEingangsrechnungenPositionen = value;
                    OnPropertyChanged("ID_EingangsrechnungPosition");
                }
            }
        }

        [DisplayName("EingangsrechnungenPositionen")]
        public EingangsrechnungPosition EingangsrechnungenPositionen { get; set; }

        [DisplayName("Status")]
        public string Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        #endregion

        /// <summary>
        /// Shallow copy: the referenced Umsatzstatistikuva and EingangsrechnungPosition objects are
        /// shared with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void CHECK()
        {
        }
    }
}
