/*
 * Represents one contact person with name, company, address and phone fields. It can link to a
 * carrier, a customer and a distributor, each stored as an int ID plus a cached object. The cached
 * object is looked up on first read from the matching StaticTables collection and is dropped
 * whenever its ID property changes. Refresh reloads this single record through DAL.Ansprechpartner
 * and copies the values back through the public setters. RefreshAll instead reloads the whole
 * StaticTables.Ansprechpartner table.
 */
using System;
using System.ComponentModel;
using System.Linq;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// The string and ID setters raise OnPropertyChanged only when the new value differs from the
    /// stored one, so assigning the same value is silent.
    /// </summary>
    [Serializable]
    public class Ansprechpartner : DbModelBase, ICloneable
    {
        #region Fields

        private string _adresse;
        /// <summary>
        /// Cached Carrier object for _idCarriers. Null means it has not been looked up yet, was
        /// cleared by an ID change, or the lookup found nothing.
        /// </summary>
        private Carrier _carriers;
        private Customer _customers;
        private Distributor _distributors;
        private string _email;
        private string _firma;
        private string _funktion;
        private int _idCarriers;
        private int _idCustomers;
        private int _idDistributors;
        private string _mobil;
        private string _nachname;
        private string _ort;
        private string _plz;
        private string _telefon;
        private string _vorname;

        #endregion Fields

        #region Properties

        [DisplayName("Carrier")]
        public Carrier Carrier
        {
            // Returns the first carrier in StaticTables.Carriers whose ID equals ID_Carrier. A
            // null result is not cached, so if no carrier has that ID (for example ID_Carrier 0),
            // every read searches the collection again.
            get { return _carriers ?? (_carriers = StaticTables.Carriers.Collection.FirstOrDefault(carriers => carriers.ID == ID_Carrier)); }
            set
            {
                // Assigning null leaves ID_Carrier unchanged, so after the cache is cleared the
                // next read looks up the old ID again.
                if (value != null)
                {
                    ID_Carrier = value.ID;
                }

                // This runs after ID_Carrier is set because that setter nulls the cache when the
                // ID changes. In the reverse order, the object just assigned would be discarded.
                _carriers = value;
                OnPropertyChanged("Carrier");
            }
        }

        [DisplayName("Customer")]
        public Customer Customer
        {
            get { return _customers ?? (_customers = StaticTables.Customers.Collection.FirstOrDefault(customers => customers.ID == ID_Customer)); }
            set
            {
                if (value != null)
                {
                    ID_Customer = value.ID;
                }

                _customers = value;
                OnPropertyChanged("Customer");
            }
        }

        [DisplayName("Distributor")]
        public Distributor Distributor
        {
            get { return _distributors ?? (_distributors = StaticTables.Distributors.Collection.FirstOrDefault(dist => dist.ID == ID_Distributor)); }
            set
            {
                if (value != null)
                {
                    // Writes the backing field directly. Unlike Carrier and Customer, this raises
                    // no ID_Distributor change and does not go through the cache-clearing setter.
                    _idDistributors = value.ID;
                }

                _distributors = value;
                OnPropertyChanged("Distributor");
            }
        }

        [DisplayName("ID_Distributor")]
        public int ID_Distributor
        {
            get { return _idDistributors; }
            set
            {
                // A new ID clears the cached Distributor so the next read resolves the new ID.
                // Setting the same ID does nothing.
                if (_idDistributors != value)
                {
                    _idDistributors = value;
                    _distributors = null;
                    OnPropertyChanged("ID_Distributor");
                }
            }
        }

        [DisplayName("ID_Carrier")]
        public int ID_Carrier
        {
            get { return _idCarriers; }
            set
            {
                if (_idCarriers != value)
                {
                    _idCarriers = value;
                    _carriers = null;
                    OnPropertyChanged("ID_Carrier");
                }
            }
        }

        [DisplayName("Firma")]
        public string Firma
        {
            get { return _firma; }
            set
            {
                // String comparison here is by value, so assigning equal text raises no event.
                if (_firma != value)
                {
                    _firma = value;
                    OnPropertyChanged("Firma");
                }
            }
        }

        [DisplayName("Mobil")]
        public string Mobil
        {
            get { return _mobil; }
            set
            {
                if (_mobil != value)
                {
                    _mobil = value;
                    OnPropertyChanged("Mobil");
                }
            }
        }

        [DisplayName("Nachname")]
        public string Nachname
        {
            get { return _nachname; }
            set
            {
                if (_nachname != value)
                {
                    _nachname = value;
                    OnPropertyChanged("Nachname");
                }
            }
        }

        [DisplayName("Ort")]
        public string Ort
        {
            get { return _ort; }
            set
            {
                if (_ort != value)
                {
                    _ort = value;
                    OnPropertyChanged("Ort");
                }
            }
        }

        [DisplayName("Telefon")]
        public string Telefon
        {
            get { return _telefon; }
            set
            {
                if (_telefon != value)
                {
                    _telefon = value;
                    OnPropertyChanged("Telefon");
                }
            }
        }

        [DisplayName("PLZ")]
        public string PLZ
        {
            get { return _plz; }
            set
            {
                if (_plz != value)
                {
                    _plz = value;
                    OnPropertyChanged("PLZ");
                }
            }
        }

        [DisplayName("ID_Customer")]
        public int ID_Customer
        {
            get { return _idCustomers; }
            set
            {
                if (_idCustomers != value)
                {
                    _idCustomers = value;
                    // Clearing the cache makes the Customer getter look up the customer for the
                    // new ID.
                    _customers = null;
                    OnPropertyChanged("ID_Customer");
                }
            }
        }

        [DisplayName("Email")]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                }
            }
        }

        [DisplayName("Vorname")]
        public string Vorname
        {
            get { return _vorname; }
            set
            {
                if (_vorname != value)
                {
                    _vorname = value;
                    OnPropertyChanged("Vorname");
                }
            }
        }

        [DisplayName("Adresse")]
        public string Adresse
        {
            get { return _adresse; }
            set
            {
                if (_adresse != value)
                {
                    _adresse = value;
                    OnPropertyChanged("Adresse");
                }
            }
        }

        [DisplayName("Funktion")]
        public string Funktion
        {
            get { return _funktion; }
            set
            {
                if (_funktion != value)
                {
                    _funktion = value;
                    OnPropertyChanged("Funktion");
                }
            }
        }

        #endregion Properties

        #region Methods

        public object Clone()
        {
            // Shallow copy: the clone shares the cached Carrier, Customer and Distributor
            // instances with the original. The strings and ints behave as independent values.
            return MemberwiseClone();
        }

        public override bool Refresh()
        {
            // Loads the current stored row by this instance's ID.
            var ansprechpartner = DAL.Ansprechpartner.GetOne(ID);
            if (ansprechpartner != null)
            {
                // Only properties that are readable, writable and accepted by
                // DalBase.IsDataBaseSupportedType are copied. Any other property keeps its current
                // value.
                var rdn = ansprechpartner.GetType().GetProperties().Where(
                        x =>
                            x.CanRead && x.CanWrite &&
                            DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var p in rdn)
                {
                    // Values go through the setters, so differing values raise change
                    // notifications and a changed ID clears its cached linked object.
                    p.SetValue(this, p.GetValue(ansprechpartner));
                }

                return true;
            }
            // No row was found for ID, so this instance is left untouched.
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the entire contact table in standard mode rather than just this row, and
            // returns the result of that call.
            return  StaticTables.Ansprechpartner.Refresh(RefreshArt.Standard);
        }

        public void CHECK()
        {
        }

        #endregion Methods
    }
}
