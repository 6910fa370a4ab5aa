/*
 * Singleton product list with search. Unlike the document lists, both the view and its helper are
 * static. The static constructor creates the view, then the nested ListHelperForProducts for it,
 * then subscribes and loads. The helper reaches the controls through the view's generated fields
 * and saves or deletes products through DbModel.DAL.Product. A double click hands the selected
 * product to the Open command, targeted at the toolbar.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Products
{
    /// <summary>
    /// Liste der Artikel mit Suche
    /// </summary>
    public partial class ListView : INotifyPropertyChanged
    {
        #region Felder

        private Product _selected;

        #endregion

        #region Konstruktor

        static ListView()
        {
            // The view must exist before the helper, which keeps it as Instance and reads its
            // controls from it; the private constructor does not touch Helper.
            Instance = new ListView();
            Helper = new ListHelperForProducts(Instance);
            // The handler reads Instance rather than a captured view. It is registered before
            // Load, so a Collection change raised while loading reaches the Products binding.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => Instance.OnPropertyChanged("Products"), "Collection");
            Helper.Load();
        }

        private ListView()
        {
            InitializeComponent();
            DataContext = this;
        }

        #endregion

        #region Eigenschaften

        public static ListView Instance { get; private set; }

        public static ListHelperForProducts Helper { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die angezeigten (gefilterten) Artikel
        /// </summary>
        public ObservableCollection<Product> Products
        {
            // Helper is still null while the private constructor runs InitializeComponent and sets
            // DataContext, so bindings see null until the Collection notification.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public Product SelectedProduct
        {
            get { return _selected; }
            set
            {
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedProduct");
            }
        }

        #endregion

        /// <summary>
        /// Doppelklick öffnet den Artikel über die Befehle der Werkzeugleiste.
        /// </summary>
        private void ListViewProdukte_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Without a selection nothing happens. Otherwise the Open command is executed with
            // TopListView.Instance as its target, so the command bindings reachable from that
            // toolbar decide what opening means.
            if (ListViewProdukte.SelectedItem != null)
            {
                ApplicationCommands.Open.Execute(ListViewProdukte.SelectedItem, TopListView.Instance);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Listenhilfe

        public class ListHelperForProducts : ListHelperClass<Product>
        {
            /// <summary>
            /// Stores the view as the base class's Instance; each getter below casts it back to
            /// ListView to reach the named control.
            /// </summary>
            public ListHelperForProducts(ListView instance) : base(StaticTables.Products)
            {
                Instance = instance;
            }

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
                return ((ListView)Instance).ListViewProdukte;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return ((ListView)Instance).TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return ((ListView)Instance).ProgressBarSuche;
            }

            protected override void InsertUpdateDelete(Product element, ElementAction action, Product oldElement = null)
            {
                switch (action)
                {
                    case ElementAction.Insert:
                    case ElementAction.Update:
                        // Insert and Update share one save call, whose returned ID is written back
                        // into the product; other actions do nothing.
                        element.ID = DbModel.DAL.Product.UpdateInsertDelete(element, false, true);
                        break;
                    case ElementAction.Delete:
                        DbModel.DAL.Product.Delete(element);
                        break;
                }
            }
        }

        #endregion
    }
}
