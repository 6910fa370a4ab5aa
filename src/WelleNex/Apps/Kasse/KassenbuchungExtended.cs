/*
 * Extends the stored cash booking with UI-facing state. The selected customer, employee, register
 * and day objects have setters that copy their keys and names into the flat booking columns. The
 * class also holds the discount inputs and the lists for line items and VAT splits. Both
 * constructors register a SummeBrutto listener that re-raises Header, so the caption follows the
 * gross total. The copy constructor rebuilds the selections by looking up stored IDs in
 * StaticTables.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;


namespace WelleNex.Apps.Kasse
{
    public class KassenbuchungExtended : Kassenbuchung
    {
        /// <summary>
        /// Shared by every instance; it only serialises the Header notification raised from
        /// OffeneBetragEvent.
        /// </summary>
        private static object _lock;
        private RegKasseKunde _gewaehlterKunde;
        private Employee _gewaehlterEmployee;
        private Kassenkassa _aktKassenkassa;
        private Kassentag _aktKassentag;
        private decimal? _rabattEuroImmer;
        private decimal? _rabattEuro;
        private decimal? _rabattProzent;

        /// <summary>
        /// New bookings start as an empty receipt in state Erstellt. Assigning through the
        /// GewaehlterKunde setter fills IdKunde and the customer fields from RegKasseKunde(true)
        /// instead of leaving them unset.
        /// </summary>
        public KassenbuchungExtended()
        {
            Positionen = new List<KassenbuchungPositionExtended>();
            MwstListe = new List<KasseBrutNettMwst>();
            RabattMwstTeilung = new List<KasseBrutNettMwst>();

            // PropertyChangedEventManager holds the listener weakly and filters on the property
            // name, so only SummeBrutto changes reach OffeneBetragEvent.
            PropertyChangedEventManager.AddHandler(this, OffeneBetragEvent, "SummeBrutto");

            GewaehlterKunde = new RegKasseKunde(true);
            Text = string.Empty;
            Buchungnummer = string.Empty;
            BuchungTyp = RegKasseTyp.Beleg;
            BuchungStatus = RegKasseStatus.Erstellt;
            BuchungZahlart = RegKasseZahlArt.Keine;
        }

        /// <summary>
        /// IdKunde and IdMitarbeiter are not copied here; the GewaehlterKunde and
        /// GewaehlterEmployee setters below set them from the looked-up objects.
        /// </summary>
        public KassenbuchungExtended(Kassenbuchung buchung)
        {
            ID = buchung.ID;
            Datum = buchung.Datum;
            Bezeichnung = buchung.Bezeichnung;
            StornoGrund = buchung.StornoGrund;
            IdKassenkassa = buchung.IdKassenkassa;
            BuchungTyp = buchung.BuchungTyp;
            Buchungnummer = buchung.Buchungnummer;
            BuchungStatus = buchung.BuchungStatus;
            SummeNetto = buchung.SummeNetto;
            SummeBrutto = buchung.SummeBrutto;
            Rabatt = buchung.Rabatt;
            BuchungZahlart = buchung.BuchungZahlart;
            GeldErhalten = buchung.GeldErhalten;
            Text = buchung.Text;
            Positionen = new List<KassenbuchungPositionExtended>();
            MwstListe = new List<KasseBrutNettMwst>();
            RabattMwstTeilung = new List<KasseBrutNettMwst>();

            PropertyChangedEventManager.AddHandler(this, OffeneBetragEvent, "SummeBrutto");

            // Seeds the euro discount input from the stored discount, which also clears any
            // percentage input.
            RabattEuro = Rabatt;

            var kunde = StaticTables.Customers.Collection.FirstOrDefault(x => x.ID == buchung.IdKunde);
            // A customer ID missing from StaticTables.Customers falls back to RegKasseKunde(true),
            // and IdKunde then takes that object's Id instead of the source value.
            GewaehlterKunde = kunde == null ? new RegKasseKunde(true) : new RegKasseKunde(kunde);

            // An unknown employee ID falls back to the logged-in user's employee, so IdMitarbeiter
            // may differ from the source booking.
            GewaehlterEmployee = StaticTables.Employees.Collection.FirstOrDefault(x => x.ID == buchung.IdMitarbeiter) ??
                                  StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter;
            _aktKassentag = null;
            // Assigned to the field, so IdKassenkassa keeps its copied value even when no register
            // with that ID is found.
            _aktKassenkassa = StaticTables.Kassenkassen.Collection.FirstOrDefault(x => x.ID == IdKassenkassa);
        }

        /// <summary>
        /// Precedence runs as follows: Bezeichnung if set; otherwise a fixed caption for unsaved
        /// receipts; otherwise customer name or "Bon", plus date and time when present, followed by
        /// the currency-formatted SummeBrutto in parentheses.
        /// </summary>
        public string Header
        {
            get
            {
                if (!string.IsNullOrEmpty(Bezeichnung)) return Bezeichnung;
                if (BuchungStatus == RegKasseStatus.Erstellt) return "Neuer Kassenbon";
                var s = (IdKunde > 0 && !string.IsNullOrEmpty(KundeName)) ? KundeName : "Bon";

                if (Datum != null)
                    s += $@" {Datum.Value.ToShortDateString()} - {Datum.Value.ToShortTimeString()}";

                return $"{s} ({SummeBrutto:c})";
            }
        }


        void OffeneBetragEvent(object sender, PropertyChangedEventArgs args)
        {
            if (_lock == null) _lock = new object();
            lock (_lock)
            {
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Gross total minus all recorded payments. For example, SummeBrutto 50 with payments of 20
        /// and 10 leaves 20; overpayment gives a negative value.
        /// </summary>
        public decimal OffenerBetrag
        {
            get { return SummeBrutto - BuchungZahlungen.Sum(x => x.Einnahme); }
        }

        /// <summary>
        /// A null customer resets IdKunde to 0 and the name, number, location and UID fields to
        /// empty strings.
        /// </summary>
        public RegKasseKunde GewaehlterKunde
        {
            get { return _gewaehlterKunde; }
            set
            {
                if (Equals(value, _gewaehlterKunde)) return;
                _gewaehlterKunde = value;
                OnPropertyChanged("GewaehlterKunde");

                IdKunde = value == null ? 0 : value.Id;
                KundeName = value == null ? string.Empty : value.Name;
                KundeNummer = value == null ? string.Empty : value.Nummer;
                KundePlzOrt = value == null ? string.Empty : value.PlzOrt;
                KundeUid = value == null ? string.Empty : value.Uid;
            }
        }

        /// <summary>
        /// Unlike the other selectors there is no equality check, so every assignment raises the
        /// event and rewrites the employee fields.
        /// </summary>
        public Employee GewaehlterEmployee
        {
            get { return _gewaehlterEmployee; }
            set
            {
                _gewaehlterEmployee = value;
                OnPropertyChanged("GewaehlterEmployee");

                IdMitarbeiter = value == null ? 0 : value.ID;
                MitarbeiterVorname = value == null ? string.Empty : value.Vorname;
                MitarbeiterNachname = value == null ? string.Empty : value.Nachname;
            }
        }

        /// <summary>
        /// Assigning null keeps the previous IdKassenkassa; only a non-null register updates the
        /// ID.
        /// </summary>
        public Kassenkassa AktKassenkassa
        {
            get { return _aktKassenkassa; }
            set
            {
                if (Equals(value, _aktKassenkassa)) return;
                _aktKassenkassa = value;
                OnPropertyChanged("AktKassenkassa");

                if (value != null)
                    IdKassenkassa = value.ID;
            }
        }

        /// <summary>
        /// Same pattern: null leaves IdKassentag unchanged.
        /// </summary>
        public Kassentag AktKassentag
        {
            get { return _aktKassentag; }
            set
            {
                if (Equals(value, _aktKassentag)) return;
                _aktKassentag = value;
                OnPropertyChanged("AktKassentag");

                if (value != null)
                    IdKassentag = value.ID;
            }
        }

        /*Andere Eigenschaften*/

        public List<KassenbuchungPositionExtended> Positionen { get; set; }
        public List<KasseBrutNettMwst> MwstListe { get; set; }
        public List<KasseBrutNettMwst> RabattMwstTeilung { get; set; }

        /// <summary>
        /// Writes through to the persisted Rabatt, with null stored as 0.
        /// </summary>
        public decimal? RabattEuroImmer
        {
            get { return _rabattEuroImmer; }
            set
            {
                if (value == _rabattEuroImmer) return;
                _rabattEuroImmer = value;
                OnPropertyChanged("RabattEuroImmer");

                Rabatt = value ?? 0;
            }
        }

        /// <summary>
        /// Euro and percent inputs exclude each other. Setting one clears the other's field
        /// directly, so no change event is raised for the cleared one.
        /// </summary>
        public decimal? RabattEuro
        {
            get { return _rabattEuro; }
            set
            {
                if (Equals(value, _rabattEuro)) return;
                _rabattEuro = value;
                OnPropertyChanged("RabattEuro");

                _rabattProzent = null;
            }
        }

        public decimal? RabattProzent
        {
            get { return _rabattProzent; }
            set
            {
                if (Equals(value, _rabattProzent)) return;
                _rabattProzent = value;
                OnPropertyChanged("RabattProzent");

                _rabattEuro = null;
            }
        }

        /// <summary>
        /// Lets callers refresh the caption after changing other fields Header reads, such as
        /// Bezeichnung or BuchungStatus.
        /// </summary>
        public void AktualisiereHeader()
        {
            OnPropertyChanged("Header");
        }
    }


}
