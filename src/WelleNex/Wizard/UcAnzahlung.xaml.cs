using System.Windows.Controls;
using TELTAVAN.ModelLight.BodyWizard;


namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaktionslogik für UcAnzahlung.xaml
    /// </summary>
    public partial class UcAnzahlung : UserControl
    {
        public UcAnzahlung(BodyWizardViewModel wizardViewModel)
        {
            DataContext = new AnzahlungViewModel(wizardViewModel);
            InitializeComponent();
        }
    }
}
