using System.Windows.Controls;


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
