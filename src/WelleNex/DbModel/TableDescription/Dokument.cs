/*
 * Models an abstract document record whose kinds include the Rechnung, Lieferschein, Gutschrift,
 * Angebot, Auftrag and Bestellung tables queried below. It keeps a snapshot of customer data,
 * totals, discount, surcharge and shipping settings and free text blocks, and its setters raise
 * PropertyChanged for data binding. Positions and the text block object are loaded from the
 * database on first access once the record has an ID; before that they start empty. Customer and
 * Distributor are looked up by ID in the in-memory static tables and cached until the ID changes.
 * Text blocks are returned with date placeholders expanded at read time, and helper methods check
 * accounting export readiness, detect duplicate subjects, renumber positions and recompute totals
 * through DokumentRechner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using WelleNex.Credentials;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using WelleNex.Helper;
using WelleNex.Helper.Enums;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public abstract class Dokument : DbModelMitDatensatzInformationen, IDefaultPathDescriptor
    {
        public bool IsSaving = false;
        private string _bearbeiter;
        private NumberString _betreff;
        private string _curCode;
        private Customer _customer;
        private DateTime? _datum;
        private Distributor _distributor;
        /// <summary>
        /// Stays null until Positionen is first read, which loads or creates the collection;
        /// assigning null through the setter makes the next read load it again.
        /// </summary>
        private ObservableCollection<DokumentPosition> _dokumentPosition;
        /// <summary>
        /// Uses the same lazy pattern as the position list; it holds Vortext, Schlusstext and
        /// ZahlungsBedingungen, which this class keeps in no fields of its own.
        /// </summary>
        private DokumentText _dokumentText;
        private string _extraText;
        /// <summary>
        /// Null means no due date was set, but FaelligkeitsDatum then reports today's date, so only
        /// this field tells the two cases apart.
        /// </summary>
        protected DateTime? _faelligkeitsDatum;
        private int _idCustomers;
        private int _idDistributors;
        private bool _isBrutto;
        private string _kontaktPerson;
        private string _kundeAdresse;
        private string _kundeAnrede;
        private string _kundeEmail;
        private string _kundeLand;
        private string _kundeName;
        private string _kundeNummer;
        private string _kundeOrt;
        private string _kundePlz;
        private string _kundeTelefon;
        private string _kundeTitel;
        private decimal _kundeRabatt;
        private string _leistungszeitraum;
        private string _lieferAdresse;
        private int _mahnStatus;
        protected DateTime? _nextMahnDatum;
        private bool _notUseMwst;
        private decimal _offeneBetrag;
        /// <summary>
        /// The getter turns values below -1 positive; exactly -1 is treated by GetRabattMwStProzent
        /// as no rate.
        /// </summary>
        private decimal _rabattMwStProzent;
        private string _rabattName;
        private decimal _rabattNetto;
        private decimal _rabattProzent;
        private string _referenzText;
        private decimal _summeBrutto;
        private decimal _summeNetto;
        private string _template;
        private string _templateDatei;
        private string _uid;
        private decimal _versandkostenMwStProzent;
        private string _versandkostenName;
        private decimal _versandkostenNetto;
        private DateTime? _wiederholung;
        private bool _wiederholungStatus;
        private bool _zeigeFaelligkeit;
        protected bool _zeigeLogo;
        private bool _zeigeSumme;
        private decimal _zuschlagMwStProzent;
        private string _zuschlagName;
        private decimal _zuschlagNetto;
        private decimal _zuschlagProzent;
        /// <summary>
        /// Exposed read-only through Typ; nothing in this class assigns it, so it stays null unless
        /// a subclass sets it.
        /// </summary>
        protected string typ;

        public string Typ
        {
            get { return typ; }
        }

        public abstract ObservableCollection<ActionLog> ActionLog { get; }

        public string TemplateDatei
        {
            get { return _templateDatei; }
            set
            {
                _templateDatei = value;
                OnPropertyChanged("TemplateDatei");
            }
        }

        public string KundeEmail
        {
            // KundeEmail, KundeTelefon, KundeName, KundePLZ, KundeOrt, KundeTitel, Bearbeiter,
            // KontaktPerson and Leistungszeitraum read as an empty string instead of null; the
            // other text properties, such as KundeLand or KundeAdresse, can return null.
            get { return _kundeEmail ?? String.Empty; }
            set
            {
                _kundeEmail = value;
                OnPropertyChanged("KundeEmail");
            }
        }

        public string KundeTelefon
        {
            get { return _kundeTelefon ?? String.Empty; }
            set
            {
                _kundeTelefon = value;
                OnPropertyChanged("KundeTelefon");
            }
        }

        public decimal RabattProzent
        {
            get { return _rabattProzent; }
            set
            {
                _rabattProzent = value;
                OnPropertyChanged("RabattProzent");
            }
        }

        public decimal ZuschlagProzent
        {
            get { return _zuschlagProzent; }
            set
            {
                _zuschlagProzent = value;
                OnPropertyChanged("ZuschlagProzent");
            }
        }
        public ObservableCollection<DokumentPosition> Positionen
        {
            get
            {
                // The first read loads the positions from the database when the document has an ID
                // above zero, otherwise it starts an empty collection; either result is cached, so
                // later database changes are not seen until the setter replaces the list.
                return _dokumentPosition
                       ?? (_dokumentPosition =
                           ID > 0
                               ? DokumentPosition.GetPositionen(this)
                               : new ObservableCollection<DokumentPosition>());
            }
            // Also announces PositionenAnzeigen so that bindings on that name refresh; the sorting
            // methods below assign through this setter, so every reorder raises both
            // notifications.
            set
            {
                _dokumentPosition = value;
                OnPropertyChanged("Positionen");
                OnPropertyChanged("PositionenAnzeigen");
            }
        }

        [DisplayName("ID_Distributor")]
        public int ID_Distributor
        {
            get { return _idDistributors; }
            // Clears the cached Distributor through its setter, which keeps the new ID when given
            // null and raises a Distributor change; the next read then looks up the new ID.
            set
            {
                _idDistributors = value;
                Distributor = null;
                OnPropertyChanged("ID_Distributor");
            }
        }

        [DisplayName("Distributor")]
        public Distributor Distributor
        {
            // Looks the distributor up in StaticTables.Distributors by ID_Distributor on first
            // read and caches it; when no entry matches, null is stored and the lookup repeats on
            // every read until one is found.
            get { return _distributor ?? (_distributor = StaticTables.Distributors.Collection.FirstOrDefault(distributor => distributor.ID == ID_Distributor)); }
            // A non-null distributor has its ID copied straight into the backing field without
            // raising ID_Distributor; null only drops the cache and keeps the current ID.
            set
            {
                if (value != null)
                {
                    _idDistributors = value.ID;
                }
                _distributor = value;
                OnPropertyChanged("Distributor");
            }
        }

        [DisplayName("CustomerID")]
        public int ID_Customer
        {
            get { return _idCustomers; }
            // Dropping the cached customer makes the next Customer read look up the new ID in
            // StaticTables.Customers.
            set
            {
                _idCustomers = value;
                _customer = null;
                OnPropertyChanged("ID_Customer");
            }
        }

        [DisplayName("Customer")]
        public Customer Customer
        {
            get
            {
                // Uses the same lazy lookup as Distributor, keyed on ID_Customer; a missing
                // customer yields null and is looked up again on the next read.
                _customer =
                    _customer
                    ?? (_customer =
                        StaticTables.Customers.Collection.FirstOrDefault(
                            customers => customers.ID == ID_Customer));
                return _customer;
            }
            set
            {
                if (value != null)
                {
                    // The ID_Customer setter clears _customer and raises ID_Customer before the
                    // following line stores the given object, so these two steps must stay in this
                    // order.
                    ID_Customer = value.ID;
                }
                _customer = value;
                OnPropertyChanged("Customer");
                // Also announces KundeRabatt, the display name of the Rabatt property, so bindings
                // on that name refresh; the discount value itself is not copied from the customer
                // here.
                OnPropertyChanged("KundeRabatt");
            }
        }

        [DisplayName("KundeRabatt")]
        public decimal Rabatt
        {
            get { return _kundeRabatt; }
            set
            {
                // Like most setters here, it raises PropertyChanged only when the value really
                // changes, so assigning the same value again causes no refresh.
                if (_kundeRabatt != value)
                {
                    _kundeRabatt = value;
                    OnPropertyChanged("Rabatt");
                }
            }
        }

        [DisplayName("RabattNetto")]
        public decimal RabattNetto
        {
            get { return _rabattNetto; }
            set
            {
                if (_rabattNetto != value)
                {
                    _rabattNetto = value;
                    OnPropertyChanged("RabattNetto");
                }
            }
        }

        [DisplayName("RabattName")]
        public string RabattName
        {
            get { return _rabattName; }
            set
            {
                if (_rabattName != value)
                {
                    _rabattName = value;
                    OnPropertyChanged("RabattName");
                }
            }
        }

        [DisplayName("ExtraText")]
        public string ExtraText
        {
            // Returns the stored text with date placeholders expanded at the moment of reading,
            // while the backing field keeps the placeholders.
            get { return SiebKriterienString(_extraText); }
            set
            {
                if (_extraText != value)
                {
                    // Once text is stored, assigning null is ignored; null is accepted only while
                    // the field is still null, so clearing works through an empty string.
                    if (value != null || _extraText == null)
                    {
                        _extraText = value;
                        OnPropertyChanged("ExtraText");
                    }
                }
            }
        }

        [DisplayName("ZuschlagName")]
        public string ZuschlagName
        {
            get { return _zuschlagName; }
            set
            {
                if (_zuschlagName != value)
                {
                    _zuschlagName = value;
                    OnPropertyChanged("ZuschlagName");
                }
            }
        }

        [DisplayName("VersandkostenNetto")]
        public decimal VersandkostenNetto
        {
            get { return _versandkostenNetto; }
            set
            {
                if (_versandkostenNetto != value)
                {
                    _versandkostenNetto = value;
                    OnPropertyChanged("VersandkostenNetto");
                }
            }
        }

        [DisplayName("OffeneBetrag")]
        public decimal OffeneBetrag
        {
            get { return _offeneBetrag; }
            set
            {
                if (_offeneBetrag != value)
                {
                    _offeneBetrag = value;
                    OnPropertyChanged("OffeneBetrag");
                }
            }
        }

        [DisplayName("ZeigeFaelligkeit")]
        public bool ZeigeFaelligkeit
        {
            // The stored flag takes effect only for premium or demo credentials; for any other
            // credential this reads false while the field keeps its value.
            get { return (CredentialManager.Credential.Premium || CredentialManager.Credential.IsDemo) && _zeigeFaelligkeit; }
            set
            {
                if (_zeigeFaelligkeit != value)
                {
                    _zeigeFaelligkeit = value;
                    OnPropertyChanged("ZeigeFaelligkeit");
                }
            }
        }

        [DisplayName("NextMahnDatum")]
        public DateTime? NextMahnDatum
        {
            get { return _nextMahnDatum; }
            set
            {
                if (_nextMahnDatum != value)
                {
                    _nextMahnDatum = value;
                    OnPropertyChanged("NextMahnDatum");
                }
            }
        }

        [DisplayName("KundeName")]
        public string KundeName
        {
            get { return _kundeName ?? string.Empty; }
            set
            {
                if (_kundeName != value)
                {
                    _kundeName = value;
                    OnPropertyChanged("KundeName");
                }
            }
        }

        [DisplayName("KundePLZ")]
        public string KundePLZ
        {
            get { return _kundePlz ?? string.Empty; }
            set
            {
                if (_kundePlz != value)
                {
                    _kundePlz = value;
                    OnPropertyChanged("KundePLZ");
                }
            }
        }

        [DisplayName("WiederholungStatus")]
        public bool WiederholungStatus
        {
            get { return _wiederholungStatus; }
            set
            {
                _wiederholungStatus = value;
                OnPropertyChanged("WiederholungStatus");
            }
        }

        [DisplayName("KundeOrt")]
        public string KundeOrt
        {
            get { return _kundeOrt ?? string.Empty; }
            set
            {
                if (_kundeOrt != value)
                {
                    _kundeOrt = value;
                    OnPropertyChanged("KundeOrt");
                }
            }
        }

        [DisplayName("Datum")]
        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                if (_datum != value)
                {
                    int zahlungsziel;
                    bool istZahl;

                    // The due date is derived before the new date is stored. The customer's
                    // payment term is used only when _customer is already cached (the field, not
                    // the Customer property, so no lookup happens) and is not negative; otherwise
                    // the term comes from the FaelligkeitZeit setting.
                    if (_customer != null && _customer.Zahlungsziel >= 0)
                    {
                        zahlungsziel = _customer.Zahlungsziel;
                        istZahl = true;
                    }
                    else
                    {
                        // If the setting does not parse as a whole number, istZahl is false and
                        // the due date is left as it was.
                        istZahl = int.TryParse(Settings.Instance.FaelligkeitZeit, out zahlungsziel);
                    }

                    // Example: with a term of 14 days the due date becomes the new document date
                    // plus 14 days, with the same time of day; clearing Datum to null leaves the
                    // due date unchanged.
                    if (istZahl && value.HasValue)
                    {
                        FaelligkeitsDatum = value.Value.AddDays(zahlungsziel);
                    }

                    _datum = value;
                    OnPropertyChanged("Datum");
                }
            }
        }

        [DisplayName("KundeTitel")]
        public string KundeTitel
        {
            get { return _kundeTitel ?? string.Empty; }
            set
            {
                if (_kundeTitel != value)
                {
                    _kundeTitel = value;
                    OnPropertyChanged("KundeTitel");
                }
            }
        }

        [DisplayName("RabattMwStProzent")]
        public decimal RabattMwStProzent
        {
            get
            {
                // Values below -1 are returned as their positive counterpart, so a stored -19
                // reads as 19; -1 and every value above it are returned as stored.
                if (_rabattMwStProzent < -1)
                {
                    return _rabattMwStProzent * -1;
                }
                return _rabattMwStProzent;
            }
            set
            {
                if (_rabattMwStProzent != value)
                {
                    _rabattMwStProzent = value;
                    OnPropertyChanged("RabattMwStProzent");
                }
            }
        }

        [DisplayName("Bearbeiter")]
        public string Bearbeiter
        {
            get { return _bearbeiter ?? string.Empty; }
            set
            {
                if (_bearbeiter != value)
                {
                    _bearbeiter = value;
                    OnPropertyChanged("Bearbeiter");
                }
            }
        }

        [DisplayName("Vortext")]
        public string Vortext
        {
            // Vortext, Schlusstext and ZahlungsBedingungen all read and write the lazily loaded
            // DokumentText, so touching any of them on a saved document triggers its database
            // load; placeholders are expanded on read, and the setters ignore null as the
            // ExtraText setter does.
            get { return SiebKriterienString(DokumentText.Vortext); }
            set
            {
                if (DokumentText.Vortext != value)
                {
                    if (value != null || DokumentText.Vortext == null)
                    {
                        DokumentText.Vortext = value;
                        OnPropertyChanged("Vortext");
                    }
                }
            }
        }

        [DisplayName("NotUseMwst")]
        public bool NotUseMwst
        {
            get { return _notUseMwst; }
            set
            {
                if (_notUseMwst != value)
                {
                    _notUseMwst = value;
                    OnPropertyChanged("NotUseMwst");
                }
            }
        }

        [DisplayName("Schlusstext")]
        public string Schlusstext
        {
            get { return SiebKriterienString(DokumentText.Schlusstext); }
            set
            {
                if (DokumentText.Schlusstext != value)
                {
                    if (value != null || DokumentText.Schlusstext == null)
                    {
                        DokumentText.Schlusstext = value;
                        OnPropertyChanged("Schlusstext");
                    }
                }
            }
        }

        [DisplayName("KontaktPerson")]
        public string KontaktPerson
        {
            get { return _kontaktPerson ?? string.Empty; }
            set
            {
                if (_kontaktPerson != value)
                {
                    _kontaktPerson = value;
                    OnPropertyChanged("KontaktPerson");
                }
            }
        }

        [DisplayName("Betreff")]
        public NumberString Betreff
        {
            get { return _betreff; }
            set
            {
                if (_betreff != value)
                {
                    _betreff = value;
                    OnPropertyChanged("Betreff");
                }
            }
        }

        [DisplayName("Leistungszeitraum")]
        public string Leistungszeitraum
        {
            get { return _leistungszeitraum ?? string.Empty; }
            set
            {
                if (_leistungszeitraum != value)
                {
                    _leistungszeitraum = value;
                    OnPropertyChanged("Leistungszeitraum");
                }
            }
        }

        [DisplayName("ReferenzText")]
        public string ReferenzText
        {
            get { return _referenzText; }
            set
            {
                if (_referenzText != value)
                {
                    string val = value;
                    // Texts of 255 characters or more are cut to their first 254; a 300-character
                    // value loses its last 46 characters, while a 254-character value is kept
                    // whole.
                    if (val != null && val.Length >= 255)
                    {
                        val = val.Remove(254, val.Length - 254);
                    }
                    _referenzText = val;
                    OnPropertyChanged("ReferenzText");
                }
            }
        }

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

        [DisplayName("KundeLand")]
        public string KundeLand
        {
            get { return _kundeLand; }
            set
            {
                if (_kundeLand != value)
                {
                    _kundeLand = value;
                    OnPropertyChanged("KundeLand");
                }
            }
        }

        [DisplayName("MahnStatus")]
        public int MahnStatus
        {
            get { return _mahnStatus; }
            set
            {
                if (_mahnStatus != value)
                {
                    _mahnStatus = value;
                    OnPropertyChanged("MahnStatus");
                }
            }
        }

        [DisplayName("ZuschlagNetto")]
        public decimal ZuschlagNetto
        {
            get { return _zuschlagNetto; }
            set
            {
                if (_zuschlagNetto != value)
                {
                    _zuschlagNetto = value;
                    OnPropertyChanged("ZuschlagNetto");
                }
            }
        }

        [DisplayName("KundeNummer")]
        public string KundeNummer
        {
            get { return _kundeNummer; }
            set
            {
                if (_kundeNummer != value)
                {
                    _kundeNummer = value;
                    OnPropertyChanged("KundeNummer");
                }
            }
        }

        [DisplayName("ZeigeSumme")]
        public bool ZeigeSumme
        {
            get { return _zeigeSumme; }
            set
            {
                if (_zeigeSumme != value)
                {
                    _zeigeSumme = value;
                    OnPropertyChanged("ZeigeSumme");
                }
            }
        }

        /// <summary>
        /// Loaded from the database on first access when ID is above zero, otherwise created empty;
        /// the cached instance is the one that the save, delete and ID-reset methods below work on.
        /// </summary>
        private DokumentText DokumentText
        {
            get
            {
                return _dokumentText
                       ?? (_dokumentText = ID > 0
                                               ? DokumentText.GetDokumentText(this)
                                               : new DokumentText());
            }
        }

        [DisplayName("ZahlungsBedingungen")]
        public string ZahlungsBedingungen
        {
            get { return SiebKriterienString(DokumentText.ZahlungsBedingungen); }
            set
            {
                if (DokumentText.ZahlungsBedingungen != value)
                {
                    if (value != null || DokumentText.ZahlungsBedingungen == null)
                    {
                        DokumentText.ZahlungsBedingungen = value;
                        OnPropertyChanged("ZahlungsBedingungen");
                    }
                }
            }
        }

        [DisplayName("VersandkostenName")]
        public string VersandkostenName
        {
            get { return _versandkostenName; }
            set
            {
                if (_versandkostenName != value)
                {
                    _versandkostenName = value;
                    OnPropertyChanged("VersandkostenName");
                }
            }
        }

        [DisplayName("LieferAdresse")]
        public string LieferAdresse
        {
            get { return _lieferAdresse; }
            set
            {
                if (_lieferAdresse != value)
                {
                    _lieferAdresse = value;
                    OnPropertyChanged("LieferAdresse");
                }
            }
        }

        [DisplayName("ZeigeLogo")]
        public bool ZeigeLogo
        {
            get { return _zeigeLogo; }
            set
            {
                if (_zeigeLogo != value)
                {
                    _zeigeLogo = value;
                    OnPropertyChanged("ZeigeLogo");
                }
            }
        }

        [DisplayName("Wiederholung")]
        public DateTime? Wiederholung
        {
            get { return _wiederholung; }
            set
            {
                if (_wiederholung != value)
                {
                    _wiederholung = value;
                    OnPropertyChanged("Wiederholung");
                    OnPropertyChanged("NextWiederholungDatum");
                }
            }
        }

        [DisplayName("Template")]
        public string Template
        {
            get { return _template; }
            set
            {
                if (_template != value)
                {
                    _template = value;
                    OnPropertyChanged("Template");
                }
            }
        }

        [DisplayName("CurCode")]
        public string CurCode
        {
            get { return _curCode; }
            set
            {
                if (_curCode != value)
                {
                    _curCode = value;
                    OnPropertyChanged("CurCode");
                }
            }
        }


        [DisplayName("KundeAdresse")]
        public string KundeAdresse
        {
            get { return _kundeAdresse; }
            set
            {
                if (_kundeAdresse != value)
                {
                    _kundeAdresse = value;
                    OnPropertyChanged("KundeAdresse");
                }
            }
        }

        [DisplayName("FaelligkeitsDatum")]
        public DateTime? FaelligkeitsDatum
        {
            // An unset due date reads as today's date, so readers never see null even though the
            // property type allows it.
            get { return _faelligkeitsDatum??DateTime.Today; }
            set
            {
                if (_faelligkeitsDatum != value)
                {
                    _faelligkeitsDatum = value;
                    OnPropertyChanged("FaelligkeitsDatum");
                }
            }
        }

        [DisplayName("KundeAnrede")]
        public string KundeAnrede
        {
            get { return _kundeAnrede; }
            set
            {
                if (_kundeAnrede != value)
                {
                    _kundeAnrede = value;
                    OnPropertyChanged("KundeAnrede");
                }
            }
        }

        [DisplayName("UID")]
        public string UID
        {
            get { return _uid; }
            set
            {
                if (_uid != value)
                {
                    _uid = value;
                    OnPropertyChanged("UID");
                }
            }
        }

        [DisplayName("ZuschlagMwStProzent")]
        public decimal ZuschlagMwStProzent
        {
            get { return _zuschlagMwStProzent; }
            set
            {
                if (_zuschlagMwStProzent != value)
                {
                    _zuschlagMwStProzent = value;
                    OnPropertyChanged("ZuschlagMwStProzent");
                }
            }
        }

        [DisplayName("VersandkostenMwStProzent")]
        public decimal VersandkostenMwStProzent
        {
            get { return _versandkostenMwStProzent; }
            set
            {
                if (_versandkostenMwStProzent != value)
                {
                    _versandkostenMwStProzent = value;
                    OnPropertyChanged("VersandkostenMwStProzent");
                }
            }
        }

        [DisplayName("SummePositionenNetto")]
        public decimal SummePositionenNetto
        {
            // Unrounded net sum of all non-alternative positions; for example positions of 10.005
            // and 5 plus an alternative position of 100 give 15.005. It reads Positionen, so it
            // can trigger their load.
            get { return BerechnungsPositionen.Sum(oDokumentpositionen => oDokumentpositionen.SummeNettoUngerundet); }
        }

        private IEnumerable<DokumentPosition> BerechnungsPositionen
        {
            get
            {
                // Positions flagged IsAlternativposition are left out; the query is deferred, so
                // it is evaluated anew against the current list on each enumeration.
                return Positionen.Where(dokumentPosition => dokumentPosition.IsAlternativposition == false);
            }
        }

        private decimal? GetVersandKostenProzent
        {
            get
            {
                // A rate is returned only when shipping has a non-zero amount or a name other than
                // the default resource text, and the name is not empty. For example, amount 0 with
                // the default name gives null, while amount 5 with a non-empty name gives the
                // rate.
                if (VersandkostenNetto != 0 || VersandkostenName != Strings.VERSANDKOSTEN)
                {
                    if (!String.IsNullOrEmpty(VersandkostenName))
                    {
                        return VersandkostenMwStProzent;
                    }
                }
                return null;
            }
        }

        [DisplayName("SummeNetto")]
        public decimal SummeNetto
        {
            get { return _summeNetto; }
            set
            {
                if (_summeNetto != value)
                {
                    _summeNetto = value;
                    OnPropertyChanged("SummeNetto");
                }
            }
        }

        /// <summary>
        /// Derived from the stored sum, not from the positions, so it is current only after
        /// CalculateSummen or an explicit SummeNetto assignment.
        /// </summary>
        public decimal SummeNettoOhneVersand
        {
            get
            {
                return _summeNetto - _versandkostenNetto;
            }
        }

        /// <summary>
        /// Derived from the two stored totals, for example a gross of 119 and a net of 100 give 19;
        /// it raises no change notification of its own.
        /// </summary>
        public decimal SummeMwSt
        {
            get
            {
                return SummeBrutto - SummeNetto;
            }
        }

        [DisplayName("SummeBrutto")]
        public decimal SummeBrutto
        {
            get { return _summeBrutto; }
            set
            {
                if (_summeBrutto != value)
                {
                    _summeBrutto = value;
                    OnPropertyChanged("SummeBrutto");
                }
            }
        }

        private bool? _mehrfachAuswahl = false;

        public bool? MehrfachAuswahl
        {
            // A null assigned through the setter is kept in the field but reads as false.
            get { return _mehrfachAuswahl??false; }
            set
            {
                if(Equals(value, _mehrfachAuswahl)) return;
                _mehrfachAuswahl = value;
                OnPropertyChanged("MehrfachAuswahl");
            }
        }

        /// <summary>
        /// Rebuilds the error list and the flag on every call and collects every problem instead of
        /// stopping at the first, so afterwards IstFibuExportierbar is true exactly when
        /// FibuFehlerListe is empty.
        /// </summary>
        public void FibuExportierbarkeitFeststellen()
        {
            FibuFehlerListe = new List<string>();

            IstFibuExportierbar = true;
            // Reading Customer can trigger the static table lookup; a customer is required, and
            // that customer must carry an accounting account.
            if (Customer == null)
            {
                FibuFehlerListe.Add(string.Format("Für Dokument {0} wurde kein Kunde aus der Datenbank ausgewählt.", Betreff));
                IstFibuExportierbar = false;
            }
            else if (String.IsNullOrEmpty(Customer.Buchhaltungskonto))
            {
                FibuFehlerListe.Add(string.Format("Für {0} wurde ein Kunde ohne Buchhaltungskonto ausgewählt.", Betreff));
                IstFibuExportierbar = false;
            }
            // The subject check runs whatever the customer check found, so one document can add
            // several messages.
            if (!CheckIfBetreffValidForFibu())
            {
                FibuFehlerListe.Add(string.Format("Für {0} wurde ein nicht exportierbarer Betreff vergeben.", Betreff));
                IstFibuExportierbar = false;
            }
            // Every position, alternative ones included, needs a product with its own accounting
            // account; iterating Positionen loads them if they are not yet loaded.
            foreach (DokumentPosition dokumentPosition in Positionen)
            {
                if (dokumentPosition.Product == null)
                {
                    FibuFehlerListe.Add(string.Format("Für {0} wurde der Artikel {1} nicht aus der Datenbank ausgewählt.", Betreff, dokumentPosition.Artikelname));
                    IstFibuExportierbar = false;
                }
                else if (String.IsNullOrEmpty(dokumentPosition.Product.Buchhaltungskonto))
                {
                    FibuFehlerListe.Add(string.Format("Der Artikel {0} hat kein Buchhaltungskonto.", dokumentPosition.Product.Name));
                    IstFibuExportierbar = false;
                }
            }
        }

        /// <summary>
        /// Drops everything up to and including the first space, removes the separators -, /, _ and
        /// :, and requires every remaining character to be a digit from 0 to 9. For example, "RE
        /// 12-0042" becomes "120042" and passes, while "RE A-1" becomes "A1" and fails. Without a
        /// space, IndexOf gives -1, nothing is removed, and the whole subject must be numeric.
        /// </summary>
        private bool CheckIfBetreffValidForFibu()
        {
            string reducedBetreff = Betreff.ToString().Remove(0, Betreff.ToString().IndexOf(' ') + 1);
            Regex regex = new Regex("[-/_:]");
            reducedBetreff = regex.Replace(reducedBetreff, string.Empty);

            foreach (char character in reducedBetreff)
            {
                if (character < '0' || character > '9') return false;
            }
            return true;
        }

        /// <summary>
        /// Set only by FibuExportierbarkeitFeststellen; before its first call this is false and
        /// FibuFehlerListe is null.
        /// </summary>
        public bool IstFibuExportierbar { get; private set; }

        public List<string> FibuFehlerListe { get; private set; }

        public void DeleteDokumentText()
        {
            // Marks the text record for deletion and hands it straight to Save with this document;
            // reaching DokumentText first can load it from the database.
            DokumentText._DELETE = true;
            DokumentText.Save(this);
        }


        /// <summary>
        /// Saves the cached text block with this document as owner, loading it first if it has not
        /// been read yet.
        /// </summary>
        public void SaveDokumentText()
        {
            DokumentText.Save(this);
        }

        public void Id0DokumentText()
        {
            // Only resets the text object's ID in memory; nothing is saved here.
            DokumentText.ID = 0;
        }

        public override object Clone()
        {
            // MemberwiseClone copies fields shallowly, so the copy shares Positionen,
            // DokumentText, Customer and the other references with the original; only Betreff gets
            // a fresh NumberString, so changing the copy's subject leaves the original's alone.
            object cloned = MemberwiseClone();
            ((Dokument)cloned).Betreff = Betreff == null ? null : new NumberString(Betreff.Value);
            return cloned;
        }

        public decimal? GetVersandkostenMwstProzent()
        {
            // Public form of the shipping rule: a rate is reported only for a non-zero amount or a
            // non-default name, and only when the name is not empty; otherwise null.
            if (VersandkostenNetto != 0 || VersandkostenName != Strings.VERSANDKOSTEN)
            {
                if (!String.IsNullOrEmpty(VersandkostenName))
                {
                    return VersandkostenMwStProzent;
                }
            }
            return null;
        }

        public decimal? GetRabattMwStProzent()
        {
            // Null when there is neither a discount amount nor a percentage, or when the rate
            // reads -1. Because the getter turns values below -1 positive, only exactly -1 yields
            // null here. For example, net 0, percentage 5 and a stored rate of 19 return 19.
            if (RabattNetto != 0 || RabattProzent != 0)
            {
                if (RabattMwStProzent != -1)
                {
                    return RabattMwStProzent;
                }
            }
            return null;
        }

        public decimal? GetZuschlagMwStProzent()
        {
            // Same rule as for the discount, except that ZuschlagMwStProzent is read without
            // flipping, so any negative rate other than -1 is returned unchanged.
            if (ZuschlagNetto != 0 || ZuschlagProzent != 0)
            {
                if (ZuschlagMwStProzent != -1)
                {
                    return ZuschlagMwStProzent;
                }
            }
            return null;
        }

        public string SkontoText = "";

        /// <summary>
        /// Replaces every occurrence of alterText with neuerText when textErsetzen is set; the
        /// callers in this class always pass true and a non-empty placeholder, and the Contains
        /// check skips the replace when the placeholder is absent.
        /// </summary>
        private string TextAenderungsSieb(string signatur, bool textErsetzen, string alterText = "", string neuerText = "")
        {
            if (textErsetzen)
            {
                if (signatur.Contains(alterText))
                {
                    signatur = signatur.Replace(alterText, neuerText);
                }
            }
            return signatur;
        }

        private string SiebKriterienString(string text)
        {
            // Expands date placeholders against the current clock: ###DATUM### becomes today's
            // short date, and ###DATUM+n### or ###DATUM-n### becomes today plus or minus n days.
            // Null input is returned as null.
            if(text == null) return null;
            
            List<string> dateTextVariables = new List<string>();

            // Den String nach bestimmten Sieb-Wörtern durchsuchen
            string[] wordList = text.Split(new[] { '.', '?', '!', ' ', ';', ':', ',', '_', '/' }, StringSplitOptions.RemoveEmptyEntries);

            // Alle Wörter durchlaufen und nach gefundenen Sieb-Wörten suchen
            var datumStatischFound = wordList.Where(word => word.Contains("###DATUM###"));
            // These deferred queries are evaluated in the loops below. Splitting on spaces and
            // punctuation isolates the placeholders, so a day count that contains one of those
            // separators breaks the token apart.
            var datumPlusFound = wordList.Where(word => word.Contains("###DATUM+"));
            var datumMinusFound = wordList.Where(word => word.Contains("###DATUM-"));

            string wortStart;
            string wortEnd;
            string wortEndZeitraum;
            string zuSiebendesWort;

            // The plain placeholder is recorded once however often it occurs, since the replace
            // below handles every occurrence.
            if (datumStatischFound.Any())
            {
                dateTextVariables.Add("###DATUM###");
            }

            foreach (string wort in datumPlusFound)
            {
                wortStart = "###DATUM+";
                wortEnd = "###";
                // Nine is the length of "###DATUM+" and of "###DATUM-", so this keeps what follows
                // the marker; the word "###DATUM+14###" gives "14###".
                wortEndZeitraum = wort.Remove(0, wort.IndexOf(wortStart, StringComparison.Ordinal) + 9);
                // Tokens without a closing ### are skipped and stay in the text unexpanded.
                if (wortEndZeitraum.IndexOf(wortEnd, StringComparison.Ordinal) < 0) continue;
                // Cuts at the closing marker and leaves the day count, here "14".
                zuSiebendesWort = wortEndZeitraum.Remove(wortEndZeitraum.IndexOf(wortEnd, StringComparison.Ordinal));

                string addDatumVariable = wortStart + zuSiebendesWort + wortEnd;

                // Duplicates are skipped because one Replace call already covers every occurrence.
                if (!dateTextVariables.Contains(addDatumVariable))
                {
                    dateTextVariables.Add(addDatumVariable);
                }
            }

            // Mirrors the plus loop for subtracted day counts.
            foreach (string wort in datumMinusFound)
            {
                wortStart = "###DATUM-";
                wortEnd = "###";
                wortEndZeitraum = wort.Remove(0, wort.IndexOf(wortStart, StringComparison.Ordinal) + 9);
                if (wortEndZeitraum.IndexOf(wortEnd, StringComparison.Ordinal) < 0) continue;
                zuSiebendesWort = wortEndZeitraum.Remove(wortEndZeitraum.IndexOf(wortEnd, StringComparison.Ordinal));

                string addDatumVariable = wortStart + zuSiebendesWort + wortEnd;

                if (!dateTextVariables.Contains(addDatumVariable))
                {
                    dateTextVariables.Add(addDatumVariable);
                }
            }

            foreach (string dateVariable in dateTextVariables)
            {
                // The clock is read for each variable, so the result depends on the time of
                // reading and changes from day to day, while the stored text keeps its
                // placeholders.
                DateTime datum = DateTime.Now;

                if (dateVariable.Equals("###DATUM###"))
                {
                    text = TextAenderungsSieb(text, true, dateVariable, datum.ToShortDateString());
                }
                else
                {
                    try
                    {
                        // Strips the nine-character prefix and the closing marker, so
                        // "###DATUM+14###" gives 14; a non-numeric count makes Convert throw and
                        // falls into the catch.
                        int tage = Convert.ToInt32(dateVariable.Remove(0, 9).Replace("###", string.Empty));
                        // The "+" test comes first; a "###DATUM-n###" variable contains no "+", so
                        // it reaches the subtraction branch.
                        if (dateVariable.Contains("+"))
                        {
                            datum = datum.AddDays(tage);
                        }
                        else if (dateVariable.Contains("-"))
                        {
                            datum = datum.AddDays(-tage);
                        }
                        text = TextAenderungsSieb(text, true, dateVariable, datum.ToShortDateString());
                    }
                    catch (Exception)
                    {
                        // On a failed conversion the placeholder is still replaced, with the
                        // unshifted current date.
                        text = TextAenderungsSieb(text, true, dateVariable, datum.ToShortDateString());
                    }
                }
            }

            return text;
        }

        private static string SqlEscape(string value)
        {
            // Doubles single quotes so that the value can sit inside a quoted SQL literal; null
            // stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true when the count read by DalBase.SQL_get_int is non-zero for the table of the
        /// given kind. The query does not exclude this document's own ID, so a stored document
        /// matches itself. Kinds not listed in the switch return false without querying.
        /// </summary>
        public bool CheckForDoubleNumber(DokumentArt dokumentArt)
        {
            string table = string.Empty;
            int count = 0;

            switch (dokumentArt)
            {
                case DokumentArt.Rechnung:
                    table = "DokumentRechnung";

                    DokumentRechnung r = new DokumentRechnung();
                    // For invoices, the three alternative subject forms that the DokumentRechnung
                    // inverter methods derive from this one are matched as well, so four spellings
                    // are checked in one query.
                    string Sammelrechnung = r.BetreffToSammelrechnungBetreffInverter(Betreff.Value);
                    string ESU = r.BetreffToSchlussrechnungBetreffInverter(Betreff.Value);
                    string SSU = r.SchlussrechnungBetreffToSsammelrechnungBetreffInverter(Betreff.Value);

                    // Each value passes through SqlEscape before being placed in its quoted
                    // literal; the table name comes only from the switch.
                    count = DalBase.SQL_get_int(string.Format("SELECT Count({0}.Betreff) FROM {0} GROUP BY {0}.Betreff HAVING ({0}.Betreff)='" + SqlEscape(Betreff.Value) + "' OR ({0}.Betreff)='" + SqlEscape(Sammelrechnung) + "' OR ({0}.Betreff)='" + SqlEscape(ESU) + "' OR ({0}.Betreff)='" + SqlEscape(SSU) + "';", table));
                    break;
                case DokumentArt.Lieferschein:
                    table = "DokumentLieferschein";
                    break;
                case DokumentArt.Gutschrift:
                    table = "DokumentGutschrift";
                    break;
                case DokumentArt.Angebot:
                    table = "DokumentAngebot";
                    break;
                case DokumentArt.Auftrag:
                    table = "DokumentAuftrag";
                    break;
                case DokumentArt.Bestellung:
                    table = "DokumentBestellung";
                    break;
                default:
                    return false;
            }

            // The invoice count was already taken inside the switch, so this single-value query
            // runs only for the other kinds.
            if (dokumentArt != DokumentArt.Rechnung)
            {
                count = DalBase.SQL_get_int(string.Format("SELECT Count({0}.Betreff) FROM {0} GROUP BY {0}.Betreff HAVING ((({0}.Betreff)='" + SqlEscape(Betreff.Value) + "'));", table));
            }

            return count != 0;
        }

        /// <summary>
        /// Fills each of the three dates left null with the current time. Setting Datum goes
        /// through its setter, which also recomputes the due date from the payment term.
        /// </summary>
        public void CHECK()
        {
            if (!NextMahnDatum.HasValue)
            {
                NextMahnDatum = DateTime.Now;
            }

            if (!Datum.HasValue)
            {
                Datum = DateTime.Now;
            }

            if (!Wiederholung.HasValue)
            {
                Wiederholung = DateTime.Now;
            }
        }

        /// <summary>
        /// Sorts by PosIndex and then, unless manual numbering is enabled, writes hierarchical
        /// numbers of the form main, main.second or main.second.third into PosNummer; the sorted
        /// list is assigned through the Positionen setter, which raises its notifications.
        /// </summary>
        public void RearrangePositionNumbers()
        {
            // Positionen vorerst sortieren
            Positionen = new ObservableCollection<DokumentPosition>(Positionen.OrderBy(x => x.PosIndex));

            bool usePositionsNummerManuell;
            // A missing or unparsable setting leaves the flag false, which selects automatic
            // numbering.
            bool.TryParse(Settings.Instance.PositionsNummerManuell, out usePositionsNummerManuell);

            // wenn Positionsnummer nicht manuell eingegeben wird automatisch nummerieren
            if (usePositionsNummerManuell != true)
            {
                // Zählervariablen initialisieren
                int l1 = 1;
                // l1 counts within a HauptGruppe and l2 within a SubGruppe; hauptzaehler is shared
                // by ungrouped positions and groups, so both take numbers from one top-level
                // sequence.
                int l2 = 1;
                int hauptzaehler = 0;

                // Example: an ungrouped A, then B and C in group G without SubGruppe, then D and E
                // in G with SubGruppe S are numbered 1, 2.1, 2.2, 2.3.1 and 2.3.2.
                for (int i = 0; i < Positionen.Count; i++)
                {
                    string posNr;

                    // Positionsnummer für Hauptpositionen
                    if (string.IsNullOrWhiteSpace(Positionen[i].HauptGruppe))
                    {
                        // Ungrouped positions take the next top-level number and leave l1 alone.
                        hauptzaehler++;
                        posNr = hauptzaehler.ToString(CultureBindingHelper.CurrentCulture);
                    }
                    // Positionsnummern an Sub-/Finalpositionen vergeben
                    else if ((i > 0) && (Positionen[i].HauptGruppe == Positionen[i - 1].HauptGruppe) && String.IsNullOrWhiteSpace(Positionen[i].SubGruppe))
                    {
                        // A further group member without a SubGruppe gets the next second-level
                        // number.
                        l1++;
                        posNr = hauptzaehler + "." + l1;
                    }
                    else if ((i > 0) && (Positionen[i].HauptGruppe == Positionen[i - 1].HauptGruppe) && (Positionen[i].SubGruppe != Positionen[i - 1].SubGruppe))
                    {
                        // Entering a new SubGruppe within the same group also advances the second
                        // level, so the whole subgroup shares that number.
                        l1++;
                        posNr = hauptzaehler + "." + l1;
                    }
                    else if ((i > 0) && Positionen[i].HauptGruppe == Positionen[i - 1].HauptGruppe)
                    {
                        // Further members of the same SubGruppe keep the current second-level
                        // number; their third level is appended below.
                        posNr = hauptzaehler + "." + l1;
                    }
                    else
                    {
                        // The first member of a group, including a grouped first position, opens a
                        // new top-level number and restarts the second level at 1.
                        hauptzaehler++;
                        l1 = 1;
                        posNr = hauptzaehler + "." + l1;
                    }

                    // The third level keeps counting while the SubGruppe repeats and restarts at 1
                    // when it changes or at the first position; positions without a SubGruppe get
                    // no third level.
                    if ((i > 0) && Positionen[i].SubGruppe == Positionen[i - 1].SubGruppe && !string.IsNullOrWhiteSpace(Positionen[i].SubGruppe))
                    {
                        l2++;
                        posNr += "." + l2;
                    }
                    else if ((i > 0) && Positionen[i].SubGruppe != Positionen[i - 1].SubGruppe && !string.IsNullOrWhiteSpace(Positionen[i].SubGruppe))
                    {
                        l2 = 1;
                        posNr += "." + l2;
                    }
                    else if (i == 0 && !string.IsNullOrWhiteSpace(Positionen[i].SubGruppe))
                    {
                        l2 = 1;
                        posNr += "." + l2;
                    }

                    // Numbers are written even for positions whose PosNummer already matches, so
                    // every position is renumbered on each call.
                    Positionen[i].PosNummer = posNr;
                }
            }
        }

        /// <summary>
        /// Sorts by PosIndex and rewrites the indices as 0, 1, 2 and so on. OrderBy is stable, so
        /// positions with equal indices keep their list order; for example, indices 3, 7, 7 become
        /// 0, 1, 2.
        /// </summary>
        public void RearrangePositionIndex()
        {
            // Positionen vorerst sortieren
            Positionen = new ObservableCollection<DokumentPosition>(Positionen.OrderBy(x => x.PosIndex));

            for (int i = 0; i < Positionen.Count; i++)
            {
                Positionen[i].PosIndex = i;
            }
        }

        public abstract DokumentPosition NewPosition();

        public abstract NumberString CreateBetreff();

        private bool? _fuerMultiDruckAusgewaehlt = false;
        public abstract string GetDefaultPath();
        public abstract void SetDefaultPath(string path);

        protected Dokument()
        {

        }

        public virtual void CalculateSummen()
        {
            // Takes the net and gross sums from DokumentRechner.Berechnung and stores them through
            // the setters, which raise change notifications; only the gross value passes through
            // CommonCode.RoundWithSwissCultureIfNecessary. SummeMwSt and SummeNettoOhneVersand are
            // derived from these stored values.
            DokumentRechner.DokumentSummen summen = DokumentRechner.Berechnung(this);
            SummeNetto = summen.SummeNetto;
            SummeBrutto = CommonCode.RoundWithSwissCultureIfNecessary(summen.SummeBrutto);
        }
    }
}
