/*
 * Holds one article in memory: name, article number, barcode, prices, VAT, stock levels, ten free
 * fields, favorite order and an accounting account. Setters raise a change notification only when
 * the value differs, and most short text setters pass the value through ShortTextConverter.Convert
 * before storing it. Only the constructor taking false fills defaults from Settings, including the
 * next article number. The parameterless constructor skips this step. The price and movement lists
 * are filtered once from the cached StaticTables data and then kept. Refresh copies
 * database-backed values from a freshly loaded row, and CheckForDoubleNumber reloads the cached
 * product table before it searches for the same article number.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using WelleNex._Resources.Languages;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.Extensions.Converter;
using WelleNex.FileUtility;
using WelleNex.Credentials;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Several string properties below store ShortTextConverter.Convert(value) rather than the raw
    /// input, so the value read back can differ from the one assigned. Name, Description and
    /// Buchhaltungskonto are stored unconverted.
    /// </summary>
    [Serializable]
    public class Product : DbModelBase, ICloneable, IPropertyNames
    {
        /// <summary>
        /// Chains to the other constructor with true, which returns at once. Objects built this way
        /// keep the type defaults for all fields and get no article number, timestamp, VAT or
        /// account.
        /// </summary>
        public Product()
            : this(true)
        {
        }

        /// <summary>
        /// With loadingScreen false, a new article gets its defaults. When NetworkInUse is exactly
        /// "1", the number settings are refreshed before ArtikelnummerNn is read. The article
        /// number is then taken from Hochzaehlen(...).Increment() and wrapped in a NumberString.
        /// </summary>
        public Product(bool loadingScreen)
        {
            if (loadingScreen) return;
            if (Settings.Instance.NetworkInUse == "1")
            {
                Settings.Instance.RefreshNummern();
            }
            CodeNr = new NumberString(new Hochzaehlen(Settings.Instance.ArtikelnummerNn).Increment());
            TimeStamp = DateTime.Now;
            // IsBrutto becomes true only when the Einzelpreise setting is exactly "1"; any other
            // value, including null, gives false.
            IsBrutto = Settings.Instance.Einzelpreise == "1";
            VAT = Settings.Instance.StandardMehrwertsteuer;
            // The default account is taken only when StandardKontoArtikel is non-null and the
            // accounting credential is active; otherwise the account starts as an empty string.
            Buchhaltungskonto = Settings.Instance.StandardKontoArtikel != null && CredentialManager.Credential.Fibu.Aktiv ? Settings.Instance.StandardKontoArtikel : string.Empty;
        }

        #region Property

        private ObservableCollection<ProductPrice> _productprices;

        [DisplayName("Productprice")]
        public ObservableCollection<ProductPrice> Productprices
        {
            get
            {
                // Built on first read from the cached ProductPrices rows whose ID_Product equals
                // this ID, then kept. Later reads return the same collection even if ID or the
                // cache changes, until the setter replaces it. If it is read while ID is still 0,
                // the list matching ID 0 is kept. The collection is a new copy, so adding to it
                // does not change the cached table.
                return _productprices ?? (_productprices =
                                          new ObservableCollection<ProductPrice>(
                                              StaticTables.ProductPrices.Collection.Where(productprices=>
                                              productprices.ID_Product==ID)));
            }
            set
            {
                _productprices = value;
                OnPropertyChanged("Productprices");
            }
        }

        private ObservableCollection<ProductMovement> _productmovements;

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            get
            {
                // Same lazy filter-and-keep behaviour as Productprices, applied to the cached
                // ProductMovements rows with a matching ID_Product.
                return _productmovements ?? (_productmovements =
                                             new ObservableCollection<ProductMovement>(
                                                 StaticTables.ProductMovements.Collection.Where(productmovements =>
                                                 productmovements.ID_Product == ID)));
            }
            set
            {
                _productmovements = value;
                OnPropertyChanged("ProductMovements");
            }
        }

        private DateTime? _timeStamp;

        [DisplayName("TimeStamp")]
        public DateTime? TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                if (_timeStamp != value)
                {
                    _timeStamp = value;
                    OnPropertyChanged("TimeStamp");
                }
            }
        }

        private decimal _stockTot;

        [DisplayName("StockTot")]
        public decimal StockTot
        {
            get { return _stockTot; }
            set
            {
                if (_stockTot != value)
                {
                    _stockTot = value;
                    OnPropertyChanged("StockTot");
                    // StockDiff is derived from StockTot, so its binding is notified here as well.
                    OnPropertyChanged("StockDiff");
                }
            }
        }

        /// <summary>
        /// Available stock above the minimum, computed on each read. Example: StockTot 12 and
        /// StockMin 5 give 7; StockTot 3 and StockMin 5 give -2. It has no setter, so it is neither
        /// stored nor copied by Refresh.
        /// </summary>
        public decimal StockDiff
        {
            get { return StockTot - StockMin; }
        }

        private decimal _stockMin;

        [DisplayName("StockMin")]
        public decimal StockMin
        {
            get { return _stockMin; }
            set
            {
                if (_stockMin != value)
                {
                    _stockMin = value;
                    OnPropertyChanged("StockMin");
                    // StockMin also feeds StockDiff, so StockDiff is notified after StockMin.
                    OnPropertyChanged("StockDiff");
                }
            }
        }

        private string _description = default(string);

        [DisplayName("Description")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        private string _category = default(string);

        [DisplayName("Category")]
        public string Category
        {
            get { return _category; }
            set
            {
                if (_category != value)
                {
                    // The change check compares the incoming raw value with the stored converted
                    // one. When conversion alters the input, assigning the same input again passes
                    // the check and notifies again.
                    _category = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Category");
                }
            }
        }

        private string _shortComment = default(string);
        
        [DisplayName("ShortComment")]
        public string ShortComment
        {
            get { return _shortComment; }
            set
            {
                if (_shortComment != value)
                {
                    _shortComment = ShortTextConverter.Convert(value);
                    OnPropertyChanged("ShortComment");
                }
            }
        }

        private DateTime? _unavailabilityDate;

        [DisplayName("UnavailabilityDate")]
        public DateTime? UnavailabilityDate
        {
            get { return _unavailabilityDate; }
            set
            {
                if (_unavailabilityDate != value)
                {
                    _unavailabilityDate = value;
                    OnPropertyChanged("UnavailabilityDate");
                }
            }
        }

        private string _storehouseName = default(string);

        [DisplayName("StorehouseName")]
        public string StorehouseName
        {
            get { return _storehouseName; }
            set
            {
                if (_storehouseName != value)
                {
                    _storehouseName = ShortTextConverter.Convert(value);
                    OnPropertyChanged("StorehouseName");
                }
            }
        }

        private string _field8 = default(string);

        [DisplayName("Field8")]
        public string Field8
        {
            get { return _field8; }
            set
            {
                if (_field8 != value)
                {
                    _field8 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field8");
                }
            }
        }

        private decimal _vat;

        [DisplayName("VAT")]
        public decimal VAT
        {
            // A new article takes StandardMehrwertsteuer from Settings in the constructor that
            // fills defaults.
            get { return _vat; }
            set
            {
                if (_vat != value)
                {
                    _vat = value;
                    OnPropertyChanged("VAT");
                }
            }
        }

        private string _field7 = default(string);

        [DisplayName("Field7")]
        public string Field7
        {
            get { return _field7; }
            set
            {
                if (_field7 != value)
                {
                    _field7 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field7");
                }
            }
        }

        private bool _undiscountable;

        [DisplayName("Undiscountable")]
        public bool Undiscountable
        {
            get { return _undiscountable; }
            set
            {
                if (_undiscountable != value)
                {
                    _undiscountable = value;
                    OnPropertyChanged("Undiscountable");
                }
            }
        }

        private decimal _salesPrice;

        [DisplayName("SalesPrice")]
        public decimal SalesPrice
        {
            get { return _salesPrice; }
            set
            {
                if (_salesPrice != value)
                {
                    _salesPrice = value;
                    OnPropertyChanged("SalesPrice");
                }
            }
        }

        private string _field6 = default(string);

        [DisplayName("Field6")]
        public string Field6
        {
            get { return _field6; }
            set
            {
                if (_field6 != value)
                {
                    _field6 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field6");
                }
            }
        }

        private decimal _discount;

        [DisplayName("Discount")]
        public decimal Discount
        {
            get { return _discount; }
            set
            {
                if (_discount != value)
                {
                    _discount = value;
                    OnPropertyChanged("Discount");
                }
            }
        }

        private decimal _purchasePrice;

        [DisplayName("PurchasePrice")]
        public decimal PurchasePrice
        {
            get { return _purchasePrice; }
            set
            {
                if (_purchasePrice != value)
                {
                    _purchasePrice = value;
                    OnPropertyChanged("PurchasePrice");
                }
            }
        }

        private bool _isBrutto;

        [DisplayName("IsBrutto")]
        public bool IsBrutto
        {
            get { return _isBrutto; }
            set
            {
                if (_isBrutto != value)
                {
                    _isBrutto = value;
                    OnPropertyChanged("IsBrutto");
                }
            }
        }

        private string _unit = default(string);

        [DisplayName("Unit")]
        public string Unit
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    _unit = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Unit");
                }
            }
        }

        private string _name = default(string);

        [DisplayName("Name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string _field2 = default(string);

        [DisplayName("Field2")]
        public string Field2
        {
            get { return _field2; }
            set
            {
                if (_field2 != value)
                {
                    _field2 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field2");
                }
            }
        }

        private bool _unavailability;

        [DisplayName("Unavailability")]
        public bool Unavailability
        {
            get { return _unavailability; }
            set
            {
                if (_unavailability != value)
                {
                    _unavailability = value;
                    OnPropertyChanged("Unavailability");
                }
            }
        }

        private string _field1 = default(string);

        [DisplayName("Field1")]
        public string Field1
        {
            get { return _field1; }
            set
            {
                if (_field1 != value)
                {
                    _field1 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field1");
                }
            }
        }

        private bool _useStock;

        [DisplayName("UseStock")]
        public bool UseStock
        {
            get { return _useStock; }
            set
            {
                if (_useStock != value)
                {
                    _useStock = value;
                    OnPropertyChanged("UseStock");
                }
            }
        }

        private decimal _salesPriceMin;

        [DisplayName("SalesPriceMin")]
        public decimal SalesPriceMin
        {
            get { return _salesPriceMin; }
            set
            {
                if (_salesPriceMin != value)
                {
                    _salesPriceMin = value;
                    OnPropertyChanged("SalesPriceMin");
                }
            }
        }

        private decimal _salesPriceMax;

        [DisplayName("SalesPriceMax")]
        public decimal SalesPriceMax
        {
            get { return _salesPriceMax; }
            set
            {
                if (_salesPriceMax != value)
                {
                    _salesPriceMax = value;
                    OnPropertyChanged("SalesPriceMax");
                }
            }
        }

        private string _field4 = default(string);

        [DisplayName("Field4")]
        public string Field4
        {
            get { return _field4; }
            set
            {
                if (_field4 != value)
                {
                    _field4 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field4");
                }
            }
        }

        private string _barCodeNr = default(string);

        [DisplayName("BarCodeNr")]
        public string BarCodeNr
        {
            get { return _barCodeNr; }
            set
            {
                if (_barCodeNr != value)
                {
                    _barCodeNr = ShortTextConverter.Convert(value);
                    OnPropertyChanged("BarCodeNr");
                }
            }
        }

        /// <summary>
        /// The article number as a NumberString. CheckForDoubleNumber and Clone work through its
        /// Value.
        /// </summary>
        private NumberString _codeNr = default(NumberString);

        [DisplayName("CodeNr")]
        public NumberString CodeNr
        {
            get { return _codeNr; }
            set
            {
                if (_codeNr != value)
                {
                    _codeNr = value;
                    OnPropertyChanged("CodeNr");
                }
            }
        }

        private string _field9 = default(string);

        [DisplayName("Field9")]
        public string Field9
        {
            get { return _field9; }
            set
            {
                if (_field9 != value)
                {
                    _field9 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field9");
                }
            }
        }

        private decimal _stockMax;

        [DisplayName("StockMax")]
        public decimal StockMax
        {
            get { return _stockMax; }
            set
            {
                if (_stockMax != value)
                {
                    _stockMax = value;
                    OnPropertyChanged("StockMax");
                }
            }
        }

        private DateTime? _registerDate;

        [DisplayName("RegisterDate")]
        public DateTime? RegisterDate
        {
            get { return _registerDate; }
            set
            {
                if (_registerDate != value)
                {
                    _registerDate = value;
                    OnPropertyChanged("RegisterDate");
                }
            }
        }

        private string _field10 = default(string);

        [DisplayName("Field10")]
        public string Field10
        {
            get { return _field10; }
            set
            {
                if (_field10 != value)
                {
                    _field10 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field10");
                }
            }
        }

        private string _field5 = default(string);

        [DisplayName("Field5")]
        public string Field5
        {
            get { return _field5; }
            set
            {
                if (_field5 != value)
                {
                    _field5 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field5");
                }
            }
        }

        private string _field3 = default(string);

        [DisplayName("Field3")]
        public string Field3
        {
            get { return _field3; }
            set
            {
                if (_field3 != value)
                {
                    _field3 = ShortTextConverter.Convert(value);
                    OnPropertyChanged("Field3");
                }
            }
        }

        private string _buchhaltungskonto;

        [DisplayName("Buchhaltungskonto")]
        public string Buchhaltungskonto
        {
            // Readers never see null, because a null field is returned as an empty string. The
            // setter, however, stores null as given and compares against the raw field.
            get { return _buchhaltungskonto ?? string.Empty; }
            set
            {
                if (_buchhaltungskonto != value)
                {
                    _buchhaltungskonto = value;
                    OnPropertyChanged("Buchhaltungskonto");
                }
            }
        }

        private bool _istFavorit;

        [DisplayName("IstFavorit")]
        public bool IstFavorit
        {
            get { return _istFavorit; }
            set
            {
                // The favorite flag and PositionFavorit use early-return setters with the same
                // notify-on-change rule as the other properties.
                if (value.Equals(_istFavorit)) return;
                _istFavorit = value;
                OnPropertyChanged("IstFavorit");
            }
        }

        private int _positionFavorit;

        [DisplayName("PositionFavorit")]
        public int PositionFavorit
        {
            get { return _positionFavorit; }
            set
            {

                if (value == _positionFavorit) return;
                _positionFavorit = value;
                OnPropertyChanged("PositionFavorit");
            }
        }

        [DisplayName("PhotoPath")]
        public string PhotoPath
        {
            get
            {
                // Returns null when the product picture folder does not exist, so callers must
                // handle a missing picture.
                if (!Paths.ProdukteBilderOrdner.Existiert())
                {
                    return null;
                }
                string[] files;

                //Hier wird nach dem Bild gesucht. Falls das Produkt noch in keiner Datenbank liegt,
                // liegt dessen ID noch bei 0.
                if (ID == 0)
                {
                    // An unsaved product is looked up as "0_" plus the current Windows user name
                    // with any extension. This keeps pictures for articles not yet saved separate
                    // per user.
                    files = System.IO.Directory.GetFiles(Paths.ProdukteBilderOrdner.AbsoluterPfad, ID + "_" + Environment.UserName + ".*", System.IO.SearchOption.TopDirectoryOnly);

                }
                else
                {
                    // A saved product matches "<ID>.*" in the top folder only. Example: ID 42
                    // matches 42.jpg or 42.png.
                    files = System.IO.Directory.GetFiles(Paths.ProdukteBilderOrdner.AbsoluterPfad, ID + ".*", System.IO.SearchOption.TopDirectoryOnly);
                }

                // When several files match, the first entry returned by Directory.GetFiles is
                // used. The order of that list is not guaranteed.
                if (files.Length > 0)
                {
                    return files[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Plain auto-property with no backing field logic, so assigning it raises no change
        /// notification.
        /// </summary>
        public KassenbuchungPositionExtended RegKabuPosExt
        {
            get;
            set;
        }

        #endregion

        #region ICloneable

        public object Clone()
        {
            // MemberwiseClone copies all fields shallowly, so the clone shares the cached
            // Productprices and ProductMovements collections with the original. CodeNr is then
            // replaced with a new NumberString built from the same Value, so the clone has its own
            // number object.
            var o = MemberwiseClone();
            ((Product)o).CodeNr = new NumberString(this.CodeNr.Value);
            return o;
        }

        #endregion

        #region IPropertyNames

        /// <summary>
        /// Builds a new map from property name to column caption on every call, so changes to the
        /// free field settings show up on the next call. Each FieldN uses ZusatzfeldProduktN from
        /// Settings when it is non-empty, otherwise the default resource text. Example:
        /// ZusatzfeldProdukt3 set to "Farbe" labels Field3 as "Farbe". Buchhaltungskonto,
        /// IstFavorit and PositionFavorit use their raw names as captions.
        /// </summary>
        public Dictionary<string, string> GetPropertyDisplayNames()
        {
            var ret = new Dictionary<string, string>
            {
                {"ID", Strings.ID},
                {"BarCodeNr", Strings.DBBarCodeNr},
                {"Category", Strings.DBCategory},
                {"CodeNr", Strings.DBCodeNr},
                {"Description", Strings.DBDescription},
                {"Discount", Strings.DBDiscount},
                {"IsBrutto", Strings.DBIsBrutto},
                {
                    "Field1",
                    String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt1)
                        ? Strings.DBField1
                        : Settings.Instance.ZusatzfeldProdukt1
                    },
                {
                    "Field2",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt2)
                         ? Strings.DBField2
                         : Settings.Instance.ZusatzfeldProdukt2
                  },
                {
                    "Field3",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt3)
                         ? Strings.DBField3
                         : Settings.Instance.ZusatzfeldProdukt3
                  },
                {
                    "Field4",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt4)
                         ? Strings.DBField4
                         : Settings.Instance.ZusatzfeldProdukt4
                  },
                 {
                    "Field5",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt5)
                         ? Strings.DBField5
                         : Settings.Instance.ZusatzfeldProdukt5
                  },
                  {
                    "Field6",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt6)
                         ? Strings.DBField6
                         : Settings.Instance.ZusatzfeldProdukt6
                  },
                  {
                    "Field7",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt7)
                         ? Strings.DBField7
                         : Settings.Instance.ZusatzfeldProdukt7
                  },
                 {
                    "Field8",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt8)
                         ? Strings.DBField8
                         : Settings.Instance.ZusatzfeldProdukt8
                  },
                 {
                    "Field9",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt9)
                         ? Strings.DBField9
                         : Settings.Instance.ZusatzfeldProdukt9
                  },
                 {
                    "Field10",
                     String.IsNullOrEmpty(Settings.Instance.ZusatzfeldProdukt10)
                         ? Strings.DBField10
                         : Settings.Instance.ZusatzfeldProdukt10
                  },
                {"Name", Strings.DBName},
                {"PurchasePrice", Strings.DBPurchasePrice},
                {"RegisterDate", Strings.DBRegisterDate},
                {"SalesPrice", Strings.DBSalesPrice},
                {"SalesPriceMax", Strings.DBSalesPriceMax},
                {"SalesPriceMin", Strings.DBSalesPriceMin},
                {"ShortComment", Strings.DBShortComment},
                {"StockMax", Strings.DBStockMax},
                {"StockMin", Strings.DBStockMin},
                {"StockTot", Strings.DBStockTot},
                {"StorehouseName", Strings.DBStorehouseName},
                {"TimeStamp", Strings.DBTimeStamp},
                {"Unavailability", Strings.DBUnavailability},
                {"UnavailabilityDate", Strings.DBUnavailabilityDate},
                {"Undiscountable", Strings.DBUndiscountable},
                {"Unit", Strings.DBUnit},
                {"UseStock", Strings.DBUseStock},
                {"VAT", Strings.DBVAT},
                {"Buchhaltungskonto", "Buchhaltungskonto"},
                {"IstFavorit", "IstFavorit"},
                {"PositionFavorit", "PositionFavorit"}
            };
            return ret;
        }

        #endregion
        
        public override bool RefreshAll()
        {
            // Reloads the whole cached Products table in Standard mode, not just this article, and
            // returns that call's result.
            return StaticTables.Products.Refresh(RefreshArt.Standard);
        }

        public override bool Refresh()
        {
            // Reloads this article by ID through DAL.Product.GetOne. When no row is found it
            // returns false and leaves the object unchanged.
            var prod = DAL.Product.GetOne(ID);
            if (prod == null) return false;

            // Copies every property that has both a getter and a setter and whose type
            // DalBase.IsDataBaseSupportedType accepts. Computed properties such as StockDiff and
            // PhotoPath have no setter and are skipped. Values go through the setters, so each
            // changed property of this class raises its notification.
            var properties = prod.GetType().GetProperties().Where(x => x.CanRead
                                                                       && x.CanWrite
                                                                       &&
                                                                       DalBase.IsDataBaseSupportedType(x.PropertyType));
            foreach (var property in properties)
            {
                property.SetValue(this, property.GetValue(prod));
            }
            return true;
        }

        /// <summary>
        /// Fills any of the three dates that is null with the current date and time, and leaves
        /// dates that are already set unchanged. The product is left with no null date among
        /// TimeStamp, UnavailabilityDate and RegisterDate.
        /// </summary>
        public void Check()
        {
            if (TimeStamp == null)
            {
                TimeStamp = DateTime.Now;
            }

            if (UnavailabilityDate == null)
            {
                UnavailabilityDate = DateTime.Now;
            }

            if (RegisterDate == null)
            {
                RegisterDate = DateTime.Now;
            }
        }

        public bool CheckForDoubleNumber()
        {
            // Reloads the whole product cache first, so the search runs against the freshly loaded
            // table rather than the cached list from before.
            StaticTables.Products.Refresh(RefreshArt.Standard);
            // True when any cached product has the same CodeNr.Value. This product's own ID is not
            // excluded, so an article already in the table matches its own entry.
            return StaticTables.Products.Collection.Any(product => product.CodeNr.Value == CodeNr.Value);
        }
    }
}
