/*
 * Checks an email address, its repeated entry and a confirmation token as the user types, and
 * sends mail over SMTP. Each change of "Wert" on the five registered value objects restarts a 500
 * ms Windows Forms timer. When the user pauses, the tick runs the checks chosen by the mode flags
 * and writes the outcome into the two result objects. Sending goes through SendeEmailIntern, which
 * loads the internal server settings and fills the Eset properties. SendenGrundfunktion then
 * validates them, builds the message, tries the server three times with a fallback, and reports
 * problems in FehlerListeEmailSenden. EmailAdresse pairs an address and display name with a role
 * and turns them into a MailAddress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using WelleNex._Resources.Languages;
using Timer = System.Windows.Forms.Timer;

namespace WelleNex.Common
{
    public class EmailHandling : ViewModelBase
    {

        private VariableMelderString _emailAdresse;
        private VariableMelderString _emailAdresseErneut;
        private VariableMelderString _emailToken;
        private VariableMelderBool _emailAdresseErgebnis;
        private VariableMelderBool _emailTokenErgebnis;
        /// <summary>
        /// Static, so one lock object is shared by every instance; ErgebnisAenderung creates it on
        /// the first change it sees.
        /// </summary>
        private static object _lock;
        /// <summary>
        /// Debounce timer: the checks only run after 500 ms without a new change, not on every
        /// keystroke.
        /// </summary>
        private readonly Timer _tastenDruckZeitmessung = new Timer
        {
            Interval = 500
        };


        /// <summary>
        /// The value objects must exist before the handlers are registered. Handlers are tied to
        /// the "Wert" property only, so changes to other properties of these objects do not restart
        /// the timer. The two result objects are registered too, so a "Wert" change they report
        /// re-arms the timer as well.
        /// </summary>
        public EmailHandling()
        {
            EmailAdresse = new VariableMelderString();
            EmailAdresseErneut = new VariableMelderString();
            EmailToken = new VariableMelderString();
            EmailAdresseErgebnis = new VariableMelderBool();
            EmailTokenErgebnis = new VariableMelderBool();

            PropertyChangedEventManager.AddHandler(EmailAdresse, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(EmailAdresseErneut, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(EmailToken, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(EmailAdresseErgebnis, ErgebnisAenderung, "Wert");
            PropertyChangedEventManager.AddHandler(EmailTokenErgebnis, ErgebnisAenderung, "Wert");

            _tastenDruckZeitmessung.Tick += ZeitMessungLaueft;
        }

        #region Eigenschaft

        public VariableMelderString EmailAdresse
        {
            get => _emailAdresse;
            set
            {
                // Assigning the same instance again raises no change notice.
                if (Equals(value, _emailAdresse)) return;
                _emailAdresse = value;
                OnPropertyChanged("EmailAdresse");
            }
        }

        public VariableMelderString EmailAdresseErneut
        {
            get => _emailAdresseErneut;
            set
            {
                if (Equals(value, _emailAdresseErneut)) return;
                _emailAdresseErneut = value;
                OnPropertyChanged("EmailAdresseErneut");
            }
        }

        public VariableMelderString EmailToken
        {
            get => _emailToken;
            set
            {
                if (Equals(value, _emailToken)) return;
                _emailToken = value;
                OnPropertyChanged("EmailToken");
            }
        }

        public VariableMelderBool EmailAdresseErgebnis
        {
            get => _emailAdresseErgebnis;
            set
            {
                _emailAdresseErgebnis = value;
                OnPropertyChanged("EmailAdresseErgebnis");
            }
        }

        public VariableMelderBool EmailTokenErgebnis
        {
            get => _emailTokenErgebnis;
            set
            {
                if (Equals(value, _emailTokenErgebnis)) return;
                _emailTokenErgebnis = value;
                OnPropertyChanged("EmailTokenErgebnis");
            }
        }

        /// <summary>
        /// Hash that EmailFreischalten checks the typed token against; it must be set before token
        /// checking can succeed.
        /// </summary>
        public string EmailTokenHash { get; set; }
        public string EmailBestaetigt { get; set; }



        //Öffentliche Eigenkschaften für das verarbeiten

        public bool EmailErforderlich { get; set; }
        /// <summary>
        /// EmailErforderlich controls whether EmailIstGueltig checks the format at all.
        /// TokenErforderlich and WiederholungErforderlich are read the same way:
        /// WiederholungErforderlich decides whether the repeated address must match in
        /// EmailSindGleich.
        /// </summary>
        public bool TokenErforderlich { get; set; }
        public bool WiederholungErforderlich { get; set; }

        /// <summary>
        /// Mode flags read on every tick: EmailFreischaltenModus enables the token check, and
        /// PasswortAnfordernModus replaces the format check with a comparison against the stored
        /// address.
        /// </summary>
        public bool EmailFreischaltenModus { get; set; }
        public bool PasswortAnfordernModus { get; set; }

        #endregion

        #region Eese Emailversand

        public string EsetName { get; set; }
        public string EsetUser { get; set; }
        public string EsetPass { get; set; }
        public string EsetSmtp { get; set; }
        public string EsetBetreff { get; set; }
        public string EsetEmailInhalt { get; set; }
        public string EsetAbsenderAdresse { get; set; }
        public int EsetPort { get; set; }
        public bool EsetKopieAnMich { get; set; }
        public bool EsetSsl { get; set; }
        public bool EsetIstKbEmail { get; set; }
        /// <summary>
        /// File paths to attach; a missing or unreadable file is recorded as an error but does not
        /// stop the send.
        /// </summary>
        public List<string> EsetAnhaenge { get; set; }
        /// <summary>
        /// SendenGrundfunktion appends the sender entry to this list, so the list holds the
        /// recipients plus one Abs entry during a send.
        /// </summary>
        public List<EmailAdresse> EsetAdressen { get; set; }

        /// <summary>
        /// These two flags are mapped to DeliveryNotificationOptions when the message is built.
        /// </summary>
        public bool ErhalteErfolgsmeldung { get; set; }

        public bool ErhalteFehlermeldung { get; set; }

        /// <summary>
        /// Runs for every registered "Wert" change and restarts the debounce countdown under the
        /// shared lock.
        /// </summary>
        private void ErgebnisAenderung(object sender, PropertyChangedEventArgs args)
        {
            if (_lock == null) _lock = new object();

            lock (_lock)
            {
                StarteTimer();
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// The token result is set first in every mode. The &amp;&amp; short-circuits, so
        /// EmailFreischalten runs, and sets its message, only when EmailFreischaltenModus is on. In
        /// password mode the early return skips the format and match checks. Otherwise both checks
        /// are stored in locals before combining, so each one always sets its own message.
        /// </summary>
        public void ZeitMessungLaueft(object objekt, EventArgs e)
        {
            _tastenDruckZeitmessung.Stop();
            EmailTokenErgebnis.Wert = EmailFreischaltenModus && EmailFreischalten();

            if (PasswortAnfordernModus)
            {
                EmailAdresseErgebnis.Wert = EmailVerifizieren();
                return;
            }

            var adresseGueltig = EmailIstGueltig(EmailAdresse.Wert);
            var adresseGleich = EmailSindGleich();

            EmailAdresseErgebnis.Wert = adresseGueltig && adresseGleich;
        }

        /// <summary>
        /// Stop followed by Start restarts the full 500 ms interval. For example, changes 300 ms
        /// apart keep postponing the tick until a 500 ms pause occurs.
        /// </summary>
        private void StarteTimer()
        {
            _tastenDruckZeitmessung.Stop();
            _tastenDruckZeitmessung.Start();
        }

        #endregion

        #region Email-Versandt


        public List<FehlerEmailSenden> FehlerListeEmailSenden { get; set; }

        /// <summary>
        /// Returns true only when SendenGrundfunktion records no errors. The notification flags and
        /// the copy to the sender are reset, and the address list is replaced by a single To entry,
        /// so values left by an earlier use of the Eset properties do not carry over.
        /// </summary>
        public bool SendeEmailIntern(string empfaengeradresse, string empfaengername, string betreff, string inhalt)
        {
            InternerSmtpVersandt();
            EsetBetreff = betreff;
            EsetEmailInhalt = inhalt;
            ErhalteErfolgsmeldung = false;
            ErhalteFehlermeldung = false;
            EsetKopieAnMich = false;
            EsetAdressen = new List<EmailAdresse>
            {

                new EmailAdresse(empfaengeradresse, empfaengername, ToCcBcc.To)
            };

            return SendenGrundfunktion();
        }


        /// <summary>
        /// The sender address doubles as the SMTP user name, and the display name is fixed.
        /// </summary>
        private void InternerSmtpVersandt()
        {
            EsetAbsenderAdresse = Einstellungen.Settings.Instance.InternMailAbsender;
            EsetName = "WelleNex";
            EsetUser = Einstellungen.Settings.Instance.InternMailAbsender;
            EsetPass = Einstellungen.Settings.Instance.InternMailPasswort;
            EsetSmtp = Einstellungen.Settings.Instance.InternMailHost;
            EsetPort = Einstellungen.Settings.Instance.InternMailPort;
            EsetSsl = Einstellungen.Settings.Instance.InternMailSsl;
            Logger.Information("MailInfosAssigned", "", nameof(InternerSmtpVersandt));

        }


        /// <summary>
        /// Collects every precondition failure before returning, so the caller sees all problems at
        /// once. For example, port 0 with an empty subject gives PortFalsch and BetreffLeer and
        /// returns false without contacting the server.
        /// </summary>
        private bool SendenGrundfunktion()
        {
            SmtpClient meinClient;
            MailMessage eineNachricht;

            FehlerListeEmailSenden = new List<FehlerEmailSenden>();


            if (string.IsNullOrEmpty(EsetAbsenderAdresse))
                FehlerListeEmailSenden.Add(FehlerEmailSenden.KeineAbsender);
            // && binds tighter than ||: a null list is always an error, while an empty list is an
            // error only when no copy to the sender is requested.
            if (EsetAdressen == null || !EsetAdressen.Any() && !EsetKopieAnMich)
                FehlerListeEmailSenden.Add(FehlerEmailSenden.KeinEmpfaenger);
            if (string.IsNullOrEmpty(EsetUser))
                FehlerListeEmailSenden.Add(FehlerEmailSenden.UsernameLeer);
            if (string.IsNullOrEmpty(EsetPass))
                FehlerListeEmailSenden.Add(FehlerEmailSenden.PasswortLeer);
            if (string.IsNullOrEmpty(EsetSmtp))
                FehlerListeEmailSenden.Add(FehlerEmailSenden.HostLeer);
            if (EsetPort < 1 || EsetPort == 65535)
                FehlerListeEmailSenden.Add(FehlerEmailSenden.PortFalsch);
            if (string.IsNullOrEmpty(EsetBetreff))
                FehlerListeEmailSenden.Add(FehlerEmailSenden.BetreffLeer);
            if (string.IsNullOrEmpty(EsetEmailInhalt))
                FehlerListeEmailSenden.Add(FehlerEmailSenden.InhaltLeer);


            if (FehlerListeEmailSenden.Any()) return false;




            // Both objects are created before the try block so the finally block can dispose them
            // even when an exception occurs early.
            eineNachricht = new MailMessage();
            meinClient = new SmtpClient();

            if (EsetAdressen == null)
                EsetAdressen = new List<EmailAdresse>();

            // The sender is added as an Abs entry; the loop below sets From from it.
            EsetAdressen.Add(new EmailAdresse(EsetAbsenderAdresse, EsetName, ToCcBcc.Abs));

            try
            {
                meinClient = new SmtpClient
                {
                    Host = EsetSmtp,
                    Port = EsetPort,
                    UseDefaultCredentials = false,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    Credentials = new NetworkCredential(EsetUser, EsetPass),
                    EnableSsl = EsetSsl
                };



                // Both flags give success, failure and delay notices; only success gives success
                // notices; only failure gives failure and delay notices; neither gives none.
                var zielstellenOptionen = DeliveryNotificationOptions.Never;

                if (ErhalteErfolgsmeldung && ErhalteFehlermeldung)
                    zielstellenOptionen = DeliveryNotificationOptions.OnSuccess
                                          | DeliveryNotificationOptions.OnFailure
                                          | DeliveryNotificationOptions.Delay;
                else if (ErhalteErfolgsmeldung)
                    zielstellenOptionen = DeliveryNotificationOptions.OnSuccess;
                else if (ErhalteFehlermeldung)
                    zielstellenOptionen = DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay;


                // The body is treated as HTML only when it contains both "<html>" and "</html>".
                eineNachricht = new MailMessage
                {
                    Subject = EsetBetreff,
                    IsBodyHtml = EsetEmailInhalt.Contains("<html>") && EsetEmailInhalt.Contains("</html>"),
                    Body = EsetEmailInhalt,
                    DeliveryNotificationOptions = zielstellenOptionen
                };


                foreach (var x in EsetAdressen)
                {
                    var adresse = x.MailAdresse();

                    switch (x.Art)
                    {
                        case ToCcBcc.Abs:
                            // A null result means MailAdresse could not build the address. The
                            // error is recorded and the loop goes on, so the mail can still go out
                            // to the remaining addresses while the method returns false.
                            if (adresse != null)
                            {
                                eineNachricht.From = adresse;
                                // The copy to the sender is sent as a blind copy of the From
                                // address.
                                if (EsetKopieAnMich)
                                    eineNachricht.Bcc.Add(adresse);
                            }
                            else
                            {
                                FehlerListeEmailSenden.Add(FehlerEmailSenden.AbsenderHinzufuegen);
                            }

                            break;
                        case ToCcBcc.To:
                            if (adresse != null)
                            {
                                eineNachricht.To.Add(adresse);
                            }
                            else
                            {
                                FehlerListeEmailSenden.Add(FehlerEmailSenden.EmpfaengerHinzufuegen);
                            }

                            break;
                        case ToCcBcc.Cc:
                            if (adresse != null)
                            {
                                eineNachricht.CC.Add(adresse);
                            }
                            else
                            {
                                FehlerListeEmailSenden.Add(FehlerEmailSenden.KopieEmpfaengerHinzufuegen);
                            }

                            break;
                        case ToCcBcc.Bcc:
                            if (adresse != null)
                            {
                                eineNachricht.Bcc.Add(adresse);
                            }
                            else
                            {
                                FehlerListeEmailSenden.Add(FehlerEmailSenden.BlindKopieEmpfaengerHinzufuegen);
                            }

                            break;
                    }
                }






                // Each attachment is named after the file name without its folder.
                if (EsetAnhaenge != null)
                    foreach (var t in EsetAnhaenge)
                        try
                        {
                            if (File.Exists(t))
                                eineNachricht.Attachments.Add(new Attachment(t, new FileInfo(t).Name));
                            else
                                FehlerListeEmailSenden.Add(FehlerEmailSenden.AnhangExistiertNicht);
                        }
                        catch
                        {
                            FehlerListeEmailSenden.Add(FehlerEmailSenden.AnhangHinzufuegen);
                        }


                // A successful send sets retry to 3, which ends the loop. Each SmtpException waits
                // one second and logs. After the first two failures the loop tries again; after
                // the third (retry 2) it makes one attempt through the fallback host and
                // credentials from the settings, with the same port and SSL setting. Exceptions
                // other than SmtpException from the first client leave the loop and reach the
                // outer handlers.
                for (var retry = 0; retry < 3; retry++)
                    try
                    {
                        meinClient.Send(eineNachricht);
                        retry = 3;
                    }
                    catch (SmtpException exec)
                    {
                        Thread.Sleep(1000);
                        Logger.Warning("Retries: " + retry + exec, "Email senden fehlgeschlagen", "SendenGrundfunktion");
                        if (retry != 2) continue;


                        meinClient = new SmtpClient()
                        {
                            Host = Einstellungen.Settings.Instance.InternMailErsatzHost,
                            Port = EsetPort,
                            UseDefaultCredentials = false,
                            DeliveryMethod = SmtpDeliveryMethod.Network,
                            Credentials = new NetworkCredential(Einstellungen.Settings.Instance.InternMailErsatzBenutzer, Einstellungen.Settings.Instance.InternMailErsatzPasswort),
                            EnableSsl = EsetSsl
                        };
                        try
                        {
                            meinClient.Send(eineNachricht);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(Strings.FEHLER + " " + ex, "Email senden fehlgeschlagen", "SendenGrundfunktion");
                            // Any failure of the fallback attempt is reported as Unbekannt.
                            FehlerListeEmailSenden.Add(FehlerEmailSenden.Unbekannt);
                        }
                    }




            }
            catch (ObjectDisposedException doex)
            {
                Logger.Error(doex.ToString(), "Email senden fehlgeschlagen", "SendenGrundfunktion");
                FehlerListeEmailSenden.Add(FehlerEmailSenden.ObjectDisposedEx);
            }
            catch (ArgumentNullException anuex)
            {
                Logger.Error(anuex.ToString(),
                    "Email senden fehlgeschlagen", "SendenGrundfunktion");
                FehlerListeEmailSenden.Add(FehlerEmailSenden.ArgumentNullEx);
            }
            catch (SmtpFailedRecipientsException sfrex)
            {
                Logger.Error(sfrex.ToString(),
                    "Email senden fehlgeschlagen", "SendenGrundfunktion");
                MessageBox.Show(Strings.EINEM_ODER_MEHREREN_EMPFAENGERN_KONNTE_DAS_MAIN_NICHT_ZUGESTELLT_WERDEN);
                FehlerListeEmailSenden.Add(FehlerEmailSenden.SmtpFailedRecipientsEx);
            }
            catch (InvalidOperationException ioex)
            {
                Logger.Error(ioex.ToString(), "Email senden fehlgeschlagen", "SendenGrundfunktion");
                FehlerListeEmailSenden.Add(FehlerEmailSenden.InvalidOperationEx);
            }
            catch (SmtpException sex)
            {
                Logger.Error("Port: " + meinClient.Port + sex,
                    "Email senden fehlgeschlagen", "SendenGrundfunktion");
                FehlerListeEmailSenden.Add(FehlerEmailSenden.SmtpEx);
            }
            catch
            {
                Logger.Error(Strings.FEHLER + " " + Strings.UNBEKANNT,
                    "Email senden fehlgeschlagen", "SendenGrundfunktion");
                FehlerListeEmailSenden.Add(FehlerEmailSenden.Unbekannt);
            }
            finally
            {
                // Disposing the message also releases its attachments.
                meinClient.Dispose();
                eineNachricht.Dispose();
            }

            // Errors from address, attachment or send steps all make the result false, even when a
            // send succeeded.
            return !FehlerListeEmailSenden.Any();
        }


        #endregion


        #region Überprüfungsmethoden

        /// <summary>
        /// If the address is not required, the method returns true whatever it contains. If it is
        /// required but empty, it returns false with no message. Otherwise the domain is converted
        /// to ASCII (200 ms limit) and then matched against the pattern (250 ms limit).
        /// </summary>
        private bool EmailIstGueltig(string mailadresse)
        {
            if (string.IsNullOrEmpty(mailadresse) || !EmailErforderlich)
            {
                EmailAdresse.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                return !EmailErforderlich;
            }

            try
            {
                mailadresse = Regex.Replace(mailadresse, @"(@)(.+)$", DomainMapper,
                    RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                EmailAdresse.SetzeMeldeArt(MeldeArt.Hinweis, "Domain ist fehlerhaft!");
                return false;
            }

            bool valide;

            try
            {
                // The local part is either quoted or starts and ends with a letter or digit, with
                // no two dots in a row. The domain is either a bracketed dotted-number literal or
                // dot-separated labels ending in a 2–24 character label.
                valide = Regex.IsMatch(mailadresse,
                    @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                valide = false;
            }


            // This message replaces any domain hint set by DomainMapper.
            if (!valide)
                EmailAdresse.SetzeMeldeArt(MeldeArt.Hinweis, "Emailadresse ist fehlerhaft!");
            else
                EmailAdresse.SetzeMeldeArt(MeldeArt.Erfolg, "Emailadresse ist gültig!");


            return valide;
        }

        private bool EmailSindGleich()
        {
            if (string.IsNullOrEmpty(EmailAdresse.Wert))
            {
                EmailAdresse.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                return false;
            }

            if (WiederholungErforderlich && !EmailAdresse.Wert.Equals(EmailAdresseErneut.Wert))
            {
                EmailAdresseErneut.SetzeMeldeArt(MeldeArt.Hinweis, "Emailadressen stimmen nicht überein!");
                return false;
            }

            if (!WiederholungErforderlich)
            {
                EmailAdresseErneut.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                return true;
            }

            EmailAdresseErneut.SetzeMeldeArt(MeldeArt.Erfolg, "Emailadressen stimmen überein.");

            return true;
        }


        private string DomainMapper(Match match)
        {
            var idn = new IdnMapping();

            var domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                EmailAdresse.SetzeMeldeArt(MeldeArt.Hinweis, "Domain ist fehlerhaft!");
                return string.Empty;
            }

            return match.Groups[1].Value + domainName;
        }

        /// <summary>
        /// In password mode, the repeated entry is compared ordinally with EmailAdresse.Wert. Both
        /// outcomes carry the same text and differ only in MeldeArt.
        /// </summary>
        private bool EmailVerifizieren()
        {
            if (string.IsNullOrEmpty(EmailAdresseErneut.Wert))
            {
                EmailAdresseErneut.SetzeMeldeArt(MeldeArt.Keine, string.Empty);
                return false;
            }

            var gleiche = EmailAdresseErneut.Wert.Equals(EmailAdresse.Wert);

            EmailAdresseErneut.SetzeMeldeArt(gleiche ? MeldeArt.Erfolg : MeldeArt.Fehler,
                "Die eingegebene Emailadresse stimmt nicht mit der gespeicherten überein.");

            return gleiche;
        }


        /// <summary>
        /// An empty token gets a hint and is not hashed. Otherwise the result of comparing it with
        /// EmailTokenHash sets success or error.
        /// </summary>
        private bool EmailFreischalten()
        {
            if (string.IsNullOrEmpty(EmailToken.Wert))
            {
                EmailToken.SetzeMeldeArt(MeldeArt.Hinweis, "Darf nicht leer sein");
                return false;
            }

            var gelungen = HashHandling.Verifiziere(EmailToken.Wert, EmailTokenHash, HashHandling.HashAlgorithmus.Sha1);

            EmailToken.SetzeMeldeArt(gelungen ? MeldeArt.Erfolg : MeldeArt.Fehler, string.Empty);

            return gelungen;
        }

        #endregion


        #region ZuErledigen

        /// <summary>
        /// Returns the token at index 0 and its hash at index 1, built with the algorithm
        /// EmailFreischalten checks against. The hash belongs in EmailTokenHash.
        /// </summary>
        public string[] ErstelleTokenUndHash()
        {
            var token = HashHandling.ZufaelligeZeichenfolge(5);
            var hash = HashHandling.ErstelleHash(token, null, HashHandling.HashAlgorithmus.Sha1);

            return new[] { token, hash };
        }

        #endregion
    }

    /// <summary>
    /// One mail address with display name and role (Abs, To, Cc or Bcc), turned into a MailAddress
    /// while the message is built.
    /// </summary>
    public class EmailAdresse
    {
        public EmailAdresse(string adresse, string anzeige, ToCcBcc art)
        {
            Adresse = adresse;
            Anzeige = anzeige;
            Art = art;
        }

        public string Adresse { get; private set; }
        public string Anzeige { get; private set; }
        public ToCcBcc Art { get; private set; }

        /// <summary>
        /// An empty display name is replaced by the address itself, and this change persists on the
        /// object. The display name is encoded as UTF-8. Any failure to build the MailAddress
        /// returns null, which SendenGrundfunktion turns into an error matching the role.
        /// </summary>
        public MailAddress MailAdresse()
        {
            try
            {
                if (string.IsNullOrEmpty(Anzeige)) Anzeige = Adresse;
                var enc = Encoding.UTF8;
                return new MailAddress(Adresse, Anzeige, enc);
            }
            catch
            {
                return null;
            }
        }
    }
}
