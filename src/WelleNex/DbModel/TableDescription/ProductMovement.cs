/*
 * Represents one stock movement of a product as a record that raises change notifications: a
 * quantity, the direction flag Incoming, when and by whom it happened, an optional comment, and
 * integer references to a product, a register booking and up to four documents. The convenience
 * constructor stamps the current time, and Check does the same later for records whose date is
 * still empty. Refresh reloads this instance in place from DAL.ProductMovement by ID, while
 * RefreshAll reloads the shared StaticTables.ProductMovements collection instead. Product is
 * looked up on demand in StaticTables.Products, so that table must be loaded for it to return
 * anything.
 */
using System;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class ProductMovement : DbModelBase, ICloneable
    {
        private string _author;
        private string _comment;
        private int _idDokumentBestellung;
        private int _idDokumentGutschrift;
        private int _idDokumentLieferschein;
        private int _idDokumentRechnung;
        private int _id_RegistrierkasseBuchung;
        private int _idProducts;
        private bool _incoming;
        private DateTime? _movementDate;
        private decimal _quantity;

        public ProductMovement() { }

        /// <summary>
        /// Creates a movement tied to a register booking. The four document IDs stay 0 and Comment
        /// stays null. The date is the local time of construction, including the time of day.
        /// </summary>
        public ProductMovement(int prodid, string mitarbeiter, int idbuchung, decimal menge, bool income)
        {
            ID_Product = prodid;
            Author = mitarbeiter;
            MovementDate = DateTime.Now;
            ID_RegistrierkasseBuchung = idbuchung;
            Quantity = menge;
            Incoming = income;
        }

        #region properties

        [System.ComponentModel.DisplayName("Author")]
        public string Author
        {
            get { return _author; }
            set
            {
                // Assigning an equal value returns early, so no PropertyChanged is raised; the
                // other notifying setters use the same guard.
                if (_author == value) return;
                _author = value;
                OnPropertyChanged("Author");
            }
        }

        [System.ComponentModel.DisplayName("MovementDate")]
        public DateTime? MovementDate
        {
            get { return _movementDate; }
            set
            {
                if (_movementDate == value) return;
                _movementDate = value;
                OnPropertyChanged("MovementDate");
            }
        }

        [System.ComponentModel.DisplayName("ID_DokumentGutschrift")]
        public int ID_DokumentGutschrift
        {
            get { return _idDokumentGutschrift; }
            // Unlike Author or Quantity, the four document IDs and ID_RegistrierkasseBuchung are
            // stored without an equality guard and without PropertyChanged, so bound views are not
            // told about their changes.
            set { _idDokumentGutschrift = value; }
        }

        [System.ComponentModel.DisplayName("ID_DokumentRechnung")]
        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set { _idDokumentRechnung = value; }
        }

        [System.ComponentModel.DisplayName("ID_DokumentLieferschein")]
        public int ID_DokumentLieferschein
        {
            get { return _idDokumentLieferschein; }
            set { _idDokumentLieferschein = value; }
        }

        [System.ComponentModel.DisplayName("ID_DokumentBestellung")]
        public int ID_DokumentBestellung
        {
            get { return _idDokumentBestellung; }
            set { _idDokumentBestellung = value; }
        }

        public int ID_RegistrierkasseBuchung
        {
            get { return _id_RegistrierkasseBuchung; }
            set { _id_RegistrierkasseBuchung = value; }
        }

        [System.ComponentModel.DisplayName("DokumentBestellung")]
        public DokumentBestellung DokumentBestellung { get; set; }

        [System.ComponentModel.DisplayName("DokumentLieferschein")]
        public DokumentBestellung DokumentLieferschein { get; set; }

        [System.ComponentModel.DisplayName("DokumentRechnung")]
        public DokumentBestellung DokumentRechnung { get; set; }

        [System.ComponentModel.DisplayName("DokumentGutschrift")]
        public DokumentBestellung DokumentGutschrift { get; set; }

        public Product Product
        {
            // Looked up on each read by a linear search of the cached product list. Returns null
            // when no product has ID_Product. Because it has no setter, Refresh skips it.
            get { return StaticTables.Products.Collection.FirstOrDefault(cust => cust.ID == ID_Product); }
        }

        [System.ComponentModel.DisplayName("Quantity")]
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity == value) return;
                _quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        [System.ComponentModel.DisplayName("Incoming")]
        public bool Incoming
        {
            get { return _incoming; }
            set
            {
                if (_incoming == value) return;
                _incoming = value;
                OnPropertyChanged("Incoming");
            }
        }

        [System.ComponentModel.DisplayName("Comment")]
        public string Comment
        {
            get { return _comment; }
            set
            {
                if (_comment == value) return;
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }

        [System.ComponentModel.DisplayName("ID_Product")]
        public int ID_Product
        {
            get { return _idProducts; }
            set
            {
                if (_idProducts == value) return;
                _idProducts = value;
                OnPropertyChanged("ID_Product");
            }
        }

        #endregion

        #region public methods

        public object Clone()
        {
            // Shallow copy: value fields are duplicated, but Author, Comment and the four
            // DokumentBestellung references point to the same objects as the source.
            return MemberwiseClone();
        }

        #endregion

        public override bool RefreshAll()
        {
            // Reloads the whole movement table rather than just this row and returns whatever that
            // Refresh reports.
            return StaticTables.ProductMovements.Refresh(RefreshArt.Standard);
        }

        public override bool Refresh()
        {
            // Fetches a fresh copy of this row by ID. A null result means no row was found; the
            // method then returns false and leaves this instance untouched.
            var other = DAL.ProductMovement.GetOne(ID);
            if (other != null)
            {
                // Copies only public properties that are both readable and writable and whose type
                // the DAL accepts, so Product is skipped. Values go through the setters, so
                // notifying properties whose value changes raise PropertyChanged.
                var propertyInfos = other.GetType().GetProperties().Where(
                    x => x.CanRead && x.CanWrite && DAL.DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var propertyInfo in propertyInfos)
                    propertyInfo.SetValue(this, propertyInfo.GetValue(other));
                return true;
            }
            return false;
        }

        public void Check()
        {
            // Fills an empty date with the current local time; an existing date, however old, is
            // kept.
            if (!MovementDate.HasValue)
            {
                MovementDate = DateTime.Now;
            }
        }
    }
}
