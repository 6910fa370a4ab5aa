/*
 * Order position: it extends DokumentPosition with the key of the owning order, resolves that
 * order lazily from StaticTables.Auftraege, and reloads its stored properties by ID through the
 * DAL class.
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
    using DokumentAuftragPositionDAL = WelleNex.DbModel.DAL.DokumentAuftragPosition;

    [Serializable]
    public class DokumentAuftragPosition : DokumentPosition
    {
        private Int32 _idDokumentAuftrag;

        public DokumentAuftragPosition()
            : this(false)
        {
        }

        public DokumentAuftragPosition(bool init)
            : base(init)
        {
        }
        /// <summary>
        /// base(false) skips the standard VAT rate and quantity 1, as the values are copied from
        /// oBASE right after.
        /// </summary>
        public DokumentAuftragPosition(DokumentPosition oBASE)
            : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ID_DokumentAuftrag")]
        public Int32 ID_DokumentAuftrag
        {
            get
            {
                return _idDokumentAuftrag;
            }
            set
            {
                // Notifies only when the key changes; the cached order in _dokument is kept, so
                // Dokument may still return the previously resolved order.
                if (_idDokumentAuftrag != value)
                {
                    _idDokumentAuftrag = value;
                    this.OnPropertyChanged("ID_DokumentAuftrag");
                }
            }
        }

        public override Dokument Dokument
        {
            get
            {
                // Resolved on first read and cached; a missing order yields null and is searched
                // for again next time.
                if (_dokument == null)
                {
                    _dokument = StaticTables.Auftraege.Collection.FirstOrDefault(auftrag => auftrag.ID == ID_DokumentAuftrag);
                }
                return _dokument;
            }
            set
            {
                this._dokument = value;
            }
        }

        /// <summary>
        /// Plain field write: no notification and no cache reset.
        /// </summary>
        public void SetDokumentAuftrag(Int32 id)
        {
            this._idDokumentAuftrag = id;
        }

        public override bool Refresh()
        {
            var dokumentAuftragPos = DokumentAuftragPositionDAL.GetOne(this.ID);

            if (dokumentAuftragPos != null)
            {
                // Copies readable, writable, database-supported properties from the loaded row;
                // returns false and changes nothing when the row is missing.
                var properties = dokumentAuftragPos.GetType().GetProperties()
                    .Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var prop in properties)
                {
                    prop.SetValue(this, prop.GetValue(dokumentAuftragPos));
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
            // Nothing is reloaded; the result is always false.
            return false;
        }
    }
}
