/*
 * A cash-book entry that tracks its amounts, text, date and cash box, and raises change
 * notifications through the base class when a setter changes a value. The cash box is held both as
 * an ID and as a cached object that the getter looks up lazily in the static table. Income and
 * expense exclude each other: setting one to a non-zero amount clears the other. Refresh reloads
 * values from the data layer, and the transfer status is computed on each read.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex.DbModel.DAL;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class KassenbuchEintrag : DbModelBase, ICloneable
    {
        /// <summary>
        /// Cache for the cash box object; it is null until the getter resolves it by
        /// _idKassenbuchKasse or a caller assigns it.
        /// </summary>
        private KassenbuchKasse _kassenbuchkasse;

        #region private Felder

        private decimal _ausgaben;
        private string _bearbeiter;
        private string _buchungstext;
        private DateTime? _datum;
        private decimal _einnahmen;
        private int _idKassenbuchKasse;
        private int _nummer;
        private decimal _umsatzsteuer;
        private string _buchhaltungskonto;

        #endregion

        public KassenbuchEintrag()
        {
            // An entry always starts with a date: if none is set, it gets the current time.
            CheckDate();
        }

        public KassenbuchEintrag(KassenbuchKasse kasse) : this()
        {
            if (kasse == null)
                return;

            // Runs after the parameterless constructor, so the date is already set. A null cash
            // box leaves Nummer and the cash-box ID at 0.
            Nummer = kasse.GetNextNumber();
            ID_KassenbuchKasse = kasse.ID;
            KassenbuchKasse = kasse;
        }

        #region public Felder

        [DisplayName("ID_KassenbuchKasse")]
        public int ID_KassenbuchKasse
        {
            get { return _idKassenbuchKasse; }
            // There is no equality check, so every assignment clears the cached cash box and
            // raises a notification, which forces the next read to look it up again.
            set
            {
                _idKassenbuchKasse = value;
                KassenbuchKasse = null;
                OnPropertyChanged("ID_KassenbuchKasse");
            }
        }

        [DisplayName("KassenbuchKasse")]
        public KassenbuchKasse KassenbuchKasse
        {
            // Resolves lazily: the first cash box whose ID matches is cached. If none matches,
            // null is returned and nothing is cached, so the next read searches again.
            get { return _kassenbuchkasse ?? (_kassenbuchkasse = StaticTables.KassenbuchKasse.Collection.FirstOrDefault(kasse => kasse.ID == ID_KassenbuchKasse)); }
            set
            {
                // A non-null value syncs the ID field directly, without raising the ID
                // notification. Assigning null keeps the old ID, so the next read looks that ID up
                // again.
                if(value != null)
                {
                    _idKassenbuchKasse = value.ID;
                }
                _kassenbuchkasse = value;
                OnPropertyChanged("KassenbuchKasse");
            }
        }

        [DisplayName("Buchungstext")]
        public string Buchungstext
        {
            get { return _buchungstext; }
            set
            {
                if (_buchungstext == value) return;
                _buchungstext = value;
                OnPropertyChanged("Buchungstext");
            }
        }

        [DisplayName("Nummer")]
        public int Nummer
        {
            get { return _nummer; }
            set
            {
                if (_nummer == value) return;
                _nummer = value;
                OnPropertyChanged("Nummer");
            }
        }

        [DisplayName("Umsatzsteuer")]
        public decimal Umsatzsteuer
        {
            get { return _umsatzsteuer; }
            set
            {
                if (_umsatzsteuer == value) return;
                _umsatzsteuer = value;
                OnPropertyChanged("Umsatzsteuer");
            }
        }

        [DisplayName("Datum")]
        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                if (_datum == value) return;
                _datum = value;
                OnPropertyChanged("Datum");
            }
        }

        [DisplayName("Bearbeiter")]
        public string Bearbeiter
        {
            get { return _bearbeiter; }
            set
            {
                if (_bearbeiter == value) return;
                _bearbeiter = value;
                OnPropertyChanged("Bearbeiter");
            }
        }

        [DisplayName("Einnahmen")]
        public decimal Einnahmen
        {
            get { return _einnahmen; }
            set
            {
                if (_einnahmen == value) return;
                _einnahmen = value;
                OnPropertyChanged("Einnahmen");

                // Example: with Ausgaben at 5, setting Einnahmen to 10 also sets Ausgaben to 0.
                // That inner call passes 0, so it does not clear Einnahmen again and the recursion
                // stops.
                if (value != 0)
                    Ausgaben = 0;
            }
        }

        [DisplayName("Ausgaben")]
        public decimal Ausgaben
        {
            get { return _ausgaben; }
            set
            {
                if (_ausgaben == value) return;
                _ausgaben = value;
                OnPropertyChanged("Ausgaben");

                // Mirrors Einnahmen: setting an amount of 0 leaves the other side untouched.
                if (value != 0)
                    Einnahmen = 0;
            }
        }

        [DisplayName("Buchhaltungskonto")]
        public string Buchhaltungskonto
        {
            get { return _buchhaltungskonto; }
            set
            {
                if (value == _buchhaltungskonto) return;
                _buchhaltungskonto = value;
                OnPropertyChanged("Buchhaltungskonto");
            }
        }

        [DisplayName("IstFibuUebertragen")]
        public bool IstFibuUebertragen
        {
            get
            {
                // Reads the first transfer record linked to this entry's ID; without one, the
                // entry counts as not transferred.
                var dalFibuUebertragung = StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_KassenbuchEintrag == ID);
                if (dalFibuUebertragung != null)
                    return dalFibuUebertragung.IstUebertragen;
                return false;
            }
        }

        #endregion

        public object Clone()
        {
            // Shallow copy: the clone shares the cached cash-box reference with this entry.
            return MemberwiseClone();
        }

        public override bool Refresh()
        {
            // Loads the stored version by ID; if it is not found, the entry is unchanged and the
            // method returns false.
            var item = WelleNex.DbModel.DAL.KassenbuchEintrag.GetOne(ID);
            if (item != null)
            {
                // Copies each readable and writable property whose type the data layer supports.
                var properties = item.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var property in properties)
                {
                    property.SetValue(this, property.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the whole static entry table, not just this entry.
            return StaticTables.KassenbuchEintraege.Refresh();
        }

        public void CheckDate()
        {
            // Writes the field directly, so no change notification is raised.
            if(!_datum.HasValue)
            {
                _datum = DateTime.Now;
            }
        }
    }
}
