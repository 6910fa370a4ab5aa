/*
 * Models a discount term: a percentage taken off an invoice amount when it is paid within a number
 * of days, plus an active flag. Each of the three values has a private baseline, set by the value
 * and copy constructors, and Bearbeitet compares against these baselines to tell whether a value
 * was edited. AlsText gives a short label, and ToString(decimal, DateTime?, string) fills the
 * placeholders in an invoice text template with the percentage, days, amounts, currency and due
 * date. Refresh reloads in place from DAL.Skonto, and RefreshAll reloads the StaticTables.Skonto
 * collection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using WelleNex.Annotations;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;

namespace WelleNex.DbModel.TableDescription
{
    public class Skonto : DbModelBase
    {
        private bool _aktiv;
        private decimal _prozent;
        /// <summary>
        /// When true, Bearbeitet reports an edit even if all three values equal their baselines.
        /// Because this is a plain field, changing it raises no PropertyChanged.
        /// </summary>
        public bool Ruecksetzen;
        private int _tage;

        public Skonto()
        {
            _aktiv = false;
            _prozent = 5;
            _tage = 10;
        }

        /// <summary>
        /// Sets each value and its baseline together, so the new object reports Bearbeitet as false
        /// while Ruecksetzen is false. It does not chain to the default constructor.
        /// </summary>
        public Skonto(int id, bool aktiv, int tage, decimal prozent)
        {
            ID = id;
            Prozent = ProzentAlt = prozent;
            Tage = TageAlt = tage;
            Aktiv = AktivAlt = aktiv;
        }

        /// <summary>
        /// Starts from the defaults of 5 percent, 10 days and inactive, then copies the source's
        /// current values into both value and baseline; a null source leaves the defaults. With
        /// withSameId false, ID keeps its default.
        /// </summary>
        public Skonto(Skonto skonto, bool withSameId)
            : this()
        {
            if (skonto == null) return;

            if (withSameId)
            {
                ID = skonto.ID;
            }

            Aktiv = AktivAlt = skonto._aktiv;
            Prozent = ProzentAlt = skonto._prozent;
            Tage = TageAlt = skonto._tage;
        }

        private int TageAlt { get; set; }

        public int Tage
        {
            get { return _tage; }
            set
            {
                if (value == _tage) return;
                _tage = value;
                OnPropertyChanged("Tage");
                // Tage feeds both Bearbeitet and AlsText, so both are notified; Aktiv's setter
                // notifies only Bearbeitet because AlsText does not read it.
                OnPropertyChanged("Bearbeitet");
                OnPropertyChanged("AlsText");
            }
        }

        private bool AktivAlt { get; set; }

        public bool Aktiv
        {
            get { return _aktiv; }
            set
            {
                if (value.Equals(_aktiv)) return;
                _aktiv = value;
                OnPropertyChanged("Aktiv");
                OnPropertyChanged("Bearbeitet");
            }
        }

        private decimal ProzentAlt { get; set; }

        public decimal Prozent
        {
            get { return _prozent; }
            set
            {
                if (value == _prozent) return;
                _prozent = value;
                OnPropertyChanged("Prozent");
                OnPropertyChanged("Bearbeitet");
                OnPropertyChanged("AlsText");
            }
        }

        public bool Bearbeitet
        {
            get
            {
                // True as soon as any value differs from its baseline. For example, with a
                // baseline of 5 percent, setting Prozent to 3 gives true, and setting it back to 5
                // makes the getter return Ruecksetzen again.
                if (ProzentAlt.Equals(Prozent))
                {
                    if (AktivAlt.Equals(Aktiv))
                    {
                        if (TageAlt.Equals(Tage))
                        {
                            return Ruecksetzen;
                        }
                    }
                }
                return true;
            }
        }

        [NotifyPropertyChangedInvocator]
        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        public override bool Refresh()
        {
            var other = DAL.Skonto.GetOne(ID);
            if (other != null)
            {
                // GetProperties returns only public members, so the private baselines are not
                // refreshed, and Bearbeitet compares the reloaded values against the earlier
                // baselines.
                var propertyInfos = other.GetType().GetProperties().Where(
                    x => x.CanRead && x.CanWrite && DAL.DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var propertyInfo in propertyInfos)
                    propertyInfo.SetValue(this, propertyInfo.GetValue(other));
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            return StaticTables.Skonto.Refresh(RefreshArt.Standard);
        }

        public string AlsText
        {
            get
            {
                // Example: Prozent 5 and Tage 10 give 5 formatted with two decimals, then
                // SKONTO_TEXT, one space, 10, a space and TAGEN. Above 10 percent a second space
                // is used, and exactly one day uses TAGE followed by two trailing spaces.
                return string.Concat(Prozent.ToString("F2"),
                                      Strings.SKONTO_TEXT,
                                      Prozent > 10 ? "  " : " ",
                                      Tage,
                                      " ",
                                      Tage == 1 ? Strings.TAGE : Strings.TAGEN,
                                      Tage == 1 ? "  " : string.Empty);
            }
        }

        /// <summary>
        /// Gibt eine Formatierte Zeichenkette für die Rechnung zurück
        /// </summary>
        /// <param name="value"> Rechnungs Gesambetrag ohne USt.</param>
        /// <param name="datum"> Rechnungs Datum</param>
        /// <param name="format"> text vom Dokument flex..</param>
        /// <returns>Fertige Zeichenkette</returns>
        public string ToString(decimal value, DateTime? datum, string format)
        {
            // A null date falls back to today with no time part, so the due date becomes today
            // plus Tage.
            var rechnungsdatum = datum ?? DateTime.Now.Date;

            // Example: value 200, Prozent 3 and Tage 14 give a saving of 6.00 and a reduced amount
            // of 194.00 in the current culture's number format. The date placeholder becomes the
            // invoice date plus 14 days in short date format. A null format throws on the first
            // Replace.
            return format.Replace(Strings.PLATZHALTER_SKONTO, Prozent.ToString("N2", CultureInfo.CurrentCulture)).
               Replace(Strings.PLATZHALTER_TAGE, Convert.ToString(Tage)).
               Replace(Strings.PLATZHALTER_BRUTTO_BETRAG, value.ToString("N2", CultureInfo.CurrentCulture)).
               Replace(Strings.PLATZHALTER_ERSPARNIS, ((Prozent / 100) * value).ToString("N2", CultureInfo.CurrentCulture)).
               Replace(Strings.PLATZHALTER_REDUZIERTER_BETRAG, (value * (1 - (Prozent / 100))).ToString("N2", CultureInfo.CurrentCulture))
               .Replace(Strings.PLATZHALTER_WAEHRUNG, Settings.Instance.Waehrung)
               .Replace(Strings.PLATZHALTER_DATUM, rechnungsdatum.AddDays(Tage).ToString("d"));
        }
    }
}
