/*
 * Drives the cash register's popup in two modes: a number pad for payments, receipt discounts and
 * a target total, or a form for editing one position. Each call to one of the two UcCtrlPopup
 * overloads sets Ansicht, fills the heading and inputs, and only then sets PopupErgebnis to null,
 * which marks the popup as open. The buttons edit Eingabe or the Pos* fields, and OK, Exakt or
 * Abbrechen sets PopupErgebnis to true or false. The caller must wait for that before reading
 * ZahlungZahl, IstExakt, PopupPosition, Menge and the Wert* properties, which are only filled on
 * OK. In position mode the _alt* snapshot taken on opening decides which fields are written back
 * and supplies the old values for the journal entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Controls
{
    /// <summary>
    /// Popup der Kasse: Ziffernblock (Zahlung bar/Gutschein, Rabatt in Währung/Prozent, Zielsumme) oder
    /// Bearbeiten einer Position. Die Kasse wartet in einem Hintergrundfaden, bis <see cref="PopupErgebnis"/>
    /// nicht mehr null ist (OK = true, Abbrechen = false), und liest dann die Werte.
    /// </summary>
    public partial class UserControlPopup : UserControl, INotifyPropertyChanged
    {
        #region Felder

        private PopupAnsicht _ansicht;
        private string _ueberschrift;
        private string _eingabe;
        private decimal? _betrag;
        /// <summary>
        /// Starts as false rather than null, so before the first UcCtrlPopup call the popup already
        /// counts as closed and cancelled.
        /// </summary>
        private bool? _popupErgebnis = false;

        /// <summary>
        /// Values bound to the position form; PositionUebernehmen compares them with the _alt*
        /// snapshot below.
        /// </summary>
        private string _posName;
        private decimal _posMenge;
        private decimal _posPreis;
        private decimal _posMwst;
        private decimal? _posRabattEuro;
        private decimal? _posRabattProzent;

        /// <summary>
        /// Values of the position when the popup opened, used as the baseline for change detection
        /// and as the old values in the journal Wert objects.
        /// </summary>
        private string _altName;
        private decimal _altMenge;
        private decimal _altPreis;
        private decimal _altMwst;
        private decimal? _altRabattEuro;
        private decimal? _altRabattProzent;
        /// <summary>
        /// Passed to every Wert, so that ToString for a new position prints only the new value.
        /// </summary>
        private bool _positionIstNeu;

        #endregion

        #region Konstruktor

        public UserControlPopup()
        {
            InitializeComponent();
            // The XAML binds directly to this control's own properties.
            DataContext = this;
        }

        #endregion

        #region Aufruf

        /// <summary>
        /// Öffnet den Ziffernblock für Zahlung, Rabatt oder Zielsumme.
        /// </summary>
        /// <param name="ansicht">ZahlungBar, ZahlungGutschein, RabattEuro, RabattProzent oder RabattZiel</param>
        /// <param name="betrag">bei Zahlungen der offene Betrag, bei Rabatten der bisherige Rabatt</param>
        public void UcCtrlPopup(PopupAnsicht ansicht, decimal? betrag)
        {
            // Must be set first: its setter raises the visibility notifications, and the Eingabe
            // line below reads ZahlungSichtbar, which depends on it.
            Ansicht = ansicht;
            // Reset so that an Exakt from an earlier payment does not carry over into this one.
            IstExakt = false;
            _betrag = betrag;
            switch (ansicht)
            {
                case PopupAnsicht.ZahlungBar:
                    Ueberschrift = "Barzahlung: erhaltener Betrag";
                    break;
                case PopupAnsicht.ZahlungGutschein:
                    Ueberschrift = "Zahlung mit Gutschein: Betrag";
                    break;
                case PopupAnsicht.RabattEuro:
                    Ueberschrift = "Rabatt auf den Beleg in " + Einstellungen.Settings.Instance.Waehrung;
                    break;
                case PopupAnsicht.RabattProzent:
                    Ueberschrift = "Rabatt auf den Beleg in %";
                    break;
                case PopupAnsicht.RabattZiel:
                    Ueberschrift = "Zielsumme des Belegs";
                    break;
                default:
                    Ueberschrift = string.Empty;
                    break;
            }
            // Payments start with an empty pad, while discounts show the previous value with at
            // most two decimals. For example, 12.50 becomes "12,5" under a German culture, and
            // null becomes empty. The Eingabe setter also refreshes RueckgeldText.
            Eingabe = ZahlungSichtbar || betrag == null ? string.Empty : betrag.Value.ToString("0.##", CultureInfo.CurrentCulture);
            // _betrag is a plain field without notification, so the bound BetragText has to be
            // refreshed by hand.
            OnPropertyChanged("BetragText");
            // Set last, so that the popup only counts as open once every field has been prepared.
            PopupErgebnis = null;
        }

        /// <summary>
        /// Öffnet das Bearbeiten einer Position; ohne Position (null) wird eine neue freie Position angelegt.
        /// </summary>
        public void UcCtrlPopup(KassenbuchungPositionExtended posext)
        {
            Ansicht = posext == null ? PopupAnsicht.PositionNeu : PopupAnsicht.PositionEdit;
            IstExakt = false;
            // Edits go to the result of Clone rather than to posext itself. Without a position, a
            // free product is built with ID 0, an empty name, the default VAT, a gross price of 0
            // and quantity 1.
            PopupPosition = posext != null
                ? (KassenbuchungPositionExtended)posext.Clone()
                : new KassenbuchungPositionExtended(new Product
                {
                    ID = 0,
                    Name = string.Empty,
                    VAT = Einstellungen.Settings.Instance.StandardMehrwertsteuer,
                    IsBrutto = true,
                    SalesPrice = 0,
                    Category = string.Empty,
                    CodeNr = new NumberString(string.Empty)
                }, 1);
            // A position counts as new when its ID is below 1, for example 0.
            _positionIstNeu = PopupPosition.ID < 1;
            Ueberschrift = posext == null ? "Neue Position" : "Position bearbeiten";

            // Null names become empty here, so that an unchanged name compares equal in the
            // journal Wert.
            _altName = PopupPosition.Name ?? string.Empty;
            _altMenge = PopupPosition.Menge;
            _altPreis = PopupPosition.Preis;
            _altMwst = PopupPosition.Mwst;
            _altRabattEuro = PopupPosition.RabattInEuro;
            _altRabattProzent = PopupPosition.RabattInProzent;

            PosName = _altName;
            PosMenge = _altMenge;
            PosPreis = _altPreis;
            PosMwst = _altMwst;
            PosRabattEuro = _altRabattEuro;
            PosRabattProzent = _altRabattProzent;
            // MwstSaetze depends on Ansicht, but the Ansicht setter does not raise it, so it is
            // raised here.
            OnPropertyChanged("MwstSaetze");
            PopupErgebnis = null;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// null, solange das Popup offen ist; true nach OK, false nach Abbrechen.
        /// </summary>
        public bool? PopupErgebnis
        {
            get { return _popupErgebnis; }
            private set
            {
                _popupErgebnis = value;
                OnPropertyChanged("PopupErgebnis");
            }
        }

        public PopupAnsicht Ansicht
        {
            get { return _ansicht; }
            private set
            {
                _ansicht = value;
                OnPropertyChanged("Ansicht");
                OnPropertyChanged("ZiffernblockSichtbar");
                OnPropertyChanged("ZahlungSichtbar");
                OnPropertyChanged("PositionSichtbar");
            }
        }

        public bool ZahlungSichtbar
        {
            get { return Ansicht == PopupAnsicht.ZahlungBar || Ansicht == PopupAnsicht.ZahlungGutschein; }
        }

        /// <summary>
        /// Is the plain negation of PositionSichtbar, so every view other than the two position
        /// views, including the default, shows the number pad.
        /// </summary>
        public bool ZiffernblockSichtbar
        {
            get { return !PositionSichtbar; }
        }

        public bool PositionSichtbar
        {
            get { return Ansicht == PopupAnsicht.PositionNeu || Ansicht == PopupAnsicht.PositionEdit; }
        }

        public string Ueberschrift
        {
            get { return _ueberschrift; }
            private set
            {
                _ueberschrift = value;
                OnPropertyChanged("Ueberschrift");
            }
        }

        /// <summary>
        /// The current culture's decimal separator. It is used as the label of the comma key, and
        /// ZifferClick compares against it.
        /// </summary>
        public string Komma
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Text im Ziffernblock.
        /// </summary>
        public string Eingabe
        {
            get { return _eingabe; }
            set
            {
                _eingabe = value;
                OnPropertyChanged("Eingabe");
                OnPropertyChanged("RueckgeldText");
            }
        }

        public string BetragText
        {
            // {0:c} formats the amount in the current culture's currency format.
            get { return _betrag == null ? string.Empty : string.Format("Offener Betrag: {0:c}", _betrag.Value); }
        }

        public string RueckgeldText
        {
            get
            {
                var zahl = ZiffernblockZahl;
                // Change is shown only for cash payments with a known open amount and a parsed
                // entry above it. For example, with 17.30 open, an entry of 20 shows 2.70, while
                // exactly 17.30 shows nothing.
                if (Ansicht != PopupAnsicht.ZahlungBar || _betrag == null || zahl == null || zahl <= _betrag) return string.Empty;
                return string.Format("Rückgeld: {0:c}", zahl.Value - _betrag.Value);
            }
        }

        /// <summary>
        /// Die im Ziffernblock eingegebene Zahl (null, wenn leer oder keine Zahl).
        /// </summary>
        public decimal? ZiffernblockZahl
        {
            get
            {
                decimal zahl;
                // Parses with the current culture and NumberStyles.Number, so group separators and
                // a leading sign are accepted. An empty, null or non-numeric entry yields null.
                return decimal.TryParse(_eingabe, NumberStyles.Number, CultureInfo.CurrentCulture, out zahl) ? zahl : (decimal?)null;
            }
        }

        /// <summary>
        /// Erhaltener Betrag einer Zahlung (nur in den Zahlungsansichten).
        /// </summary>
        public decimal? ZahlungZahl
        {
            // Null outside the two payment views, so a number typed as a discount is never read as
            // a payment.
            get { return ZahlungSichtbar ? ZiffernblockZahl : null; }
        }

        /// <summary>
        /// Der offene Betrag wurde genau bezahlt (Knopf Exakt).
        /// </summary>
        public bool IstExakt { get; private set; }

        /// <summary>
        /// Die bearbeitete Position (nach OK mit den neuen Werten).
        /// </summary>
        public KassenbuchungPositionExtended PopupPosition { get; private set; }

        /// <summary>
        /// Menge der bearbeiteten Position nach OK.
        /// </summary>
        public decimal Menge { get; private set; }

        public List<decimal> MwstSaetze
        {
            // Outside the position views the list is empty, and a new empty list is built on every
            // read.
            get { return PositionSichtbar ? Einstellungen.Settings.Instance.MwstSaetze : new List<decimal>(); }
        }

        public string PosName
        {
            get { return _posName; }
            set { _posName = value; OnPropertyChanged("PosName"); }
        }

        public decimal PosMenge
        {
            get { return _posMenge; }
            set { _posMenge = value; OnPropertyChanged("PosMenge"); }
        }

        public decimal PosPreis
        {
            get { return _posPreis; }
            set { _posPreis = value; OnPropertyChanged("PosPreis"); }
        }

        public decimal PosMwst
        {
            get { return _posMwst; }
            set { _posMwst = value; OnPropertyChanged("PosMwst"); }
        }

        public decimal? PosRabattEuro
        {
            get { return _posRabattEuro; }
            set { _posRabattEuro = value; OnPropertyChanged("PosRabattEuro"); }
        }

        public decimal? PosRabattProzent
        {
            get { return _posRabattProzent; }
            set { _posRabattProzent = value; OnPropertyChanged("PosRabattProzent"); }
        }

        #region Werte für das Journal

        public Wert WertMenge { get; private set; }
        public Wert WertText { get; private set; }
        public Wert WertPreis { get; private set; }
        public Wert WertMwst { get; private set; }
        public Wert WertRbW { get; private set; }
        public Wert WertRbP { get; private set; }

        #endregion

        #endregion

        #region Knöpfe

        private void ZifferClick(object sender, RoutedEventArgs e)
        {
            // The button's content is taken as the characters to append, for example a digit or
            // the decimal separator.
            var zeichen = Convert.ToString(((Button)sender).Content);
            // A second decimal separator is ignored: "12,5" stays "12,5" when the comma key is
            // pressed again.
            if (zeichen == Komma && (Eingabe ?? string.Empty).Contains(Komma)) return;
            Eingabe = (Eingabe ?? string.Empty) + zeichen;
        }

        private void LoeschenClick(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(Eingabe)) return;
            // Removes the last character. On an empty entry the key does nothing.
            Eingabe = Eingabe.Substring(0, Eingabe.Length - 1);
        }

        private void LeerenClick(object sender, RoutedEventArgs e)
        {
            Eingabe = string.Empty;
        }

        private void ExaktClick(object sender, RoutedEventArgs e)
        {
            // Closes at once without checking the entry. The caller reads IstExakt instead of
            // ZahlungZahl, which may be null here.
            IstExakt = true;
            PopupErgebnis = true;
        }

        private void MengePlusClick(object sender, RoutedEventArgs e)
        {
            PosMenge++;
        }

        private void MengeMinusClick(object sender, RoutedEventArgs e)
        {
            // Only steps down from 1 or more, so this button never makes the quantity negative. A
            // quantity of 0.5, for example, stays 0.5.
            if (PosMenge >= 1) PosMenge--;
        }

        private void EntfernenClick(object sender, RoutedEventArgs e)
        {
            // Removing sets the quantity to 0 and then goes through the normal OK path, so the
            // position is written back with quantity 0 and reported as confirmed.
            PosMenge = 0;
            OkClick(sender, e);
        }

        /// <summary>
        /// In the payment views, OK is ignored while the entry is empty, unparsable, zero or
        /// negative, and the popup stays open.
        /// </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Zahlung nur mit einem Betrag
            if (ZahlungSichtbar && (ZiffernblockZahl == null || ZiffernblockZahl <= 0)) return;
            // The position is written back before PopupErgebnis changes, so the waiting caller
            // finds PopupPosition, Menge and the Wert* values already filled.
            if (PositionSichtbar) PositionUebernehmen();
            PopupErgebnis = true;
        }

        private void AbbrechenClick(object sender, RoutedEventArgs e)
        {
            PopupErgebnis = false;
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Schreibt die Eingaben in die Position, rechnet sie neu und hält alte und neue Werte für das Journal fest.
        /// </summary>
        private void PositionUebernehmen()
        {
            var position = PopupPosition;
            var name = PosName ?? string.Empty;
            // A negative quantity is clamped to 0.
            var menge = PosMenge < 0 ? 0 : PosMenge;

            position.Name = name;
            position.Menge = menge;
            // Price and VAT are written only when they changed, so an untouched position keeps the
            // values its own calculation produced.
            if (PosPreis != _altPreis) position.ManuellerEp = PosPreis;
            if (PosMwst != _altMwst) position.OriginalMwst = PosMwst;
            // A positive currency discount takes precedence over a percentage. For example, 2 and
            // 10 % together call RabatteSetzen(true, 2). If neither is positive, both discounts
            // are cleared.
            if (PosRabattEuro != _altRabattEuro || PosRabattProzent != _altRabattProzent)
            {
                if (PosRabattEuro.HasValue && PosRabattEuro.Value > 0)
                {
                    position.RabatteSetzen(true, PosRabattEuro.Value);
                }
                else if (PosRabattProzent.HasValue && PosRabattProzent.Value > 0)
                {
                    position.RabatteSetzen(false, PosRabattProzent.Value);
                }
                else
                {
                    position.RabattInEuro = null;
                    position.RabattInProzent = null;
                }
            }
            // Recalculates after all inputs are written. The new price, VAT and discount values in
            // the Wert objects below are read from the position afterwards, so they show the
            // recalculated result rather than the raw input.
            position.AktualisiereWerte(false, false);
            Menge = menge;

            // Each Wert pairs the opening value with the applied one. The format string controls
            // how both are shown in the journal, for example {0:c} for amounts.
            WertMenge = new Wert("Menge", _altMenge, menge, "{0:0.###}", _positionIstNeu);
            WertText = new Wert("Name", _altName, name, "{0}", _positionIstNeu);
            WertPreis = new Wert("Preis", _altPreis, position.Preis, "{0:c}", _positionIstNeu);
            WertMwst = new Wert("MwSt", _altMwst, position.Mwst, "{0} %", _positionIstNeu);
            WertRbW = new Wert("Rabatt", _altRabattEuro, position.RabattInEuro, "{0:c}", _positionIstNeu);
            WertRbP = new Wert("Rabatt %", _altRabattProzent, position.RabattInProzent, "{0} %", _positionIstNeu);
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Wert

        /// <summary>
        /// Alter und neuer Wert eines Feldes der Position, für den Journaleintrag.
        /// </summary>
        public class Wert : ICloneable
        {
            public Wert(string bezeichnung, object alt, object neu, string format, bool istneu)
            {
                Bezeichnung = bezeichnung;
                Alt = alt;
                Neu = neu;
                Format = format;
                IstNeu = istneu;
            }

            public string Bezeichnung { get; private set; }
            public object Alt { get; private set; }
            public object Neu { get; private set; }
            private string Format { get; set; }

            /// <summary>
            /// Die Position ist neu (noch nicht gespeichert).
            /// </summary>
            public bool IstNeu { get; private set; }

            /// <summary>
            /// Der Wert wurde geändert.
            /// </summary>
            public bool Bearbeitet
            {
                // Compares by value through object.Equals, so two boxed decimals with the same
                // value, or two nulls, count as unchanged.
                get { return !Equals(Alt, Neu); }
            }

            public override string ToString()
            {
                // A null value prints as "-". A new position prints as "Menge: 2", while an
                // existing one prints as "Menge: 1 -> 2".
                var neu = Neu == null ? "-" : string.Format(Format, Neu);
                if (IstNeu) return string.Format("{0}: {1}", Bezeichnung, neu);
                var alt = Alt == null ? "-" : string.Format(Format, Alt);
                return string.Format("{0}: {1} -> {2}", Bezeichnung, alt, neu);
            }

            public object Clone()
            {
                // A shallow copy: the copy shares the same Alt and Neu objects.
                return MemberwiseClone();
            }
        }

        #endregion
    }
}
