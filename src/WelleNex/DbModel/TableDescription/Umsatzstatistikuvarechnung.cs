/*
 * Maps a link row between a turnover statistic record and an outgoing invoice document position,
 * holding both IDs, an optional loaded object for each, and a status string. The ID and Status
 * setters raise change notifications only on real changes. The two object properties are plain
 * auto-properties and raise none.
 */
using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Umsatzstatistikuvarechnung : DbModelBase, ICloneable
    {
        #region private fields

        private int _idDokumentRechnungPositionen;

        private int _idUmsatzstatistikUva;

        private string _status;
        #endregion

        #region properties

        [DisplayName("ID_UmsatzstatistikUva")]
        public int ID_UmsatzstatistikUva
        {
            get { return _idUmsatzstatistikUva; }
            set
            {
                if (_idUmsatzstatistikUva != value)
                {
                    _idUmsatzstatistikUva = value;
                    OnPropertyChanged("ID_UmsatzstatistikUva");
                }
            }
        }

        /// <summary>
        /// Plain auto-property: setting it neither raises a notification nor updates
        /// ID_UmsatzstatistikUva, so the ID and the object are kept in step only by whoever assigns
        /// them.
        /// </summary>
        [DisplayName("UmsatzstatistikUva")]
        public Umsatzstatistikuva UmsatzstatistikUva { get; set; }

        [DisplayName("ID_DokumentRechnungPosition")]
        public int ID_DokumentRechnungPosition
        {
            get { return _idDokumentRechnungPositionen; }
            set
            {
                if (_idDokumentRechnungPositionen != value)
                {
                    _idDokumentRechnungPositionen = value;
                    OnPropertyChanged("ID_DokumentRechnungPosition");
                }
            }
        }

        [DisplayName("DokumentRechnungPosition")]
        public DokumentRechnungPosition DokumentRechnungPositionen { get; set; }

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
        /// Shallow copy: the referenced Umsatzstatistikuva and DokumentRechnungPosition objects are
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
