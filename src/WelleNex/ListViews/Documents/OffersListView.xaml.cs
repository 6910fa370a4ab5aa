/*
 * Singleton list of offers, built once by the static constructor. A DokumentListHelper loads the
 * offers from StaticTables.Angebote and saves or deletes them through DbModel.DAL.DokumentAngebot.
 * Its Collection is republished as Angebote. The view adds the selection, the status dialog, and a
 * double click that acts like the edit button of OffersTopListView.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Liste der Angebote mit Suche
    /// </summary>
    public partial class OffersListView : INotifyPropertyChanged
    {
        #region Felder

        private DokumentAngebot _selected;

        #endregion

        #region Konstruktor

        static OffersListView()
        {
            Instance = new OffersListView();
        }

        private OffersListView()
        {
            InitializeComponent();
            DataContext = this;
            Helper = new DokumentListHelper<DokumentAngebot>(this, StaticTables.Angebote, DbModel.DAL.DokumentAngebot.UpdateInsertDelete, DbModel.DAL.DokumentAngebot.Delete);
            // A weak-event subscription that turns the helper's Collection change into Angebote.
            // It is registered ahead of Load, so a change raised while loading reaches the
            // binding.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => OnPropertyChanged("Angebote"), "Collection");
            Helper.Load();
        }

        #endregion

        #region Eigenschaften

        public static OffersListView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public DokumentListHelper<DokumentAngebot> Helper { get; private set; }

        /// <summary>
        /// Die angezeigten (gefilterten) Angebote
        /// </summary>
        public ObservableCollection<DokumentAngebot> Angebote
        {
            // Returns null while the constructor has set DataContext but not yet Helper; the
            // Collection notification refreshes the binding afterwards.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public DokumentAngebot SelectedAngebot
        {
            get { return _selected; }
            set
            {
                // Reassigning the current offer raises nothing.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedAngebot");
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Status-Einträge des ausgewählten Dokuments bearbeiten
        /// </summary>
        public void OpenStatus()
        {
            Helper.OpenStatus(SelectedAngebot);
        }

        /// <summary>
        /// Doppelklick öffnet das Dokument wie der Knopf Bearbeiten.
        /// </summary>
        private void ListViewDokumente_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Raising Click on the toolbar's edit button runs that button's handler, so a double
            // click and the button open an offer the same way.
            OffersTopListView.Instance.ButtonEdit.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against the last handler being removed between the check and
            // the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
