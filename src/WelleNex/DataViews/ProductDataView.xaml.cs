using System;
using System.ComponentModel;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Bearbeitung eines Artikels: NewProduct ist die bearbeitete Kopie, SelectedProduct das Original
    /// in der Liste (null bei einem neuen Datensatz).
    /// </summary>
    public partial class ProductDataView : INotifyPropertyChanged
    {
        #region Felder

        private Product _neuesProdukt;
        private Product _ausgewaehltesProdukt;

        #endregion

        #region Konstruktor

        static ProductDataView()
        {
            Instance = new ProductDataView();
        }

        private ProductDataView()
        {
            InitializeComponent();
            DataContext = this;
            DropDownCategory.TextBinden("Category");
        }

        #endregion

        #region Eigenschaften

        public static ProductDataView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Der angezeigte und bearbeitete Datensatz
        /// </summary>
        public Product NewProduct
        {
            get { return _neuesProdukt; }
            set
            {
                _neuesProdukt = value;
                OnPropertyChanged("NewProduct");
            }
        }

        /// <summary>
        /// Der Datensatz der Liste, den NewProduct beim Speichern ersetzt
        /// </summary>
        public Product SelectedProduct
        {
            get { return _ausgewaehltesProdukt; }
            set
            {
                _ausgewaehltesProdukt = value;
                OnPropertyChanged("SelectedProduct");
            }
        }

        #endregion

        #region Ereignisse

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (NewProduct == null)
            {
                return;
            }
            var neu = NewProduct.ID == 0;
            ListViews.Products.ListView.Helper.DoInsertUpdateDelete(NewProduct, neu ? ElementAction.Insert : ElementAction.Update, neu ? null : SelectedProduct);
            SelectedProduct = NewProduct;
            NewProduct = (Product)NewProduct.Clone();
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        /// <summary>
        /// Datenblatt, Etikett oder Lagerbewegungen des gespeicherten Artikels drucken (Art im Tag der Schaltfläche).
        /// </summary>
        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedProduct == null || SelectedProduct.ID == 0)
            {
                MessageBox.Show("Bitte den Artikel zuerst speichern.");
                return;
            }
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtArtikel(printView.LiLaInView.PreviewControl, SelectedProduct,
                (PrintViewPrintType)Enum.Parse(typeof(PrintViewPrintType), (string)((FrameworkElement)sender).Tag));
            printView.ShowDialog();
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
