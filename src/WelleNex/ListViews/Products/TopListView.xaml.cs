/*
 * WPF code-behind for the product list screen: routed command and button handlers that prepare the
 * product editor, delete products with their files, and open print preview, import and export
 * dialogs. Open, New and Copy all fill ProductDataView.Instance's SelectedProduct and NewProduct
 * before switching the Start content to the product data page, so that page finds its state
 * already set. SelectedProduct holds the original list item when editing and is null for new or
 * copied products. NewProduct is always the working object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using WelleNex.Apps.Import;
using WelleNex.Common;
using WelleNex.DataViews;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.Extensions.Lists;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.ListViews.Products
{
    public partial class TopListView
    {

        /// <summary>
        /// The single instance is created eagerly by the static constructor, and the private
        /// constructor keeps other code from making more.
        /// </summary>
        static TopListView()
        {
           Instance = new TopListView();
        }
        private TopListView()
        {
            // PrintCommand is assigned before InitializeComponent, so bindings created while the
            // XAML loads already see the command even though the property raises no change
            // notification.
            PrintCommand = new RelayCommand(PrintExecuted);
            InitializeComponent();
        }

        public static TopListView Instance { get; private set; }

        public ICommand PrintCommand { get; private set; }


        

        private void BackExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void NewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ProductDataView.Instance.SelectedProduct = null;
            ProductDataView.Instance.NewProduct = new Product(false);

            Start.Instance.SwitchContent(SwitchContentType.ProductsData);
        }

        private void CanOpenExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Open, Copy and Delete are enabled only when a parameter is present, and their
            // handlers cast it to Product without a type check.
            e.CanExecute = e.Parameter != null;
        }

        private void OpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var product = (Product)e.Parameter;
            ProductDataView.Instance.SelectedProduct = product;
            // The editor works on a clone, so changes land on the copy while SelectedProduct keeps
            // the original list item.
            ProductDataView.Instance.NewProduct = (Product)product.Clone();
            Start.Instance.SwitchContent(SwitchContentType.ProductsData);
        }

        private void CanCopyExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null;
        }

        private void CopyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var product = (Product)e.Parameter;
           
            // A copy counts as a new product: no SelectedProduct, ID and total stock reset to 0,
            // and fresh empty price and movement collections, so none of these are carried over
            // from the source.
            ProductDataView.Instance.SelectedProduct = null;
            ProductDataView.Instance.NewProduct = (Product)product.Clone();
            ProductDataView.Instance.NewProduct.ID = 0;
            ProductDataView.Instance.NewProduct.StockTot = 0;
            ProductDataView.Instance.NewProduct.Productprices = new System.Collections.ObjectModel.ObservableCollection<ProductPrice>();
            ProductDataView.Instance.NewProduct.ProductMovements = new System.Collections.ObjectModel.ObservableCollection<ProductMovement>();
            // In network mode the stored numbers are refreshed first, so the next article number
            // is counted up from the current value rather than a stale one.
            if (Settings.Instance.NetworkInUse == "1")
            { Settings.Instance.RefreshNummern(); }
            ProductDataView.Instance.NewProduct.CodeNr = new NumberString(new Hochzaehlen(Settings.Instance.ArtikelnummerNn).Increment());
            if (File.Exists(product.PhotoPath))
            {
                // NewProduct.ID is 0 at this point, so the file is named "0_" plus the Windows
                // user name plus ".jpg". An existing file with that name is deleted because
                // File.Copy without overwrite throws when the target exists.
                var newPhotoPath = Path.Combine(Paths.ProdukteBilderOrdner.AbsoluterPfad,
                    ProductDataView.Instance.NewProduct.ID + "_" + Environment.UserName + ".jpg");
                if (File.Exists(newPhotoPath)) File.Delete(newPhotoPath);
                File.Copy(product.PhotoPath, newPhotoPath);
            }
            Start.Instance.SwitchContent(SwitchContentType.ProductsData);
        }

        private void CanDeleteExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null;
        }

        private void DeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var product = (Product)e.Parameter;
            // File cleanup failures are only logged, as a stack trace, and the database delete
            // below still runs.
            try
            {
                var photoPath = product.PhotoPath;
                if (File.Exists(photoPath))
                    File.Delete(photoPath);

                // Attachments live in a folder named by the invariant-culture ID, for example "42"
                // for ID 42, and the whole folder is removed recursively.
                var productAttachmentDirectory =
                    Path.Combine(Paths.ProdukteDateienOrdner.AbsoluterPfad,
                    product.ID.ToString(CultureInfo.InvariantCulture));

                if (System.IO.Directory.Exists(productAttachmentDirectory))
                    System.IO.Directory.Delete(productAttachmentDirectory, true);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex.StackTrace);
            }
            ListView.Helper.DoInsertUpdateDelete(product, ElementAction.Delete);
            // Clears the selection in both the editor and the list, and resets the editor to a
            // fresh product, so nothing still points at the deleted record.
            ProductDataView.Instance.SelectedProduct = null;
            ListView.Instance.ListViewProdukte.SelectedItem = null;
            ProductDataView.Instance.NewProduct = new Product(false);
        }

        private void PrintExecuted(object parameter)
        {
            // Any parameter that is not a ProductPrintType, including null, prints nothing. Each
            // type opens its own modal preview. Preisinformation and Inventurliste share one
            // report call that differs only in its boolean flag.
            var d = parameter as ProductPrintType?;
            if (d == null) return;

            if (d == ProductPrintType.Preisinformation)
            {
                var _printView = new PrintView();
                ListLabelInstance.Instance.AnsichtAlleArtikel(_printView.LiLaInView.PreviewControl, false);
                _printView.ShowDialog();
            }
            if (d == ProductPrintType.Inventurliste)
            {
                var _printView = new PrintView();
                ListLabelInstance.Instance.AnsichtAlleArtikel(_printView.LiLaInView.PreviewControl, true);
                _printView.ShowDialog();
            }
            if (d == ProductPrintType.Lagerbewegungen)
            {
                var _printView = new PrintView();
                ListLabelInstance.Instance.AnsichtAlleLagerbewegungen(_printView.LiLaInView.PreviewControl);
                _printView.ShowDialog();
            }

            if (d == ProductPrintType.NachbestellungsListe)
            {
                var _printView = new PrintView();
                ListLabelInstance.Instance.AnsichtNachbestellungen(_printView.LiLaInView.PreviewControl);
                _printView.ShowDialog();
            }
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Start.Instance.ShowHelp(Start.SwitchHelp.ProductsList);
        }

        private void LagerbewegungPrint(object sender, RoutedEventArgs e)
        {
            // The menu handlers call PrintExecuted directly, while PreisinformationPrint goes
            // through PrintCommand, which wraps the same method.
            PrintExecuted(ProductPrintType.Lagerbewegungen);
        }

        private void NachbestellungsListePrint(object sender, RoutedEventArgs e)
        {
            PrintExecuted(ProductPrintType.NachbestellungsListe);
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            // Raises the Open command on this view with the current list selection as its
            // parameter, so the command's CanExecute check and OpenExecuted handle it.
            ApplicationCommands.Open.Execute(ListView.Instance.ListViewProdukte.SelectedItem, this);
        }

        private void ButtonImport_Click(object sender, RoutedEventArgs e)
        {
            Apps.Import.Start.ShowInstance(Apps.Import.Start.ImportSourceType.Product);
            // Reloads the list after the import call so imported products appear.
            ListView.Helper.Refresh();
        }

        private void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            // The export includes IDs. A null table stops here without showing a dialog.
            var dt = DataTableConverter.ConvertDataToDataTableWithUserReadableHeaders(ListView.Instance.Products, DataTableConverter.ConvertType.ExportMitId);
            if (dt == null) return;
            ExportView exportView = new ExportView(Strings.ARTIKEL, dt, true);
            exportView.ShowDialog();
        }

        private void InventurlistePrint(object sender, RoutedEventArgs e)
        {
            PrintExecuted(ProductPrintType.Inventurliste);
        }

        private void PreisinformationPrint(object sender, RoutedEventArgs e)
        {
            PrintCommand.Execute(ProductPrintType.Preisinformation);
        }   
    }
}
