/*
 * Central error handling. Every call first writes a report, built from the text and the exception,
 * to the log. Then, if a WPF application exists, it shows either a short message box or the error
 * window on the UI thread. All public overloads end in the four-argument method. A static flag
 * guarded by a lock allows only one error window at a time. When the user confirms in that window,
 * a plain-text mail goes to the configured recipient with the machine, version, licence lines, the
 * user's description and the error.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Windows;
using WelleNex.Credentials;
using WelleNex.Email;

namespace WelleNex.ExceptionHandler
{
    /// <summary>
    /// Behandelt Fehler: schreibt sie ins Log, zeigt das Fehlerfenster (MainView) und sendet auf Wunsch
    /// einen Fehlerbericht per E-Mail an den Hersteller.
    /// </summary>
    public static class Handler
    {
        #region Felder

        private static readonly object Sperre = new object();
        /// <summary>
        /// True while an error window is showing. It is set and cleared only in Anzeigen, and only
        /// under Sperre.
        /// </summary>
        private static bool _fensterOffen;

        #endregion

        #region Öffentliche Methoden

        public static void HandleException(Exception exception)
        {
            HandleException(string.Empty, exception, false);
        }

        public static void HandleException(string text)
        {
            HandleException(text, null, false);
        }

        public static void HandleException(string text, Exception exception)
        {
            HandleException(text, exception, false);
        }

        /// <param name="text">Wo bzw. was fehlgeschlagen ist.</param>
        /// <param name="exception">Der Fehler (darf null sein).</param>
        /// <param name="nurMeldung">true: nur eine kurze Meldung zeigen, kein Fehlerbericht-Fenster.</param>
        public static void HandleException(string text, Exception exception, bool nurMeldung)
        {
            string bericht = BerichtErstellen(text, exception);
            // Logging comes before every check, so the error is recorded even without a user
            // interface or when showing it fails.
            Logger.Error(bericht, "ExceptionHandler");

            Application anwendung = Application.Current;
            if (anwendung == null)
            {
                // Ohne Oberfläche (z. B. vor dem Start) bleibt es beim Eintrag im Log.
                return;
            }
            // Message boxes and windows have to be created on the dispatcher thread, so this
            // checks whether the caller already runs there.
            if (!anwendung.Dispatcher.CheckAccess())
            {
                // Aus einem Hintergrundvorgang: anzeigen, ohne den Vorgang warten zu lassen.
                anwendung.Dispatcher.BeginInvoke(new Action(() => Anzeigen(text, exception, bericht, nurMeldung)));
                return;
            }
            Anzeigen(text, exception, bericht, nurMeldung);
        }

        #endregion

        #region Private Methoden

        /// <summary>
        /// The report is the text line followed by exception.ToString(), which includes the stack
        /// trace. TrimEnd drops the final line break, and if both inputs are empty the report is an
        /// empty string.
        /// </summary>
        private static string BerichtErstellen(string text, Exception exception)
        {
            var bericht = new StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                bericht.AppendLine(text);
            }
            if (exception != null)
            {
                bericht.AppendLine(exception.ToString());
            }
            return bericht.ToString().TrimEnd();
        }

        private static void Anzeigen(string text, Exception exception, string bericht, bool nurMeldung)
        {
            if (nurMeldung)
            {
                // For example, text "Speichern" and the exception message "Zugriff verweigert"
                // give "Speichern: Zugriff verweigert". Without an exception, only "Speichern: "
                // remains.
                string meldung = string.IsNullOrEmpty(text) ? string.Empty : text + ": ";
                meldung += exception != null ? exception.Message : string.Empty;
                MessageBox.Show(meldung, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // ShowDialog runs a nested message loop, so error calls queued through BeginInvoke can
            // arrive here while the window is still open. The flag turns these calls away.
            lock (Sperre)
            {
                // Ein Folgefehler, während das Fenster offen ist, steht nur im Log.
                if (_fensterOffen) return;
                _fensterOffen = true;
            }
            try
            {
                var fenster = new MainView(bericht);
                fenster.ShowDialog();
                // MainView hat ein eigenes DialogResult ("Fehlerbericht senden").
                if (fenster.DialogResult == true)
                {
                    FehlerberichtSenden(fenster);
                }
            }
            catch (Exception anzeigeFehler)
            {
                // This also catches failures from FehlerberichtSenden, for example a malformed
                // configured address. In that case the raw report is shown in a plain message box
                // instead.
                Logger.Error("Fehlerfenster konnte nicht angezeigt werden: " + anzeigeFehler, "ExceptionHandler");
                MessageBox.Show(bericht, "Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Resetting the flag in finally lets the next error open a window again, even
                // after a failure.
                lock (Sperre)
                {
                    _fensterOffen = false;
                }
            }
        }

        private static void FehlerberichtSenden(MainView fenster)
        {
            // The sender is taken from the window when it parses as a mail address. Otherwise the
            // configured sender address is used, with the display name WelleNex.
            MailAddress absender = GueltigeAdresse(fenster.SenderAddress, fenster.SenderName)
                                   ?? new MailAddress(Einstellungen.Settings.Instance.FehlerberichtAbsender, "WelleNex", Encoding.UTF8);

            var text = new StringBuilder();
            text.AppendLine("Name: " + fenster.SenderName);
            text.AppendLine("E-Mail: " + fenster.SenderAddress);
            text.AppendLine("Computer: " + Environment.MachineName + " | " + Environment.UserName);
            text.AppendLine("Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            foreach (string zeile in LizenzInfos())
            {
                text.AppendLine(zeile);
            }
            text.AppendLine();
            text.AppendLine("Beschreibung:");
            text.AppendLine(fenster.Beschreibung);
            text.AppendLine();
            text.AppendLine("Fehler:");
            text.AppendLine(fenster.ExceptionMessage);

            var nachricht = new MailMessage
            {
                From = absender,
                Subject = "Fehlerbericht WelleNex " + Assembly.GetExecutingAssembly().GetName().Version,
                SubjectEncoding = Encoding.UTF8,
                Body = text.ToString(),
                BodyEncoding = Encoding.UTF8,
                IsBodyHtml = false
            };
            // MailAddressCollection.Add parses the configured recipient. A malformed value throws,
            // and that exception lands in the catch in Anzeigen.
            nachricht.To.Add(Einstellungen.Settings.Instance.FehlerberichtEmpfaenger);

            // If the send fails, this only logs a warning; the user sees no message.
            if (EmailHandler.SendEmail(nachricht, null, true))
            {
                Logger.Information("Fehlerbericht gesendet.", "ExceptionHandler");
                MessageBox.Show("Der Fehlerbericht wurde gesendet. Vielen Dank!", "Fehlerbericht");
            }
            else
            {
                Logger.Warning("Fehlerbericht konnte nicht gesendet werden.", "ExceptionHandler");
            }
        }

        /// <summary>
        /// Any exception from the licence handler is caught, so a failing licence query does not
        /// stop the report. A null handler or a failure yields a single placeholder line.
        /// </summary>
        private static IEnumerable<string> LizenzInfos()
        {
            try
            {
                LicHandler lizenz = CredentialManager.LicHandler;
                if (lizenz != null)
                {
                    return lizenz.ErhalteLizenzInfosFuerEmail();
                }
            }
            catch (Exception ex)
            {
                Logger.Warning("Lizenzinformationen für den Fehlerbericht nicht lesbar: " + ex.Message, "ExceptionHandler");
            }
            return new[] { "Lizenz: nicht geprüft" };
        }

        /// <summary>
        /// Returns null for empty, whitespace-only or unparsable input, so the caller can fall back
        /// to the configured sender. The address is trimmed, and a null name becomes empty.
        /// </summary>
        private static MailAddress GueltigeAdresse(string adresse, string name)
        {
            if (string.IsNullOrWhiteSpace(adresse)) return null;
            try
            {
                return new MailAddress(adresse.Trim(), name ?? string.Empty, Encoding.UTF8);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        #endregion
    }
}
