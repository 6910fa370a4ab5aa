/*
 * Holds integer references to a discount term, an invoice document and a customer, plus an active
 * flag and an Index. Each setter raises PropertyChanged only when the value actually changes.
 */
namespace WelleNex.DbModel.TableDescription
{
    public class SkontoZuweisung : DbModelBase
    {
        private bool _aktiv;
        private int _idCustomer;
        private int _idDokumentRechnung;
        private int _idSkonto;
        private int _index;

        public bool Aktiv
        {
            get { return _aktiv; }
            set
            {
                if (value.Equals(_aktiv)) return;
                _aktiv = value;
                OnPropertyChanged("Aktiv");
            }
        }

        public int Index
        {
            get { return _index; }
            set
            {
                // Index has no range check, so negative or repeated values are stored as given.
                if (value == _index) return;
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        public int ID_Skonto
        {
            get { return _idSkonto; }
            set
            {
                if (value == _idSkonto) return;
                _idSkonto = value;
                OnPropertyChanged("ID_Skonto");
            }
        }

        public int ID_DokumentRechnung
        {
            get { return _idDokumentRechnung; }
            set
            {
                if (value == _idDokumentRechnung) return;
                _idDokumentRechnung = value;
                OnPropertyChanged("ID_DokumentRechnung");
            }
        }

        public int ID_Customer
        {
            get { return _idCustomer; }
            set
            {
                if (value == _idCustomer) return;
                _idCustomer = value;
                OnPropertyChanged("ID_Customer");
            }
        }

        public override bool Refresh()
        {
            // Neither Refresh nor RefreshAll reloads anything. Both return false, so callers see a
            // failed reload and the instance keeps its current values.
            return false;
        }

        public override bool RefreshAll()
        {
            return false;
        }
    }
}
