/*
 * Shows the suppliers (Distributor) in one shared WPF list with search, new, edit, delete, list
 * print and datasheet print. The static constructor builds the single Instance first and then a
 * ListHelperForDistributors, whose Get overrides point the base class to this window's refresh and
 * search controls, list, counter and progress bar. The helper's Collection change is re-raised as
 * a change of Distributors. New and edit open DistributorDataView. Delete confirms with the user,
 * then calls Helper.DoInsertUpdateDelete, whose override saves inserts and updates through the
 * data layer and writes back the returned ID.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Distributors
{
    /// <summary>
    /// Liste der Lieferanten mit Suche
    /// </summary>
    public partial class ListView : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field of SelectedDistributor; null when no supplier is selected.
        /// </summary>
        private Distributor _selected;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Instance is set before the helper is created, since the helper's overrides cast its
        /// Instance to this window. Hooking the Collection handler before Load lets a change during
        /// loading reach the bindings.
        /// </summary>
        static ListView()
        {
            Instance = new ListView();
            Helper = new ListHelperForDistributors(Instance);
            // Reporting "Distributors" as changed makes WPF bindings call the getter again and
            // show the helper's current Collection.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => Instance.OnPropertyChanged("Distributors"), "Collection");
            Helper.Load();
        }

        /// <summary>
        /// Private, so the static constructor is the only creator.
        /// </summary>
        private ListView()
        {
            InitializeComponent();
            DataContext = this;
        }

        #endregion

        #region Eigenschaften

        public static ListView Instance { get; private set; }

        public static ListHelperForDistributors Helper { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die angezeigten (gefilterten) Lieferanten
        /// </summary>
        public ObservableCollection<Distributor> Distributors
        {
            // During the static constructor, Helper is still null while Instance is built, so a
            // binding read in InitializeComponent gets null.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public Distributor SelectedDistributor
        {
            get { return _selected; }
            set
            {
                // Setting the same supplier again raises no change notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedDistributor");
            }
        }

        #endregion

        #region Neu, Bearbeiten, Löschen

        private void ButtonNeu_Click(object sender, RoutedEventArgs e)
        {
            // Null asks the data view for a new supplier rather than an edit.
            DataViews.DistributorDataView.Instance.Bearbeiten(null);
        }

        private void ButtonBearbeiten_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDistributor != null)
            {
                DataViews.DistributorDataView.Instance.Bearbeiten(SelectedDistributor);
            }
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            // The null test comes first, so the prompt never reads the name of a missing
            // selection. Only Yes goes on to delete.
            if (SelectedDistributor == null || MessageBox.Show("\"" + SelectedDistributor.Name + "\" löschen?", "Lieferanten", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            Helper.DoInsertUpdateDelete(SelectedDistributor, ElementAction.Delete);
            // Drops the selection of the deleted supplier and notifies the binding.
            SelectedDistributor = null;
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local, so an unsubscribe between the test and the call
            // cannot cause a call on null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Drucken

        /// <summary>
        /// Die angezeigten Lieferanten drucken.
        /// </summary>
        private void ButtonListeDrucken_Click(object sender, RoutedEventArgs e)
        {
            var printView = new PrintView();
            // The report type chooses the supplier list layout. The preview is filled before
            // ShowDialog, which blocks until the window closes.
            ListLabelInstance.Instance.AnsichtListe(printView.LiLaInView.PreviewControl, PrintViewPrintType.LieferantenListe);
            printView.ShowDialog();
        }

        /// <summary>
        /// Das Datenblatt des ausgewählten Eintrags drucken.
        /// </summary>
        private void ButtonDatenblattDrucken_Click(object sender, RoutedEventArgs e)
        {
            // With no supplier selected there is no datasheet to print, and the click returns at
            // once.
            if (SelectedDistributor == null) return;
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtLieferant(printView.LiLaInView.PreviewControl, SelectedDistributor);
            printView.ShowDialog();
        }

        #endregion

        #region Listenhilfe

        public class ListHelperForDistributors : ListHelperClass<Distributor>
        {
            /// <summary>
            /// The base class receives the supplier table description. Instance, kept in the base,
            /// is what each override casts back to ListView.
            /// </summary>
            public ListHelperForDistributors(ListView instance) : base(StaticTables.Distributors)
            {
                Instance = instance;
            }

            /// <summary>
            /// Each Get override hands the base class one named control of this window, for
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
                return ((ListView)Instance).ListViewDistributors;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return ((ListView)Instance).TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return ((ListView)Instance).ProgressBarSuche;
            }

            protected override void InsertUpdateDelete(Distributor element, ElementAction action, Distributor oldElement = null)
            {
                switch (action)
                {
                    case ElementAction.Insert:
                    case ElementAction.Update:
                        // Insert and Update share one data-layer call. Its result replaces
                        // element.ID, so after an insert the supplier holds the key the data layer
                        // returned.
                        element.ID = DbModel.DAL.Distributor.UpdateInsertDelete(element);
                        break;
                    case ElementAction.Delete:
                        // Deleting removes the row and leaves the element's ID as it is.
                        DbModel.DAL.Distributor.Delete(element);
                        break;
                }
            }
        }

        #endregion
    }
}
