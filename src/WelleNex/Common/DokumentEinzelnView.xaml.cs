using System;
using System.Windows;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Common
{
    /// <summary>
    /// Fenster mit der Druckvorschau eines Dokuments (DokumentEinzelnViewModel); Drucken, Speichern und Versenden
    /// geschehen in der Vorschau. Schließt sich, wenn das ViewModel es verlangt (CloseCommand).
    /// </summary>
    public partial class DokumentEinzelnView : Window
    {
        private readonly DokumentEinzelnViewModel _viewModel;

        public DokumentEinzelnView(Dokument dokument)
        {
            _viewModel = new DokumentEinzelnViewModel(dokument);
            _viewModel.CloseRequested += ViewModelCloseRequested;
            DataContext = _viewModel;
            InitializeComponent();
            Title = string.Format("{0} {1}", dokument.Typ, dokument.Betreff);
        }

        private void ViewModelCloseRequested(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            _viewModel.CloseRequested -= ViewModelCloseRequested;
            // Die Vorschau des ViewModels wird wiederverwendet: aus diesem Fenster lösen.
            ContentControlVorschau.Content = null;
            base.OnClosed(e);
        }
    }
}
