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

            // die gewählte Zahlungsart (z.B. "Bar", "Kassenbuch:Name" oder "Registrierkasse") ins ViewModel
            DropDownZahlungsart.ComboBox.SelectionChanged += (sender, args) =>
            {
                var eintrag = DropDownZahlungsart.ComboBox.SelectedItem as DbModel.TableDescription.List;
                ((AnzahlungViewModel)DataContext).Zahlungsart = eintrag != null ? eintrag.Val : null;
            };
        }
    }
}
