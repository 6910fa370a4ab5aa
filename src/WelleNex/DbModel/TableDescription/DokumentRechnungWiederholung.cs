/*
 * Holds the stored recurrence settings of one invoice: a start and end date, an interval count
 * Abstand, the interval unit as text in Zeit, the limits BisGesamt and Max, a counter
 * TotWiederholung and the invoice link ID_DokumentRechnung. Frequenz turns Zeit into the enum, and
 * AbstandToString builds on that text. The combo list offers the values for Zeit. Each
 * backing-field setter raises PropertyChanged only when the value really changes. Refresh reloads
 * the row by ID and copies properties over by reflection, while RefreshAll reloads the shared
 * StaticTables list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using WelleNex;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex._Resources.Languages;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Die Ablagedaten für eine Rechnungswiederholung
    /// Nur Felder die zum Ablegen sind.
    /// </summary>
    [Serializable]
    public class DokumentRechnungWiederholung : DbModelBase, ICloneable
    {
        /***********************************
         * zum Binden am XAML Rest Kunden:******/
        public IEnumerable<string> WiederholungComboInhalt
        {
            get
            {
                // A new list is built on every read, holding the names Tage, Monate and Jahre. Nie
                // is not offered, so a value picked here and stored in Zeit parses back to the
                // same Frequenz.
                return new List<string>
                {
                    Frequenz.Tage.ToString(),
                    Frequenz.Monate.ToString(),
                    Frequenz.Jahre.ToString()
                };
            }
        }

        /***********************************
         * Felder für DB*************************/
        /// <summary>
        /// Angeforderte Wiederholung :
        /// </summary>
        private int _abstand;

        /// <summary>
        /// Wie oft noch bis ausführung
        /// </summary>
        private int _bisGesamt;

        /// <summary>
        /// Zeitangabe bis wann die Wiederholung
        /// </summary>
        private DateTime? _datumBis;

        /// <summary>
        /// Beginn am
        /// </summary>
        private DateTime? _datumVon;

        private int _idDokumentRechnung;
        private int _max;
        private string _zeit;
        private int _totWiederholung;


        /// <summary>
        /// Defaults are: start now, end one year later, interval 1, BisGesamt 1 and Max 99. Zeit
        /// stays null, so Frequenz reads Nie until a unit is chosen.
        /// </summary>
        public DokumentRechnungWiederholung()
        {
            _datumVon = DateTime.Now;
            _datumBis = DateTime.Now.AddYears(1);
            _abstand = 1;
            _bisGesamt = 1;
            _max = 99;
        }

        [DisplayName("Zeit")]
        public string Zeit
        {
            get { return _zeit; }
            set
            {
                if (_zeit != value)
                {
                    _zeit = value;
                    // Frequenz and AbstandToString derive from Zeit but get no change notification
                    // of their own here.
                    OnPropertyChanged("Zeit");
                }
            }
        }

        public Frequenz Frequenz
        {
            get
            {
                // Null or empty text falls back to Nie, as does text that does not parse.
                if (string.IsNullOrEmpty(Zeit))
                    return Frequenz.Nie;

                Frequenz frequenz;
                // Parsing ignores case, so "monate" gives Monate. Enum.TryParse also accepts
                // numeric text such as "2", which yields that underlying value.
                if (!Enum.TryParse(Zeit, true, out frequenz))
                    return Frequenz.Nie;

                return frequenz;
            }
        }

        [DisplayName("DatumVon")]
        public DateTime? DatumVon
        {
            get { return _datumVon; }
            set
            {
                if (_datumVon != value)
                {
                    _datumVon = value;
                    OnPropertyChanged("DatumVon");
                }
            }
        }

        [DisplayName("Max")]
        public int Max
        {
            get { return _max; }
            set
            {
                if (_max != value)
                {
                    _max = value;
                    OnPropertyChanged("Max");
                }
            }
        }

        [DisplayName("DatumBis")]
        public DateTime? DatumBis
        {
            get { return _datumBis; }
            set
            {
                if (_datumBis != value)
                {
                    _datumBis = value;
                    OnPropertyChanged("DatumBis");
                }
            }
        }

        /// <summary>
        /// Begrenzung der Anzahl von Wiederholungen
        /// </summary>
        [DisplayName("BisGesamt")]
        public int BisGesamt
        {
            get { return _bisGesamt; }
            set
            {
                if (_bisGesamt != value)
                {
                    _bisGesamt = value;
                    OnPropertyChanged("BisGesamt");
                }
            }
        }

        [DisplayName("TotWiederholung")]
        public int TotWiederholung
        {
            get { return _totWiederholung; }
            set
            {
                if (_totWiederholung != value)
                {
                    _totWiederholung = value;
                    OnPropertyChanged("TotWiederholung");
                }
            }
        }

        [DisplayName("Abstand")]
        public int Abstand
        {
            get { return _abstand; }
            set
            {
                if (_abstand != value)
                {
                    _abstand = value;
                    OnPropertyChanged("Abstand");
                }
            }
        }

        /// <summary>
        /// Id des eindeutigen Dokuments
        /// </summary>
        [DisplayName("ID_DokumentRechnung")]
        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set
            {
                if (_idDokumentRechnung != value)
                {
                    _idDokumentRechnung = value;
                    OnPropertyChanged("ID_DokumentRechnung");
                }
            }
        }

        /// <summary>
        /// String mit Anzahl und der Einheit, wie es benannt wird.
        /// </summary>
        public string AbstandToString
        {
            get
            {
                string text;
                // With Abstand 1 the singular resource is used: Monate gives "1 " plus
                // Strings.MONAT. Any other count shows Zeit unchanged, so Abstand 3 with Zeit
                // "Monate" gives "3 Monate". With Abstand 1 and no recognised unit, the text is
                // empty and the result is "1 ".
                if (Abstand == 1)
                {
                    text = Frequenz == Frequenz.Monate
                        ? Strings.MONAT
                        : (Frequenz == Frequenz.Jahre
                            ? Strings.JAHR
                            : (Frequenz == Frequenz.Tage ? Strings.TAG : string.Empty));
                }
                else
                    text = Zeit;
                return string.Format("{0} {1}", Abstand, text);
            }
        }

        /*************************************************************
        * BaseValues
        *************************************************************/
        [DisplayName("DokumentRechnung")]
        public DokumentRechnung DokumentRechnung { get; set; }

        public object Clone()
        {
            // This is a shallow copy: the DateTime? and int values are copied, while the
            // DokumentRechnung reference is shared with the original.
            return MemberwiseClone();
        }

        public void CHECK()
        {
            // Fills only missing dates, both with the current time, so a missing DatumBis becomes
            // now rather than the constructor's one-year default. The setters raise
            // PropertyChanged for each date filled.
            if (!DatumVon.HasValue)
                DatumVon = DateTime.Now;
            if (!DatumBis.HasValue)
                DatumBis = DateTime.Now;
        }

        public override bool Refresh()
        {
            var dokumentrechnungWiederholung = WelleNex.DbModel.DAL.DokumentRechnungWiederholung.GetOne(ID);
            if (dokumentrechnungWiederholung != null)
            {
                var properties = dokumentrechnungWiederholung.GetType().GetProperties();

                // Takes every readable and writable property with no type filter, so the loaded
                // object's DokumentRechnung reference is copied too. Get-only members such as
                // Frequenz are skipped. When GetOne finds no row, it returns false and nothing
                // changes.
                var refreshProperties = properties.Where(
                    x => x.CanRead && x.CanWrite);

                foreach (var p in refreshProperties)
                {
                    p.SetValue(this, p.GetValue(dokumentrechnungWiederholung));
                }
                return true;
            }
            return false;
        }
        public override bool RefreshAll()
        {
            // Reloads the shared StaticTables list with RefreshArt.Standard and returns that
            // result, without touching this instance.
            return StaticTables.DokumentRechnungWiederholung.Refresh(RefreshArt.Standard);
        }
    }
}
