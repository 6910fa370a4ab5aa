/*
 * Position type for offers: it adds the foreign key to the owning offer and resolves that offer
 * lazily from the cached StaticTables.Angebote collection. Refresh reloads the position by its own
 * ID through the DAL class and copies the stored properties back.
 */
namespace WelleNex.DbModel.TableDescription
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using WelleNex.DbModel.DAL;
    using WelleNex.Einstellungen;
    using WelleNex._Resources.Languages;
    using DokumentAngebotPositionDAL = WelleNex.DbModel.DAL.DokumentAngebotPosition;

    [Serializable]
    public class DokumentAngebotPosition : DokumentPosition
    {
        private Int32 _idDokumentAngebot;

        public DokumentAngebotPosition()
            : this(false)
        {
        }

        public DokumentAngebotPosition(bool init)
            : base(init)
        {
        }

        /// <summary>
        /// Starts from base(false) so no settings defaults are applied, since the values are then
        /// copied from position.
        /// </summary>
        public DokumentAngebotPosition(DokumentPosition position)
            : base(false)
        {
            CopyBaseToChild.DoCopy(position, this);
        }

        [DisplayName("ID_DokumentAngebot")]
        public Int32 ID_DokumentAngebot
        {
            get
            {
                return _idDokumentAngebot;
            }
            set
            {
                // Raises ID_DokumentAngebot only on a real change; the cached _dokument is not
                // reset here.
                if (_idDokumentAngebot != value)
                {
                    _idDokumentAngebot = value;
                    this.OnPropertyChanged("ID_DokumentAngebot");
                }
            }
        }

        public override Dokument Dokument
        {
            get
            {
                // Looked up once and cached; while no offer matches, it stays null and the lookup
                // repeats on the next read.
                if (_dokument == null)
                {
                    _dokument = StaticTables.Angebote.Collection.FirstOrDefault(angebot => angebot.ID == ID_DokumentAngebot);
                }
                return _dokument;
            }
            set
            {
                this._dokument = value;
            }
        }

        /// <summary>
        /// Sets the key without a change notification and without touching the cached document.
        /// </summary>
        public void SetDokumentAngebotWithoutPropertyChanging(Int32 id)
        {
            this._idDokumentAngebot = id;
        }

        public override bool Refresh()
        {
            var dokPosAngebot = DokumentAngebotPositionDAL.GetOne(this.ID);

            if (dokPosAngebot != null)
            {
                // Copies back only readable, writable properties of a database-supported type;
                // returns false when the ID has no row.
                var properties = dokPosAngebot.GetType().GetProperties()
                    .Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var prop in properties)
                {
                    prop.SetValue(this, prop.GetValue(dokPosAngebot));
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool RefreshAll()
        {
            // Does nothing and always reports false.
            return false;
        }
    }
}
