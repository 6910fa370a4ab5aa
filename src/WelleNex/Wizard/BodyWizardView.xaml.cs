/*
 * Hosts the body step of a document wizard. The constructor binds to a BodyWizardViewModel and
 * places its WizardView in the right-hand content area, and each button asks the view model to
 * switch to one detail panel. Three read-only flags combine the document type with settings from
 * CredentialManager, and selection changes make the WizardView refresh against the view model's
 * NewDocument.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using WelleNex.DbModel.TableDescription;
using System.Windows.Media.Animation;
using WelleNex.Extensions;
using WelleNex.Credentials;

using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for BodyWizardView.xaml
    /// </summary>
    public partial class BodyWizardView : UserControl
    {
        public static readonly RoutedCommand SelectionChangedCommand = new RoutedCommand();
        private readonly BodyWizardViewModel _viewModel;
        /// <summary>
        /// True only when NewDocument is a DokumentRechnung and the RechnungWiederholung setting is
        /// active; any other document type gives false whatever the setting.
        /// </summary>
        public bool WiederholungVisible
        {
            get
            {
                return _viewModel.NewDocument is DokumentRechnung && CredentialManager.Credential.RechnungWiederholung.Aktiv;
            }
        }

        /// <summary>
        /// For invoices, true if OffenePosten is not disabled in the GUI rights, or if Kassenbuch
        /// or Registrierkasse is active; e.g. OffenePosten disabled but Kassenbuch active still
        /// gives true.
        /// </summary>
        public bool AnzahlungVisible
        {
            get
            {
                return _viewModel.NewDocument is DokumentRechnung && (!CredentialManager.GuiRechte.OffenePosten.Deaktiviert || CredentialManager.Credential.Kassenbuch.Aktiv || CredentialManager.Credential.Registrierkasse.Aktiv);
            }
        }
        public bool ProvisionenVisible
        {
            get
            {
                return _viewModel.NewDocument is DokumentRechnung && CredentialManager.Credential.Provisionen.Aktiv;
            }
        }
        /// <summary>
        /// The argument must be a BodyWizardViewModel, or the cast throws InvalidCastException
        /// before the view is built; the same object serves as DataContext and as the typed
        /// _viewModel.
        /// </summary>
        public BodyWizardView(ViewModelBase viewmodel)
        {
            DataContext = viewmodel;

            _viewModel = (BodyWizardViewModel)viewmodel;
            InitializeComponent();

            // Must follow InitializeComponent, which creates ContentControlRight.
            ContentControlRight.Content = _viewModel.WizardView;
        }

        private void ComboBoxVorlage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.WizardView.Refresh(_viewModel.NewDocument);
        }

        /// <summary>
        /// Does the same refresh as the combo box handler, reached through a routed command.
        /// </summary>
        private void SelectionChangedExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            _viewModel.WizardView.Refresh(_viewModel.NewDocument);
        }

        private void ButtonVersandkosten_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Versandkosten);
        }

        private void ButtonRabatt_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.Rabatt);
        }

        private void ButtonAbZuschlag_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.SwitchContent(BodyWizardViewContent.AbZuSchlag);
        }

        private void ButtonAnzahlung_Click(object sender, RoutedEventArgs e)
        {

            _viewModel.SwitchContent(BodyWizardViewContent.Anzahlung);
        }

        
        /// <summary>
        /// Checks only the document type, not the RechnungWiederholung setting that
        /// WiederholungVisible also requires.
        /// </summary>
        private void ButtonWiederholung_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.NewDocument is DokumentRechnung)
             _viewModel.SwitchContent(BodyWizardViewContent.Wiederholung);
        }

        /// <summary>
        /// The provision panel needs a saved document. With no SelectedDocument the user is asked
        /// to save first, and both a No answer and a failed Save return here without switching.
        /// </summary>
        private void ButtonProvisionDokument_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.SelectedDocument == null)
            {
                MessageBoxResult result = MessageBox.Show(Strings.UM_PROVISIONEN_ZU_VERRECHNEN_RECHNUNG_SPEICHERN, Strings.SPEICHERN_FRAGE, MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (result != MessageBoxResult.Yes) return;

                if (!_viewModel.Save()) return;
            }
            
            _viewModel.SwitchContent(BodyWizardViewContent.Provision);
        }

        private void ButtonStartDesigner_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.WizardView.StartDesigner();
        }
    }
}
