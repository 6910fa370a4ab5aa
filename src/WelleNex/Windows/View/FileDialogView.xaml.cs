using System.Windows.Input;
using WelleNex.Common;

namespace WelleNex.Windows.View
{
    /// <summary>
    /// Eigener Dateidialog (Terminalserver "KBO3"): Öffnen, Speichern oder Ordner wählen auf den freigegebenen Laufwerken.
    /// </summary>
    public partial class FileDialogView
    {
        private readonly FileDialogViewModel _viewModel;

        public FileDialogView(FileDialogViewModel.FileDialogType dialogType, string fileName, string[] filters, string initialDirectory)
        {
            _viewModel = new FileDialogViewModel
            {
                DialogType = dialogType,
                SearchExtension = filters,
                SelectedPath = fileName
            };
            InitializeComponent();
            DataContext = _viewModel;

            switch (dialogType)
            {
                case FileDialogViewModel.FileDialogType.Save:
                    Title = "Datei speichern";
                    break;
                case FileDialogViewModel.FileDialogType.Folder:
                    Title = "Ordner auswählen";
                    break;
                default:
                    Title = "Datei öffnen";
                    break;
            }

            if (!string.IsNullOrEmpty(initialDirectory))
            {
                _viewModel.SelectedRoot = initialDirectory;
            }
        }

        /// <summary>Die gewählte Datei bzw. der gewählte Ordner (vollständiger Pfad).</summary>
        public string File
        {
            get { return _viewModel.SelectedPath; }
        }

        /// <summary>
        /// Das ViewModel schließt nach OK (Ok gesetzt) oder Abbrechen: Ergebnis des Dialogs setzen.
        /// </summary>
        protected override void OnCloseRequested()
        {
            DialogResult = _viewModel.Ok;
        }

        private void ListBoxDateien_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_viewModel.SelectedFile != null)
            {
                _viewModel.PathDoubleClicked();
            }
        }
    }
}
