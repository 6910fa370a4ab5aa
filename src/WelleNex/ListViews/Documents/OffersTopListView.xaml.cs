using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex._Resources.Languages;
using WelleNex.Apps.Kasse;
using WelleNex.Extensions.Lists;
using WelleNex.Wizard;
using System.Collections.ObjectModel;



namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Interaktionslogik für OffersTopListView.xaml
    /// </summary>
    public partial class OffersTopListView
    {

        #region Class constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        private OffersTopListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicitly constructs an instance of the <see cref="OffersTopListView"/> class.
        /// </summary>
        static OffersTopListView()
        {
            Instance = new OffersTopListView();
        }

        #endregion


        #region Fields and Properties
        /// <summary>
        /// Gets the common instance
        /// </summary>
        public static OffersTopListView Instance
        {
            get;
            private set;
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
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                OffersListView.Instance.Helper.DoInsertUpdateDelete(OffersListView.Instance.SelectedAngebot, ElementAction.Delete, null);
                OffersListView.Instance.SelectedAngebot = null;
            }
        }
        /// <summary>
        /// Click event handler method for ButtonExport.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            var expw = new WelleNex.Common.ExportView(Strings.ANGEBOTE, OffersListView.Instance.Angebote);
            expw.ShowDialog();
        }

        /// <summary>
        /// Click event handler method for ButtonCopyToAngebot.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonCopyToAngebot_Click(object sender, RoutedEventArgs e)
        {
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                var copywindow = new WiDokumentKopieren(OffersListView.Instance.SelectedAngebot, CopyTargetType.Angebot);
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
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                var copywindow = new WiDokumentKopieren(OffersListView.Instance.SelectedAngebot, CopyTargetType.Auftrag);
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
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                var copywindow = new WiDokumentKopieren(OffersListView.Instance.SelectedAngebot, CopyTargetType.Lieferschein);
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
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                var copywindow = new WiDokumentKopieren(OffersListView.Instance.SelectedAngebot, CopyTargetType.Rechnung);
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
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                var copywindow = new WiDokumentKopieren(OffersListView.Instance.SelectedAngebot, CopyTargetType.Gutschrift);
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
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                var copywindow = new WiDokumentKopieren(OffersListView.Instance.SelectedAngebot, CopyTargetType.Bestellung);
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
            OffersListView.Instance.OpenStatus();
        }

        /// <summary>
        /// Click event handler method for ButtonAdd.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Wizard, new BodyWizardViewModel(new DokumentAngebot(true), null));
        }

        /// <summary>
        /// Click event handler method for ButtonEdit.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            if (OffersListView.Instance.SelectedAngebot != null)
            {
                BodyWizardViewModel vm = new BodyWizardViewModel((Dokument)OffersListView.Instance.SelectedAngebot.Clone(), OffersListView.Instance.SelectedAngebot);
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
            if (OffersListView.Instance.SelectedAngebot == null)
            {
                return;
            }
            var temp = (DokumentAngebot)OffersListView.Instance.SelectedAngebot.Clone();
            KasseViewViewModel.KopierenInVorbereiter(temp);
        }
        #endregion
    }
}
