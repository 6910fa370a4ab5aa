/*
 * Starts, shuts down and restarts the application. OnStartup sets the Austrian German culture and
 * then runs the startup steps in a fixed order: network folder, saved state, database, license,
 * first-run settings, first administrator, login, backup, recurring invoices, main window.
 * Shutdown and Restart both go through Beenden, which runs on the UI thread. Two static flags
 * guarded by Sperre make sure only one wait dialog and only one shutdown happen at a time. OnExit
 * saves the state again.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Threading;
using WelleNex.Backup;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex.Extensions;
using WelleNex.Extensions.Lists;
using WelleNex.FileUtility;
using WelleNex.ListViews.Documents;

namespace WelleNex
{
    /// <summary>
    /// Die Anwendung: Start, Beenden und Neustart des Programms.
    /// </summary>
    public partial class App : Application
    {
        #region Felder

        /// <summary>
        /// Lock object for the two flags below, because Beenden can be entered from several threads
        /// before it moves to the dispatcher.
        /// </summary>
        private static readonly object Sperre = new object();
        /// <summary>
        /// Set once the real shutdown has begun. It is never reset, so every later call to Beenden
        /// returns early.
        /// </summary>
        private static bool _beendenLaeuft;
        /// <summary>
        /// True while the wait dialog is open, so a second request to wait does not open another
        /// dialog.
        /// </summary>
        private static bool _wartenLaeuft;

        #endregion

        #region Start

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var kultur = new CultureInfo("de-AT");
            Thread.CurrentThread.CurrentCulture = kultur;
            Thread.CurrentThread.CurrentUICulture = kultur;
            CultureInfo.DefaultThreadCurrentCulture = kultur;
            CultureInfo.DefaultThreadCurrentUICulture = kultur;
            // Thread culture alone does not affect WPF bindings, because elements get their
            // Language from this metadata; without it, dates and numbers in bindings would not
            // follow de-AT formatting.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(kultur.IetfLanguageTag)));

            // Marking the exception handled in the handler keeps the application running after an
            // error on the UI thread.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            // Klickstatistik: jeder Knopf im Programm zählt seine Klicks (Logger.Statistik).
            EventManager.RegisterClassHandler(typeof(ButtonBase), ButtonBase.ClickEvent,
                new RoutedEventHandler((sender, args) => Logger.Statistik(((FrameworkElement)sender).Uid + "_" + ((FrameworkElement)sender).Name)));

            var start = StartInitModel.Instance;
            start.NetzwerkOrdnerAnwenden();
            start.ZustandLaden();
            // Read before DatenbankBereitstellen runs, so the value reflects whether the main
            // database file existed before that step.
            bool ersterStart = !Paths.DatenbankMain.Existiert();
            if (!start.DatenbankBereitstellen())
            {
                // Each failed step shows or logs its reason and ends the start through
                // start.Beenden, without opening the main window.
                MessageBox.Show("Die Datenbank konnte nicht bereitgestellt werden. Einzelheiten stehen im Protokoll.", "WelleNex",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                start.Beenden();
                return;
            }
            if (!start.LizenzPruefen())
            {
                // Lizenzfenster; ohne gültige Lizenz endet der Start hier.
                start.SwitchContentMirage(StartInitModel.Schritte.MirageGesperrt, string.Empty);
                start.Beenden();
                return;
            }
            if (ersterStart)
            {
                // Only on a first start is the first-run settings step shown, before the first
                // administrator is created.
                start.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinMigration);
            }
            start.ErstenAdminAnlegen();
            if (!Anmelden())
            {
                start.Beenden();
                return;
            }
            // Backup and recurring invoices run only after a user has logged in, just before the
            // main window opens.
            AutoBackup.DoBackup();
            RechnungenWiederholen();
            new Start().Show();
        }

        /// <summary>
        /// Erstellt die fälligen Rechnungswiederholungen (Zusatzpaket Rechnungswiederholung), gespeichert wie im Assistenten
        /// über die Rechnungsliste, und nennt die neuen Rechnungen.
        /// </summary>
        private static void RechnungenWiederholen()
        {
            // Does nothing unless the recurring-invoice add-on is active in the credentials.
            if (!CredentialManager.Credential.RechnungWiederholung.Aktiv) return;
            // Each due invoice is saved through the invoice list helper as an insert. The returned
            // list holds the new invoices and is only reported when it is not empty.
            var neue = StartInitModel.Instance.RechnungenWiederholen(
                rechnung => InvoicesListView.Instance.Helper.DoInsertUpdateDelete(rechnung, ElementAction.Insert));
            if (neue.Count == 0) return;
            MessageBox.Show("Wiederkehrende Rechnungen erstellt:\n" + string.Join("\n", neue.Select(x => x.Betreff.Value + " vom " + x.Datum.Value.ToShortDateString() + ": " + x.KundeName)),
                "Rechnungswiederholung", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Mit Passwortschutz (Einstellung NutzePasswort) meldet sich ein Mitarbeiter an, bevor das Hauptfenster kommt;
        /// ohne ihn wird der gemerkte Mitarbeiter bzw. der erste Administrator angemeldet.
        /// </summary>
        private static bool Anmelden()
        {
            // Login without a password happens when the password setting is off, or when there is
            // no employee left that is not deleted; otherwise no one could log in.
            if (!Settings.Instance.NutzePasswort || !StaticTables.Employees.Collection.Any(x => !x.IstGeloescht))
            {
                StartInitModel.Instance.OhnePasswortAnmelden();
                return true;
            }
            LoPaEmViewModel.Instance.AnsichtInitiieren(LoPaEmViewModel.LpeAnsicht.Programmstart, LoPaEmViewModel.LpeUnterAnsicht.Keine, true);
            new WellenexWindow { Content = new LoginPasswortEmailControl(), DataContext = LoPaEmViewModel.Instance, SizeToContent = SizeToContent.WidthAndHeight }.ShowDialog();
            // The login dialog sets AktuellerBenutzer on success. If it is closed without a login,
            // the value stays null and OnStartup ends the program.
            return StartInitModel.AktuellerBenutzer != null;
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Handler.HandleException(e.Exception);
            e.Handled = true;
        }

        #endregion

        #region Beenden und Neustart

        protected override void OnExit(ExitEventArgs e)
        {
            // Saved on every normal exit, matching ZustandLaden at startup.
            StartInitModel.Instance.ZustandSpeichern();
            base.OnExit(e);
        }

        /// <summary>
        /// Beendet das Programm.
        /// </summary>
        /// <param name="wartenAufHintergrund">true: zuerst warten (mit Wartefenster), bis kein Hintergrundvorgang mehr läuft.</param>
        public static void Shutdown(bool wartenAufHintergrund)
        {
            Beenden(wartenAufHintergrund, WaitForCloseVm.ShutdownType.Shutdown);
        }

        /// <summary>
        /// Beendet das Programm und startet es neu.
        /// </summary>
        /// <param name="wartenAufHintergrund">true: zuerst warten (mit Wartefenster), bis kein Hintergrundvorgang mehr läuft.</param>
        public static void Restart(bool wartenAufHintergrund)
        {
            Beenden(wartenAufHintergrund, WaitForCloseVm.ShutdownType.Restart);
        }

        private static void Beenden(bool wartenAufHintergrund, WaitForCloseVm.ShutdownType art)
        {
            Application anwendung = Current;
            // Without a running Application there is no dispatcher. The process is then ended
            // directly, after starting the new instance if this is a restart.
            if (anwendung == null)
            {
                if (art == WaitForCloseVm.ShutdownType.Restart) NeuStarten();
                Environment.Exit(0);
                return;
            }
            if (!anwendung.Dispatcher.CheckAccess())
            {
                // Calls from other threads are re-queued on the UI thread, so the flags and
                // dialogs below are only used there.
                anwendung.Dispatcher.BeginInvoke(new Action(() => Beenden(wartenAufHintergrund, art)));
                return;
            }

            if (wartenAufHintergrund)
            {
                lock (Sperre)
                {
                    // A wait that is already open, or a shutdown that has begun, absorbs the
                    // request. For example, a second Shutdown(true) while the dialog is open
                    // returns here.
                    if (_beendenLaeuft || _wartenLaeuft) return;
                    _wartenLaeuft = true;
                }
                try
                {
                    // Das ViewModel beendet selbst, sobald (oder wenn schon jetzt) kein Hintergrundvorgang mehr läuft.
                    var viewModel = new WaitForCloseVm(art);
                    // Creating the view model may already start the shutdown. This second check
                    // then skips the dialog.
                    lock (Sperre)
                    {
                        if (_beendenLaeuft) return;
                    }
                    Logger.Information("Warten auf Hintergrundvorgänge vor dem " + (art == WaitForCloseVm.ShutdownType.Restart ? "Neustart." : "Beenden."));
                    new WaitForCloseView(viewModel).ShowDialog();
                }
                finally
                {
                    lock (Sperre)
                    {
                        // Cleared in finally, so a later request can open a new wait dialog even
                        // if the dialog threw an exception.
                        _wartenLaeuft = false;
                    }
                }
                return;
            }

            // The direct path checks only _beendenLaeuft, so Shutdown(false) still gets through
            // while a wait dialog is open.
            lock (Sperre)
            {
                if (_beendenLaeuft) return;
                _beendenLaeuft = true;
            }
            Logger.Information(art == WaitForCloseVm.ShutdownType.Restart ? "Programm wird neu gestartet." : "Programm wird beendet.");
            // The new process is started before the current one shuts down.
            if (art == WaitForCloseVm.ShutdownType.Restart) NeuStarten();
            // Erst nach dem laufenden Ereignis beenden, damit aufrufende Fenster sauber zurückkehren.
            anwendung.Dispatcher.BeginInvoke(new Action(() => anwendung.Shutdown()), DispatcherPriority.Normal);
        }

        private static void NeuStarten()
        {
            try
            {
                // The first element of GetCommandLineArgs is the program path, so it is skipped
                // and only the real arguments are passed on.
                string[] argumente = Environment.GetCommandLineArgs().Skip(1).ToArray();
                var info = new ProcessStartInfo(Environment.ProcessPath ?? Process.GetCurrentProcess().MainModule.FileName)
                {
                    UseShellExecute = false
                };
                foreach (string argument in argumente)
                {
                    // ArgumentList passes each argument separately, so arguments with spaces stay
                    // intact without manual quoting.
                    info.ArgumentList.Add(argument);
                }
                Process.Start(info);
            }
            catch (Exception ex)
            {
                // A failed restart is only logged. The caller still goes on to shut down the
                // current instance.
                Logger.Error("Neustart fehlgeschlagen: " + ex);
            }
        }

        #endregion
    }
}
