/*
 * Base for all document line items. It holds the line data (article fields, quantity, net unit
 * price, VAT and discount percent, grouping and position numbers) and derives the gross unit price
 * and the line sums from them. It raises change notifications for the dependent values so bound
 * views refresh. The net unit price is the only stored price: EinzelpreisBrutto converts in both
 * directions with the VAT rate. Rounding to the configured Nachkommastellen happens only in
 * EinzelpreisNettoGerundet and the discounted gross sum. Subclasses supply the owning Dokument,
 * and GetPositionen loads a document's positions through the DAL class matching its runtime type.
 */
namespace WelleNex.DbModel.TableDescription
{
    using WelleNex.DbModel.DAL;
    using WelleNex.Einstellungen;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using DokumentRechnungPositionDAL = WelleNex.DbModel.DAL.DokumentRechnungPosition;
    using DokumentAngebotPositionDAL = WelleNex.DbModel.DAL.DokumentAngebotPosition;
    using DokumentAuftragPositionDAL = WelleNex.DbModel.DAL.DokumentAuftragPosition;
    using DokumentBestellungPositionDAL = WelleNex.DbModel.DAL.DokumentBestellungPosition;
    using DokumentGutschriftPositionDAL = WelleNex.DbModel.DAL.DokumentGutschriftPosition;
    using DokumentLieferscheinPositionDAL = WelleNex.DbModel.DAL.DokumentLieferscheinPosition;

    [Serializable]
    public abstract class DokumentPosition : DbModelBase, ICloneable
    {
        private String _artikelname;

        private String _artikelnummer;

        private String _beschreibung;

        /// <summary>
        /// Cache for the owning document, filled lazily by each subclass's Dokument getter.
        /// </summary>
        protected Dokument _dokument;

        private String _einheit;

        private decimal _einzelpreisNetto;

        private String _hauptGruppe;

        private int _idProduct;

        private Boolean _isAlternativposition;

        private decimal _menge;

        private int _posIndex;

        private String _posNummer;

        /// <summary>
        /// Cache for Product, filled from StaticTables.Products on read.
        /// </summary>
        private Product _product;

        private decimal _rabattProzent;

        private String _subGruppe;

        /// <summary>
        /// With init false every field keeps its default, so Menge is 0 and MwStProzent is -1.
        /// </summary>
        public DokumentPosition(bool init)
        {
            if (!init)
            {
                return;
            }
            // The VAT rate is set while the net price is still 0, so its setter skips the gross
            // recalculation and does not touch the owning document.
            MwStProzent = Settings.Instance.StandardMehrwertsteuer;
            Menge = 1;
        }

        [DisplayName("ID_Product")]
        public int ID_Product
        {
            get
            {
                return this._idProduct;
            }set
            {
                // Notifies even when the id is unchanged; clearing _product makes the next Product
                // read look the product up by the new id.
                this._idProduct = value;
                this.Product = null;
                this.OnPropertyChanged("ID_Product");
            }
        }

        [DisplayName("Product")]
        public Product Product
        {
            get
            {
                if (this._product == null)
                {
                    this._product = StaticTables.Products.Collection.FirstOrDefault(product => product.ID == this._idProduct);
                }
                return this._product;
            }
            set
            {
                // A null value keeps _idProduct, so a later read looks the old product up again
                // from the cache table.
                if (value != null)
                {
                    this._idProduct = value.ID;
                }

                this._product = value;
                this.OnPropertyChanged("Product");

                // SummeEinkauf depends on the product's purchase price, so it is announced as
                // well.
                this.OnPropertyChanged("SummeEinkauf");
                OnPropertyChanged("RabattProzent");

            }
        }

        [DisplayName("IsAlternativ")]
        public bool IsAlternativposition
        {
            get
            {
                return this._isAlternativposition;
            }
            set
            {
                if (this._isAlternativposition != value)
                {
                    this._isAlternativposition = value;
                    this.OnPropertyChanged("IsAlternativposition");
                }
            }
        }

        [DisplayName("SummeEinkauf")]
        public decimal SummeEinkauf
        {
            get
            {
                if (Product != null)
                {
                    // Purchase price times quantity, e.g. 4.50 × 3 = 13.50; 0 without a matching
                    // product.
                    return Product.PurchasePrice * Menge;
                }
                return 0;
            }
        }

        [DisplayName("SubGruppe")]
        public String SubGruppe
        {
            get
            {
                return this._subGruppe;
            }
            set
            {
                if (this._subGruppe != value)
                {
                    this._subGruppe = value;
                    this.OnPropertyChanged("SubGruppe");
                }
            }
        }

        /// <summary>
        /// -1 marks a rate that has not been set; the init constructor replaces it with the
        /// standard rate.
        /// </summary>
        private decimal _mwStProzent = -1;
        [DisplayName("MwStProzent")]
        public decimal MwStProzent
        {
            get
            {
                return this._mwStProzent;
            }
            set
            {
                if (this._mwStProzent != value)
                {
                    this._mwStProzent = value;
               

                    // Nothing depends on the rate while the net price is 0, so only MwStProzent is
                    // announced then.
                    if (this._einzelpreisNetto != 0)
                    {
                        // For net documents, or with no owning document, the gross price is
                        // reassigned from the net price; the EinzelpreisBrutto setter divides by
                        // the same factor, so the net price stays (up to decimal rounding) and its
                        // notifications fire. Gross documents only announce the changed values, so
                        // in both cases the net price is kept and the gross price moves with the
                        // rate.
                        if (Dokument == null ||

                            Dokument.IsBrutto == false)
                        {
                            // E.g. net 100 at 19 % gives 100 × 1.19 = 119, which the setter turns
                            // back into 119 / 1.19 = 100.
                            this.EinzelpreisBrutto = this._einzelpreisNetto * (1 + (this._mwStProzent / 100));
                        }
                        else
                        {
                            OnPropertyChanged("EinzelpreisBrutto");
                            OnPropertyChanged("SummeBrutto");
                            OnPropertyChanged("SummeNetto");
                        }
                    }

                    this.OnPropertyChanged("MwStProzent");
                }
            }
        }

        [DisplayName("RabattProzent")]
        public decimal RabattProzent
        {
            get
            {
                return this._rabattProzent;
            }
            set
            {
                if (this._rabattProzent != value)
                {
                    this._rabattProzent = value;
                    // The discount affects both line sums, so they are announced too.
                    this.OnPropertyChanged("RabattProzent");

                    this.OnPropertyChanged("SummeBrutto");
                    this.OnPropertyChanged("SummeNetto");
                }
            }
        }

        [DisplayName("EinzelpreisNetto")]
        public decimal EinzelpreisNetto
        {
            get
            {
                return this._einzelpreisNetto;
            }
            set
            {
                if (this._einzelpreisNetto != value)
                {
                    // The gross unit price is derived from this field, so it and both sums are
                    // announced with it.
                    this._einzelpreisNetto = value;

                    this.OnPropertyChanged("EinzelpreisNetto");

                    this.OnPropertyChanged("EinzelpreisBrutto");
                    this.OnPropertyChanged("SummeBrutto");
                    this.OnPropertyChanged("SummeNetto");
                }
            }
        }

        public decimal EinzelpreisNettoGerundet
        {
            get
            {
                // Rounded half away from zero to the configured decimals, e.g. 2.345 with 2
                // decimals gives 2.35; with an unparsable setting it rounds to whole units.
                return Math.Round(this._einzelpreisNetto, this.GetNachkommastellen(), MidpointRounding.AwayFromZero);
            }
        }

        [DisplayName("EinzelpreisBrutto")]
        public decimal? EinzelpreisBrutto
        {
            get
            {
                // Always derived from the net price, e.g. net 50 at 19 % gives 50 × 1.19 = 59.50.
                return this._einzelpreisNetto * (1 + (this._mwStProzent / 100));
            }
            set
            {
                // A gross input is stored as net, e.g. 119 at 19 % becomes 100; a null input makes
                // the quotient null, which compares unequal and stores 0.
                decimal? newEinzelpreisNetto = value / (1 + (this._mwStProzent / 100));
                if (this._einzelpreisNetto != newEinzelpreisNetto)
                {
                    this._einzelpreisNetto = newEinzelpreisNetto ?? 0;
                    this.OnPropertyChanged("EinzelpreisNetto");
                }

                // These three are announced even when the net price is unchanged.
                this.OnPropertyChanged("SummeBrutto");
                this.OnPropertyChanged("SummeNetto");
                this.OnPropertyChanged("EinzelpreisBrutto");
            }
        }

        [DisplayName("Artikelname")]
        public String Artikelname
        {
            get
            {
                return this._artikelname;
            }
            set
            {
                if (this._artikelname != value)
                {
                    this._artikelname = value;
                    this.OnPropertyChanged("Artikelname");
                }
            }
        }

        [DisplayName("Einheit")]
        public String Einheit
        {
            get
            {
                return this._einheit;
            }
            set
            {
                if (this._einheit != value)
                {
                    this._einheit = value;
                    this.OnPropertyChanged("Einheit");
                }
            }
        }

        [DisplayName("Menge")]
        public decimal Menge
        {
            get
            {
                return this._menge;
            }
            set
            {
                if (this._menge != value)
                {
                    // Quantity drives the purchase sum and both line sums.
                    this._menge = value;

                    this.OnPropertyChanged("Menge");
                    this.OnPropertyChanged("SummeEinkauf");
                    this.OnPropertyChanged("SummeBrutto");
                    this.OnPropertyChanged("SummeNetto");
                }
            }
        }

        [DisplayName("Artikelnummer")]
        public String Artikelnummer
        {
            get
            {
                return this._artikelnummer;
            }
            set
            {
                if (this._artikelnummer != value)
                {
                    this._artikelnummer = value;
                    this.OnPropertyChanged("Artikelnummer");
                }
            }
        }

        [DisplayName("PosIndex")]
        public int PosIndex
        {
            get
            {
                return this._posIndex;
            }
            set
            {
                if (this._posIndex != value)
                {
                    this._posIndex = value;
                    this.OnPropertyChanged("PosIndex");
                }
            }
        }

        [DisplayName("PosNummer")]
        public String PosNummer
        {
            get
            {
                return this._posNummer;
            }
            set
            {
                if (this._posNummer != value)
                {
                    this._posNummer = value;
                    this.OnPropertyChanged("PosNummer");
                }
            }
        }

        [DisplayName("Beschreibung")]
        public String Beschreibung
        {
            get
            {
                return this._beschreibung;
            }
            set
            {
                if (this._beschreibung != value)
                {
                    this._beschreibung = value;
                    this.OnPropertyChanged("Beschreibung");
                }
            }
        }

        [DisplayName("HauptGruppe")]
        public String HauptGruppe
        {
            get
            {
                if (this._hauptGruppe == null)
                {
                    return null;
                }
                // Reads are capped at 255 characters; the stored value itself is not shortened.
                return this._hauptGruppe.Substring(0, Math.Min(this._hauptGruppe.Length, 255));
            }
            set
            {
                if (this._hauptGruppe != value)
                {
                    this._hauptGruppe = value;
                    this.OnPropertyChanged("HauptGruppe");
                }
            }
        }

        [DisplayName("SummeRabatt")]
        public decimal SummeRabatt
        {
            get
            {
                // Discount amount: net price × quantity / 100 × percent, e.g. 20 × 5 / 100 × 10 =
                // 10.
                return (this._einzelpreisNetto * this.Menge / 100) * this.RabattProzent;
            }
        }

        [DisplayName("SummeNetto")]
        public decimal SummeNetto
        {
            get
            {
                // Discounted net line sum without rounding, e.g. 20 × 5 × (1 − 10 / 100) = 90;
                // SummeNetto plus SummeRabatt gives the undiscounted 100.
                return this._einzelpreisNetto * this.Menge * (1 - (this.RabattProzent / 100));
            }
        }

        [DisplayName("SummeNettoUngerundet")]
        public decimal SummeNettoUngerundet
        {
            get
            {
                return this._einzelpreisNetto * this.Menge * (1 - (this.RabattProzent / 100));
            }
        }

        [DisplayName("SummeBrutto")]
        public decimal SummeBrutto
        {
            get
            {
                if (!this.EinzelpreisBrutto.HasValue)
                {
                    return 0;
                }
                // Without a discount, or with a zero gross price, the unrounded gross unit price
                // is multiplied by the quantity.
                if (this.RabattProzent <= 0 || this.EinzelpreisBrutto.Value == 0)
                {
                    return this.EinzelpreisBrutto.Value * this.Menge;
                }
                // With a discount the gross unit price is first rounded to the configured
                // decimals, e.g. net 10.004 at 19 % gives 11.90476, rounded to 11.90, × 3 × 0.9 =
                // 32.13; without the discount the same line gives 11.90476 × 3 = 35.71428.
                return Math.Round(this.EinzelpreisBrutto.Value, this.GetNachkommastellen(), MidpointRounding.AwayFromZero) * this.Menge * (1 - (this.RabattProzent / 100));
            }
        }

        public object Clone()
        {
            // Shallow copy: the cached Product and Dokument references are shared with the
            // original.
            return this.MemberwiseClone();
        }
        public void SetProduct(int id)
        {
            // Sets the product id without a notification and without clearing the cached Product,
            // unlike the ID_Product setter.
            this._idProduct = id;
        }

        private int GetNachkommastellen()
        {
            int ret;
            // An unparsable Nachkommastellen setting means 0 decimals.
            if (int.TryParse(Settings.Instance.Nachkommastellen, out ret))
            {
                return ret;
            }
            return 0;
        }

        public static ObservableCollection<DokumentPosition> GetPositionen(Dokument dokument)
        {
            // The DAL class is chosen by the document's runtime type and queried with a filter on
            // the matching key column, e.g. ID 42 of an offer gives "ID_DokumentAngebot = 42".
            if (dokument is DokumentRechnung)
            {
                var strWhere = "ID_DokumentRechnung = ";

                return new ObservableCollection<DokumentPosition>(DokumentRechnungPositionDAL.Get(strWhere + dokument.ID));
            }
            else if (dokument is DokumentAngebot)
            {
                var strWhere = "ID_DokumentAngebot = ";

                return new ObservableCollection<DokumentPosition>(DokumentAngebotPositionDAL.Get(strWhere + dokument.ID));
            }
            else if (dokument is DokumentAuftrag)
            {
                var strWhere = "ID_DokumentAuftrag = ";

                return new ObservableCollection<DokumentPosition>(DokumentAuftragPositionDAL.Get(strWhere + dokument.ID));
            }
            else if (dokument is DokumentBestellung)
            {
                var strWhere = "ID_DokumentBestellung = ";

                return new ObservableCollection<DokumentPosition>(DokumentBestellungPositionDAL.Get(strWhere + dokument.ID));
            }
            else if (dokument is DokumentGutschrift)
            {
                var strWhere = "ID_DokumentGutschrift = ";

                return new ObservableCollection<DokumentPosition>(DokumentGutschriftPositionDAL.Get(strWhere + dokument.ID));
            }
            else if (dokument is DokumentLieferschein)
            {
                var strWhere = "ID_DokumentLieferschein = ";

                return new ObservableCollection<DokumentPosition>(DokumentLieferscheinPositionDAL.Get(strWhere + dokument.ID));
            }
            else
            {
                // Any other document type is rejected.
                throw new NotSupportedException("Dokumenttyp unbekannt.");
            }
        }

        /// <summary>
        /// Each subclass resolves its owning document from its own key and table, caching it in
        /// _dokument.
        /// </summary>
        public abstract Dokument Dokument { get; set; }
    }
}
