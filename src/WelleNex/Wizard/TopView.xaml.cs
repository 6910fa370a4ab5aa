/*
 * Toolbar above the document wizard. It shows or hides buttons depending on the document type and
 * the e-invoice setting, switches the wizard body between the General, Customer and Product steps,
 * and saves or discards the document being edited. Every handler works through the
 * BodyWizardViewModel passed to the constructor: NewDocument is the document being edited, and
 * WizardView refreshes its preview. Each step handler disables its own button and enables the
 * other two, and the help handler reads those states to tell which step is showing. Save-and-quit
 * replaces the document with an empty one of the same type and returns to the previous screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel.TableDescription;
using WelleNex.ListViews.Documents;
using WelleNex.Wizard.eRechnung;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for TopView.xaml
    /// </summary>
    public partial class TopView : UserControl
    {
        /// <summary>
        /// The same object as DataContext; every handler reads NewDocument, WizardView and the save
        /// and navigation calls from it.
        /// </summary>
        public readonly BodyWizardViewModel ViewModel;

        public TopView(BodyWizardViewModel vm)
        {
            ViewModel = vm;
            DataContext = vm;
            InitializeComponent();

            // The e-invoice button stays collapsed unless the e-invoice credential is active.
            ButtonERechnung.Visibility = !CredentialManager.Credential.ERechnung.Aktiv
                                             ? Visibility.Collapsed
                                             : Visibility.Visible;
            // eine Bestellung geht an einen Lieferanten, alle anderen Dokumente an einen Kunden
            ButtonLieferant.Visibility = vm.NewDocument is DokumentBestellung ? Visibility.Visible : Visibility.Collapsed;
            ButtonCustomer.Visibility = vm.NewDocument is DokumentBestellung ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ButtonAktualisieren_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.NewDocument == null)
            {
                return;
            }
            // Without a NewDocument there is nothing to preview, so the click does nothing.
            ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
        }

        private void ButtonOeffnen_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.NewDocument == null)
            {
                return;
            }
            // The preview's file name is cleared before the modal document window opens; the
            // Refresh after the pause then loads the document again.
            ViewModel.WizardView.PreviewControl.FileName = string.Empty;
            var window = new DokumentEinzelnView(ViewModel.NewDocument);
            // ShowDialog blocks until the window closes, so the sleep and refresh below run only
            // afterwards.
            window.ShowDialog();
            System.Threading.Thread.Sleep(CommonCode.IsKbo3 ? 2000 : 1000); //sonst hält das File zu lange und die Vorschau zeigt es nicht an
            ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            // Leaving discards unsaved changes, so it goes ahead only when the user confirms with
            // OK.
            var result = MessageBox.Show(_Resources.Languages.Strings.OHNE_SPEICHERN_SCHLIESSEN_FRAGE,
                                         "Warnung",
                                         MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.Cancel)
            {
                return;
            }
            // The view model is told about the cancel before the main window switches back to the
            // content shown last.
            ViewModel.OnCancel(EventArgs.Empty);
            Start.Instance.SwitchContent(SwitchContentType.Last, null);
        }

        private void ButtonGeneral_Click(object sender, RoutedEventArgs e)
        {
            // Each step handler shows its part of the body and disables its own button, so the
            // disabled button marks the current step.
            ViewModel.SwitchContent(BodyWizardViewContent.General);
            ButtonGeneral.IsEnabled = false;
            ButtonCustomer.IsEnabled = true;
            ButtonProduct.IsEnabled = true;
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonCustomer_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SwitchContent(BodyWizardViewContent.Customer);
            ButtonGeneral.IsEnabled = true;
            ButtonCustomer.IsEnabled = false;
            ButtonProduct.IsEnabled = true;
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonProduct_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SwitchContent(BodyWizardViewContent.Product);
            ButtonGeneral.IsEnabled = true;
            ButtonCustomer.IsEnabled = true;
            ButtonProduct.IsEnabled = false;
            if (ViewModel.NewDocument != null)
            {
                ViewModel.WizardView.Refresh(ViewModel.NewDocument, true);
            }
        }

        private void ButtonSaveQuit_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is reset and the view stays open when Save fails.
            if (ViewModel.Save(false, false))
            {
                // For each known document type, the selection in the matching list view is cleared
                // and NewDocument becomes a new empty document of that type. For any other type
                // nothing is reset, but the view still switches back.
                if (ViewModel.NewDocument is DokumentRechnung)
                {
                    ViewModel.SelectedDocument = null;
                    InvoicesListView.Instance.SelectedRechnung = null;
                    ViewModel.ClearNewDocument(new DokumentRechnung(true));
                }
                else if (ViewModel.NewDocument is DokumentLieferschein)
                {
                    ViewModel.SelectedDocument = null;
                    DeliveryNotesListView.Instance.SelectedLieferschein = null;
                    ViewModel.ClearNewDocument(new DokumentLieferschein(true));
                }
                else if (ViewModel.NewDocument is DokumentAngebot)
                {
                    ViewModel.SelectedDocument = null;
                    OffersListView.Instance.SelectedAngebot = null;
                    ViewModel.ClearNewDocument(new DokumentAngebot(true));
                }
                else if (ViewModel.NewDocument is DokumentAuftrag)
                {
                    ViewModel.SelectedDocument = null;
                    OrderConfirmationsListView.Instance.SelectedAuftrag = null;
                    ViewModel.ClearNewDocument(new DokumentAuftrag(true));
                }
                else if (ViewModel.NewDocument is DokumentBestellung)
                {
                    ViewModel.SelectedDocument = null;
                    OrdersListView.Instance.SelectedBestellung = null;
                    ViewModel.ClearNewDocument(new DokumentBestellung(true));
                }
                else if (ViewModel.NewDocument is DokumentGutschrift)
                {
                    ViewModel.SelectedDocument = null;
                    CreditNotesListView.Instance.SelectedGutschrift = null;
                    ViewModel.ClearNewDocument(new DokumentGutschrift(true));
                }
                // Runs after every successful save, whatever the document type.
                Start.Instance.SwitchContent(SwitchContentType.Last, null);
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            Speichern(true);
        }

        /// <summary>
        /// Returns true only if Save succeeds and a NewDocument still exists afterwards. The save
        /// button passes true as zwischenspeichern, while callers that use the default pass false.
        /// </summary>
        public bool Speichern(bool zwischenspeichern = false)
        {
            if (ViewModel.Save(false, zwischenspeichern))
            {
                return ViewModel.NewDocument != null;
            }
            return false;
        }

        private void ButtonERechnung_Click(object sender, RoutedEventArgs e)
        {
            // Modal dialog for the e-invoice credentials, opened with the current document, which
            // may be null.
            new CredentialsView(ViewModel.NewDocument).ShowDialog();
        }

        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            // The disabled step button tells the current step. Customer is checked before Product,
            // and General is the fallback, including when no button is disabled.
            if (!ButtonCustomer.IsEnabled)
            {
                Start.Instance.ShowHelp(Start.SwitchHelp.WizardStepCustomer);
                return;
            }
            if (!ButtonProduct.IsEnabled)
            {
                Start.Instance.ShowHelp(Start.SwitchHelp.WizardStepProduct);
                return;
            }
            Start.Instance.ShowHelp(Start.SwitchHelp.WizardStepGeneral);
        }
    }
}
