/*
 * Shows the customers (Customer) in one shared WPF list with search, new, edit, delete, list print
 * and datasheet print. The static constructor creates the single Instance and then a
 * ListHelperForCustomers, whose Get overrides give the base class this window's refresh and search
 * controls, list, counter and progress bar. A change of the helper's Collection is forwarded as a
 * change of Customers. Editing goes to CustomerDataView. Deleting asks for confirmation and then
 * runs through Helper.DoInsertUpdateDelete, whose override saves inserts and updates via the data
 * layer and stores the returned ID.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Customers
{
    /// <summary>
    /// Liste der Kunden mit Suche
    /// </summary>
    public partial class ListView : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field of SelectedCustomer; null means no customer is selected.
        /// </summary>
        private Customer _selected;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Instance has to exist before the helper, because the helper's overrides cast its
        /// Instance back to this window. The Collection handler is registered before Load, so a
        /// change during loading is forwarded already.
        /// </summary>
        static ListView()
        {
            Instance = new ListView();
            Helper = new ListHelperForCustomers(Instance);
            // Raising "Customers" makes WPF bindings read the getter again and show the helper's
            // current Collection.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => Instance.OnPropertyChanged("Customers"), "Collection");
            Helper.Load();
        }

        /// <summary>
        /// Private, so only the static constructor creates the window.
        /// </summary>
        private ListView()
        {
            InitializeComponent();
            DataContext = this;
        }

        #endregion

        #region Eigenschaften

        public static ListView Instance { get; private set; }

        public static ListHelperForCustomers Helper { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die angezeigten (gefilterten) Kunden
        /// </summary>
        public ObservableCollection<Customer> Customers
        {
            // Helper is null while the static constructor builds Instance, so bindings evaluated
            // in InitializeComponent receive null here.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public Customer SelectedCustomer
        {
            get { return _selected; }
            set
            {
                // Assigning the already selected customer again raises no notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedCustomer");
            }
        }

        #endregion

        #region Neu, Bearbeiten, Löschen

        private void ButtonNeu_Click(object sender, RoutedEventArgs e)
        {
            // Null tells the data view to start a new customer.
            DataViews.CustomerDataView.Instance.Bearbeiten(null);
        }

        private void ButtonBearbeiten_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedCustomer != null)
            {
                DataViews.CustomerDataView.Instance.Bearbeiten(SelectedCustomer);
            }
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            // The null check short-circuits before the name is read for the prompt. Anything but
            // Yes cancels.
            if (SelectedCustomer == null || MessageBox.Show("\"" + SelectedCustomer.Name + "\" löschen?", "Kunden", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            Helper.DoInsertUpdateDelete(SelectedCustomer, ElementAction.Delete);
            // The deleted customer no longer stays selected, and the binding is notified.
            SelectedCustomer = null;
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from turning it null
            // between the test and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Drucken

        /// <summary>
        /// Die angezeigten Kunden drucken.
        /// </summary>
        private void ButtonListeDrucken_Click(object sender, RoutedEventArgs e)
        {
            var printView = new PrintView();
            // The report type picks the customer list layout. The preview is filled before
            // ShowDialog, which blocks until the window is closed.
            ListLabelInstance.Instance.AnsichtListe(printView.LiLaInView.PreviewControl, PrintViewPrintType.KundenListe);
            printView.ShowDialog();
        }

        /// <summary>
        /// Das Datenblatt des ausgewählten Eintrags drucken.
        /// </summary>
        private void ButtonDatenblattDrucken_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected customer there is no datasheet, so the click is ignored.
            if (SelectedCustomer == null) return;
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtKunde(printView.LiLaInView.PreviewControl, SelectedCustomer);
            printView.ShowDialog();
        }

        #endregion

        #region Listenhilfe

        public class ListHelperForCustomers : ListHelperClass<Customer>
        {
            /// <summary>
            /// The base class receives the customer table description. Instance, a member of the
            /// base, is cast back to ListView by every override.
            /// </summary>
            public ListHelperForCustomers(ListView instance) : base(StaticTables.Customers)
            {
                Instance = instance;
            }

            /// <summary>
            /// The Get overrides lend the base class this window's named controls, so it can drive
            /// refresh, search, the list, the counter and the progress bar.
            /// </summary>
            protected override Button GetRefreshButton()
            {
                return ((ListView)Instance).ButtonAktualisieren;
            }

            protected override TextBox GetSearchTextBox()
            {
                return ((ListView)Instance).TextBoxSuche;
            }

            protected override Button GetSearchButton()
            {
                return ((ListView)Instance).ButtonSuchen;
            }

            protected override WelleNexListView GetListView()
            {
                return ((ListView)Instance).ListViewCustomers;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return ((ListView)Instance).TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return ((ListView)Instance).ProgressBarSuche;
            }

            protected override void InsertUpdateDelete(Customer element, ElementAction action, Customer oldElement = null)
            {
                switch (action)
                {
                    case ElementAction.Insert:
                    case ElementAction.Update:
                        // Insert and Update use the same data-layer call. Its result replaces
                        // element.ID, so a newly inserted customer carries the key the data layer
                        // returned.
                        element.ID = DbModel.DAL.Customer.UpdateInsertDelete(element);
                        break;
                    case ElementAction.Delete:
                        // Delete only removes the row; the element's ID stays unchanged.
                        DbModel.DAL.Customer.Delete(element);
                        break;
                }
            }
        }

        #endregion
    }
}
