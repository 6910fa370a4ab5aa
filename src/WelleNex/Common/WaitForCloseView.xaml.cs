using System.ComponentModel;

namespace WelleNex.Common
{
    /// <summary>
    /// Wartefenster beim Beenden oder Neustarten, solange noch Hintergrundvorgänge (z. B. Speichern) laufen.
    /// Das ViewModel beendet das Programm, sobald keiner mehr läuft.
    /// </summary>
    public partial class WaitForCloseView
    {
        public WaitForCloseView(WaitForCloseVm viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            TextBlockHinweis.Text = viewModel.Type == WaitForCloseVm.ShutdownType.Restart
                ? "Bitte warten: Laufende Speichervorgänge werden abgeschlossen, danach wird WelleNex neu gestartet."
                : "Bitte warten: Laufende Speichervorgänge werden abgeschlossen, danach wird WelleNex beendet.";
        }

        /// <summary>
        /// Das Fenster lässt sich nicht wegklicken: es schließt sich mit dem Programm.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (BackgroundWorkerHandler.IsAnyWorkerActive)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }
    }
}
