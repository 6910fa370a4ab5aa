/*
 * Models a cash-register booking as a bindable record. Each settable property raises
 * OnPropertyChanged only when the new value differs from the stored one. The enum-typed views
 * BuchungTyp, BuchungStatus and BuchungZahlart are stored as their names in string properties and
 * parsed back on every read. Related rows (positions, credit lines, VAT lines, payments,
 * cancellation) are looked up by ID in the StaticTables collections on each read, and only once ID
 * is positive. AktualisiereCollections re-raises their notifications so bindings read them again.
 * Static helpers describe the exportable properties, with captions and types, for building export
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using WelleNex._Resources.Languages;
using WelleNex.Apps.Kasse;
using WelleNex.Common;
using static WelleNex.Common.Export;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Shared base that adds a hash string and an optional date, both with change notification, to
    /// booking models.
    /// </summary>
    public abstract class DbModelBasis : DbModelBase
    {
        private string _hash;
        private DateTime? _datum;

        public string Hash
        {
            get { return _hash; }
            set
            {
                if (value == _hash) return;
                _hash = value;
                OnPropertyChanged("Hash");
            }
        }

        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                // Nullable Equals treats two nulls as equal, so setting null when the date is
                // already null raises no notification.
                if (value.Equals(_datum)) return;
                _datum = value;
                OnPropertyChanged("Datum");
            }
        }
    }

    /// <summary>
    /// Clone returns a memberwise copy of every field, including those declared in the base
    /// classes.
    /// </summary>
    [Serializable]
    public class Kassenbuchung : DbModelBasis, ICloneable
    {
        #region Variablen

        private string _bezeichnung;
        private string _stornoGrund;
        private int _idKassenkassa = 0;
        private int _idKassentag = 0;
        private int _idMitarbeiter = 0;
        private string _mitarbeiterVorname;
        private string _mitarbeiterNachname;
        private int _typ = 0;
        private string _buchungsTyp;
        private string _buchungnummer;
        private int _status = 0;
        private string _buchungsStatus;
        private decimal _summeNetto;
        private decimal _summeBrutto;
        private decimal _rabatt;
        private string _text;
        private string _zahlungsArt;
        private decimal _geldErhalten;
        private int _idKunde = 0;
        private string _kundeName;
        private string _kundeNummer;
        private string _kundePlz;
        private string _kundeUid;

        #endregion

        public Kassenbuchung()
        {
        }

        /// <summary>
        /// Builds a credit-note booking from a RegKasseGutschrift. It copies register, day, current
        /// employee and sums, and forces type Gutschrift, status Erstellt and payment type
        /// Gutschrift. It also sets an empty booking number, no money received and an empty
        /// customer. Because ID is -1, the collection properties return empty collections and
        /// BuchungStorno returns null for this object.
        /// </summary>
        public Kassenbuchung(RegKasseGutschrift regbu)
        {
            //einige Felder müssen wir setzen, damit wir das Storno auch drucken können
            ID = -1; //BUG vermeiden, dass die Kassenbuchung überschrieben wird
            IdKassenkassa = regbu.IdKassenkassa;
            IdKassentag = regbu.IdKassentag;
            IdMitarbeiter = regbu.AktuellerMitarbeiter.ID;
            MitarbeiterVorname = regbu.AktuellerMitarbeiter.Vorname;
            MitarbeiterNachname = regbu.AktuellerMitarbeiter.Nachname;
            BuchungTyp = RegKasseTyp.Gutschrift;
            Buchungnummer = string.Empty;
            BuchungStatus = RegKasseStatus.Erstellt;
            SummeNetto = regbu.SummeNetto;
            SummeBrutto = regbu.SummeBrutto;
            // A missing RabattEuroImmer becomes 0, so null gives 0 and 2.50 gives 2.50.
            Rabatt = regbu.RabattEuroImmer.HasValue ? regbu.RabattEuroImmer.Value : 0;
            BuchungZahlart = RegKasseZahlArt.Gutschrift;
            GeldErhalten = 0;
            // With booking number "A17" and Zusatztext "X", the text is "Gutschrift zu Kassenbon:
            // A17" followed by a newline and "X". With a null or empty Zusatztext, no newline is
            // added.
            Text = "Gutschrift zu Kassenbon: " + regbu.StornoAusBuchung.Buchungnummer +
                   (string.IsNullOrEmpty(regbu.Zusatztext) ? string.Empty : "\n" + regbu.Zusatztext);

            IdKunde = 0;
            KundeNummer = string.Empty;
            KundeName = string.Empty;
            KundePlzOrt = string.Empty;
        }

        #region Eigenschaften

        public string Bezeichnung
        {
            get { return _bezeichnung; }
            set
            {
                if (value == _bezeichnung) return;
                _bezeichnung = value;
                OnPropertyChanged("Bezeichnung");
            }
        }

        public string StornoGrund
        {
            get { return _stornoGrund; }
            set
            {
                if (value == _stornoGrund) return;
                _stornoGrund = value;
                OnPropertyChanged("StornoGrund");
            }
        }

        public int IdKassenkassa
        {
            get { return _idKassenkassa; }
            set
            {
                if (value == _idKassenkassa) return;
                _idKassenkassa = value;
                OnPropertyChanged("IdKassenkassa");
            }
        }

        public int IdKassentag
        {
            get { return _idKassentag; }
            set
            {
                if (value == _idKassentag) return;
                _idKassentag = value;
                OnPropertyChanged("IdKassentag");
            }
        }

        public int IdMitarbeiter
        {
            get { return _idMitarbeiter; }
            set
            {
                if (value == _idMitarbeiter) return;
                _idMitarbeiter = value;
                OnPropertyChanged("IdMitarbeiter");
            }
        }

        public string MitarbeiterVorname
        {
            get { return _mitarbeiterVorname; }
            set
            {
                if (value == _mitarbeiterVorname) return;
                _mitarbeiterVorname = value;
                OnPropertyChanged("MitarbeiterVorname");
            }
        }

        public string MitarbeiterNachname
        {
            get { return _mitarbeiterNachname; }
            set
            {
                if (value == _mitarbeiterNachname) return;
                _mitarbeiterNachname = value;
                OnPropertyChanged("MitarbeiterNachname");
            }
        }

        public string MitarbeiterBezeichnung
        {
            // Null parts concatenate as empty, so a null first name and last name "X" give " X".
            get { return MitarbeiterVorname + " " + MitarbeiterNachname; }
        }


        public int Typ
        {
            get { return _typ; }
            set
            {
                if (value == _typ) return;
                _typ = value;
                OnPropertyChanged("Typ");
            }
        }

        public string BuchungsTyp
        {
            get { return _buchungsTyp; }
            set
            {
                if (value == _buchungsTyp) return;
                _buchungsTyp = value;
                OnPropertyChanged("BuchungsTyp");
            }
        }

        public string Buchungnummer
        {
            get { return _buchungnummer; }
            set
            {
                if (value == _buchungnummer) return;
                _buchungnummer = value;
                OnPropertyChanged("Buchungnummer");
            }
        }

        public int Status
        {
            get { return _status; }
            set
            {
                if (value == _status) return;
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public string BuchungsStatus
        {
            get { return _buchungsStatus; }
            set
            {
                if (value == _buchungsStatus) return;
                _buchungsStatus = value;
                OnPropertyChanged("BuchungsStatus");
            }
        }

        public decimal SummeNetto
        {
            get { return _summeNetto; }
            set
            {
                if (value == _summeNetto) return;
                _summeNetto = value;
                OnPropertyChanged("SummeNetto");
            }
        }

        public decimal SummeBrutto
        {
            get { return _summeBrutto; }
            set
            {
                if (value == _summeBrutto) return;
                _summeBrutto = value;
                OnPropertyChanged("SummeBrutto");
            }
        }

        public decimal Rabatt
        {
            get { return _rabatt; }
            set
            {
                if (value == _rabatt) return;
                _rabatt = value;
                OnPropertyChanged("Rabatt");
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (value == _text) return;
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public string ZahlungsArt
        {
            get { return _zahlungsArt; }
            set
            {
                if (value == _zahlungsArt) return;
                _zahlungsArt = value;
                OnPropertyChanged("ZahlungsArt");
            }
        }

        public decimal GeldErhalten
        {
            get { return _geldErhalten; }
            set
            {
                if (value == _geldErhalten) return;
                _geldErhalten = value;
                OnPropertyChanged("GeldErhalten");
            }
        }

        public int IdKunde
        {
            get { return _idKunde; }
            set
            {
                if (value == _idKunde) return;
                _idKunde = value;
                OnPropertyChanged("IdKunde");
            }
        }

        public string KundeName
        {
            get { return _kundeName; }
            set
            {
                if (value == _kundeName) return;
                _kundeName = value;
                OnPropertyChanged("KundeName");
            }
        }

        public string KundeNummer
        {
            get { return _kundeNummer; }
            set
            {
                if (value == _kundeNummer) return;
                _kundeNummer = value;
                OnPropertyChanged("KundeNummer");
            }
        }

        public string KundePlzOrt
        {
            get { return _kundePlz; }
            set
            {
                if (value == _kundePlz) return;
                _kundePlz = value;
                OnPropertyChanged("KundePlzOrt");
            }
        }

        public string KundeUid
        {
            get { return _kundeUid; }
            set
            {
                if (value == _kundeUid) return;
                _kundeUid = value;
                OnPropertyChanged("KundeUid");
            }
        }

        #region Aufzählungstyp

        public RegKasseTyp BuchungTyp
        {
            get
            {
                RegKasseTyp rk;
                // Enum.TryParse fails on null or an unknown name, which yields Unbekannt. It is
                // case-sensitive and also accepts numeric strings, so "Gutschrift" round-trips but
                // "gutschrift" reads as Unbekannt.
                return (Enum.TryParse(BuchungsTyp, out rk)) ? rk : RegKasseTyp.Unbekannt;
            }
            // Writing stores the enum name, so reading it back through the getter returns the same
            // value.
            set { BuchungsTyp = value.ToString(); }
        }

        public RegKasseStatus BuchungStatus
        {
            get
            {
                RegKasseStatus rk;
                // Same parsing rule as BuchungTyp: a null or unrecognised BuchungsStatus reads as
                // Unbekannt.
                return (Enum.TryParse(BuchungsStatus, out rk)) ? rk : RegKasseStatus.Unbekannt;
            }
            set { BuchungsStatus = value.ToString(); }
        }

        public RegKasseZahlArt BuchungZahlart
        {
            get
            {
                RegKasseZahlArt rk;
                // Parses ZahlungsArt the same way, falling back to Unbekannt.
                return (Enum.TryParse(ZahlungsArt, out rk)) ? rk : RegKasseZahlArt.Unbekannt;
            }
            set { ZahlungsArt= value.ToString(); }
        }

        #endregion

        #endregion

        #region Collections

        public KassenbuchungStorno BuchungStorno
        {
            get
            {
                //diese Collection kann erst gefüllt werden, wenn die Kassenbuchung in der Datenbank gespeichert ist
                if (ID > 0)
                {
                    // Returns the first cancellation row whose IdKassenbuchung matches this ID, or
                    // null if there is none.
                    return StaticTables.KassenbuchungStornos.Collection.FirstOrDefault(x => x.IdKassenbuchung == ID);
                }
                else
                {
                    return null;
                }
            }
        }

        public ObservableCollection<KassenbuchungPosition> BuchungPositionen
        {
            get
            {
                // Each read builds a new collection from the matching rows, so adding to or
                // removing from the returned collection leaves StaticTables unchanged. Rows with
                // Menge 0 or below are left out.
                if (ID > 0)
                {
                    return
                        new ObservableCollection<KassenbuchungPosition>(
                            StaticTables.KassenbuchungPositionen.Collection.Where(
                                x => x.IdKassenbuchung == ID && x.Menge > 0)
                                .OrderBy(x => x.Position)
                                .ToList());
                }
                return new ObservableCollection<KassenbuchungPosition>();
            }
        }

        public ObservableCollection<KassenbuchungGutschrift> BuchungGutschriften
        {
            get
            {
                if (ID > 0)
                {
                    return
                        new ObservableCollection<KassenbuchungGutschrift>(
                            StaticTables.KassenbuchungGutschrift.Collection.Where(x => x.IdGutschrift == ID)
                                .OrderBy(x => x.Position)
                                .ToList());
                }
                return new ObservableCollection<KassenbuchungGutschrift>();
            }
        }

        public ObservableCollection<KassenbuchungMwst> BuchungMwsteuern
        {
            get
            {
                if (ID > 0)
                {
                    return
                        new ObservableCollection<KassenbuchungMwst>(
                            StaticTables.KassenbuchungMwsteuern.Collection.Where(x => x.IdKassenbuchung == ID)
                                .OrderBy(x => x.Mwst)
                                .ToList());
                }
                return new ObservableCollection<KassenbuchungMwst>();
            }
        }

        public ObservableCollection<KassenbuchungZahlung> BuchungZahlungen
        {
            get
            {
                if (ID > 0)
                {
                    return
                        new ObservableCollection<KassenbuchungZahlung>(
                            StaticTables.KassenbuchungZahlungen.Collection.Where(x => x.IdKassenbuchung == ID)
                                .OrderBy(x => x.Datum)
                                .ToList());
                }
                return new ObservableCollection<KassenbuchungZahlung>();
            }
        }

        #endregion

        /// <summary>
        /// Methode, um die Collections einer Buchung neu zu aktualisieren.
        /// </summary>
        public void AktualisiereCollections()
        {
            // The getters build fresh collections, so these notifications make bound views read
            // the current StaticTables contents again.
            OnPropertyChanged("BuchungPositionen");
            OnPropertyChanged("BuchungGutschriften");
            OnPropertyChanged("BuchungMwsteuern");
            OnPropertyChanged("BuchungZahlungen");
        }

        /// <summary>
        /// Eindeutige BonID.
        /// </summary>
        public string UniqueBonId
        {
            get
            {
                // The booking-number part is added only when Buchungnummer is set, and it joins
                // the number, day, register and ID with spaces.
                string buchungsnummer = string.IsNullOrEmpty(Buchungnummer)
                    ? string.Empty
                    : $"{Buchungnummer} {IdKassentag} {IdKassenkassa} {ID}";
                // With employee 7, a date on 1 February (day of year 32), number "B12", day 3,
                // register 1 and ID 45, the result is "7-32|B12 3 1 45". Without a number it is
                // "7-32", and with neither date nor number it is "7-". The "|" separator appears
                // only when the number part is present.
                var bonid = $"{IdMitarbeiter}-{(Datum.HasValue ? Convert.ToString(Datum.Value.DayOfYear) : string.Empty)}{(string.IsNullOrEmpty(buchungsnummer) ? string.Empty : "|")}{buchungsnummer}";

                return bonid;
            }
        }

        #region Export

        /// <summary>
        ///     Liste der verfügbaren Ausdruckseigenschaften
        /// </summary>
        /// <returns></returns>
        public static List<EigAnzTyp> PropertyDisplayTypes(bool keinenullable = false)
        {
            // Seven entries, each pairing a Kassenbuchung property name with a localized caption.
            // keinenullable is passed to each entry and decides whether Datum is reported as
            // DateTime? or DateTime.
            var vl = new List<EigAnzTyp>
            {
                new EigAnzTyp("Bezeichnung", Strings.BEZEICHNUNG, keinenullable, typeof (Kassenbuchung)),
                new EigAnzTyp("BuchungsTyp", Strings.TYP, keinenullable, typeof (Kassenbuchung)),
                new EigAnzTyp("Buchungnummer", Strings.BUCHUNGSNUMMER, keinenullable, typeof (Kassenbuchung)),
                new EigAnzTyp("Datum", Strings.DATUM, keinenullable, typeof (Kassenbuchung)),
                new EigAnzTyp("MitarbeiterBezeichnung", Strings.KASSIER, keinenullable, typeof (Kassenbuchung)),
                new EigAnzTyp("SummeBrutto", Strings.SUMME, keinenullable, typeof (Kassenbuchung)),
                new EigAnzTyp("Text", Strings.TEXT, keinenullable, typeof (Kassenbuchung)),
            };
            return vl;
        }

        /// <summary>
        ///     Überreicht die verfügbaren Eigenschaften mit dem bestimmten Standardausdruck
        /// </summary>
        /// <returns></returns>
        public static List<ExportColumn> GetExportColumns(string[] ausschluss)
        {
            var ar = new List<ExportColumn>();
            // Always asks for non-nullable types. A column is enabled unless its caption (AnzName,
            // not the property name) appears in ausschluss. ausschluss must not be null, because
            // Contains on a null array throws.
            foreach (EigAnzTyp pdt in PropertyDisplayTypes(true))
            {
                ar.Add(new ExportColumn(pdt, !ausschluss.Contains(pdt.AnzName)));
            }
            return ar;
        }

        /// <summary>
        ///     Klasse für die bestimmten Ausrucksarten
        /// </summary>
        public class EigAnzTyp
        {
            /// <summary>
            /// Pairs a property name with its display caption and resolves the property's type from
            /// the given class at construction.
            /// </summary>
            public EigAnzTyp(string eigname, string anzname, bool keinenullable, Type klasse)
            {
                EigName = eigname;
                AnzName = anzname;

                Typ = TypErmitteln(klasse, eigname, keinenullable);
            }

            public string EigName { get; set; }
            public string AnzName { get; set; }
            public Type Typ { get; set; }

            private Type TypErmitteln(Type klasse, string propname, bool keinenullable)
            {
                // Looks up a public property by exact name; an unknown name leaves Typ null.
                PropertyInfo[] pinfos = klasse.GetProperties();
                var pi = pinfos.FirstOrDefault(x => x.Name == propname);
                var type = pi?.PropertyType;

                // Without keinenullable the declared type is returned as is.
                if (type == null || !keinenullable) return type;

                // With keinenullable, only DateTime? is swapped for DateTime; other nullable types
                // stay unchanged.
                if (type == Type.GetType("System.Nullable`1[[System.DateTime]]"))
                    type = Type.GetType("System.DateTime");

                return type;
            }
        }
        //Ende Export
        #endregion

        #region ICloneable Member
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region DbModelBase Member

        /// <summary>
        /// Reports false without reloading anything; RefreshAll below does the same.
        /// </summary>
        public override bool Refresh()
        {
            return false;
        }

        public override bool RefreshAll()
        {
            return false;
        }
        #endregion

    }
}
