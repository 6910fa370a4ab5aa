using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Apps.CashBook
{
    /// <summary>
    /// Ein Kassenbucheintrag zum Anzeigen, Bearbeiten und Drucken, bevor er gespeichert wird
    /// (z.B. die Einträge einer Anzahlung im Rechnungsassistenten).
    /// Ist Netto gesetzt, sind Einnahmen und Ausgaben Nettobeträge; gespeichert werden dann die berechneten Bruttobeträge.
    /// </summary>
    public class KassenbuchEintragHilfsklasse : INotifyPropertyChanged
    {
        #region private Felder

        private decimal _ausgaben;
        private string _bearbeiter;
        private string _buchhaltungskonto;
        private string _buchungstext;
        private DateTime? _datum;
        private decimal _einnahmen;
        private bool _netto;
        private int _nummer;
        private decimal _umsatzsteuer;

        #endregion

        /// <param name="id">Die ID des gespeicherten Eintrags, -1 für einen noch nicht gespeicherten.</param>
        /// <param name="kasse">Das Kassenbuch des Eintrags.</param>
        /// <param name="eintrag">Der Eintrag, dessen Werte übernommen werden; ohne Eintrag ein neuer im Kassenbuch.</param>
        public KassenbuchEintragHilfsklasse(int id, KassenbuchKasse kasse, KassenbuchEintrag eintrag)
        {
            Id = id;
            PaymentListIndex = -1;
            KassenbuchEintragNochZuSpeichern = eintrag ?? new KassenbuchEintrag(kasse);

            _ausgaben = KassenbuchEintragNochZuSpeichern.Ausgaben;
            _einnahmen = KassenbuchEintragNochZuSpeichern.Einnahmen;
            _datum = KassenbuchEintragNochZuSpeichern.Datum;
            _buchungstext = KassenbuchEintragNochZuSpeichern.Buchungstext;
            _umsatzsteuer = KassenbuchEintragNochZuSpeichern.Umsatzsteuer;
            _nummer = KassenbuchEintragNochZuSpeichern.Nummer;
            _buchhaltungskonto = KassenbuchEintragNochZuSpeichern.Buchhaltungskonto;
            _bearbeiter = KassenbuchEintragNochZuSpeichern.Bearbeiter;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region public Felder

        /// <summary>
        /// Die ID des gespeicherten Kassenbucheintrags (-1: noch nicht gespeichert).
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Der Eintrag, der im Assistenten erst beim Speichern der Rechnung gebucht wird.
        /// </summary>
        public KassenbuchEintrag KassenbuchEintragNochZuSpeichern { get; private set; }

        /// <summary>
        /// Index der Zahlung in DokumentRechnung.Payments, zu der dieser Eintrag gehört (-1: keine).
        /// </summary>
        public int PaymentListIndex { get; set; }

        /// <summary>
        /// Einnahmen und Ausgaben sind Nettobeträge.
        /// </summary>
        public bool Netto
        {
            get { return _netto; }
            set
            {
                if (_netto == value) return;
                _netto = value;
                OnPropertyChanged();
                OnPropertyChanged("BerechneteBruttoeinnahme");
                OnPropertyChanged("BerechneteBruttoausgabe");
            }
        }

        public decimal Einnahmen
        {
            get { return _einnahmen; }
            set
            {
                if (_einnahmen == value) return;
                _einnahmen = value;
                OnPropertyChanged();
                OnPropertyChanged("BerechneteBruttoeinnahme");

                if (value != 0)
                    Ausgaben = 0;
            }
        }

        public decimal Ausgaben
        {
            get { return _ausgaben; }
            set
            {
                if (_ausgaben == value) return;
                _ausgaben = value;
                OnPropertyChanged();
                OnPropertyChanged("BerechneteBruttoausgabe");

                if (value != 0)
                    Einnahmen = 0;
            }
        }

        /// <summary>
        /// Umsatzsteuersatz in Prozent.
        /// </summary>
        public decimal Umsatzsteuer
        {
            get { return _umsatzsteuer; }
            set
            {
                if (_umsatzsteuer == value) return;
                _umsatzsteuer = value;
                OnPropertyChanged();
                OnPropertyChanged("BerechneteBruttoeinnahme");
                OnPropertyChanged("BerechneteBruttoausgabe");
            }
        }

        /// <summary>
        /// Die Einnahmen brutto: bei Netto mit der Umsatzsteuer aufgeschlagen, sonst unverändert.
        /// </summary>
        public decimal BerechneteBruttoeinnahme
        {
            get { return Netto ? NettoZuBrutto(Einnahmen) : Einnahmen; }
        }

        /// <summary>
        /// Die Ausgaben brutto: bei Netto mit der Umsatzsteuer aufgeschlagen, sonst unverändert.
        /// </summary>
        public decimal BerechneteBruttoausgabe
        {
            get { return Netto ? NettoZuBrutto(Ausgaben) : Ausgaben; }
        }

        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                if (_datum == value) return;
                _datum = value;
                OnPropertyChanged();
            }
        }

        public string Buchungstext
        {
            get { return _buchungstext; }
            set
            {
                if (_buchungstext == value) return;
                _buchungstext = value;
                OnPropertyChanged();
            }
        }

        public string Buchhaltungskonto
        {
            get { return _buchhaltungskonto; }
            set
            {
                if (_buchhaltungskonto == value) return;
                _buchhaltungskonto = value;
                OnPropertyChanged();
            }
        }

        public string Bearbeiter
        {
            get { return _bearbeiter; }
            set
            {
                if (_bearbeiter == value) return;
                _bearbeiter = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Die Belegnummer im Kassenbuch.
        /// </summary>
        public int Nummer
        {
            get { return _nummer; }
            set
            {
                if (_nummer == value) return;
                _nummer = value;
                OnPropertyChanged();
            }
        }

        #endregion

        private decimal NettoZuBrutto(decimal netto)
        {
            return Math.Round(netto * (100 + Umsatzsteuer) / 100, 2, MidpointRounding.AwayFromZero);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
