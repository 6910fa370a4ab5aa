/*
 * Shows the delivery notes (DokumentLieferschein) in one shared WPF list with search and status
 * editing. The static constructor creates the single Instance, and its instance constructor builds
 * a DokumentListHelper from the delivery-note table description and the data-layer save and delete
 * methods passed as delegates. A change of the helper's Collection is re-raised as a change of
 * Lieferscheine so bindings refresh. Double-clicking the list clicks the edit button of
 * DeliveryNotesTopListView, opening the document the same way.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Liste der Lieferscheine mit Suche
    /// </summary>
    public partial class DeliveryNotesListView : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field of SelectedLieferschein; null means no delivery note is selected.
        /// </summary>
        private DokumentLieferschein _selected;

        #endregion

        #region Konstruktor

        static DeliveryNotesListView()
        {
            Instance = new DeliveryNotesListView();
        }

        /// <summary>
        /// Private, so the static constructor is the only creator.
        /// </summary>
        private DeliveryNotesListView()
        {
            InitializeComponent();
            DataContext = this;
            // Built after InitializeComponent, so Helper is still null while the XAML bindings
            // first read. Save and delete come in as data-layer delegates rather than an override.
            Helper = new DokumentListHelper<DokumentLieferschein>(this, StaticTables.Lieferscheine, DbModel.DAL.DokumentLieferschein.UpdateInsertDelete, DbModel.DAL.DokumentLieferschein.Delete);
            // Raises the change on this object, since Instance is still unassigned while this
            // constructor and the Load below run.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => OnPropertyChanged("Lieferscheine"), "Collection");
            Helper.Load();
        }

        #endregion

        #region Eigenschaften

        public static DeliveryNotesListView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public DokumentListHelper<DokumentLieferschein> Helper { get; private set; }

        /// <summary>
        /// Die angezeigten (gefilterten) Lieferscheine
        /// </summary>
        public ObservableCollection<DokumentLieferschein> Lieferscheine
        {
            // Returns null until the constructor has created Helper.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public DokumentLieferschein SelectedLieferschein
        {
            get { return _selected; }
            set
            {
                // Setting the same delivery note again raises no notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedLieferschein");
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Status-Einträge des ausgewählten Dokuments bearbeiten
        /// </summary>
        public void OpenStatus()
        {
            // Hands the current selection as it is to the helper's status editing.
            Helper.OpenStatus(SelectedLieferschein);
        }

        /// <summary>
        /// Doppelklick öffnet das Dokument wie der Knopf Bearbeiten.
        /// </summary>
        private void ListViewDokumente_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Raising ClickEvent on the top list's edit button runs its Click handlers, so a
            // double-click edits just as the button would.
            DeliveryNotesTopListView.Instance.ButtonEdit.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps an unsubscribe between the test and the call
            // from leaving it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
