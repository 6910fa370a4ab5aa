/*
 * Singleton list of purchase orders (Bestellungen), constructed once by the static constructor. A
 * DokumentListHelper fills it from StaticTables.Bestellungen and writes saves and deletes through
 * DbModel.DAL.DokumentBestellung. The helper's Collection appears as Bestellungen. The view keeps
 * the selected order, opens its status dialog, and on double click triggers the edit button of
 * OrdersTopListView.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Liste der Bestellungen mit Suche
    /// </summary>
    public partial class OrdersListView : INotifyPropertyChanged
    {
        #region Felder

        private DokumentBestellung _selected;

        #endregion

        #region Konstruktor

        static OrdersListView()
        {
            Instance = new OrdersListView();
        }

        private OrdersListView()
        {
            InitializeComponent();
            DataContext = this;
            Helper = new DokumentListHelper<DokumentBestellung>(this, StaticTables.Bestellungen, DbModel.DAL.DokumentBestellung.UpdateInsertDelete, DbModel.DAL.DokumentBestellung.Delete);
            // Forwards the helper's Collection change as Bestellungen over a weak event. The
            // subscription comes before Load, so nothing raised during loading is lost.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => OnPropertyChanged("Bestellungen"), "Collection");
            Helper.Load();
        }

        #endregion

        #region Eigenschaften

        public static OrdersListView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public DokumentListHelper<DokumentBestellung> Helper { get; private set; }

        /// <summary>
        /// Die angezeigten (gefilterten) Bestellungen
        /// </summary>
        public ObservableCollection<DokumentBestellung> Bestellungen
        {
            // Between setting DataContext and assigning Helper, bindings read null here; the
            // forwarded Collection notification corrects that.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public DokumentBestellung SelectedBestellung
        {
            get { return _selected; }
            set
            {
                // No notification when the same order is assigned again.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedBestellung");
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Status-Einträge des ausgewählten Dokuments bearbeiten
        /// </summary>
        public void OpenStatus()
        {
            Helper.OpenStatus(SelectedBestellung);
        }

        /// <summary>
        /// Doppelklick öffnet das Dokument wie der Knopf Bearbeiten.
        /// </summary>
        private void ListViewDokumente_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double click fires the Click event of the toolbar's edit button, so it behaves
            // exactly like pressing that button.
            OrdersTopListView.Instance.ButtonEdit.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Using a local copy of the delegate avoids calling null if the last subscriber leaves
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
