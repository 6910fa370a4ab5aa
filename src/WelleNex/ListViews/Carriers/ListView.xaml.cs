/*
 * Shows the carriers (Carrier) in one shared WPF list with search, new, edit, delete, list print
 * and datasheet print. The static constructor creates the single Instance and then a
 * ListHelperForCarriers, whose Get overrides lend the base class this window's search box,
 * buttons, list, counter and progress bar. A change of the helper's Collection is passed on as a
 * change of Carriers. Editing is handed to CarrierDataView. Deleting asks first and then runs
 * through Helper.DoInsertUpdateDelete, whose override writes inserts and updates through the data
 * layer and keeps the returned ID.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Carriers
{
    /// <summary>
    /// Liste der Spediteure mit Suche
    /// </summary>
    public partial class ListView : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field of SelectedCarrier; null means no carrier is selected.
        /// </summary>
        private Carrier _selected;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Instance is assigned before the helper is built, because the helper's overrides cast its
        /// Instance back to this window. The Collection handler is hooked up before Load, so a
        /// change raised while loading already reaches the bindings.
        /// </summary>
        static ListView()
        {
            Instance = new ListView();
            Helper = new ListHelperForCarriers(Instance);
            // Reporting "Carriers" as changed makes WPF bindings call the getter again and show
            // the helper's current Collection.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => Instance.OnPropertyChanged("Carriers"), "Collection");
            Helper.Load();
        }

        /// <summary>
        /// Private, so the static constructor is the only place the window is created.
        /// </summary>
        private ListView()
        {
            InitializeComponent();
            DataContext = this;
        }

        #endregion

        #region Eigenschaften

        public static ListView Instance { get; private set; }

        public static ListHelperForCarriers Helper { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die angezeigten (gefilterten) Spediteure
        /// </summary>
        public ObservableCollection<Carrier> Carriers
        {
            // While the static constructor builds Instance, Helper is still null, so a binding
            // read during InitializeComponent gets null here.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public Carrier SelectedCarrier
        {
            get { return _selected; }
            set
            {
                // Reassigning the same carrier raises no change notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedCarrier");
            }
        }

        #endregion

        #region Neu, Bearbeiten, Löschen

        private void ButtonNeu_Click(object sender, RoutedEventArgs e)
        {
            // Null opens the data view for a new carrier.
            DataViews.CarrierDataView.Instance.Bearbeiten(null);
        }

        private void ButtonBearbeiten_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedCarrier != null)
            {
                DataViews.CarrierDataView.Instance.Bearbeiten(SelectedCarrier);
            }
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            // The null test runs first, so the prompt text never reads a missing selection. Only a
            // Yes answer continues to the delete.
            if (SelectedCarrier == null || MessageBox.Show("\"" + SelectedCarrier.Name + "\" löschen?", "Spediteure", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            Helper.DoInsertUpdateDelete(SelectedCarrier, ElementAction.Delete);
            // Clears the selection of the carrier just deleted and notifies the binding.
            SelectedCarrier = null;
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local, so an unsubscribe after the null test cannot leave
            // a null delegate to call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Drucken

        /// <summary>
        /// Die angezeigten Spediteure drucken.
        /// </summary>
        private void ButtonListeDrucken_Click(object sender, RoutedEventArgs e)
        {
            var printView = new PrintView();
            // The report type chooses the carrier list layout. The preview is filled before
            // ShowDialog, which blocks until the window closes.
            ListLabelInstance.Instance.AnsichtListe(printView.LiLaInView.PreviewControl, PrintViewPrintType.SpediteureListe);
            printView.ShowDialog();
        }

        /// <summary>
        /// Das Datenblatt des ausgewählten Eintrags drucken.
        /// </summary>
        private void ButtonDatenblattDrucken_Click(object sender, RoutedEventArgs e)
        {
            // With no carrier selected there is no datasheet to print, so the click does nothing.
            if (SelectedCarrier == null) return;
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtSpediteur(printView.LiLaInView.PreviewControl, SelectedCarrier);
            printView.ShowDialog();
        }

        #endregion

        #region Listenhilfe

        public class ListHelperForCarriers : ListHelperClass<Carrier>
        {
            /// <summary>
            /// The base class receives the carrier table description. Instance, stored in the base,
            /// is what the overrides cast back to ListView.
            /// </summary>
            public ListHelperForCarriers(ListView instance) : base(StaticTables.Carriers)
            {
                Instance = instance;
            }

            /// <summary>
            /// Each Get override returns one named control of this window, so the base class can
            /// wire up refresh, search, list, counter and progress.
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
                return ((ListView)Instance).ListViewCarriers;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return ((ListView)Instance).TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return ((ListView)Instance).ProgressBarSuche;
            }

            protected override void InsertUpdateDelete(Carrier element, ElementAction action, Carrier oldElement = null)
            {
                switch (action)
                {
                    case ElementAction.Insert:
                    case ElementAction.Update:
                        // Insert and Update share one data-layer call. Its return value overwrites
                        // element.ID, so a newly inserted carrier carries the key handed back by
                        // the data layer.
                        element.ID = DbModel.DAL.Carrier.UpdateInsertDelete(element);
                        break;
                    case ElementAction.Delete:
                        // A delete removes the row and returns nothing, so the element's ID is
                        // left as it is.
                        DbModel.DAL.Carrier.Delete(element);
                        break;
                }
            }
        }

        #endregion
    }
}
