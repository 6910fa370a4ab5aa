using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex._Resources.Languages;
using WelleNex.Wizard;
using System.Collections.ObjectModel;
using WelleNex.Apps.Kasse;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Interaktionslogik für OrderConfirmationsTopListView.xaml
    /// </summary>
    public partial class OrderConfirmationsTopListView
    {

        #region Class constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        private OrderConfirmationsTopListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicitly constructs an instance of the <see cref="OrderConfirmationsTopListView"/> class.
        /// </summary>
        static OrderConfirmationsTopListView()
        {
            Instance = new OrderConfirmationsTopListView();
        }

        #endregion


        #region Fields and Properties

        /// <summary>
        /// Gets the common instance
        /// </summary>
        public static OrderConfirmationsTopListView Instance
        {
            private set;
            get;
        }
        #endregion


        #region Handler Button

        /// <summary>
        /// Click event handler method for ButtonDelete.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                OrderConfirmationsListView.Instance.Helper.DoInsertUpdateDelete(OrderConfirmationsListView.Instance.SelectedAuftrag, ElementAction.Delete, null);
                OrderConfirmationsListView.Instance.SelectedAuftrag = null;
            }
        }

        /// <summary>
        /// Click event handler method for ButtonExport.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            var expw = new ExportView(Strings.AUFTRAEGE, OrderConfirmationsListView.Instance.Auftraege);
            expw.ShowDialog();
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToAngebot.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToAngebot_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                var copywindow = new WiDokumentKopieren(OrderConfirmationsListView.Instance.SelectedAuftrag, CopyTargetType.Angebot);
                copywindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToAuftrag.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToAuftrag_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                var copywindow = new WiDokumentKopieren(OrderConfirmationsListView.Instance.SelectedAuftrag, CopyTargetType.Auftrag);
                copywindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToLieferschein.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToLieferschein_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                var copywindow = new WiDokumentKopieren(OrderConfirmationsListView.Instance.SelectedAuftrag, CopyTargetType.Lieferschein);
                copywindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToRechnung.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToRechnung_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                var copywindow = new WiDokumentKopieren(OrderConfirmationsListView.Instance.SelectedAuftrag, CopyTargetType.Rechnung);
                copywindow.ShowDialog();

            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToGutschrift.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToGutschrift_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                var copywindow = new WiDokumentKopieren(OrderConfirmationsListView.Instance.SelectedAuftrag, CopyTargetType.Gutschrift);
                copywindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToBestellung.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToBestellung_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {
                var copywindow = new WiDokumentKopieren(OrderConfirmationsListView.Instance.SelectedAuftrag, CopyTargetType.Bestellung);
                copywindow.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonBack.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last, null);
        }

        /// <summary>
        /// Click event handler method for ButtonStatus.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonStatus_Click(object sender, RoutedEventArgs e)
        {
            OrderConfirmationsListView.Instance.OpenStatus();
        }

        /// <summary>
        /// Click event handler method for ButtonAdd.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Wizard, new BodyWizardViewModel(new DokumentAuftrag(true), null));
        }

        /// <summary>
        /// Click event handler method for ButtonEdit.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            if (OrderConfirmationsListView.Instance.SelectedAuftrag != null)
            {

                BodyWizardViewModel vm = new BodyWizardViewModel((Dokument)OrderConfirmationsListView.Instance.SelectedAuftrag.Clone(), OrderConfirmationsListView.Instance.SelectedAuftrag);
                vm.NewDocument.Positionen = new ObservableCollection<DokumentPosition>();
                foreach (DokumentPosition pos in vm.SelectedDocument.Positionen)
                {
                    vm.NewDocument.Positionen.Add((DokumentPosition)pos.Clone());
                }
                Start.Instance.SwitchContent(SwitchContentType.Wizard, vm);
            }
        }

        /// <summary>
        /// Click event handler method for ButtonHelp.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.ShowHelp(Start.SwitchHelp.Documents);
        }

        /// <summary>
        /// Kopiert das Dokument in den Vorbereiter
        /// </summary>
        /// <param name="sender">Event-Sender</param>
        /// <param name="e">Event-Argumente</param>
        private void KopierenInRegKasse(object sender, RoutedEventArgs e)
        {
            DdBtn.IsOpen = false;
            if (OrderConfirmationsListView.Instance.SelectedAuftrag == null)
            {
                return;
            }
            var temp = (Dokument)OrderConfirmationsListView.Instance.SelectedAuftrag.Clone();
            KasseViewViewModel.KopierenInVorbereiter(temp);
        }
        #endregion
    }
}
