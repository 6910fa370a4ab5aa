/*
 * Exports one document as e-invoice XML through eRechnungManager.ExportXML. It derives the save
 * and upload flags from three radio buttons and passes the test-server choice, the trimmed
 * credentials and the target text. A success panel appears after a successful export and is hidden
 * again whenever the window's visibility changes.
 */
using System;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions;

namespace WelleNex.Wizard.eRechnung
{
    /// <summary>
    /// Interaction logic for CredentialsView.xaml
    /// </summary>
    public partial class CredentialsView : WellenexWindow
    {
        private readonly Dokument _dokument;

        public CredentialsView(Dokument dokument)
        {
            _dokument = dokument;
            InitializeComponent();
        }

        private void BtnERechnung_Click(object sender, RoutedEventArgs e)
        {
            // The save flag is true for rbSpeichern or rbUploadSpeichern, and the upload flag for
            // rbUpload or rbUploadSpeichern, so rbUploadSpeichern sets both. Username and password
            // are trimmed, while TbZiel is passed as typed.
            var exportSuccess = eRechnungManager.ExportXML(_dokument, rbUploadSpeichern.IsChecked == true || rbSpeichern.IsChecked == true,
                rbUpload.IsChecked == true || rbUploadSpeichern.IsChecked == true, CkbTestserver.IsChecked == true, TbUsername.Text.Trim(),
                TbPassword.Text.Trim(), TbZiel.Text);
            if(exportSuccess)
                StkPanelErfolgreichGespeichert.Visibility = Visibility.Visible;
            
        }

        private void DateiAuswahl(object sender, RoutedEventArgs e)
        {
            // An empty or null result leaves the stored ERechnungPath unchanged.
            var result = WellenexFileDialog.SaveFileDialog(null, "xml", _dokument.Betreff.Value, "");
            if (!string.IsNullOrEmpty(result))
            {
                Einstellungen.Settings.Instance.ERechnungPath = result;
            }
        }

        private void CredentialsViewIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            StkPanelErfolgreichGespeichert.Visibility = Visibility.Collapsed;
        }
    }
}
