/*
 * Holds the data-model classes for incoming invoices and their dependent rows: line items,
 * discounts, payments and invoice types. Each class derives from DbModelBase and reports every
 * property change through OnPropertyChanged. Related records are not loaded eagerly: getters look
 * them up by ID in the in-memory StaticTables collections and cache the result in a field. Setting
 * a foreign-key ID clears the cached object so the next read re-resolves it. Refresh reloads one
 * row through the DAL and copies its properties onto the instance by reflection, while RefreshAll
 * reloads a whole StaticTables collection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// An incoming invoice with amounts, dates, bank data and optional links to a distributor,
    /// carrier, customer and invoice type, plus lazily built lists of its line items, discounts and
    /// payments.
    /// </summary>
    [Serializable]
    public class Eingangsrechnung : DbModelBase, ICloneable
    {
        /// <summary>
        /// Lazy cache for the line items; null means "not built yet", and the getter fills it from
        /// StaticTables on first read.
        /// </summary>
        private ObservableCollection<EingangsrechnungPosition> _aEingangsrechnungenPositionen;
        private ObservableCollection<EingangsrechnungSkonto> _aEingangsrechnungenSkonto;
        private ObservableCollection<EingangsrechnungZahlung> _aEingangsrechnungenZahlungen;
        private decimal _betragBrutto;
        private decimal _betragNetto;
        private bool _bezahlt;
        private string _blz;
        private NumberString _buchungsnummer;
        /// <summary>
        /// Cached Carrier resolved from _idCarriers; ID_Carrier resets it to null so the Carriers
        /// getter looks it up again.
        /// </summary>
        private Carrier _carriers;
        private Customer _customers;
        private DateTime? _datumFaelligkeit;
        private DateTime? _datumPosteingang;
        private DateTime? _datumRechnung;
        private Distributor _distributors;
        private EingangsrechnungRechnungsart _eingangsrechnungenRechnungsarten;
        private int _idCarriers;
        private int _idCustomers;
        private int _idDistributors;
        private int _idEingangsrechnungenRechnungsarten;
        private string _kommentar;
        private string _konto;
        private string _rechnungsnummer;
        private string _rechnungssteller;
        private string _verwendungszweck;
        private string _vorlageName;

        /// <summary>
        /// Each date goes through its setter, and therefore through CheckDatum. Because the fields
        /// start as null, every assignment differs from the old value and raises a change
        /// notification.
        /// </summary>
        public Eingangsrechnung()
        {
            DatumFaelligkeit = DateTime.Now;
            DatumPosteingang = DateTime.Now;
            DatumRechnung = DateTime.Now;
        }

        /// <summary>
        /// EingangsrechnungenPositionen [EingangsrechnungenPositionen]
        /// </summary>
        [DisplayName("EingangsrechnungenPositionen")]
        public ObservableCollection<EingangsrechnungPosition> EingangsrechnungenPositionen
        {
            get
            {
                // The first read filters StaticTables by this invoice's ID into a new collection,
                // and later reads return that same snapshot. Rows added to StaticTables
                // afterwards, or a later change of ID, are not reflected until the property is set
                // to null and read again.
                return _aEingangsrechnungenPositionen ??
                       (_aEingangsrechnungenPositionen =
                           new ObservableCollection<EingangsrechnungPosition>(
                               StaticTables.EingangsrechnungsPositionen.Collection.Where(
                                   position => position.ID_Eingangsrechnung == ID)));
            }
            // Unlike the scalar setters there is no equality check, so assigning the same
            // collection still raises a notification; assigning null forces a rebuild on the next
            // read.
            set
            {
                _aEingangsrechnungenPositionen = value;
                OnPropertyChanged("EingangsrechnungenPositionen");
            }
        }

        /// <summary>
        /// EingangsrechnungenSkonto [EingangsrechnungenSkonto]
        /// </summary>
        [DisplayName("EingangsrechnungenSkonto")]
        public ObservableCollection<EingangsrechnungSkonto> EingangsrechnungenSkonto
        {
            get
            {
                return _aEingangsrechnungenSkonto ??
                       (_aEingangsrechnungenSkonto =
                           new ObservableCollection<EingangsrechnungSkonto>(
                               StaticTables.EingangsrechnungsSkonto.Collection.Where(
                                   skonto => skonto.ID_Eingangsrechnung == ID)));
            }
            set
            {
                _aEingangsrechnungenSkonto = value;
                OnPropertyChanged("EingangsrechnungenSkonto");
            }
        }

        /// <summary>
        /// EingangsrechnungenZahlungen [EingangsrechnungenZahlungen]
        /// </summary>
        [DisplayName("EingangsrechnungenZahlungen")]
        public ObservableCollection<EingangsrechnungZahlung> EingangsrechnungenZahlungen
        {
            get
            {
                return _aEingangsrechnungenZahlungen ??
                       (_aEingangsrechnungenZahlungen =
                           new ObservableCollection<EingangsrechnungZahlung>(
                               StaticTables.EingangsrechnungsZahlungen.Collection.Where(
                                   zahlung => zahlung.ID_Eingangsrechnung == ID)));
            }
            set
            {
                _aEingangsrechnungenZahlungen = value;
                OnPropertyChanged("EingangsrechnungenZahlungen");
            }
        }

        /// <summary>
        /// Verwendungszweck [Verwendungszweck]
        /// </summary>
        [DisplayName("Verwendungszweck")]
        public string Verwendungszweck
        {
            get { return _verwendungszweck; }
            set
            {
                if (_verwendungszweck != value)
                {
                    _verwendungszweck = value;
                    OnPropertyChanged("Verwendungszweck");
                }
            }
        }

        /// <summary>
        /// DatumRechnung [DatumRechnung]
        /// </summary>
        [DisplayName("DatumRechnung")]
        public DateTime? DatumRechnung
        {
            get { return _datumRechnung; }
            set
            {
                // The comparison uses the raw value, but CheckDatum then replaces null with
                // DateTime.Now. Setting null therefore stores the current time, and the property
                // never ends up null through this setter.
                if (_datumRechnung != value)
                {
                    _datumRechnung = CheckDatum(value);
                    OnPropertyChanged("DatumRechnung");
                }
            }
        }

        /// <summary>
        /// ID_EingangsrechnungenRechnungsarten [EingangsrechnungenRechnungsarten]
        /// </summary>
        [DisplayName("ID_EingangsrechnungenRechnungsarten")]
        public int ID_EingangsrechnungRechnungsart
        {
            get { return _idEingangsrechnungenRechnungsarten; }
            set
            {
                // The ID changes first and the cached object is cleared second, so the getter
                // resolves against the new ID. Clearing goes through the object setter, which also
                // raises a notification for EingangsrechnungenRechnungsarten.
                if (_idEingangsrechnungenRechnungsarten != value)
                {
                    _idEingangsrechnungenRechnungsarten = value;
                    EingangsrechnungenRechnungsarten = null;
                    OnPropertyChanged("ID_EingangsrechnungRechnungsart");
                }
            }
        }

        /// <summary>
        /// EingangsrechnungenRechnungsarten [EingangsrechnungenRechnungsarten]
        /// </summary>
        [DisplayName("EingangsrechnungenRechnungsarten")]
        public EingangsrechnungRechnungsart EingangsrechnungenRechnungsarten
        {
            get
            {
                // FirstOrDefault yields null when no type matches, for example an unset ID of 0. A
                // null result is not cached, so every later read searches the collection again.
                return _eingangsrechnungenRechnungsarten ??
                       (_eingangsrechnungenRechnungsarten =
                           StaticTables.EingangsrechnungsRechnungsarten.Collection.FirstOrDefault(
                               eingangsrechnungenrechnungsarten =>
                               eingangsrechnungenrechnungsarten.ID == ID_EingangsrechnungRechnungsart));
            }
            set
            {
                // A null value keeps the current ID, so the next read re-resolves the object from
                // that ID. A non-null value writes the ID field directly, bypassing the ID setter,
                // so no ID_EingangsrechnungRechnungsart notification is raised.
                if (value != null)
                    _idEingangsrechnungenRechnungsarten = value.ID;
                _eingangsrechnungenRechnungsarten = value;
                OnPropertyChanged("EingangsrechnungenRechnungsarten");
            }
        }

        /// <summary>
        /// ID_Distributor [Distributor]
        /// </summary>
        [DisplayName("ID_Distributor")]
        public int ID_Distributor
        {
            get { return _idDistributors; }
            set
            {
                if (_idDistributors != value)
                {
                    _idDistributors = value;
                    // Same pattern as the invoice type: clearing the cached Distributor lets the
                    // getter look it up by the new ID.
                    Distributors = null;
                    OnPropertyChanged("ID_Distributor");
                }
            }
        }

        /// <summary>
        /// Distributor [Distributor]
        /// </summary>
        [DisplayName("Distributor")]
        public Distributor Distributors
        {
            get
            {
                // The lookup runs against the whole StaticTables distributor list; a missing match
                // is returned as null and not cached.
                return _distributors ??
                       (_distributors =
                           StaticTables.Distributors.Collection.FirstOrDefault(dist => dist.ID == ID_Distributor));
            }
            set
            {
                // Assigning a Distributor also sets its ID without a notification for
                // ID_Distributor; assigning null leaves the ID as is.
                if (value != null)
                    _idDistributors = value.ID;
                _distributors = value;
                OnPropertyChanged("Distributors");
            }
        }

        /// <summary>
        /// Blz [Blz]
        /// </summary>
        [DisplayName("Blz")]
        public string Blz
        {
            get { return _blz; }
            set
            {
                if (_blz != value)
                {
                    _blz = value;
                    OnPropertyChanged("Blz");
                }
            }
        }

        /// <summary>
        /// ID_Carrier [Carrier]
        /// </summary>
        [DisplayName("ID_Carrier")]
        public int ID_Carrier
        {
            get { return _idCarriers; }
            set
            {
                if (_idCarriers != value)
                {
                    _idCarriers = value;
                    // Clearing the cached Carrier here keeps Carriers and ID_Carrier consistent
                    // after an ID change.
                    Carriers = null;
                    OnPropertyChanged("ID_Carrier");
                }
            }
        }

        /// <summary>
        /// Carrier [Carrier]
        /// </summary>
        [DisplayName("Carrier")]
        public Carrier Carriers
        {
            get
            {
                // Resolved from StaticTables on demand; returns null for an unmatched ID without
                // caching the miss.
                return _carriers ??
                       (_carriers =
                           StaticTables.Carriers.Collection.FirstOrDefault(carriers => carriers.ID == ID_Carrier));
            }
            set
            {
                if (value != null)
                    _idCarriers = value.ID;
                _carriers = value;
                OnPropertyChanged("Carriers");
            }
        }

        /// <summary>
        /// DatumFaelligkeit [DatumFaelligkeit]
        /// </summary>
        [DisplayName("DatumFaelligkeit")]
        public DateTime? DatumFaelligkeit
        {
            get { return _datumFaelligkeit; }
            set
            {
                if (_datumFaelligkeit != value)
                {
                    // As with DatumRechnung, null or unparseable values become DateTime.Now via
                    // CheckDatum.
                    _datumFaelligkeit = CheckDatum(value);
                    OnPropertyChanged("DatumFaelligkeit");
                }
            }
        }

        /// <summary>
        /// DatumPosteingang [DatumPosteingang]
        /// </summary>
        [DisplayName("DatumPosteingang")]
        public DateTime? DatumPosteingang
        {
            get { return _datumPosteingang; }
            set
            {
                if (_datumPosteingang != value)
                {
                    // Same normalisation through CheckDatum as the other invoice dates.
                    _datumPosteingang = CheckDatum(value);
                    OnPropertyChanged("DatumPosteingang");
                }
            }
        }

        /// <summary>
        /// Rechnungsnummer [Rechnungsnummer]
        /// </summary>
        [DisplayName("Rechnungsnummer")]
        public string Rechnungsnummer
        {
            get { return _rechnungsnummer; }
            set
            {
                if (_rechnungsnummer != value)
                {
                    _rechnungsnummer = value;
                    OnPropertyChanged("Rechnungsnummer");
                }
            }
        }

        /// <summary>
        /// Bezahlt [Bezahlt]
        /// </summary>
        [DisplayName("Bezahlt")]
        public bool Bezahlt
        {
            get { return _bezahlt; }
            set
            {
                if (_bezahlt != value)
                {
                    _bezahlt = value;
                    OnPropertyChanged("Bezahlt");
                }
            }
        }

        /// <summary>
        /// BetragNetto [BetragNetto]
        /// </summary>
        [DisplayName("BetragNetto")]
        public decimal BetragNetto
        {
            get { return _betragNetto; }
            set
            {
                if (_betragNetto != value)
                {
                    _betragNetto = value;
                    OnPropertyChanged("BetragNetto");
                }
            }
        }

        /// <summary>
        /// ID_Customer [Customer]
        /// </summary>
        [DisplayName("ID_Customer")]
        public int ID_Customer
        {
            get { return _idCustomers; }
            set
            {
                if (_idCustomers != value)
                {
                    _idCustomers = value;
                    // Resetting the cached Customer makes the getter fetch the customer for the
                    // new ID on its next read.
                    Customers = null;
                    OnPropertyChanged("ID_Customer");
                }
            }
        }

        /// <summary>
        /// Customer [Customer]
        /// </summary>
        [DisplayName("Customer")]
        public Customer Customers
        {
            get
            {
                // Looks up the customer in StaticTables by ID_Customer and caches it only when
                // found.
                return _customers ??
                       (_customers =
                           StaticTables.Customers.Collection.FirstOrDefault(
                               customers => customers.ID == ID_Customer));
            }
            set
            {
                // A non-null Customer writes its ID straight into the field, so ID_Customer raises
                // no notification of its own.
                if (value != null)
                    _idCustomers = value.ID;
                _customers = value;
                OnPropertyChanged("Customers");
            }
        }

        /// <summary>
        /// Konto [Konto]
        /// </summary>
        [DisplayName("Konto")]
        public string Konto
        {
            get { return _konto; }
            set
            {
                if (_konto != value)
                {
                    _konto = value;
                    OnPropertyChanged("Konto");
                }
            }
        }

        /// <summary>
        /// VorlageName [VorlageName]
        /// </summary>
        [DisplayName("VorlageName")]
        public string VorlageName
        {
            get { return _vorlageName; }
            set
            {
                if (_vorlageName != value)
                {
                    _vorlageName = value;
                    OnPropertyChanged("VorlageName");
                }
            }
        }

        /// <summary>
        /// Buchungsnummer [Buchungsnummer]
        /// </summary>
        [DisplayName("Buchungsnummer")]
        public NumberString Buchungsnummer
        {
            get { return _buchungsnummer; }
            set
            {
                // Compared with the != operator on NumberString before assigning, so an equal
                // value raises no notification.
                if (_buchungsnummer != value)
                {
                    _buchungsnummer = value;
                    OnPropertyChanged("Buchungsnummer");
                }
            }
        }

        /// <summary>
        /// Kommentar [Kommentar]
        /// </summary>
        [DisplayName("Kommentar")]
        public string Kommentar
        {
            get { return _kommentar; }
            set
            {
                if (_kommentar != value)
                {
                    _kommentar = value;
                    OnPropertyChanged("Kommentar");
                }
            }
        }

        /// <summary>
        /// Rechnungssteller [Rechnungssteller]
        /// </summary>
        [DisplayName("Rechnungssteller")]
        public string Rechnungssteller
        {
            get { return _rechnungssteller; }
            set
            {
                if (_rechnungssteller != value)
                {
                    _rechnungssteller = value;
                    OnPropertyChanged("Rechnungssteller");
                }
            }
        }

        /// <summary>
        /// BetragBrutto [BetragBrutto]
        /// </summary>
        [DisplayName("BetragBrutto")]
        public decimal BetragBrutto
        {
            get { return _betragBrutto; }
            set
            {
                if (_betragBrutto != value)
                {
                    _betragBrutto = value;
                    OnPropertyChanged("BetragBrutto");
                }
            }
        }

        /// <summary>
        /// The gross amount minus the sum of all payment amounts, with discounts not subtracted.
        /// For example, a gross of 119.00 with payments of 50.00 and 19.00 gives 50.00, and
        /// overpayment gives a negative value. Computed on each read with no notification of its
        /// own, so bound views must refresh it themselves.
        /// </summary>
        public decimal BetragOffen
        {
            get
            {
                decimal sum = BetragBrutto;
                if (EingangsrechnungenZahlungen != null)
                    sum = EingangsrechnungenZahlungen.Aggregate(sum, (current, zahlung) => current - zahlung.Betrag);
                return sum;
            }
        }

        /// <summary>
        /// IstFibuUebertragen [IstFibuUebertragen]
        /// </summary>
        [DisplayName("IstFibuUebertragen")]
        public bool IstFibuUebertragen
        {
            get
            {
                // Searched anew on every read and not cached; an invoice with no transfer row
                // reports false.
                var uebertragung = StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_Eingangsrechnung == ID);
                return uebertragung != null && uebertragung.IstUebertragen;
            }
        }

        /// <summary>
        /// MemberwiseClone copies the fields shallowly, so the clone shares the cached child
        /// collections and related objects with the original. Only Buchungsnummer is replaced, with
        /// a new NumberString built from the same Value, so later changes to that object on either
        /// side stay separate.
        /// </summary>
        public object Clone()
        {
            var cloned = MemberwiseClone();
            if (Buchungsnummer != null)
                ((Eingangsrechnung)cloned).Buchungsnummer = new NumberString(Buchungsnummer.Value);
            return cloned;
        }

        public override bool Refresh()
        {
            // Loads the current database row for this invoice's ID. When none is found it returns
            // false and leaves this instance unchanged.
            var item = DAL.Eingangsrechnung.GetOne(ID);
            if (item != null)
            {
                // The properties are taken from the loaded object's runtime type and written onto
                // this instance. Only those that can be both read and written and whose type
                // DalBase accepts as a database type are copied, which leaves out computed
                // read-only ones such as BetragOffen.
                var properties = item.GetType()
                    .GetProperties()
                    .Where(x => x.CanRead &&
                                x.CanWrite &&
                                DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var info in properties)
                {
                    // Each value goes through the public setter, so change notifications fire, ID
                    // setters clear their cached related objects, and dates pass through
                    // CheckDatum.
                    info.SetValue(this, info.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the entire StaticTables invoice collection and returns its result. It does
            // not reset this instance's cached related objects or child lists.
            return StaticTables.Eingangsrechnungen.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Returns DateTime.Now for null. Otherwise it formats the value with the current culture
        /// and parses it back, also returning DateTime.Now if that round trip fails. A value that
        /// parses is returned unchanged, not the parsed copy, so its full precision is kept.
        /// </summary>
        public DateTime? CheckDatum(DateTime? dateTime)
        {
            // The string is built before the HasValue test; for null it goes unused because the ||
            // operator stops at !dateTime.HasValue.
            var str = dateTime.ToString();
            DateTime datum;

            if (!dateTime.HasValue || !DateTime.TryParse(str, out datum))
            {
                return DateTime.Now;
            }

            return dateTime;
        }
    }

    /// <summary>
    /// One line item of an incoming invoice, linked to its invoice by ID_Eingangsrechnung and
    /// carrying description, group, period, quantity, net amount and VAT rate.
    /// </summary>
    [Serializable]
    public class EingangsrechnungPosition : DbModelBase, ICloneable
    {
        private string _beschreibung;
        private string _gruppe;
        private int _idEingangsrechnungen;
        private string _leistungszeitraum;
        private decimal _menge;
        private decimal _mwSt;
        private decimal _netto;

        public EingangsrechnungPosition()
        {
        }

        /// <summary>
        /// Only with neu set to true is MwSt preset from the configured default VAT rate. The
        /// parameterless constructor, like neu set to false, leaves it at 0.
        /// </summary>
        public EingangsrechnungPosition(bool neu)
        {
            if (neu)
                MwSt = Einstellungen.Settings.Instance.StandardMehrwertsteuer;
        }

        /// <summary>
        /// Leistungszeitraum [Leistungszeitraum]
        /// </summary>
        [DisplayName("Leistungszeitraum")]
        public string Leistungszeitraum
        {
            get { return _leistungszeitraum; }
            set
            {
                if (_leistungszeitraum != value)
                {
                    _leistungszeitraum = value;
                    OnPropertyChanged("Leistungszeitraum");
                }
            }
        }

        /// <summary>
        /// MwSt [MwSt]
        /// </summary>
        [DisplayName("MwSt")]
        public decimal MwSt
        {
            get { return _mwSt; }
            set
            {
                if (_mwSt != value)
                {
                    _mwSt = value;
                    OnPropertyChanged("MwSt");
                }
            }
        }

        /// <summary>
        /// Netto [Netto]
        /// </summary>
        [DisplayName("Netto")]
        public decimal Netto
        {
            get { return _netto; }
            set
            {
                if (_netto != value)
                {
                    _netto = value;
                    OnPropertyChanged("Netto");
                }
            }
        }

        /// <summary>
        /// Menge [Menge]
        /// </summary>
        [DisplayName("Menge")]
        public decimal Menge
        {
            get { return _menge; }
            set
            {
                if (_menge != value)
                {
                    _menge = value;
                    OnPropertyChanged("Menge");
                }
            }
        }

        /// <summary>
        /// ID_Eingangsrechnung [Eingangsrechnung]
        /// </summary>
        [DisplayName("ID_Eingangsrechnung")]
        public int ID_Eingangsrechnung
        {
            get { return _idEingangsrechnungen; }
            set
            {
                if (_idEingangsrechnungen != value)
                {
                    _idEingangsrechnungen = value;
                    OnPropertyChanged("ID_Eingangsrechnung");
                }
            }
        }

        /// <summary>
        /// Looks up the parent invoice on every read without caching and returns null when the ID
        /// has no match.
        /// </summary>
        public Eingangsrechnung eingangsrechnung
        {
            get { return StaticTables.Eingangsrechnungen.Collection.FirstOrDefault(x => x.ID == ID_Eingangsrechnung); }
        }

        /// <summary>
        /// Beschreibung [Beschreibung]
        /// </summary>
        [DisplayName("Beschreibung")]
        public string Beschreibung
        {
            get { return _beschreibung; }
            set
            {
                if (_beschreibung != value)
                {
                    _beschreibung = value;
                    OnPropertyChanged("Beschreibung");
                }
            }
        }

        /// <summary>
        /// Gruppe [Gruppe]
        /// </summary>
        [DisplayName("Gruppe")]
        public string Gruppe
        {
            get { return _gruppe; }
            set
            {
                if (_gruppe != value)
                {
                    _gruppe = value;
                    OnPropertyChanged("Gruppe");
                }
            }
        }

        /// <summary>
        /// Shallow copy; the item has only value and string fields, so nothing further is
        /// duplicated.
        /// </summary>
        public object Clone()
        {
            var cloned = MemberwiseClone();
            return cloned;
        }

        /// <summary>
        /// Same reflection-based reload as for the invoice, from the DAL line-item row with this
        /// ID.
        /// </summary>
        public override bool Refresh()
        {
            var item = DAL.EingangsrechnungPosition.GetOne(ID);
            if (item != null)
            {
                var properties = item.GetType()
                    .GetProperties()
                    .Where(x => x.CanRead &&
                                x.CanWrite &&
                                DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var info in properties)
                {
                    info.SetValue(this, info.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads all line items in StaticTables; an invoice's already built line-item list is
            // not rebuilt by this.
            return StaticTables.EingangsrechnungsPositionen.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Has no body for line items, unlike the discount and payment classes, where it fills in a
        /// missing date.
        /// </summary>
        public void CHECK()
        {
        }
    }

    /// <summary>
    /// Lookup row for invoice types with a name and an integer Geldverkehr value; invoices refer to
    /// it through ID_EingangsrechnungRechnungsart.
    /// </summary>
    [Serializable]
    public class EingangsrechnungRechnungsart : DbModelBase, ICloneable
    {
        private int _geldverkehr;
        private string _name;

        /// <summary>
        /// Name [Name]
        /// </summary>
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

        /// <summary>
        /// Geldverkehr [Geldverkehr]
        /// </summary>
        [DisplayName("Geldverkehr")]
        public int Geldverkehr
        {
            get { return _geldverkehr; }
            set
            {
                if (_geldverkehr != value)
                {
                    _geldverkehr = value;
                    OnPropertyChanged("Geldverkehr");
                }
            }
        }

        public object Clone()
        {
            var cloned = MemberwiseClone();
            return cloned;
        }

        /// <summary>
        /// Copies the supported read-write properties of the freshly loaded type row onto this
        /// instance and returns whether the row was found.
        /// </summary>
        public override bool Refresh()
        {
            var item = DAL.EingangsrechnungRechnungsart.GetOne(ID);
            if (item != null)
            {
                var properties = item.GetType()
                    .GetProperties()
                    .Where(x => x.CanRead &&
                                x.CanWrite &&
                                DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var info in properties)
                {
                    info.SetValue(this, info.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            return StaticTables.EingangsrechnungsRechnungsarten.Refresh(RefreshArt.Standard);
        }

        public void CHECK()
        {
        }
    }

    /// <summary>
    /// A discount on an invoice, held both as an absolute value and as a percentage of the
    /// invoice's gross amount, with each kept in step with the other.
    /// </summary>
    [Serializable]
    public class EingangsrechnungSkonto : DbModelBase, ICloneable
    {
        private DateTime? _datum;
        /// <summary>
        /// Cached parent invoice, filled by the Eingangsrechnungen getter or setter;
        /// ID_Eingangsrechnung does not clear it.
        /// </summary>
        private Eingangsrechnung _eingangsrechnung;
        private int _idEingangsrechnungen;
        private decimal _prozentsatz;
        private decimal _wert;

        /// <summary>
        /// Starts with today's date; CHECK restores that default if Datum is later cleared.
        /// </summary>
        public EingangsrechnungSkonto()
        {
            Datum = DateTime.Now;
        }

        /// <summary>
        /// Datum [Datum]
        /// </summary>
        [DisplayName("Datum")]
        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                if (_datum != value)
                {
                    _datum = value;
                    OnPropertyChanged("Datum");
                }
            }
        }

        /// <summary>
        /// Wert [Wert]
        /// </summary>
        [DisplayName("Wert")]
        public decimal Wert
        {
            get { return _wert; }
            set
            {
                if (_wert != value)
                {
                    _wert = value;
                    OnPropertyChanged("Wert");
                    // Recomputes the percentage from the parent's gross amount: a gross of 200 and
                    // a value of 4 give 4/200*100 = 2. It is skipped when no parent is found or
                    // the gross is 0, which avoids a division by zero but leaves Prozentsatz at
                    // its old value. Writing the field directly keeps the Prozentsatz setter from
                    // running and recomputing Wert in turn.
                    if (Eingangsrechnungen != null && Eingangsrechnungen.BetragBrutto != 0)
                    {
                        _prozentsatz = _wert/Eingangsrechnungen.BetragBrutto*100;
                        OnPropertyChanged("Prozentsatz");
                    }
                }
            }
        }

        /// <summary>
        /// Prozentsatz [Prozentsatz]
        /// </summary>
        [DisplayName("Prozentsatz")]
        public decimal Prozentsatz
        {
            get { return _prozentsatz; }
            set
            {
                if (_prozentsatz != value)
                {
                    _prozentsatz = value;
                    OnPropertyChanged("Prozentsatz");
                    if (Eingangsrechnungen != null)
                    {
                        // Recomputes the value from the percentage: a gross of 200 at 3 gives
                        // 200*3/100 = 6, and a gross of 0 yields 0. When both properties are
                        // written, as during Refresh, whichever is set later overwrites the other
                        // with a value derived from the current gross amount.
                        _wert = Eingangsrechnungen.BetragBrutto*_prozentsatz/100;
                        OnPropertyChanged("Wert");
                    }
                }
            }
        }

        /// <summary>
        /// ID_Eingangsrechnung [Eingangsrechnung]
        /// </summary>
        [DisplayName("ID_Eingangsrechnung")]
        public int ID_Eingangsrechnung
        {
            get { return _idEingangsrechnungen; }
            set
            {
                if (_idEingangsrechnungen != value)
                {
                    _idEingangsrechnungen = value;
                    OnPropertyChanged("ID_Eingangsrechnung");
                }
            }
        }

        /// <summary>
        /// Eingangsrechnungen [Eingangsrechnungen]
        /// </summary>
        [DisplayName("Eingangsrechnungen")]
        public Eingangsrechnung Eingangsrechnungen
        {
            get
            {
                return _eingangsrechnung ??
                       (_eingangsrechnung =
                           StaticTables.Eingangsrechnungen.Collection.FirstOrDefault(
                               eingangsrechnung => eingangsrechnung.ID == ID_Eingangsrechnung));
            }
            set
            {
                // A non-null parent sets its ID through the ID setter, so ID_Eingangsrechnung
                // raises a notification here, unlike the foreign-key objects on the invoice.
                // Assigning null keeps the old ID, but the getter will then resolve the parent
                // again.
                if (value != null)
                    ID_Eingangsrechnung = value.ID;
                _eingangsrechnung = value;
                OnPropertyChanged("Eingangsrechnungen");
            }
        }

        public object Clone()
        {
            var cloned = MemberwiseClone();
            return cloned;
        }

        /// <summary>
        /// Loads the discount row by ID and copies its supported properties through the setters, so
        /// Wert and Prozentsatz recompute each other as they are written.
        /// </summary>
        public override bool Refresh()
        {
            var item = DAL.EingangsrechnungSkonto.GetOne(ID);
            if (item != null)
            {
                var properties = item.GetType()
                    .GetProperties()
                    .Where(x => x.CanRead &&
                                x.CanWrite &&
                                DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var info in properties)
                {
                    info.SetValue(this, info.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            return StaticTables.EingangsrechnungsSkonto.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Fills in the current date when Datum has been left empty.
        /// </summary>
        public void CHECK()
        {
            if (!Datum.HasValue)
                Datum = DateTime.Now;
        }
    }

    /// <summary>
    /// A payment on an invoice; its Betrag is subtracted from the invoice's gross amount in
    /// BetragOffen, and it may point to a cash-book entry.
    /// </summary>
    [Serializable]
    public class EingangsrechnungZahlung : DbModelBase, ICloneable
    {
        private decimal _betrag;
        private DateTime? _datum;
        private int _idEingangsrechnungen;
        /// <summary>
        /// Stored only as an ID; no lookup of the cash-book entry is done here.
        /// </summary>
        private int _idKassenbuchEintrag;
        private string _konto;

        /// <summary>
        /// Defaults the payment date to now, as the discount constructor does.
        /// </summary>
        public EingangsrechnungZahlung()
        {
            Datum = DateTime.Now;
        }

        /// <summary>
        /// Betrag [Betrag]
        /// </summary>
        [DisplayName("Betrag")]
        public decimal Betrag
        {
            get { return _betrag; }
            set
            {
                if (_betrag != value)
                {
                    _betrag = value;
                    OnPropertyChanged("Betrag");
                }
            }
        }

        /// <summary>
        /// Konto [Konto]
        /// </summary>
        [DisplayName("Konto")]
        public string Konto
        {
            get { return _konto; }
            set
            {
                if (_konto != value)
                {
                    _konto = value;
                    OnPropertyChanged("Konto");
                }
            }
        }

        /// <summary>
        /// ID_Eingangsrechnung [Eingangsrechnung]
        /// </summary>
        [DisplayName("ID_Eingangsrechnung")]
        public int ID_Eingangsrechnung
        {
            get { return _idEingangsrechnungen; }
            set
            {
                if (_idEingangsrechnungen != value)
                {
                    _idEingangsrechnungen = value;
                    OnPropertyChanged("ID_Eingangsrechnung");
                }
            }
        }

        /// <summary>
        /// ID_KassenbuchEintrag [KassenbuchEintrag]
        /// </summary>
        [DisplayName("ID_KassenbuchEintrag")]
        public int ID_KassenbuchEintrag
        {
            get { return _idKassenbuchEintrag; }
            set
            {
                if (_idKassenbuchEintrag != value)
                {
                    _idKassenbuchEintrag = value;
                    OnPropertyChanged("ID_KassenbuchEintrag");
                }
            }
        }

        /// <summary>
        /// Datum [Datum]
        /// </summary>
        [DisplayName("Datum")]
        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                if (_datum != value)
                {
                    _datum = value;
                    OnPropertyChanged("Datum");
                }
            }
        }

        public object Clone()
        {
            var cloned = MemberwiseClone();
            return cloned;
        }

        /// <summary>
        /// Reloads the payment row by its ID. BetragOffen on the invoice is not notified of a
        /// changed Betrag, so an open amount shown elsewhere stays stale until it is read again.
        /// </summary>
        public override bool Refresh()
        {
            var item = DAL.EingangsrechnungZahlung.GetOne(ID);
            if (item != null)
            {
                var properties = item.GetType()
                    .GetProperties()
                    .Where(x => x.CanRead &&
                                x.CanWrite &&
                                DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var info in properties)
                {
                    info.SetValue(this, info.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            return StaticTables.EingangsrechnungsZahlungen.Refresh(RefreshArt.Standard);
        }

        /// <summary>
        /// Restores the current date when Datum is null, keeping a payment from being stored
        /// without a date.
        /// </summary>
        public void CHECK()
        {
            if (!Datum.HasValue)
                Datum = DateTime.Now;
        }
    }
}
