/*
 * Gives the rest of the program one shared, lazily built table handler per entity type, reached
 * through static properties. Each getter checks its private backing field. When the field is null,
 * the getter builds a TableHandler or TableHandlerSicher from three members of the matching DAL
 * class (Checksum, a Get loader and a GetHigherIdThen-style lookup), stores it, and returns it.
 * Later reads get that same instance until the field is replaced, which only the FibuUebertragung
 * setter allows. Each property touches only its own field and its own DAL class, so no getter
 * depends on another having been read first.
 */
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel
{
    /// <summary>
    /// Being static, these handlers live as long as the application domain and are shared by every
    /// caller. Nothing here resets or disposes them, apart from assignments through the
    /// FibuUebertragung setter.
    /// </summary>
    public static class StaticTables
    {
        /// <summary>
        /// Each backing field stays null until its property is first read. The getter then writes
        /// the new handler here, so every later read of the same property skips construction and
        /// reuses it.
        /// </summary>
        private static TableHandler<Skonto> _skonto;
        private static TableHandler<SkontoZuweisung> _skontoZuweisung;
        private static TableHandler<Notiz> _notizen;
        private static TableHandler<Customer> _customers;
        private static TableHandler<Product> _products;
        private static TableHandler<Carrier> _carriers;
        private static TableHandler<Distributor> _distributors;
        private static TableHandler<Employee> _employees;
        private static TableHandler<KassenbuchKasse> _kassenbuchKasse;
        private static TableHandler<KassenbuchEintrag> _kassenbuchEintraege;
        private static TableHandler<Eingangsrechnung> _eingangsrechnungen;
        private static TableHandler<EingangsrechnungRechnungsart> _eingangsrechnungsRechnungsarten;
        /// <summary>
        /// These two fields hold the Mahnung and MahnungsZahlung handlers. Their properties load
        /// from DAL.PayReminderLog and DAL.PayReminderLogPayment, whose names do not follow the
        /// entity types, so searching by entity name will not find the DAL side.
        /// </summary>
        private static TableHandler<Mahnung> _paymentsReminderLogs;
        private static TableHandler<MahnungsZahlung> _paymentReminderLogPayments;

        private static TableHandler<DatensatzInformation> _datensatzInformationen;

        private static TableHandler<ActionLog> _actionlog;

        /// <summary>
        /// List here is a non-generic type from the model namespaces and is bound to DAL.List; it
        /// cannot be the generic collection, which would need a type argument.
        /// </summary>
        private static TableHandler<List> _lists;

        private static TableHandler<Setting> _settings;

        private static TableHandler<StandardText> _standardTexts;

        private static TableHandler<EingangsrechnungPosition> _eingangsrechnungsPositionen;

        private static TableHandler<EingangsrechnungSkonto> _eingangsrechnungsSkonto;

        private static TableHandler<EingangsrechnungZahlung> _eingangsrechnungsZahlungen;
        private static TableHandler<Ansprechpartner> _ansprechpartner;

        private static TableHandler<Payment> _payments;

        private static TableHandler<ProductPrice> _productPrices;

        private static TableHandler<ProductMovement> _productMovements;

        private static TableHandler<DokumentRechnungWiederholung> _dokumentRechnungWiederholung;

        private static TableHandler<Provision> _provisionen;
        private static TableHandler<Mehrwertsteuer> _mehrwertsteuer;
        private static TableHandler<CustomerInfo> _customerInfo;
        /// <summary>
        /// Of all the fields, only _fibuUebertragung can also be written from outside, through its
        /// property's public setter. Every other field is written solely by its own getter.
        /// </summary>
        private static TableHandler<FibuUebertragung> _fibuUebertragung;

        private static TableHandler<DokumentAngebot> _angebote;
        private static TableHandler<DokumentRechnung> _rechnungen;
        private static TableHandler<DokumentRechnungPosition> _rechnungsPositionen;
        private static TableHandler<DokumentBestellung> _bestellungen;
        private static TableHandler<DokumentGutschrift> _gutschriften;
        private static TableHandler<DokumentGutschriftPosition> _gutschriftPositionen;

        private static TableHandler<DokumentLieferschein> _lieferscheine;

        private static TableHandler<DokumentAuftrag> _auftraege;

        /// <summary>
        /// The fields from here on hold TableHandlerSicher instances for the Kassen* types. Their
        /// getters fill them exactly like the TableHandler fields above.
        /// </summary>
        private static TableHandlerSicher<Kassenbewegung> _kassenbewegungen;

        private static TableHandlerSicher<Kassenbuchung> _kassenbuchungen;

        private static TableHandlerSicher<KassenbuchungPosition> _kassenbuchungPositionen;

        private static TableHandlerSicher<KassenbuchungMwst> _kassenbuchungMwsteuern;

        private static TableHandlerSicher<KassenbuchungStorno> _kassenbuchungStornos;

        private static TableHandlerSicher<KassenbuchungZahlung> _kassenbuchungZahlungen;

        private static TableHandlerSicher<Kassenkassa> _kassenkassen;

        private static TableHandlerSicher<Kassentag> _kassentage;

        private static TableHandlerSicher<KassenbuchungGutschrift> _kassenbuchungGutschrift;

        /// <summary>
        /// Unlike every other property, this one has a setter. Assigning a custom handler makes
        /// every later read return it. Assigning null makes the next read build a fresh handler
        /// from DAL.FibuUebertragung.
        /// </summary>
        public static TableHandler<FibuUebertragung> FibuUebertragung
        {
            get
            {
                // Trace of the null-coalescing form: on the first read, _fibuUebertragung is null,
                // so the right side runs and the handler is built and assigned. The assignment's
                // value is then returned. On the second read, the field is non-null, so it is
                // returned directly and DAL is not touched.
                return _fibuUebertragung ?? (_fibuUebertragung = new TableHandler<FibuUebertragung>(DAL.FibuUebertragung.Checksum, DAL.FibuUebertragung.Get, DAL.FibuUebertragung.GetHigherIdThen));
            }
            set { _fibuUebertragung = value; }
        }

        /// <summary>
        /// This getter is read-only, like all those below. Once created, its handler cannot be
        /// swapped from outside.
        /// </summary>
        public static TableHandler<Mehrwertsteuer> Mehrwertsteuer
        {
            get
            {
                return _mehrwertsteuer ??
                       (_mehrwertsteuer = new TableHandler<Mehrwertsteuer>(DAL.Mehrwertsteuer.Checksum,
                           DAL.Mehrwertsteuer.Get, DAL.Mehrwertsteuer.GetHigherIdThen));
            }
        }

        public static TableHandler<CustomerInfo> CustomerInfo
        {
            get
            {
                return _customerInfo ?? (_customerInfo = new TableHandler<CustomerInfo>(DAL.CustomerInfo.Checksum,
                           DAL.CustomerInfo.Get, DAL.CustomerInfo.GetHigherIdThen));
            }
        }

        /// <summary>
        /// The three DAL.SkontoZuweisung method groups are converted to the delegate types the
        /// TableHandler constructor declares. If any of their signatures changes, this getter stops
        /// compiling rather than failing at run time.
        /// </summary>
        public static TableHandler<SkontoZuweisung> SkontoZuweisung
        {
            get
            {
                return _skontoZuweisung ??
                       (_skontoZuweisung = new TableHandler<SkontoZuweisung>(DAL.SkontoZuweisung.Checksum,
                           DAL.SkontoZuweisung.Get,
                           DAL.SkontoZuweisung.GetHigherIdThen));
            }
        }

        public static TableHandler<Skonto> Skonto
        {
            get
            {
                return _skonto ??
                       (_skonto = new TableHandler<Skonto>(DAL.Skonto.Checksum,
                           DAL.Skonto.Get,
                           DAL.Skonto.GetHigherIdThen));
            }
        }

        public static TableHandler<Notiz> Notizen
        {
            get
            {
                return _notizen ??
                       (_notizen = new TableHandler<Notiz>(DAL.Notiz.Checksum,
                           DAL.Notiz.Get,
                           DAL.Notiz.GetHigherIdThen));
            }
        }

        /// <summary>
        /// The third argument binds DAL.Provision.GetHigherIdThan. This is the only property whose
        /// lookup member carries that spelling, so a rename on either side must be kept in step
        /// here.
        /// </summary>
        public static TableHandler<Provision> Provisionen
        {
            get
            {
                return _provisionen ?? (_provisionen = new TableHandler<Provision>(DAL.Provision.Checksum,
                           DAL.Provision.Get,
                           DAL.Provision.GetHigherIdThan));
            }
        }

        public static TableHandler<DokumentRechnungWiederholung> DokumentRechnungWiederholung
        {
            get
            {
                return _dokumentRechnungWiederholung ?? (_dokumentRechnungWiederholung = new TableHandler<DokumentRechnungWiederholung>(DAL.DokumentRechnungWiederholung.Checksum, DAL.DokumentRechnungWiederholung.Get, DAL.DokumentRechnungWiederholung.GetHigherIdThen));
            }
        }

        /// <summary>
        /// The property name, entity type and DAL class all differ here: PaymentReminderLogPayments
        /// returns MahnungsZahlung rows loaded through DAL.PayReminderLogPayment.
        /// </summary>
        public static TableHandler<MahnungsZahlung> PaymentReminderLogPayments
        {
            get
            {
                return _paymentReminderLogPayments ?? (_paymentReminderLogPayments = new TableHandler<MahnungsZahlung>(DAL.PayReminderLogPayment.Checksum, DAL.PayReminderLogPayment.Get, DAL.PayReminderLogPayment.GetHigherIdThen));
            }
        }

        /// <summary>
        /// Like its neighbours, this getter builds the handler once; no DAL call happens in the
        /// property itself after the first read.
        /// </summary>
        public static TableHandler<ProductMovement> ProductMovements
        {
            get
            {
                return _productMovements ?? (_productMovements = new TableHandler<ProductMovement>(DAL.ProductMovement.Checksum, DAL.ProductMovement.Get, DAL.ProductMovement.GetHigherIdThen));
            }
        }

        public static TableHandler<ProductPrice> ProductPrices
        {
            get
            {
                return _productPrices ?? (_productPrices = new TableHandler<ProductPrice>(DAL.ProductPrice.Checksum, DAL.ProductPrice.Get, DAL.ProductPrice.GetHigherIdThen));
            }
        }

        public static TableHandler<Payment> Payments
        {
            get
            {
                return _payments ?? (_payments = new TableHandler<Payment>(DAL.Payment.Checksum, DAL.Payment.Get, DAL.Payment.GetHigherIdThen));
            }
        }

        public static TableHandler<Ansprechpartner> Ansprechpartner
        {
            get
            {
                return _ansprechpartner ?? (_ansprechpartner = new TableHandler<Ansprechpartner>(DAL.Ansprechpartner.Checksum, DAL.Ansprechpartner.Get, DAL.Ansprechpartner.GetHigherIdThen));
            }
        }

        public static TableHandler<EingangsrechnungZahlung> EingangsrechnungsZahlungen
        {
            get
            {
                return _eingangsrechnungsZahlungen ??
                       (_eingangsrechnungsZahlungen = new TableHandler<EingangsrechnungZahlung>(DAL.EingangsrechnungZahlung.Checksum,
                           DAL.EingangsrechnungZahlung.Get,
                           DAL.EingangsrechnungZahlung.GetHigherIdThen));
            }
        }

        public static TableHandler<EingangsrechnungSkonto> EingangsrechnungsSkonto
        {
            get
            {
                return _eingangsrechnungsSkonto ??
                       (_eingangsrechnungsSkonto = new TableHandler<EingangsrechnungSkonto>(DAL.EingangsrechnungSkonto.Checksum,
                           DAL.EingangsrechnungSkonto.Get,
                           DAL.EingangsrechnungSkonto.GetHigherIdThen));
            }
        }

        public static TableHandler<EingangsrechnungPosition> EingangsrechnungsPositionen
        {
            get
            {
                return _eingangsrechnungsPositionen ??
                       (_eingangsrechnungsPositionen = new TableHandler<EingangsrechnungPosition>(DAL.EingangsrechnungPosition.Checksum,
                           DAL.EingangsrechnungPosition.Get,
                           DAL.EingangsrechnungPosition.GetHigherIdThen));
            }
        }

        /// <summary>
        /// The property is spelled StandartTexts, while its field, entity and DAL class use
        /// StandardText. Callers must use the property name exactly as it is.
        /// </summary>
        public static TableHandler<StandardText> StandartTexts
        {
            get
            {
                return _standardTexts ?? (_standardTexts = new TableHandler<StandardText>(DAL.StandardText.Checksum, DAL.StandardText.Get, DAL.StandardText.GetHigherIdThen));
            }
        }

        public static TableHandler<Setting> Settings
        {
            get
            {
                return _settings ?? (_settings = new TableHandler<Setting>(DAL.Setting.Checksum, DAL.Setting.Get, DAL.Setting.GetHigherIdThen));
            }
        }

        /// <summary>
        /// The handler for the List entity is built from DAL.List's three members. Creation is
        /// deferred until the first caller asks for Lists.
        /// </summary>
        public static TableHandler<List> Lists
        {
            get
            {
                return _lists ?? (_lists = new TableHandler<List>(DAL.List.Checksum, DAL.List.Get, DAL.List.GetHigherIdThen));
            }
        }

        /// <summary>
        /// Here the property name Actionlog differs in casing from the ActionLog entity and DAL
        /// class. C# treats those as distinct identifiers.
        /// </summary>
        public static TableHandler<ActionLog> Actionlog
        {
            get { return _actionlog ?? (_actionlog = new TableHandler<ActionLog>(DAL.ActionLog.Checksum, DAL.ActionLog.Get, DAL.ActionLog.GetHigherIdThen)); }
        }

        /// <summary>
        /// This handler is written as a single-line getter, but its logic is the same lazy
        /// create-and-store pattern.
        /// </summary>
        public static TableHandler<DatensatzInformation> DatensatzInformationen
        {
            get { return _datensatzInformationen ?? (_datensatzInformationen = new TableHandler<DatensatzInformation>(DAL.DatensatzInformation.Checksum, DAL.DatensatzInformation.Get, DAL.DatensatzInformation.GetHigherIdThen)); }
        }

        /// <summary>
        /// The Mahnung handler loads through DAL.PayReminderLog, matching the naming used for its
        /// payment counterpart above.
        /// </summary>
        public static TableHandler<Mahnung> PaymentsReminderLogs
        {
            get
            {
                return _paymentsReminderLogs ?? (_paymentsReminderLogs = new TableHandler<Mahnung>(DAL.PayReminderLog.Checksum, DAL.PayReminderLog.Get, DAL.PayReminderLog.GetHigherIdThen));
            }
        }

        /// <summary>
        /// Customers is the first property here whose loader is a lambda rather than a method
        /// group.
        /// </summary>
        public static TableHandler<Customer> Customers
        {
            get
            {
                // The lambda calls DAL.Customer.Get() with no arguments each time the handler
                // invokes its loader. C# accepts this where a bare method group would not convert,
                // for example when Get declares optional parameters.
                return _customers ?? (_customers = new TableHandler<Customer>(DAL.Customer.Checksum, () => DAL.Customer.Get(), DAL.Customer.GetHigherIdThen));
            }
        }

        public static TableHandler<Product> Products
        {
            get
            {
                // Products uses the same lambda form, so the handler's loader always calls
                // DAL.Product.Get with no arguments.
                return _products ?? (_products = new TableHandler<Product>(DAL.Product.Checksum, () => DAL.Product.Get(), DAL.Product.GetHigherIdThen));
            }
        }

        public static TableHandler<Carrier> Carriers
        {
            get
            {
                // Carriers, Distributors and Employees pass plain method groups. Their Get members
                // must therefore match the loader delegate type directly.
                return _carriers ??
                       (_carriers = new TableHandler<Carrier>(DAL.Carrier.Checksum, DAL.Carrier.Get,
                           DAL.Carrier.GetHigherIdThen));
            }
        }

        public static TableHandler<Distributor> Distributors
        {
            get
            {
                return _distributors ??
                       (_distributors = new TableHandler<Distributor>(DAL.Distributor.Checksum, DAL.Distributor.Get,
                           DAL.Distributor.GetHigherIdThen));
            }
        }

        public static TableHandler<Employee> Employees
        {
            get
            {
                return _employees ??
                       (_employees = new TableHandler<Employee>(DAL.Employee.Checksum, DAL.Employee.Get,
                           DAL.Employee.GetHigherIdThen));
            }
        }

        public static TableHandler<KassenbuchKasse> KassenbuchKasse
        {
            get
            {
                // The KassenbuchKasse handler is a plain TableHandler, not a TableHandlerSicher,
                // even though the Kassen* types further down use the latter.
                return _kassenbuchKasse ??
                       (_kassenbuchKasse = new TableHandler<KassenbuchKasse>(DAL.KassenbuchKasse.Checksum,
                           DAL.KassenbuchKasse.Get,
                           DAL.KassenbuchKasse.GetHigherIdThen));
            }
        }

        public static TableHandler<KassenbuchEintrag> KassenbuchEintraege
        {
            get
            {
                return _kassenbuchEintraege ??
                       (_kassenbuchEintraege = new TableHandler<KassenbuchEintrag>(DAL.KassenbuchEintrag.Checksum,
                           DAL.KassenbuchEintrag.Get,
                           DAL.KassenbuchEintrag.GetHigherIdThen));
            }
        }

        public static TableHandler<Eingangsrechnung> Eingangsrechnungen
        {
            get
            {
                // The loader is wrapped in a lambda calling DAL.Eingangsrechnung.Get() without
                // arguments. Checksum and GetHigherIdThen are still passed as method groups.
                return _eingangsrechnungen ?? (_eingangsrechnungen = new TableHandler<Eingangsrechnung>(
                                                                          DAL.Eingangsrechnung.Checksum,
                                                                          () => DAL.Eingangsrechnung.Get(),
                                                                          DAL.Eingangsrechnung.GetHigherIdThen));
            }
        }

        public static TableHandler<EingangsrechnungRechnungsart> EingangsrechnungsRechnungsarten
        {
            get
            {
                // The Rechnungsart handler follows the same three-member binding as the other
                // Eingangsrechnung tables. Each of those tables gets its own independent handler
                // and field.
                return _eingangsrechnungsRechnungsarten ??
                       (_eingangsrechnungsRechnungsarten = new TableHandler<EingangsrechnungRechnungsart>(
                           DAL.EingangsrechnungRechnungsart.Checksum,
                           DAL.EingangsrechnungRechnungsart.Get,
                           DAL.EingangsrechnungRechnungsart.GetHigherIdThen));
            }
        }

        /// <summary>
        /// Auftraege and Angebote pass DAL Get as a method group. Rechnungen, Bestellungen,
        /// Gutschriften and Lieferscheine wrap it in a lambda.
        /// </summary>
        public static TableHandler<DokumentAuftrag> Auftraege
        {
            get
            {
                return _auftraege ?? (_auftraege = new TableHandler<DokumentAuftrag>(DAL.DokumentAuftrag.Checksum,
                           DAL.DokumentAuftrag.Get,
                           DAL.DokumentAuftrag.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentAngebot> Angebote
        {
            get
            {
                return _angebote ?? (_angebote = new TableHandler<DokumentAngebot>(DAL.DokumentAngebot.Checksum,
                           DAL.DokumentAngebot.Get,
                           DAL.DokumentAngebot.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentRechnung> Rechnungen
        {
            get
            {
                // The loader always calls DAL.DokumentRechnung.Get with no arguments; the argument
                // list is fixed when the handler is constructed.
                return _rechnungen ?? (_rechnungen = new TableHandler<DokumentRechnung>(DAL.DokumentRechnung.Checksum, () => DAL.DokumentRechnung.Get(), DAL.DokumentRechnung.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentGutschriftPosition> GutschriftPositionen
        {
            get
            {
                // The loader calls DAL.DokumentGutschriftPosition.Get with an empty string
                // argument, fixed inside the lambda. The handler cannot pass any other value
                // through this delegate.
                return _gutschriftPositionen ??
                       (_gutschriftPositionen = new TableHandler<DokumentGutschriftPosition>(DAL.DokumentGutschriftPosition.Checksum, () => DAL.DokumentGutschriftPosition.Get(""), DAL.DokumentGutschriftPosition.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentBestellung> Bestellungen
        {
            get
            {
                // Bestellungen passes its loader as a lambda, so the handler reaches
                // DAL.DokumentBestellung.Get only through that no-argument call.
                return _bestellungen ?? (_bestellungen = new TableHandler<DokumentBestellung>(DAL.DokumentBestellung.Checksum, () => DAL.DokumentBestellung.Get(), DAL.DokumentBestellung.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentGutschrift> Gutschriften
        {
            get
            {
                // Gutschriften follows the same pattern: a lambda loader with no arguments,
                // alongside method-group Checksum and GetHigherIdThen.
                return _gutschriften ?? (_gutschriften = new TableHandler<DokumentGutschrift>(DAL.DokumentGutschrift.Checksum, () => DAL.DokumentGutschrift.Get(), DAL.DokumentGutschrift.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentRechnungPosition> RechnungsPositionen
        {
            get
            {
                // Like GutschriftPositionen, this handler's loader passes a fixed empty string to
                // DAL.DokumentRechnungPosition.Get on every call.
                return _rechnungsPositionen ??
                       (_rechnungsPositionen = new TableHandler<DokumentRechnungPosition>(DAL.DokumentRechnungPosition.Checksum, () => DAL.DokumentRechnungPosition.Get(""), DAL.DokumentRechnungPosition.GetHigherIdThen));
            }
        }

        public static TableHandler<DokumentLieferschein> Lieferscheine
        {
            get
            {
                // The Lieferscheine handler wraps DAL.DokumentLieferschein.Get in a lambda. It is
                // created on first read and reused afterwards.
                return _lieferscheine ?? (_lieferscheine = new TableHandler<DokumentLieferschein>(DAL.DokumentLieferschein.Checksum,() => DAL.DokumentLieferschein.Get(), DAL.DokumentLieferschein.GetHigherIdThen));
            }
        }

        /// <summary>
        /// From here on, the properties return TableHandlerSicher. Each of these is still built
        /// from a DAL class's Checksum, Get and GetHigherIdThen, so any new Kassen* table must
        /// supply all three members.
        /// </summary>
        public static TableHandlerSicher<Kassenbewegung> Kassenbewegungen
        {
            get
            {
                return _kassenbewegungen ?? (_kassenbewegungen = new TableHandlerSicher<Kassenbewegung>(DAL.Kassenbewegung.Checksum, DAL.Kassenbewegung.Get, DAL.Kassenbewegung.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<Kassenbuchung> Kassenbuchungen
        {
            get
            {
                // Kassenbuchungen and its related tables below each have a separate handler.
                // Reading one does not create or refresh the others.
                return _kassenbuchungen ?? (_kassenbuchungen = new TableHandlerSicher<Kassenbuchung>(DAL.Kassenbuchung.Checksum, DAL.Kassenbuchung.Get, DAL.Kassenbuchung.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<KassenbuchungPosition> KassenbuchungPositionen
        {
            get
            {
                return _kassenbuchungPositionen ?? (_kassenbuchungPositionen = new TableHandlerSicher<KassenbuchungPosition>(DAL.KassenbuchungPosition.Checksum, DAL.KassenbuchungPosition.Get, DAL.KassenbuchungPosition.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<KassenbuchungMwst> KassenbuchungMwsteuern
        {
            get
            {
                // The property is named KassenbuchungMwsteuern, and its DAL class and entity are
                // KassenbuchungMwst; all three are bound together in this one getter.
                return _kassenbuchungMwsteuern ?? (_kassenbuchungMwsteuern = new TableHandlerSicher<KassenbuchungMwst>(DAL.KassenbuchungMwst.Checksum, DAL.KassenbuchungMwst.Get, DAL.KassenbuchungMwst.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<KassenbuchungStorno> KassenbuchungStornos
        {
            get
            {
                // The Storno handler is created lazily like the rest. Its DAL members are passed
                // as method groups, so their signatures must fit the TableHandlerSicher
                // constructor.
                return _kassenbuchungStornos ?? (_kassenbuchungStornos = new TableHandlerSicher<KassenbuchungStorno>(DAL.KassenbuchungStorno.Checksum, DAL.KassenbuchungStorno.Get, DAL.KassenbuchungStorno.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<KassenbuchungZahlung> KassenbuchungZahlungen
        {
            get
            {
                // KassenbuchungZahlungen gets its own TableHandlerSicher, independent of the
                // Payments and EingangsrechnungsZahlungen handlers above.
                return _kassenbuchungZahlungen ?? (_kassenbuchungZahlungen = new TableHandlerSicher<KassenbuchungZahlung>(DAL.KassenbuchungZahlung.Checksum, DAL.KassenbuchungZahlung.Get, DAL.KassenbuchungZahlung.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<Kassenkassa> Kassenkassen
        {
            get
            {
                // Here the entity and DAL class are both named Kassenkassa, while the property is
                // Kassenkassen.
                return _kassenkassen ?? (_kassenkassen = new TableHandlerSicher<Kassenkassa>(DAL.Kassenkassa.Checksum, DAL.Kassenkassa.Get, DAL.Kassenkassa.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<Kassentag> Kassentage
        {
            get
            {
                // The Kassentage handler is built from DAL.Kassentag on the first read of this
                // property and then returned unchanged on later reads.
                return _kassentage ?? (_kassentage = new TableHandlerSicher<Kassentag>(DAL.Kassentag.Checksum, DAL.Kassentag.Get, DAL.Kassentag.GetHigherIdThen));
            }
        }

        public static TableHandlerSicher<KassenbuchungGutschrift> KassenbuchungGutschrift
        {
            get
            {
                // This is the last handler. Its property name, KassenbuchungGutschrift, matches
                // the entity type, which the compiler allows since the property's return type
                // still names the type unambiguously.
                return _kassenbuchungGutschrift ?? (_kassenbuchungGutschrift = new TableHandlerSicher<KassenbuchungGutschrift>(DAL.KassenbuchungGutschrift.Checksum, DAL.KassenbuchungGutschrift.Get, DAL.KassenbuchungGutschrift.GetHigherIdThen));
            }
        }
    }
}
