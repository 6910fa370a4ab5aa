/*
 * Binds its XAML to a new RabattViewModel built from the wizard's shared view model.
 */
namespace WelleNex.Wizard
{
    /// <summary>
    ///     Interaktionslogik für UcRabatt.xaml
    /// </summary>
    public partial class UcRabatt
    {
        public UcRabatt(BodyWizardViewModel vm)
        {
            DataContext = new RabattViewModel(vm);
            InitializeComponent();
        }
    }
}
