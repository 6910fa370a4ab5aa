/*
 * Models a distributor record: address and contact strings, ten generic Field columns, a
 * NumberString number, a tax flag, and two lazily built collections of product prices and contact
 * persons taken from the StaticTables caches by this distributor's ID. Most setters skip unchanged
 * values and then raise OnPropertyChanged; ZahlungsBedingungen also refuses to go from a value
 * back to null. A new number is assigned only when the constructor is called with loadingScreen
 * false. Clone, Refresh and CheckForDoubleNumber all work with the Nummer object and the cached
 * Distributors table.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Distributor : DbModelMitDatensatzInformationen
    {
        /// <summary>
        /// Chains to the loading constructor with true, so no number is drawn and Nummer stays null
        /// until it is set.
        /// </summary>
        public Distributor():this(true)
        {
        }

        /// <summary>
        /// With loadingScreen true, nothing is initialised. With false, the number settings are
        /// first reloaded when NetworkInUse is the string "1". A Hochzaehlen built from
        /// LieferantennummerNn then produces the next value, which is wrapped in a NumberString.
        /// </summary>
        public Distributor(bool loadingScreen)
        {
            if (loadingScreen) return;

            if (Settings.Instance.NetworkInUse == "1") Settings.Instance.RefreshNummern();
            Nummer = new NumberString(new WelleNex.Dokumente.Hochzaehlen(Settings.Instance.LieferantennummerNn).Increment());
        }

        /// <summary>
        /// Cached collection, filled on first read by the Productprices getter and kept until the
        /// setter replaces it.
        /// </summary>
        private ObservableCollection<ProductPrice> _productprices;
        [DisplayName("Productprice")]
        public ObservableCollection<ProductPrice> Productprices
        {
            get
            {
                // The filter runs only on the first read with ID > 0. Later reads return the
                // cached collection even if the ProductPrices cache or ID changes. If the first
                // read happens while ID is 0, an empty collection is cached and stays cached after
                // an ID is assigned.
                if (ID > 0) return _productprices ?? (_productprices = new ObservableCollection<ProductPrice>(
                    StaticTables.ProductPrices.Collection.Where(productprices => productprices.ID_Distributor == ID)));
                return _productprices ?? (_productprices = new ObservableCollection<ProductPrice>());
            }
            // No equality guard here, so every assignment raises an event. Setting null clears the
            // cache, and the next read rebuilds it using the current ID.
            set
            {
                _productprices = value;
                OnPropertyChanged("Productprices");
            }
        }

        /// <summary>
        /// Same lazy caching as Productprices, filtered by ID_Distributor. There is no setter, so
        /// once this collection is built it cannot be reset from outside.
        /// </summary>
        private ObservableCollection<Ansprechpartner> _aAnsprechpartner;
        [DisplayName("Ansprechpartner")]
        public ObservableCollection<Ansprechpartner> Ansprechpartner
        {
            get
            {
                if (ID > 0)
                {
                    return _aAnsprechpartner ?? (
                                          _aAnsprechpartner =
                                          new ObservableCollection<Ansprechpartner>(
                                              StaticTables.Ansprechpartner.Collection.Where(
                                                  ansprechpartner => ID > 0 && ansprechpartner.ID_Distributor == ID)));
                }
                return _aAnsprechpartner ?? (_aAnsprechpartner = new ObservableCollection<Ansprechpartner>());
            }
        }

        /// <summary>
        /// Creation date; CHECK sets it to the current time when it is null.
        /// </summary>
        private DateTime? _datumErstellt;
        [DisplayName("DatumErstellt")]
        public DateTime? DatumErstellt
        {
            get { return _datumErstellt; }
            set
            {
                if (_datumErstellt == value) return;
                _datumErstellt = value;
                OnPropertyChanged("DatumErstellt");
            }
        }

        private string _plz;
        [DisplayName("PLZ")]
        public string PLZ
        {
            get { return _plz; }
            set
            {
                if (_plz == value) return;
                _plz = value;
                OnPropertyChanged("PLZ");
            }
        }

        private string _straße;
        [DisplayName("Straße")]
        public string Straße
        {
            get { return _straße; }
            set
            {
                if (_straße == value) return;
                _straße = value;
                OnPropertyChanged("Straße");
            }
        }

        private string _kommentar;
        [DisplayName("Kommentar")]
        public string Kommentar
        {
            get { return _kommentar; }
            set
            {
                if (_kommentar == value) return;
                _kommentar = value;
                OnPropertyChanged("Kommentar");
            }
        }

        private string _ort;
        [DisplayName("Ort")]
        public string Ort
        {
            get { return _ort; }
            set
            {
                if (_ort == value) return;
                _ort = value;
                OnPropertyChanged("Ort");
            }
        }

        /// <summary>
        /// Field1 to Field10 are generic string columns that all follow the same guarded-setter
        /// pattern.
        /// </summary>
        private string _field5;
        [DisplayName("Field5")]
        public string Field5
        {
            get { return _field5; }
            set
            {
                if (_field5 == value) return;
                _field5 = value;
                OnPropertyChanged("Field5");
            }
        }

        private string _telefax;
        [DisplayName("Telefax")]
        public string Telefax
        {
            get { return _telefax; }
            set
            {
                if (_telefax == value) return;
                _telefax = value;
                OnPropertyChanged("Telefax");
            }
        }

        private string _field9;
        [DisplayName("Field9")]
        public string Field9
        {
            get { return _field9; }
            set
            {
                if (_field9 == value) return;
                _field9 = value;
                OnPropertyChanged("Field9");
            }
        }

        private string _email;
        [DisplayName("Email")]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value) return;
                _email = value;
                OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Filled by the constructor only when loadingScreen is false; Clone, ToString and
        /// CheckForDoubleNumber read Nummer.Value.
        /// </summary>
        private NumberString _nummer;

        [DisplayName("Nummer")]
        public NumberString Nummer
        {
            get { return _nummer; }
            set
            {
                if (_nummer == value) return;
                _nummer = value;
                OnPropertyChanged("Nummer");
            }
        }

        /// <summary>
        /// Boolean flag stored with the record; this class does not read it anywhere else.
        /// </summary>
        private bool _notUseMwst;
        [DisplayName("NotUseMwst")]
        public bool NotUseMwst
        {
            get { return _notUseMwst; }
            set
            {
                if (_notUseMwst == value) return;
                _notUseMwst = value;
                OnPropertyChanged("NotUseMwst");
            }
        }

        private string _field7;
        [DisplayName("Field7")]
        public string Field7
        {
            get { return _field7; }
            set
            {
                if (_field7 == value) return;
                _field7 = value;
                OnPropertyChanged("Field7");
            }
        }

        private string _field8;
        [DisplayName("Field8")]
        public string Field8
        {
            get { return _field8; }
            set
            {
                if (_field8 == value) return;
                _field8 = value;
                OnPropertyChanged("Field8");
            }
        }

        private string _field6;
        [DisplayName("Field6")]
        public string Field6
        {
            get { return _field6; }
            set
            {
                if (_field6 == value) return;
                _field6 = value;
                OnPropertyChanged("Field6");
            }
        }

        private string _gruppe;
        [DisplayName("Gruppe")]
        public string Gruppe
        {
            get { return _gruppe; }
            set
            {
                if (_gruppe == value) return;
                _gruppe = value;
                OnPropertyChanged("Gruppe");
            }
        }

        private string _meineKundennummer;
        [DisplayName("MeineKundennummer")]
        public string MeineKundennummer
        {
            get { return _meineKundennummer; }
            set
            {
                if (_meineKundennummer == value) return;
                _meineKundennummer = value;
                OnPropertyChanged("MeineKundennummer");
            }
        }

        private string _name;
        [DisplayName("Name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _field2;
        [DisplayName("Field2")]
        public string Field2
        {
            get { return _field2; }
            set
            {
                if (_field2 == value) return;
                _field2 = value;
                OnPropertyChanged("Field2");
            }
        }

        private string _field1;
        [DisplayName("Field1")]
        public string Field1
        {
            get { return _field1; }
            set
            {
                if (_field1 == value) return;
                _field1 = value;
                OnPropertyChanged("Field1");
            }
        }

        private string _telefonFirma;
        [DisplayName("TelefonFirma")]
        public string TelefonFirma
        {
            get { return _telefonFirma; }
            set
            {
                if (_telefonFirma == value) return;
                _telefonFirma = value;
                OnPropertyChanged("TelefonFirma");
            }
        }

        private string _homepage;
        [DisplayName("Homepage")]
        public string Homepage
        {
            get { return _homepage; }
            set
            {
                if (_homepage == value) return;
                _homepage = value;
                OnPropertyChanged("Homepage");
            }
        }

        private string _field4;
        [DisplayName("Field4")]
        public string Field4
        {
            get { return _field4; }
            set
            {
                if (_field4 == value) return;
                _field4 = value;
                OnPropertyChanged("Field4");
            }
        }

        private string _land;
        [DisplayName("Land")]
        public string Land
        {
            get { return _land; }
            set
            {
                if (_land == value) return;
                _land = value;
                OnPropertyChanged("Land");
            }
        }

        private string _zahlungsBedingungen;
        [DisplayName("ZahlungsBedingungen")]
        public string ZahlungsBedingungen
        {
            get { return _zahlungsBedingungen; }
            set
            {
                // Besides the usual equality check, assigning null is ignored once a non-null
                // value is stored. For example, setting a non-null text and then null leaves the
                // text in place, while null to text and text to empty string are both accepted.
                if (_zahlungsBedingungen == value || value == null && _zahlungsBedingungen != null) return;
                _zahlungsBedingungen = value;
                OnPropertyChanged("ZahlungsBedingungen");
            }
        }

        private string _kontaktpersonPosition;
        [DisplayName("KontaktpersonPosition")]
        public string KontaktpersonPosition
        {
            get { return _kontaktpersonPosition; }
            set
            {
                if (_kontaktpersonPosition == value) return;
                _kontaktpersonPosition = value;
                OnPropertyChanged("KontaktpersonPosition");
            }
        }

        private string _uid;
        [DisplayName("UID")]
        public string UID
        {
            get { return _uid; }
            set
            {
                if (_uid == value) return;
                _uid = value;
                OnPropertyChanged("UID");
            }
        }

        private string _lieferBedingungen;
        [DisplayName("LieferBedingungen")]
        public string LieferBedingungen
        {
            get { return _lieferBedingungen; }
            set
            {
                if (_lieferBedingungen == value) return;
                _lieferBedingungen = value;
                OnPropertyChanged("LieferBedingungen");
            }
        }

        private string _field10;
        [DisplayName("Field10")]
        public string Field10
        {
            get { return _field10; }
            set
            {
                if (_field10 == value) return;
                _field10 = value;
                OnPropertyChanged("Field10");
            }
        }

        private string _kontaktpersonName;
        [DisplayName("KontaktpersonName")]
        public string KontaktpersonName
        {
            get { return _kontaktpersonName; }
            set
            {
                if (_kontaktpersonName == value) return;
                _kontaktpersonName = value;
                OnPropertyChanged("KontaktpersonName");
            }
        }

        private string _field3;
        [DisplayName("Field3")]
        public string Field3
        {
            get { return _field3; }
            set
            {
                if (_field3 == value) return;
                _field3 = value;
                OnPropertyChanged("Field3");
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field by reference, so the clone shares the cached
        /// Productprices and Ansprechpartner collections with the original. A new NumberString
        /// built from Nummer.Value is then assigned through the setter; a null number stays null.
        /// </summary>
        public override object Clone()
        {
            var obj = MemberwiseClone() as Distributor;
            obj.Nummer = Nummer == null ? null : new NumberString(Nummer.Value);
            return obj;
        }

        /// <summary>
        /// Same copy procedure as DatensatzInformation.Refresh. Only readable and writable
        /// properties whose type IsDataBaseSupportedType accepts are copied, so Ansprechpartner,
        /// which has no setter, is never overwritten. Returns false and changes nothing when GetOne
        /// finds no row.
        /// </summary>
        public override bool Refresh()
        {
            var distributor = DAL.Distributor.GetOne(ID);

            if (distributor != null)
            {
                var properties = distributor.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var property in properties)
                    property.SetValue(this, property.GetValue(distributor));

                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the whole cached Distributors table with RefreshArt.Standard and returns that
        /// call's result.
        /// </summary>
        public override bool RefreshAll()
        {
            return StaticTables.Distributors.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Sets only DatumErstellt, using the current time including the time of day; an existing
        /// date is kept.
        /// </summary>
        public void CHECK()
        {
            if(DatumErstellt == null) DatumErstellt = DateTime.Now;
        }

        /// <summary>
        /// Passes false, the number value, the name, the contact person's name and an empty string
        /// to BuildNumberName. Nummer must be set, because its Value is read directly.
        /// </summary>
        public override string ToString()
        {
            return DalSpecial.BuildNumberName(false, Nummer.Value, Name, KontaktpersonName, "");
        }

        /// <summary>
        /// Reloads the cached table first so the comparison sees current data, then returns true if
        /// any cached distributor has the same Nummer.Value. A distributor that is already in the
        /// table matches its own entry.
        /// </summary>
        public bool CheckForDoubleNumber()
        {
            StaticTables.Distributors.Refresh(RefreshArt.Standard);
            return
                StaticTables.Distributors.Collection.Any(
                    distributor => distributor.Nummer.Value == Nummer.Value);
        }
    }
}
