/*
 * Holds one persisted line of a cash booking as change-notifying fields and derives its price,
 * VAT, discount and rounded display values. AktualisiereWerte packs the current inputs into a
 * Halterklasse, whose constructor does the whole calculation, either on a BackgroundWorker or
 * inline. WertRefreshUndUpdateInsert then copies the results back, raises events for the computed
 * display properties and optionally saves through DAL.KassenbuchungPosition. Cancellation state is
 * not stored on the line; it is derived from credit entries in
 * StaticTables.KassenbuchungGutschrift matched by the line's ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelleNex.Apps.Kasse;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Every setter raises its change event only when the value differs, so writing the same value
    /// again is silent.
    /// </summary>
    [Serializable]
    public class KassenbuchungPosition : DbModelBasis, ICloneable
    {
        private int _idKassenbuchung;
        private int _idProdukt;
        private string _name;
        private string _nummer;
        private string _gruppe;
        private int _position;
        /// <summary>
        /// _mwst is the applied rate, which is 0 for VAT-exempt customers; _originalMwst is the
        /// input rate Halterklasse uses to convert special and original prices.
        /// </summary>
        private decimal _mwst;
        private decimal _originalMwst;
        private decimal _originalEp;
        /// <summary>
        /// When set, this unit price overrides both KundeSpezPreis and OriginalEp in Halterklasse.
        /// </summary>
        private decimal? _manuellerEp;
        private decimal _preis;
        private decimal _menge; private decimal _summe;
        private decimal _rabatt;
        private bool _originalIstBrutto;
        private decimal?  _kundeRabattProzent;
        private decimal? _rabattInEuro;
        private decimal? _rabattInProzent;
        private decimal?  _kundeSpezPreis;
        private bool _kundeKeineMwst;
        private Product _produkt;

        /// <summary>
        /// Rounded results of the last Halterklasse run. Only the string properties read them, so
        /// they are stale until AktualisiereWerte completes.
        /// </summary>
        private decimal _preisGerundet;
        private decimal _summeGerundet;
        private decimal _rabattGerundet;

        public int IdKassenbuchung
        {
            get { return _idKassenbuchung; }
            set
            {
                if (value == _idKassenbuchung) return;
                _idKassenbuchung = value;
                OnPropertyChanged("IdKassenbuchung");
            }
        }

        public int IdProdukt
        {
            get { return _idProdukt; }
            set
            {
                if (value == _idProdukt) return;
                _idProdukt = value;
                OnPropertyChanged("IdProdukt");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Full cancellation takes precedence over partial; the suffix is appended to the raw name.
        /// </summary>
        public string NameStorno
        {
            get
            {
                if (PositionStorniert) return _name + @" (Storniert)";
                return ZumTeilStorniert ? _name + @" (Teilstorno)" : _name;
            }
        }

        public string Nummer
        {
            get { return _nummer; }
            set
            {
                if (value == _nummer) return;
                _nummer = value;
                OnPropertyChanged("Nummer");
            }
        }

        public string Gruppe
        {
            get { return _gruppe; }
            set
            {
                if (value == _gruppe) return;
                _gruppe = value;
                OnPropertyChanged("Gruppe");
            }
        }

        public int Position
        {
            get { return _position; }
            set
            {
                if (value == _position) return;
                _position = value;
                OnPropertyChanged("Position");
            }
        }

        public decimal Mwst
        {
            get { return _mwst; }
            set
            {
                if (value == _mwst) return;
                _mwst = value;
                OnPropertyChanged("Mwst");
            }
        }

        public decimal OriginalMwst
        {
            get { return _originalMwst; }
            set
            {
                if (value == _originalMwst) return;
                _originalMwst = value;
                OnPropertyChanged("OriginalMwst");
            }
        }


        public decimal OriginalEp
        {
            get { return _originalEp; }
            set
            {
                if (value == _originalEp) return;
                _originalEp = value;
                OnPropertyChanged("OriginalEp");
            }
        }


        public decimal? ManuellerEp
        {
            get { return _manuellerEp; }
            set
            {
                if (Equals(value, _manuellerEp)) return;
                _manuellerEp = value;
                OnPropertyChanged("ManuellerEp");
            }
        }

        

        public decimal Preis
        {
            get { return _preis; }
            set
            {
                if (value == _preis) return;
                _preis = value;
                OnPropertyChanged("Preis");
            }
        }

        public decimal Menge
        {
            get { return _menge; }
            set
            {
                if (value == _menge) return;
                _menge = value;
                OnPropertyChanged("Menge");
            }
        }

        public decimal Summe
        {
            get { return _summe; }
            set
            {
                if (value == _summe) return;
                _summe = value;
                OnPropertyChanged("Summe");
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

        public bool OriginalIstBrutto
        {
            get { return _originalIstBrutto; }
            set
            {
                if (value.Equals(_originalIstBrutto)) return;
                _originalIstBrutto = value;
                OnPropertyChanged("OriginalIstBrutto");
            }
        }

        public decimal? KundeRabattProzent
        {
            get { return _kundeRabattProzent; }
            set
            {
                if (Equals(value, _kundeRabattProzent)) return;
                _kundeRabattProzent = value;
                OnPropertyChanged("KundeRabattProzent");
            }
        }

        public decimal? RabattInEuro
        {
            get { return _rabattInEuro; }
            set
            {
                if (Equals(value, _rabattInEuro)) return;
                _rabattInEuro = value;
                OnPropertyChanged("RabattInEuro");
            }
        }

        public decimal? RabattInProzent
        {
            get { return _rabattInProzent; }
            set
            {
                if (Equals(value, _rabattInProzent)) return;
                _rabattInProzent = value;
                OnPropertyChanged("RabattInProzent");
            }
        }

        public decimal? KundeSpezPreis
        {
            get { return _kundeSpezPreis; }
            set
            {
                if (Equals(value, _kundeSpezPreis)) return;
                _kundeSpezPreis = value;
                OnPropertyChanged("KundeSpezPreis");
            }
        }

        public bool KundeKeineMwst
        {
            get { return _kundeKeineMwst; }
            set
            {
                if (value.Equals(_kundeKeineMwst)) return;
                _kundeKeineMwst = value;
                OnPropertyChanged("KundeKeineMwst");
            }
        }

        /// <summary>
        /// A lifted comparison, so a null special price counts as not specific, as does zero or a
        /// negative value.
        /// </summary>
        public bool IstSpezifischerPreis
        {
            get { return KundeSpezPreis > 0; }
        }

        /// <summary>
        /// Scans the static table afresh and returns a new list on each access; the storno
        /// properties below call it up to twice each.
        /// </summary>
        public IEnumerable<KassenbuchungGutschrift> Gutschrift
        {
            get
            {
                return new List<KassenbuchungGutschrift>(
                    StaticTables.KassenbuchungGutschrift.Collection.Where(x => x.IdKassenbuchungPosition == ID).ToList());
            }

        }
        
        /// <summary>
        /// Fully cancelled when the credited quantities add up exactly to Menge. For example,
        /// credits of 1 and 2 against Menge 3 qualify, while a total of 2 makes the line
        /// ZumTeilStorniert instead. Without any credit, both properties are false.
        /// </summary>
        public bool PositionStorniert
        {
            get { return Gutschrift.Any() && Gutschrift.Sum(x => x.Menge) == Menge; }
        }

        public bool ZumTeilStorniert
        {
            get { return Gutschrift.Any() && Gutschrift.Sum(x => x.Menge) != Menge; }
            
         }

        public string Einheit
        {
            get { return Produkt == null ? string.Empty : Produkt.Unit; }
        }

        /// <summary>
        /// Caches the first successful lookup. A null result is not cached, and a cached product is
        /// kept if IdProdukt changes later.
        /// </summary>
        public Product Produkt
        {
            get
            {
                return
                    _produkt ??
                    (_produkt =
                        StaticTables.Products.Collection.FirstOrDefault(
                            x => x.ID == IdProdukt));
            }
        }

        public string PreisString
        {
            get { return KasseString.GetString(_preisGerundet, false); }
        }

        public string SummeString
        {
            get { return $@"Summe: {KasseString.GetString(_summeGerundet, false)}"; }
        }

        /// <summary>
        /// Shows the line total when more than one unit is sold or a discount applies.
        /// </summary>
        public bool SummeSichtbar
        {
            get { return Menge > 1 || RabattSichtbar; }
        }

        /// <summary>
        /// The label reads "Kundenrabatt" only when neither a line euro nor a line percent discount
        /// is set. This matches Halterklasse falling back to the customer percentage in that case.
        /// </summary>
        public string RabattString
        {
            get
            {
                var s = RabattInEuro == null && RabattInProzent == null ? "Kundenrabatt: -{0}" : "Rabatt: -{0}";
                return string.Format(s, KasseString.GetString(_rabattGerundet, false));
            }
        }

        public bool RabattSichtbar
        {
            get { return Rabatt > 0; }
        }

        /// <summary>
        /// With mitbgw the method returns before any value is updated. Results arrive in
        /// RunWorkerCompleted, which BackgroundWorker raises through the synchronization context
        /// captured by RunWorkerAsync. Under a UI context, the write-back and events therefore run
        /// on the UI thread.
        /// </summary>
        public void AktualisiereWerte(bool mitupdateinsert, bool mitbgw = true)
        {
            if (mitbgw)
            {
                var bgw = new System.ComponentModel.BackgroundWorker();
                Halterklasse halter = null;
                bgw.DoWork+= (s,a) =>
                {
                    // Runs on a pool thread and reads the line's input properties there, so
                    // changes made before DoWork starts are included.
                    halter = new Halterklasse(KundeKeineMwst,
                        OriginalMwst, ManuellerEp, KundeSpezPreis, OriginalIstBrutto,
                        OriginalEp, Menge, RabattInEuro, RabattInProzent, KundeRabattProzent);
                };
                bgw.RunWorkerCompleted += (s,a) =>
                {
                    WertRefreshUndUpdateInsert(halter, mitupdateinsert);
                };
                bgw.RunWorkerAsync();
            }
            else
            {
                Halterklasse halter = new Halterklasse(KundeKeineMwst,
                        OriginalMwst, ManuellerEp, KundeSpezPreis, OriginalIstBrutto,
                        OriginalEp, Menge, RabattInEuro, RabattInProzent, KundeRabattProzent);
                WertRefreshUndUpdateInsert(halter, mitupdateinsert);
            }
            
        }

        

        /// <summary>
        /// Rounded fields are stored before any event below, so the string properties return the
        /// new values when listeners re-read them.
        /// </summary>
        private void WertRefreshUndUpdateInsert(Halterklasse halter, bool mitupdateinsert)
        {
            _preisGerundet = halter.BruttoGerundet;
            _summeGerundet = halter.SummeGerundet;
            _rabattGerundet = halter.RabattGerundet;

            Mwst = halter.Mwst;
            Preis = halter.Brutto;
            Summe = halter.Summe;
            Rabatt = halter.Rabatt;

            OnPropertyChanged("IstSpezifischerPreis");

            OnPropertyChanged("PreisString");
            OnPropertyChanged("SummeString");
            OnPropertyChanged("SummeSichtbar");
            OnPropertyChanged("RabattString");
            OnPropertyChanged("RabattSichtbar");
            // Re-raised because RabatteSetzen clears the opposite discount field without an event.
            OnPropertyChanged("RabattInEuro");
            OnPropertyChanged("RabattInProzent");

            // With mitupdateinsert false only memory and bindings are refreshed; nothing is saved.
            if (!mitupdateinsert) return;
            DAL.KassenbuchungPosition.UpdateInsert(this);
        }

        /// <summary>
        /// Sets either the euro or the percent line discount and clears the other; totals change
        /// only after the next AktualisiereWerte. Setting the current value again raises no event.
        /// </summary>
        public void RabatteSetzen(bool euro, decimal rabatt)
        {
            if (euro)
            {
                _rabattInProzent = null;
                RabattInEuro = rabatt;
            }
            else
            {
                _rabattInEuro = null;
                RabattInProzent = rabatt;
            }
        }

        /// <summary>
        /// Does the whole calculation in its constructor: pick a unit price, derive net and gross,
        /// apply quantity and discount, then round. Decimal places come from the shared settings
        /// instance.
        /// </summary>
        public class Halterklasse
        {
            public decimal Mwst { get; private set; }
            private decimal Netto { get; set; }
            public decimal Brutto { get; private set; }

            public decimal BruttoGerundet { get; private set; }
            public decimal Summe { get; private set; }
            public decimal SummeGerundet { get; private set; }
            public decimal Rabatt { get; private set; }
           
            public decimal RabattGerundet { get; private set; }

            private decimal Menge { get; set; }

            public Halterklasse(bool kkmwst, decimal orimwst, decimal? manep, decimal? kpreis, bool oribrt,
                decimal oriep, decimal menge, decimal? rabine, decimal? rabinp, decimal? krab)
            {
                // A VAT-exempt customer gets an applied rate of 0, but special and original prices
                // are still converted with orimwst.
                Mwst = kkmwst ? 0 : orimwst;

                // Price precedence is the manual unit price, then the customer special price, then
                // the original unit price. A manual price is taken as gross at the applied rate.
                // For example, manep 120 at Mwst 20 gives Netto 100; with kkmwst, Mwst is 0, so
                // Netto is 120.
                if (manep != null)
                {
                    Netto = (decimal)(manep / (1 + (Mwst / 100)));
                    Brutto = (decimal)manep;
                }
                else if (kpreis != null)
                {
                    // oribrt says whether the stored price includes VAT. At 20 %, a gross 60 gives
                    // Netto 50, while a net 50 gives Brutto 60.
                    if (oribrt)
                    {
                        Netto = (decimal)(kpreis / (1 + (orimwst / 100)));
                        Brutto = (decimal)kpreis;
                    }
                    else
                    {
                        Netto = (decimal)kpreis;
                        Brutto = (decimal)kpreis * (1 + (orimwst / 100));
                    }
                }
                else
                {
                    if (oribrt)
                    {
                        Netto = oriep / (1 + (orimwst / 100));
                        Brutto = oriep;
                    }
                    else
                    {
                        Netto = oriep;
                        Brutto = oriep * (1 + (orimwst / 100));
                    }
                }
                // Exempt customers pay the net amount. For example, a net OriginalEp of 100 at 20
                // % gives Brutto 120, which is reset here to 100.
                if (kkmwst) Brutto = Netto;

                Menge = menge;

                Summe = Brutto * Menge;
                //Rabatt berechnen

                if (rabine != null || rabinp != null)
                {
                    // A line euro discount wins over a line percentage; a percentage is taken of
                    // the quantity total, so Summe 240 at 10 gives Rabatt 24.
                    if (rabine != null) Rabatt = (decimal)rabine;
                    else Rabatt = (Summe / 100) * (decimal)rabinp;
                }
                else if (krab != null)
                {
                    // The customer percentage applies only when no line discount is set.
                    Rabatt = (Summe / 100) * (decimal)krab;
                }
                else
                {
                    Rabatt = 0;
                }

                // No bound is applied, so a discount larger than the total yields a negative
                // Summe.
                Summe = Summe - Rabatt;

                // Rounds to the configured number of decimals with halves away from zero; for
                // example, 1.005 becomes 1.01 at two places.
                BruttoGerundet = Math.Round(Brutto, Einstellungen.Settings.Instance.Nachkommapositionen, MidpointRounding.AwayFromZero);
                SummeGerundet = Math.Round(Summe, Einstellungen.Settings.Instance.Nachkommapositionen, MidpointRounding.AwayFromZero);
                RabattGerundet = Math.Round(Rabatt, Einstellungen.Settings.Instance.Nachkommapositionen, MidpointRounding.AwayFromZero);

                // Pushes the rounding difference into RabattGerundet so that BruttoGerundet *
                // Menge - RabattGerundet equals SummeGerundet. At two places, Brutto 1.005 and
                // Menge 3 with no discount give BruttoGerundet 1.01, SummeGerundet 3.02 and a diff
                // of 0.01. The displayed discount is then 0.01, while Rabatt stays 0.
                var diff = (BruttoGerundet*Menge) - RabattGerundet - SummeGerundet;
                RabattGerundet = RabattGerundet + diff;
            }
        }

        /// <summary>
        /// A shallow copy: the clone keeps the same ID and shares the cached Produkt and other
        /// reference-typed state.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Reloading this entity on its own is not supported; both refresh methods throw
        /// NotSupportedException.
        /// </summary>
        public override bool Refresh()
        {
            throw new NotSupportedException();
        }

        public override bool RefreshAll()
        {
            throw new NotSupportedException();
        }

    }
}
