/*
 * Holds one commission entry for an employee on an invoice, with its percentage, its amount and a
 * flag for whether it has been settled. Employee and Rechnung are looked up lazily in the
 * StaticTables collections and cached until their ID changes. The Calculated properties keep
 * percentage and amount consistent through the invoice's net sum and mark the row as QuickEdited.
 * Setters skip unchanged values and raise notifications for dependent properties. Refresh reloads
 * the row from the DAL by ID.
 */
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    public class Provision : DbModelBase
    {
        private bool? _ausgewaehlt;
        private Employee _employee;
        private int _idDistributor;
        private int _idDokumentRechnung;
        private int _idDokumentRechnungPosition;
        private int _idEmployee;
        private string _kommentar;
        private decimal _provisionsbetrag;
        private int _provisionTyp;
        private decimal _prozent;
        private bool? _quickEdited;
        private DokumentRechnung _rechnung;
        private bool _verrechnet;
        private System.DateTime? _verrechnungsdatum;

        public Provision()
        {
            // Starts as false rather than null, so a new entry begins unselected.
            Ausgewaehlt = false;
        }

        public int ID_Employee
        {
            get { return _idEmployee; }
            set
            {
                if (value == _idEmployee) return;
                _idEmployee = value;
                // Clears the cached Employee so the next read resolves the new ID.
                _employee = null;
                OnPropertyChanged("ID_Employee");
            }
        }

        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set
            {
                if (value == _idDokumentRechnung) return;
                _idDokumentRechnung = value;
                _rechnung = null;
                OnPropertyChanged("ID_DokumentRechnung");
            }
        }

        public Employee Employee
        {
            // If no employee matches, the result is null and is not cached, so each read searches
            // again. Rechnung behaves the same way.
            get { return _employee ?? (_employee = StaticTables.Employees.Collection.FirstOrDefault(x => x.ID == ID_Employee)); }
        }

        public DokumentRechnung Rechnung
        {
            get { return _rechnung ?? (_rechnung = StaticTables.Rechnungen.Collection.FirstOrDefault(x => x.ID == ID_DokumentRechnung)); }
        }

        public int ID_DokumentRechnungPosition
        {
            get { return _idDokumentRechnungPosition; }
            set
            {
                if (value == _idDokumentRechnungPosition) return;
                _idDokumentRechnungPosition = value;
                OnPropertyChanged("ID_DokumentRechnungPosition");
            }
        }

        public int ID_Distributor
        {
            get { return _idDistributor; }
            set
            {
                if (value == _idDistributor) return;
                _idDistributor = value;
                OnPropertyChanged("ID_Distributor");
            }
        }

        public decimal Prozent
        {
            get { return _prozent; }
            set
            {
                if (value == _prozent) return;
                _prozent = value;
                OnPropertyChanged("Prozent");
                // CalculatedProzent reads Prozent, so binding to it must be told about this change
                // as well.
                OnPropertyChanged("CalculatedProzent");
            }
        }

        public bool Verrechnet
        {
            get { return _verrechnet; }
            set
            {
                if (value.Equals(_verrechnet)) return;
                _verrechnet = value;
                OnPropertyChanged("Verrechnet");
                // VerechnungMoeglich depends on Verrechnet, so its notification is raised here
                // too.
                OnPropertyChanged("VerechnungMoeglich");
            }
        }

        public bool? Ausgewaehlt
        {
            get { return _ausgewaehlt; }
            set
            {
                if (value.Equals(_ausgewaehlt)) return;
                _ausgewaehlt = value;
                OnPropertyChanged("Ausgewaehlt");
            }
        }

        public System.DateTime? Verrechnungsdatum
        {
            get { return _verrechnungsdatum; }
            set
            {
                if (value.Equals(_verrechnungsdatum)) return;
                _verrechnungsdatum = value;
                OnPropertyChanged("Verrechnungsdatum");
            }
        }

        public string Kommentar
        {
            get { return _kommentar; }
            set
            {
                if (value == _kommentar) return;
                _kommentar = value;
                OnPropertyChanged("Kommentar");
            }
        }

        public bool? QuickEdited
        {
            get { return _quickEdited; }
            set
            {
                if (value.Equals(_quickEdited)) return;
                _quickEdited = value;
                OnPropertyChanged("QuickEdited");
            }
        }

        public decimal? CalculatedProvisionsBetrag
        {
            get { return Provisionsbetrag; }
            set
            {
                // Derives the percentage from the entered amount. For example, 100 on a net sum of
                // 2000 gives 100 / 2000 * 100 = 5. A null amount is stored as 0.
                QuickEdited = true;
                Provisionsbetrag = value ?? 0;
                // A zero amount, a missing invoice or a zero net sum leaves Prozent unchanged. The
                // last check avoids a decimal division by zero.
                if (Provisionsbetrag != 0 && Rechnung != null && Rechnung.SummeNetto != 0)
                {
                    Prozent = Provisionsbetrag / Rechnung.SummeNetto * 100;
                }

                // This is raised even when the amount did not change.
                OnPropertyChanged("CalculatedProvisionsBetrag");
            }
        }

        public decimal? CalculatedProzent
        {
            get { return Prozent; }
            set
            {
                // The inverse of CalculatedProvisionsBetrag. For example, 5 percent of a net sum
                // of 2000 sets Provisionsbetrag to 2000 * 5 / 100 = 100. Without an invoice, only
                // Prozent changes.
                QuickEdited = true;
                Prozent = value ?? 0;

                if (Rechnung != null) Provisionsbetrag = (Rechnung.SummeNetto * Prozent) / 100;
            }
        }

        public decimal Provisionsbetrag
        {
            get { return _provisionsbetrag; }
            set
            {
                if (value == _provisionsbetrag) return;
                _provisionsbetrag = value;
                OnPropertyChanged("Provisionsbetrag");
                // The Calculated amount reads this value, so it is notified alongside it.
                OnPropertyChanged("CalculatedProvisionsBetrag");
            }
        }

        public int ProvisionTyp
        {
            get { return _provisionTyp; }
            set
            {
                if (value == _provisionTyp) return;
                _provisionTyp = value;
                OnPropertyChanged("ProvisionTyp");
            }
        }

        public bool? VerechnungMoeglich
        {
            // True only when the invoice resolves and the entry is not yet settled. It never
            // returns null despite the nullable type.
            get { return Rechnung != null && !Verrechnet; }
        }

        public override bool Refresh()
        {
            // Loads this row again by ID. It returns false and changes nothing when no row exists.
            var other = DAL.Provision.GetOne(ID);
            if (other != null)
            {
                // Read-only members such as Employee, Rechnung and VerechnungMoeglich fail the
                // CanWrite check and are never copied.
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
            // Reloads the whole shared Provisionen table rather than just this row.
            return StaticTables.Provisionen.Refresh(RefreshArt.Standard);
        }
    }
}
