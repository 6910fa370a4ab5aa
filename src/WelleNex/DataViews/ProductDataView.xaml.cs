/*
 * Edits one product in a single shared view, like the distributor view: NewProduct is the bound
 * edit target, and SelectedProduct is the list record it replaces on save. Every assignment to
 * NewProduct reloads the file list from the product's folder below DateienOrdner, chosen by the
 * product ID (0 while unsaved). Files are therefore attached under ID 0 before the first save.
 * Saving a new product calls MoveFiles from 0 to its ID, and leaving an unsaved product calls
 * ClearTempFiles. Printing uses only the saved SelectedProduct.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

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

        /// <summary>
        /// Runs once, on first use of the type; the private constructor leaves Instance as the only
        /// access.
        /// </summary>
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
                // Reloading here keeps the file list in step with whatever product is shown,
                // including the Clone set after saving.
                DateienLaden();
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
            // MoveFiles reads NewProduct.ID after the insert call, so it has to come after
            // DoInsertUpdateDelete.
            if (neu)
            {
                DateienUtility.MoveFiles(0, NewProduct.ID, DateienOrdner);
            }
            SelectedProduct = NewProduct;
            // The setter also reloads the file list for the saved ID.
            NewProduct = (Product)NewProduct.Clone();
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            // Only a product with ID 0 triggers ClearTempFiles; the files of saved products are
            // left alone.
            if (NewProduct != null && NewProduct.ID == 0)
            {
                DateienUtility.ClearTempFiles(DateienOrdner);
            }
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        /// <summary>
        /// Datenblatt, Etikett oder Lagerbewegungen des gespeicherten Artikels drucken (Art im Tag der Schaltfläche).
        /// </summary>
        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            // Printing works from the list record, so a product without a saved ID is refused.
            if (SelectedProduct == null || SelectedProduct.ID == 0)
            {
                MessageBox.Show("Bitte den Artikel zuerst speichern.");
                return;
            }
            var printView = new PrintView();
            // The button's Tag must be a string naming a PrintViewPrintType member; Enum.Parse
            // throws on any other text, and a non-string Tag fails the cast.
            ListLabelInstance.Instance.AnsichtArtikel(printView.LiLaInView.PreviewControl, SelectedProduct,
                (PrintViewPrintType)Enum.Parse(typeof(PrintViewPrintType), (string)((FrameworkElement)sender).Tag));
            printView.ShowDialog();
        }

        #endregion

        #region Angehängte Dateien

        /// <summary>
        /// Stammordner der Artikeldateien (je Artikel ein Ordner mit seiner ID, ein neuer Artikel: 0_Benutzer).
        /// </summary>
        private static string DateienOrdner
        {
            get { return Paths.ProdukteDateienOrdner.AbsoluterPfad; }
        }

        private string AusgewaehlteDatei
        {
            // This is null while no product is loaded, so the handlers below can read
            // NewProduct.ID once it is non-null.
            get { return NewProduct == null ? null : ListBoxDateien.SelectedItem as string; }
        }

        private void DateienLaden()
        {
            // ID 0 selects the folder used by a product that is not yet saved.
            var ordner = DateienUtility.GetDirectoryPathById(DateienOrdner, NewProduct == null ? 0 : NewProduct.ID);
            // A missing folder gives a null source, which empties the list box.
            ListBoxDateien.ItemsSource = Directory.Exists(ordner) ? Directory.GetFiles(ordner).Select(Path.GetFileName).ToList() : null;
        }

        private void ButtonDateiHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            if (NewProduct == null)
            {
                return;
            }
            var pfad = WellenexFileDialog.OpenFileDialog();
            try
            {
                // Only an IOException is caught and reported with the file-exists text; the list
                // is reloaded after either outcome.
                DateienUtility.AddFile(pfad, DateienOrdner, NewProduct.ID);
            }
            catch (IOException)
            {
                MessageBox.Show(string.Format(Strings.DIE_DATEI_X_EXISTIERT_BEREITS, Path.GetFileName(pfad)));
            }
            DateienLaden();
        }

        private void ButtonDateiOeffnen_Click(object sender, RoutedEventArgs e)
        {
            if (AusgewaehlteDatei != null)
            {
                DateienUtility.OpenFile(DateienOrdner, AusgewaehlteDatei, NewProduct.ID);
            }
        }

        /// <summary>
        /// Speichert eine Kopie der ausgewählten Datei an einem gewählten Ort.
        /// </summary>
        private void ButtonDateiKopieren_Click(object sender, RoutedEventArgs e)
        {
            var datei = AusgewaehlteDatei;
            // Without a selection no dialog opens; the dialog gets the file's extension and name,
            // and a null result skips the copy.
            var ziel = datei == null ? null : WellenexFileDialog.SaveFileDialog(null, Path.GetExtension(datei), datei);
            if (ziel != null)
            {
                DateienUtility.DownloadFile(DateienOrdner, datei, NewProduct.ID, ziel);
            }
        }

        private void ButtonDateiLoeschen_Click(object sender, RoutedEventArgs e)
        {
            if (AusgewaehlteDatei != null)
            {
                DateienUtility.DeleteFile(DateienOrdner, NewProduct.ID, AusgewaehlteDatei);
                // The list is reloaded so the deleted name leaves the box.
                DateienLaden();
            }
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
