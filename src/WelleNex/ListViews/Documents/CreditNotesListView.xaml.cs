/*
 * Shows the credit notes (DokumentGutschrift) in one shared WPF list with search and status
 * editing. The single Instance is created in the static constructor, but unlike the master-data
 * lists, the instance constructor builds its DokumentListHelper and passes the credit-note table
 * description and the data-layer save and delete methods as delegates. A change of the helper's
 * Collection is re-raised as a change of Gutschriften. A double-click in the list acts as a click
 * on the edit button of CreditNotesTopListView.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Liste der Gutschriften mit Suche
    /// </summary>
    public partial class CreditNotesListView : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field of SelectedGutschrift; null when nothing is selected.
        /// </summary>
        private DokumentGutschrift _selected;

        #endregion

        #region Konstruktor

        static CreditNotesListView()
        {
            Instance = new CreditNotesListView();
        }

        /// <summary>
        /// Private, so only the static constructor creates the window.
        /// </summary>
        private CreditNotesListView()
        {
            InitializeComponent();
            DataContext = this;
            // Created after InitializeComponent, so bindings read while the XAML loads find Helper
            // null. The data-layer methods are passed as delegates instead of a per-type
            // InsertUpdateDelete override.
            Helper = new DokumentListHelper<DokumentGutschrift>(this, StaticTables.Gutschriften, DbModel.DAL.DokumentGutschrift.UpdateInsertDelete, DbModel.DAL.DokumentGutschrift.Delete);
            // The lambda calls OnPropertyChanged on this object, not on Instance, because Instance
            // is not yet assigned while this constructor runs, including during the Load below.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => OnPropertyChanged("Gutschriften"), "Collection");
            Helper.Load();
        }

        #endregion

        #region Eigenschaften

        public static CreditNotesListView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public DokumentListHelper<DokumentGutschrift> Helper { get; private set; }

        /// <summary>
        /// Die angezeigten (gefilterten) Gutschriften
        /// </summary>
        public ObservableCollection<DokumentGutschrift> Gutschriften
        {
            // Null until the constructor has assigned Helper.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public DokumentGutschrift SelectedGutschrift
        {
            get { return _selected; }
            set
            {
                // Reassigning the same credit note raises no notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedGutschrift");
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Status-Einträge des ausgewählten Dokuments bearbeiten
        /// </summary>
        public void OpenStatus()
        {
            // Passes the current selection unchanged to the helper's status editing.
            Helper.OpenStatus(SelectedGutschrift);
        }

        /// <summary>
        /// Doppelklick öffnet das Dokument wie der Knopf Bearbeiten.
        /// </summary>
        private void ListViewDokumente_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Raising ClickEvent runs the edit button's Click handlers, so a double-click behaves
            // like pressing Bearbeiten on the top list.
            CreditNotesTopListView.Instance.ButtonEdit.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local, so an unsubscribe between the test and the call
            // cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
