/*
 * Binds its XAML to a new WiederholungViewModel built from the wizard's shared view model.
 */
namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for UcWiederholung.xaml
    /// </summary>
    public partial class UcWiederholung
    {
        public UcWiederholung(BodyWizardViewModel vm)
        {
            DataContext = new WiederholungViewModel(vm);
            InitializeComponent();
        }
    }
}
