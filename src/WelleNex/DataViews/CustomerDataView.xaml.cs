using System.ComponentModel;
using System.Windows;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Bearbeitung eines Kunden: NewCustomer ist die bearbeitete Kopie, SelectedCustomer das Original
    /// in der Liste (null bei einem neuen Datensatz).
    /// </summary>
    public partial class CustomerDataView : INotifyPropertyChanged
    {
        #region Felder

        private Customer _neuerKunde;
        private Customer _ausgewaehlterKunde;

        #endregion

        #region Konstruktor

        static CustomerDataView()
        {
            Instance = new CustomerDataView();
        }

        private CustomerDataView()
        {
            InitializeComponent();
            DataContext = this;
        }

        #endregion

        #region Eigenschaften

        public static CustomerDataView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Der angezeigte und bearbeitete Datensatz
        /// </summary>
        public Customer NewCustomer
        {
            get { return _neuerKunde; }
            set
            {
                _neuerKunde = value;
                OnPropertyChanged("NewCustomer");
            }
        }

        /// <summary>
        /// Der Datensatz der Liste, den NewCustomer beim Speichern ersetzt
        /// </summary>
        public Customer SelectedCustomer
        {
            get { return _ausgewaehlterKunde; }
            set
            {
                _ausgewaehlterKunde = value;
                OnPropertyChanged("SelectedCustomer");
            }
        }

        #endregion

        #region Ereignisse

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (NewCustomer == null)
            {
                return;
            }
            var neu = NewCustomer.ID == 0;
            ListViews.Customers.ListView.Helper.DoInsertUpdateDelete(NewCustomer, neu ? ElementAction.Insert : ElementAction.Update, neu ? null : SelectedCustomer);
            SelectedCustomer = NewCustomer;
            NewCustomer = (Customer)NewCustomer.Clone();
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
