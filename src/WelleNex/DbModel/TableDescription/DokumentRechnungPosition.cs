/*
 * Represents an invoice line item on top of DokumentPosition, adding the invoice id and a revenue
 * account. The Dokument getter looks up the invoice from the cached StaticTables.Rechnungen
 * collection by ID_DokumentRechnung and keeps the result in _dokument. Changing the id also raises
 * a change for Dokument. Refresh reloads the row by ID through the DAL and copies its values over
 * by reflection.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class DokumentRechnungPosition : DokumentPosition
    {
        private int _idDokumentRechnung;
        private string _erloeskonto;

        public DokumentRechnungPosition()
            : this(false)
        {
        }
        public DokumentRechnungPosition(bool init)
            : base(init)
        {

        }
        /// <summary>
        /// Starts from base(false) and lets CopyBaseToChild.DoCopy transfer baseObject's values
        /// onto this instance.
        /// </summary>
        public DokumentRechnungPosition(DokumentPosition baseObject)
            : base(false)
        {
            CopyBaseToChild.DoCopy(baseObject, this);
        }
        /// <summary>
        ///     Id des eindeutigen Dokuments
        /// </summary>
        [DisplayName("ID_DokumentRechnung")]
        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set
            {
                if (value == _idDokumentRechnung) return;
                _idDokumentRechnung = value;
                OnPropertyChanged();
                // Bindings on Dokument re-read it, but the getter only searches again while
                // _dokument is null.
                OnPropertyChanged("Dokument");
            }
        }

        public string Erloeskonto
        {
            get { return _erloeskonto; }
            set
            {
                if (value == _erloeskonto) return;
                _erloeskonto = value;
                OnPropertyChanged();
            }
        }
        public override Dokument Dokument
        {
            get
            {
                // If no invoice carries that ID, FirstOrDefault yields null, so nothing is cached
                // and the next read searches again.
                if (_dokument == null)
                    _dokument = StaticTables.Rechnungen.Collection.FirstOrDefault(rechnung => rechnung.ID == ID_DokumentRechnung);

                return _dokument;
            }
            set
            {
                if (Equals(value, _dokument)) return;

                _dokument = value;
                OnPropertyChanged();
            }
        }
        public void SetIdDokumentRechnungFromBackground(int id)
        {
            // Writes the field directly, so no PropertyChanged is raised for ID_DokumentRechnung
            // or Dokument.
            _idDokumentRechnung = id;
        }
        public void SetErloeskonto(string customerKonto)
        {
            // A non-empty customer account wins; otherwise the product's Buchhaltungskonto is
            // used, and without a Product the value is empty. Example: customerKonto "" with a
            // Product whose Buchhaltungskonto is "8400" gives "8400", and with no Product it gives
            // string.Empty.
            Erloeskonto = !string.IsNullOrEmpty(customerKonto) ? customerKonto : (Product != null ? Product.Buchhaltungskonto : string.Empty);
        }
        public override bool Refresh()
        {
            var dokumentrechnungPosition = WelleNex.DbModel.DAL.DokumentRechnungPosition.GetOne(ID);
            if (dokumentrechnungPosition != null)
            {
                var properties = dokumentrechnungPosition.GetType().GetProperties();

                // Only properties that are readable, writable and of a type DalBase accepts for
                // the database are copied. When GetOne finds no row, the method returns false and
                // leaves this object unchanged.
                var refreshProperties = properties.Where(
                    x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var p in refreshProperties)
                {
                    p.SetValue(this, p.GetValue(dokumentrechnungPosition));
                }
                return true;
            }
            return false;
        }
        public override bool RefreshAll()
        {
            return false;
        }
    }
}
