/*
 * Sends e-mail along one of several routes chosen from settings and the machine. HandleEmail
 * either opens the built-in mail dialog or hands the first attachment to the desktop-client
 * SendEmail. That method uses Outlook interop, an informational message or MAPI, depending on the
 * registered mail client and the process bitness. The MailMessage overload sends over SMTP with a
 * client from CreateSmtpClient, then disposes the message and deletes attachments taken from the
 * temporary mail folder. All SMTP paths share the static Smtpclient property, and an unexpected
 * desktop-route failure triggers BugReportBeiFehler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using WelleNex.Common;
using System.Net;
using System.Net.Mail;
using WelleNex.FileUtility;
using WelleNex.Einstellungen;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using WelleNex._Resources.Languages;

namespace WelleNex.Email
{
    public static class EmailHandler
    {
        /// <summary>
        /// Returns true whenever the built-in dialog is used, whatever happens in it. On the other
        /// route the result is that of SendEmail, with an error message shown when it is false.
        /// Only the first attachment is forwarded; with no list, anhangname is passed with an empty
        /// path.
        /// </summary>
        public static bool HandleEmail(string empfaenger = "", string betreff = "",MailMessage message = null,string anhangname = "", List<EmailAnhang> messageAnhangList = null,bool direktversand = false)
        {
            if (Settings.Instance.UseKbEmail)
            {
                EmailViewModel.Instance.MailTo = empfaenger;
                // ToDictionary keys on attachment names, so two attachments with the same name
                // throw ArgumentException; a null list becomes an empty dictionary.
                EmailViewModel.Instance.GetData(empfaenger, betreff, (messageAnhangList ?? new List<EmailAnhang>()).ToDictionary(a => a.AnhangName, a => a.AnhangPfad));
                SendMailView.Instance.ShowDialog();
            }
            else
            {
                var anhang = messageAnhangList != null ? messageAnhangList.FirstOrDefault() : null;
                if (SendEmail(empfaenger, betreff, anhang != null ? anhang.AnhangName : anhangname, anhang != null ? anhang.AnhangPfad : string.Empty, direktversand))
                {
                    return true;
                }
                MessageBox.Show(Strings.FEHLER_EMAILPROGRAMM_STARTEN);
                return false;
            }
            return true;
        }
        
        public static bool SendEmail(string empfaenger, string betreff = "", string anhangname = "", string anhang = "", bool direktversand = false)
        {
            try
            {
                // When the key exists but has no default value the result is "none"; when the key
                // is missing it is null, and both cases fall through to the later branches.
                var outlookInstallationRegisterKey = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", "", "none");
                if (outlookInstallationRegisterKey != null && outlookInstallationRegisterKey.ToString() == "Microsoft Outlook" && CommonCode.Is64Bit)
                {
                    var oApp = new Microsoft.Office.Interop.Outlook.Application();
                    Microsoft.Office.Interop.Outlook.NameSpace oNamespace = oApp.GetNamespace("MAPI");
                    Microsoft.Office.Interop.Outlook.MAPIFolder oFolder = oNamespace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail);

                    // The item is created in the Sent Items folder and shown as an HTML message.
                    // Display(true) blocks until the user closes the window, and only then is Send
                    // called when direktversand is set.
                    Microsoft.Office.Interop.Outlook.MailItem oMailItem = oFolder.Items.Add(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                    oMailItem.To = empfaenger;
                    oMailItem.Subject = betreff;
                    oMailItem.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                    if (!string.IsNullOrEmpty(anhang))
                    {
                        oMailItem.Attachments.Add(anhang, Type.Missing, Type.Missing, Type.Missing);
                    }

                    oMailItem.Display(true);
                    if (direktversand)
                        oMailItem.Send();
                }
                else if (outlookInstallationRegisterKey != null && outlookInstallationRegisterKey.ToString() != "Microsoft Outlook" && CommonCode.Is64Bit)
                {
                    MessageBox.Show("Um andere Emailprogramme als Outlook ansprechen zu können, müssen Sie bitte die x86-Version von WelleNex installieren");
                }
                else
                {
                    //EmailApi für 32bit Outlook:
                    var email = new EmailApi.MAPI();
                    if (!string.IsNullOrEmpty(empfaenger))
                    {
                        email.AddRecipientTo(empfaenger);
                    }
                    email.AddAttachment(anhang);
                    // If the MAPI popup fails, the error is logged and shown, and the built-in
                    // dialog opens as a fallback with the same recipient, subject and attachment;
                    // this inner catch keeps the method returning true.
                    try
                    {
                        email.SendMailPopup(betreff, "");
                    }
                    catch (Exception exc)
                    {
                        Logger.Error(exc.ToString());
                        MessageBox.Show(Strings.FEHLER_EMAILPROGRAMM_STARTEN);
                        EmailViewModel.Instance.GetData(empfaenger, betreff, anhang, anhangname);
                        SendMailView.Instance.ShowDialog();
                    }
                }

            }
            catch (System.Runtime.InteropServices.COMException comExc)
            {
                // A COM failure yields true only for this one error code and false for any other;
                // no error report is mailed on this path.
                return comExc.ErrorCode == -2147467259; //No password wurde mit gefunden d.h. -2147467259 ist der die Error Code wenn nicht schon der erste if Fall zutrifft
            }
            catch (Exception exc)
            {
                // Every other exception is mailed as an error report before returning false.
                BugReportBeiFehler("SendEmail() ==> Neuer MAPI-versand fehlgeschlagen! " + exc);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Shared across all SMTP calls: CreateSmtpClient and BugReportBeiFehler both replace it,
        /// and SendEmail(MailMessage) disposes it in its finally, so it holds no usable client
        /// between sends.
        /// </summary>
        private static System.Net.Mail.SmtpClient Smtpclient { get; set; }

        /// <summary>
        /// The message is disposed in every case, so callers must not reuse it. Socket, SMTP and
        /// other errors each show a message box, are logged and return false.
        /// </summary>
        public static bool SendEmail(MailMessage message, List<EmailAnhang> messageAnhangList = null, bool background = false)
        {
            try
            {
                // Sets the process-wide certificate callback, so from here on every TLS connection
                // in the process accepts a server certificate only when no policy errors are
                // reported.
                System.Net.ServicePointManager.ServerCertificateValidationCallback =
                    (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

                if (messageAnhangList == null)
                {
                    messageAnhangList = new List<EmailAnhang>(); //leere List<EmailAnhang> erstellen falls noch nicht gemacht wurde
                }

                var exc = CreateSmtpClient(background);
                if (!string.IsNullOrEmpty(exc))
                {
                    MessageBox.Show("Smtp-Client konnte nicht erzeugt werden:" + exc);
                    return false;
                }

                // Attachment paths that no longer exist are skipped rather than failing the send.
                foreach (var anhang in messageAnhangList.Where(anhang => File.Exists(anhang.AnhangPfad)))
                {
                    message.Attachments.Add(new Attachment(anhang.AnhangPfad));
                }

                Smtpclient.Send(message);
                return true;
            }
            catch (System.Net.Sockets.SocketException soexc)
            {
                MessageBox.Show("Beim Mailversand kam es zu einer Socket Exception:" + soexc);
                Logger.Error(soexc.ToString());
                return false;
            }
            catch (SmtpException smexc)
            {
                MessageBox.Show("Die Nachricht konnte nicht versendet werden: " + smexc);
                Logger.Error(smexc.ToString());
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show("Nicht identifizierbarer Fehler beim Mailversand: " + exc);
                Logger.Error("Test failed: " + exc);
                return false;
            }
            finally
            {
                Smtpclient?.Dispose();
                // Disposing the message also releases the attachment file streams, which must
                // happen before the temp files below can be deleted.
                message.Dispose();

                if (messageAnhangList != null)
                {
                    // Only attachments whose directory string equals the temp mail folder's
                    // absolute path are deleted; files elsewhere are left in place.
                    foreach (var anhang in
                        messageAnhangList.Where(p => Path.GetDirectoryName(p.AnhangPfad) == Paths.TempMailOrdner.AbsoluterPfad)
                        .Where(anhang => File.Exists(anhang.AnhangPfad)))
                    {
                        File.Delete(anhang.AnhangPfad);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success and the exception text on failure, which SendEmail
        /// shows to the user. Background sends use the Hintergrund settings; otherwise the Kbo3
        /// settings apply when CommonCode.IsKbo3 is set, else the user's own SMTP settings.
        /// </summary>
        private static string CreateSmtpClient(bool background)
        {
            try
            {
                Smtpclient = background
                    ? new System.Net.Mail.SmtpClient(Settings.Instance.HintergrundMailHost, Settings.Instance.HintergrundMailPort)
                    : (CommonCode.IsKbo3)
                        ? new System.Net.Mail.SmtpClient(Settings.Instance.Kbo3MailHost, Settings.Instance.Kbo3MailPort)
                        : new System.Net.Mail.SmtpClient(Settings.Instance.SmtpAddress, Settings.Instance.Port);

                //Was andere SMTP anbieter wie andauernd wollen
                Smtpclient.UseDefaultCredentials = false;
                Smtpclient.Credentials =
                    (ICredentialsByHost)
                        (background
                            ? new NetworkCredential(Settings.Instance.HintergrundMailBenutzer, Settings.Instance.HintergrundMailPasswort)
                            : (CommonCode.IsKbo3) ? new NetworkCredential(Settings.Instance.Kbo3MailBenutzer, Settings.Instance.Kbo3MailPasswort) : new NetworkCredential(Settings.Instance.User, Settings.Instance.Password));
                // SSL follows HintergrundMailSsl for background sends, is always off for the Kbo3
                // server, and follows the Ssl setting otherwise.
                Smtpclient.EnableSsl = background ? Settings.Instance.HintergrundMailSsl : !CommonCode.IsKbo3 && Settings.Instance.Ssl;
                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return ex.ToString();
            }
        }

        /// <summary>
        ///  Kann in einer Emailapplication immer verwendet werden
        ///  Geht das einzige Mal schief, wenn Email versand fehlschlägt ;-)
        /// </summary>
        /// <param name="fehlermeldung">Meldung welche in den Body der Email geschrieben wird</param>

        private static void BugReportBeiFehler(string fehlermeldung)
        {
            // Logged first so the failure is recorded even if the report mail cannot be sent.
            Logger.Information("Externe Versuch: " + Environment.MachineName + " | " + Environment.UserName + " | " + fehlermeldung);

            try
            {
                // Uses the dedicated error-mail settings with SSL off and overwrites the shared
                // Smtpclient; the report goes from the configured company address to
                // FehlerberichtEmpfaenger.
                Smtpclient = new System.Net.Mail.SmtpClient
                {
                    Host = CommonCode.IsKbo3 ? Settings.Instance.FehlerMailHostKbo3 : Settings.Instance.FehlerMailHost,
                    Port = Settings.Instance.FehlerMailPort,
                    UseDefaultCredentials = false,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    Credentials = new NetworkCredential(Settings.Instance.FehlerMailBenutzer, Settings.Instance.FehlerMailPasswort),
                    EnableSsl = false
                };

                var message = new System.Net.Mail.MailMessage
                {
                    From = new MailAddress(Settings.Instance.FirmenEmail, Settings.Instance.Firma, System.Text.Encoding.UTF8),
                    Subject = "E-Mail Test fehlgeschlagen",
                    IsBodyHtml = false,
                    Body = Environment.MachineName + " | " + Environment.UserName + " | " + fehlermeldung,
                };
                message.To.Add(Settings.Instance.FehlerberichtEmpfaenger);
                Smtpclient.Send(message);
            }
            catch (Exception exc)
            {
                // A failed report is only logged, so this method never throws back into SendEmail.
                Logger.Information("Interne Versuch: " + Environment.MachineName + " | " + Environment.UserName + " | " + exc);
            }
        }

        public static bool DateiNameHatSonderzeichen(string name)
        {   //Sonderzeichen: Traue dich nie wieder das Wort Regex ;P
            // True when the name contains any of \ / : * ? " < > |, e.g. "Rechnung:1.pdf"; a null
            // name makes Regex.IsMatch throw ArgumentNullException.
            return Regex.IsMatch(name, @"[\\/:*?""<>|]");
        }
    }
}
