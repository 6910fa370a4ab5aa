/*
 * Binds its XAML to a new AbZuschlagViewModel wrapped around the wizard's shared
 * BodyWizardViewModel.
 */
using System.Windows;
using System.Windows.Controls;


namespace WelleNex.Wizard
{
    /// <summary>
    ///     Interaktionslogik für UcAbZuschlag.xaml
    /// </summary>
    public partial class UcAbZuschlag
    {
        public UcAbZuschlag(BodyWizardViewModel vm)
        {
            DataContext = new AbZuschlagViewModel(vm);
            InitializeComponent();
        }
    }
}
