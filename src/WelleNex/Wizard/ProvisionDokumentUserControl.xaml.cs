/*
 * Shows a wizard page bound to a WizardProvisionDokument built around the wizard's view model.
 */
namespace WelleNex.Wizard
{
    using System.Windows.Controls;
    using Apps.Commission;

    public partial class ProvisionDokumentUserControl : UserControl
    {
        public ProvisionDokumentUserControl(BodyWizardViewModel viewModel)
        {
            // Assigned before InitializeComponent, so the markup's bindings find this context when
            // they are created.
            this.DataContext = new WizardProvisionDokument(viewModel);
            this.InitializeComponent();
        }
    }
}
