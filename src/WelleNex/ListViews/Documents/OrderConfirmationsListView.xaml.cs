/*
 * Singleton list of order confirmations (Aufträge), created once in the static constructor. Its
 * DokumentListHelper loads them from StaticTables.Auftraege and saves or deletes them through
 * DbModel.DAL.DokumentAuftrag. The helper's Collection is exposed again as Auftraege. Selection,
 * the status dialog, and a double click routed to the edit button of OrderConfirmationsTopListView
 * complete the view.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Liste der Aufträge mit Suche
    /// </summary>
    public partial class OrderConfirmationsListView : INotifyPropertyChanged
    {
        #region Felder

        private DokumentAuftrag _selected;

        #endregion

        #region Konstruktor

        static OrderConfirmationsListView()
        {
            Instance = new OrderConfirmationsListView();
        }

        private OrderConfirmationsListView()
        {
            InitializeComponent();
            DataContext = this;
            Helper = new DokumentListHelper<DokumentAuftrag>(this, StaticTables.Auftraege, DbModel.DAL.DokumentAuftrag.UpdateInsertDelete, DbModel.DAL.DokumentAuftrag.Delete);
            // The helper's Collection change is forwarded as Auftraege through a weak event
            // subscription. It is added before Load, so a change during loading already updates
            // the list.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => OnPropertyChanged("Auftraege"), "Collection");
            Helper.Load();
        }

        #endregion

        #region Eigenschaften

        public static OrderConfirmationsListView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public DokumentListHelper<DokumentAuftrag> Helper { get; private set; }

        /// <summary>
        /// Die angezeigten (gefilterten) Aufträge
        /// </summary>
        public ObservableCollection<DokumentAuftrag> Auftraege
        {
            // Helper is assigned only after DataContext, so a binding evaluated in between
            // receives null until the forwarded notification.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public DokumentAuftrag SelectedAuftrag
        {
            get { return _selected; }
            set
            {
                // Setting the selection to the same object again notifies no one.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedAuftrag");
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Status-Einträge des ausgewählten Dokuments bearbeiten
        /// </summary>
        public void OpenStatus()
        {
            Helper.OpenStatus(SelectedAuftrag);
        }

        /// <summary>
        /// Doppelklick öffnet das Dokument wie der Knopf Bearbeiten.
        /// </summary>
        private void ListViewDokumente_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Reuses the edit button of the toolbar by raising its Click event, so both ways of
            // opening stay in step.
            OrderConfirmationsTopListView.Instance.ButtonEdit.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Reading the event into a local first avoids a null call if the last handler detaches
            // between the test and the invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
