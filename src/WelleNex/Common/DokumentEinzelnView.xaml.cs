using System;
using System.Collections.Generic;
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
            : this(new DokumentEinzelnViewModel(dokument), string.Format("{0} {1}", dokument.Typ, dokument.Betreff))
        {
        }

        /// <summary>
        /// Vorschau einer Mahnung.
        /// </summary>
        public DokumentEinzelnView(Mahnung mahnung)
            : this(new DokumentEinzelnViewModel(mahnung), string.Format("{0} {1}", mahnung.Bezeichnung, mahnung.Betreff))
        {
        }

        /// <summary>
        /// Druckt, speichert als PDF oder versendet die Mahnungen nacheinander und schließt sich dann.
        /// </summary>
        public DokumentEinzelnView(IEnumerable<Mahnung> mahnungen, ExportArt exportArt)
            : this(new DokumentEinzelnViewModel(mahnungen), "Mahnungen")
        {
            Loaded += (sender, args) => _viewModel.StartMultiExportMahnungen(exportArt);
        }

        /// <summary>
        /// Druckt die Dokumente nacheinander (ohne Ordner) oder speichert sie als PDF-Dateien im Ordner und schließt sich dann.
        /// </summary>
        public DokumentEinzelnView(IEnumerable<Dokument> dokumente, string pdfOrdner)
            : this(new DokumentEinzelnViewModel(dokumente), "Dokumente")
        {
            Loaded += (sender, args) =>
            {
                if (string.IsNullOrEmpty(pdfOrdner))
                    _viewModel.StartMultiDruck();
                else
                    _viewModel.StartMultiSpeichern(pdfOrdner);
            };
        }

        private DokumentEinzelnView(DokumentEinzelnViewModel viewModel, string titel)
        {
            _viewModel = viewModel;
            _viewModel.CloseRequested += ViewModelCloseRequested;
            DataContext = _viewModel;
            InitializeComponent();
            Title = titel;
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
