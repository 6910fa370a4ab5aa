/*
 * Binds its XAML to a new VersandkostenViewModel built from the wizard's shared view model.
 */
namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for ucVersandkosten.xaml
    /// </summary>
    public partial class UcVersandkosten
    {
        public UcVersandkosten(BodyWizardViewModel vm)
        {
            DataContext = new VersandkostenViewModel(vm);
            InitializeComponent();
        }
    }
}
