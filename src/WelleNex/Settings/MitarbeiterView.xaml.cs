/*
 * Code-behind of the employee management window. It owns its own view model and copies the two
 * password boxes into the selected employee's password handler. It clears the boxes whenever the
 * view model changes the selection, including the reselection after every save. List clicks are
 * passed on only when they pick a different, non-null employee.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Fenster der Mitarbeiterverwaltung (ViewModel: MitarbeiterViewModel). PasswordBox lässt sich nicht binden,
    /// daher werden die Eingaben hier an das PasswortHandling übergeben.
    /// </summary>
    public partial class MitarbeiterView
    {
        private readonly MitarbeiterViewModel _viewModel = new MitarbeiterViewModel();

        public MitarbeiterView()
        {
            InitializeComponent();
            DataContext = _viewModel;
            PropertyChangedEventManager.AddHandler(_viewModel, MitarbeiterGewechselt, "AusgewaehlterMitarbeiter");
        }

        private void MitarbeiterGewechselt(object sender, PropertyChangedEventArgs e)
        {
            PbPasswort.Clear();
            PbPasswortErneut.Clear();
        }

        private void ListBoxMitarbeiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var mitarbeiter = ListBoxMitarbeiter.SelectedItem as Mitarbeiter;
            // A null selection, as while the list is being replaced after a save, is ignored so an
            // unsaved new employee stays selected. The equality check keeps a repeated click from
            // raising the selection change again.
            if (mitarbeiter != null && mitarbeiter != _viewModel.AusgewaehlterMitarbeiter) _viewModel.AusgewaehlterMitarbeiter = mitarbeiter;
        }

        private void ButtonProvisionen_Click(object sender, RoutedEventArgs e)
        {
            // Commissions are shown only for stored employees, since the preview is built from the
            // employee record.
            if (_viewModel.AusgewaehlterMitarbeiter == null || _viewModel.IstNeu) return;
            var printView = new PrintView();
            ListLabelInstance.Instance.AnsichtProvisionen(printView.LiLaInView.PreviewControl, _viewModel.AusgewaehlterMitarbeiter.EmployeeZuMitarbeiter);
            printView.ShowDialog();
        }

        private void PbPasswort_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_viewModel.AusgewaehlterMitarbeiter != null) _viewModel.AusgewaehlterMitarbeiter.PasswortHandler.Passwort.Wert = PbPasswort.Password;
        }

        private void PbPasswortErneut_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_viewModel.AusgewaehlterMitarbeiter != null) _viewModel.AusgewaehlterMitarbeiter.PasswortHandler.PasswortErneut.Wert = PbPasswortErneut.Password;
        }
    }
}
