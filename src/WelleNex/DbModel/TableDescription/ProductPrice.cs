/*
 * Holds one price row that links a distributor, a customer and a product by ID, with a price, an
 * article number and a comment. The linked objects are looked up lazily in the shared StaticTables
 * collections and cached until the matching ID changes. Each constructor snapshots the starting
 * values into private "Alt" properties, and Bearbeitet compares the current values against them.
 * Each editable setter raises change notifications for its own name and for Bearbeitet, so a bound
 * view can follow edits. Refresh reloads the row from the DAL by ID, and RefreshAll reloads the
 * whole shared price table.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class ProductPrice : DbModelBase, ICloneable
    {
        public int SpezPriceNeuId;
        private string _artikelNummer;
        /// <summary>
        /// The three object caches start as null and are reset to null by the matching ID setter. A
        /// lookup that finds no match also leaves the cache null, so the next read searches the
        /// collection again.
        /// </summary>
        private Customer _customers;
        private Distributor _distributors;
        private int _idCustomers;
        private int _idDistributors;
        private int _idProducts;
        private string _kommentar;
        private decimal _preis;
        private Product _products;

        [DisplayName(@"Distributor")]
        public Distributor Distributors
        {
            // Resolves the distributor from the shared collection on first read and caches it.
            get { return _distributors ?? (_distributors = StaticTables.Distributors.Collection.FirstOrDefault(dist => dist.ID == ID_Distributor)); }
            set
            {
                // This writes the backing ID field directly. No ID_Distributor or Bearbeitet
                // notification is raised, and the cache is not cleared before the new object is
                // stored.
                if (value != null)
                {
                    _idDistributors = value.ID;
                }
                _distributors = value;
                OnPropertyChanged("Distributors");
            }
        }

        [DisplayName(@"Customer")]
        public Customer Customers
        {
            get { return _customers ?? (_customers = StaticTables.Customers.Collection.FirstOrDefault(customers => customers.ID == ID_Customer)); }
            set
            {
                // The ID is set before the object is stored because the ID_Customer setter clears
                // _customers. Reversing the order would discard the object that was just assigned.
                if (value != null)
                {
                    ID_Customer = value.ID;
                }
                _customers = value;
                OnPropertyChanged("Customers");
            }
        }

        [DisplayName(@"Products")]
        public Product Products
        {
            get { return _products ?? (_products = StaticTables.Products.Collection.FirstOrDefault(products => products.ID == ID_Product)); }
            set
            {
                if (value != null)
                {
                    ID_Product = value.ID;
                }
                _products = value;
                OnPropertyChanged("Products");
            }
        }

        public ProductPrice()
        {
            // Snapshots the defaults, so Kommentar and ArtikelNummer give empty strings and the
            // IDs and price give zero. A new instance therefore starts with Bearbeitet false.
            KommentarAlt = Kommentar;
            IdDistributorAlt = ID_Distributor;
            IdCustomerAlt = ID_Customer;
            IdProductAlt = ID_Product;
            PreisAlt = Preis;
            ArtikelNummerAlt = ArtikelNummer;
        }

        public ProductPrice(int id)
        {
            KommentarAlt = Kommentar;
            IdDistributorAlt = ID_Distributor;
            IdCustomerAlt = ID_Customer;
            // A positive id becomes both the product ID and its snapshot. For example, id 5 gives
            // ID_Product 5 and IdProductAlt 5, so the row is not yet edited. An id of 0 or below
            // keeps the default of 0.
            ID_Product = IdProductAlt = id < 1 ? ID_Product : id;
            PreisAlt = Preis;
            ArtikelNummerAlt = ArtikelNummer;
        }

        public ProductPrice(string kommentar, int iddistributor, decimal preis, string artikelnummer,
            int idcustomer, int idproduct)
        {
            // Each chained assignment sets the snapshot first and then the public property, so all
            // six values start equal to their snapshots and Bearbeitet is false.
            Kommentar = KommentarAlt = kommentar;
            ID_Distributor = IdDistributorAlt = iddistributor;
            ID_Customer = IdCustomerAlt = idcustomer;
            ID_Product = IdProductAlt = idproduct;
            Preis = PreisAlt = preis;
            ArtikelNummer = ArtikelNummerAlt = artikelnummer;
        }

        #region public Properties

        /// <summary>
        /// Original comment captured by a constructor. It is private, so Refresh's public property
        /// copy never overwrites it.
        /// </summary>
        private string KommentarAlt { get; set; }

        [DisplayName(@"Kommentar")]
        public string Kommentar
        {
            // A null comment reads as an empty string, so setting null after an empty snapshot
            // does not count as an edit.
            get { return _kommentar ?? string.Empty; }
            set
            {
                if (_kommentar == value) return;
                _kommentar = value;
                OnPropertyChanged("Kommentar");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private bool KommentarBearbeitet
        {
            // This compares against the snapshot with string.Equals, which is ordinal and
            // case-sensitive.
            get { return !Kommentar.Equals(KommentarAlt); }
        }

        private decimal PreisAlt { get; set; }

        [DisplayName(@"Preis")]
        public decimal Preis
        {
            get { return _preis; }
            set
            {
                if (_preis == value) return;
                _preis = value;
                OnPropertyChanged("Preis");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private bool PreisBearbeitet
        {
            get { return !Preis.Equals(PreisAlt); }
        }

        private string ArtikelNummerAlt { get; set; }

        [DisplayName(@"ArtikelNummer")]
        public string ArtikelNummer
        {
            get { return _artikelNummer ?? string.Empty; }
            set
            {
                if (_artikelNummer == value) return;
                _artikelNummer = value;
                OnPropertyChanged("ArtikelNummer");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private bool ArtikelNummerBearbeitet
        {
            get { return !ArtikelNummer.Equals(ArtikelNummerAlt); }
        }

        private int IdCustomerAlt { get; set; }

        [DisplayName(@"ID_Customer")]
        public int ID_Customer
        {
            get { return _idCustomers; }
            set
            {
                if (_idCustomers == value) return;
                _idCustomers = value;
                // Clears the cached Customer so the next read of Customers resolves the new ID.
                _customers = null;
                OnPropertyChanged("ID_Customer");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private bool IdCustomerBearbeitet
        {
            get { return !ID_Customer.Equals(IdCustomerAlt); }
        }

        private int IdDistributorAlt { get; set; }

        [DisplayName(@"ID_Distributor")]
        public int ID_Distributor
        {
            get { return _idDistributors; }
            set
            {
                if (_idDistributors == value) return;
                _idDistributors = value;
                _distributors = null;
                OnPropertyChanged("ID_Distributor");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private bool IdDistributorBearbeitet
        {
            get { return !ID_Distributor.Equals(IdDistributorAlt); }
        }

        private int IdProductAlt { get; set; }

        [DisplayName(@"ID_Product")]
        public int ID_Product
        {
            get { return _idProducts; }
            set
            {
                if (_idProducts == value) return;
                _idProducts = value;
                _products = null;
                OnPropertyChanged("ID_Product");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private bool IdProductBearbeitet
        {
            get { return !ID_Product.Equals(IdProductAlt); }
        }

        /// <summary>
        /// True as soon as any of the six tracked values differs from its constructor snapshot.
        /// Setting a value back to its original makes it false again.
        /// </summary>
        public bool Bearbeitet
        {
            get
            {
                return KommentarBearbeitet ||
                    IdDistributorBearbeitet ||
                    PreisBearbeitet ||
                    ArtikelNummerBearbeitet ||
                    IdCustomerBearbeitet ||
                    IdProductBearbeitet;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares the cached Customer, Distributor
        /// and Product objects and keeps the same snapshots, so its Bearbeitet state matches the
        /// source.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region DAL

        public override bool Refresh()
        {
            // Loads a fresh copy of this row by ID. It returns false and changes nothing when no
            // row is found.
            var other = DAL.ProductPrice.GetOne(ID);
            if (other != null)
            {
                // Only public properties that are readable, writable and of a database-supported
                // type are copied, through their setters, so notifications fire. The snapshots are
                // not copied, so Bearbeitet afterwards reflects any difference between the
                // reloaded values and the original snapshot.
                var propertyInfos = other.GetType().GetProperties().Where(
                    x => x.CanRead && x.CanWrite && DAL.DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var propertyInfo in propertyInfos)
                    propertyInfo.SetValue(this, propertyInfo.GetValue(other));
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole shared ProductPrices table rather than just this row.
            return StaticTables.ProductPrices.Refresh(RefreshArt.Standard);
        }

        #endregion

        public void CHECK()
        {
        }
    }
}
