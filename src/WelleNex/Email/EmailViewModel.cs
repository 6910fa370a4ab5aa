/*
 * Drives an email compose window through one shared instance that holds recipients, subject, body
 * text, attachments and a list of text signatures stored as .txt files in a signatures folder. The
 * selected signature index controls the signature name, path and text: index -1 is a new-signature
 * mode, and index 0 is the standard signature, which HoleAlleSignaturen always puts first. The
 * GetData overloads take values from a caller, reload the signatures and build a body from the
 * signature text with ###DATUM### placeholders turned into dates. SendEmail first runs
 * CheckBeforeSend, then builds a MailMessage and passes it to EmailHandler together with the
 * attachments. Many members work through the static Instance rather than this, and several read or
 * resize controls on SendMailView.Instance, so they depend on that view being available.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Windows;
using System.Windows.Input;
using WelleNex._Resources.Languages;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;

namespace WelleNex.Email
{
    /// <summary>
    /// eMail view-model.
    /// </summary>
    public class EmailViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Index to reselect after HoleAlleSignaturen reloads the list. It is read through
        /// LetzteId, which turns -1 into 0, and in the code here it is written only through the
        /// LetzteId setter, so it stays 0 unless a caller sets it.
        /// </summary>
        private int _letzteId;

        private string _mailCc;

        private string _mailBcc;

        private string _mailSubject;

        private string _mailTo;

        private string _mailAnhaenge;

        /// <summary>
        /// When true, SendEmail sends only to the own address from the settings and ignores To, Cc,
        /// Bcc and both copy flags. CheckBeforeSend then also accepts an empty MailTo.
        /// </summary>
        private bool _mailNurAnMich;
        private bool _mailKopieAnMich;
        private int _signaturSelectedIndex;
        private string _signaturText;
        private string _signaturName;
        private string _mailMessageText;

        /// <summary>
        /// Height of the attachment grid row. InitDesigner and InitProduction start it at 25, and
        /// ResizeTextBox grows it by one line offset for each extra text box line.
        /// </summary>
        private GridLength _grindHeight;

        /// <summary>
        /// After HoleAlleSignaturen has run, entry 0 is always the standard signature and the rest
        /// are signature files from the signatures folder, so every list index doubles as a
        /// selection index.
        /// </summary>
        private ObservableCollection<EmailSignaturen> _signaturenListe;
        private ObservableCollection<EmailAnhang> _anhangListe;

        #endregion

        #region construction and destruction

        /// <summary>
        /// Private, so the object built by the static constructor is the only instance. The four
        /// commands are bound before Init runs.
        /// </summary>
        private EmailViewModel()
        {
            VerbindungTesten = new RelayCommand(VerbindungTestenExecute, VerbindungTestenCanExecute);
            SignaturHinzufuegen = new RelayCommand(NeueSignaturSpeichernExecute);
            SignaturSpeichern = new RelayCommand(SignaturSpeichernExecute);
            SignaturLoeschen = new RelayCommand(EntferneSignaturExecute);
            Init();
        }

        /// <summary>
        /// Runs once, before Instance or any other static member is first used, so every caller
        /// shares the same object and the same field values.
        /// </summary>
        static EmailViewModel()
        {
            Instance = new EmailViewModel();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gibt die SendMailView-ViewModel-Instanz zurück.
        /// </summary>
        public static EmailViewModel Instance { get; private set; }

        /// <summary>
        /// Letzte gewählte Signatur beim Beenden des letzten Emails
        /// </summary>
        public int LetzteId
        {
            get
            {
                // -1 is the new-signature marker. Mapping it to 0 means a reselect after a reload
                // lands on the standard signature, not in new-signature mode.
                if (_letzteId == -1)
                {
                    return 0;
                }

                return _letzteId;
            }
            set { _letzteId = value; }
        }

        /// <summary>
        /// Wenn kein Eintag in der Combobox min. vorhanden/ausgewählt ist
        /// </summary>
        private bool ErstelleNeueSignatur => SignaturSelectedIndex == -1;

        #endregion

        public string MailCc
        {
            get { return _mailCc; }
            // The equality check skips change notification when the value is unchanged. MailBcc,
            // MailSubject, MailTo, MailAnhaenge and the two flags below follow the same pattern.
            set
            {
                if (_mailCc == value)
                {
                    return;
                }
                _mailCc = value;
                OnPropertyChanged(nameof(MailCc));
            }
        }

        public string MailBcc
        {
            get { return _mailBcc; }
            set
            {
                if (_mailBcc == value)
                {
                    return;
                }
                _mailBcc = value;
                OnPropertyChanged(nameof(MailBcc));
            }
        }

        public string MailSubject
        {
            get { return _mailSubject; }
            set
            {
                if (_mailSubject == value)
                {
                    return;
                }
                _mailSubject = value;
                OnPropertyChanged(nameof(MailSubject));
            }
        }

        public string MailTo
        {
            get { return _mailTo; }
            set
            {
                if (_mailTo == value)
                {
                    return;
                }
                _mailTo = value;
                OnPropertyChanged(nameof(MailTo));
            }
        }

        public string MailAnhaenge
        {
            get { return _mailAnhaenge; }
            set
            {
                if (_mailAnhaenge == value)
                {
                    return;
                }
                _mailAnhaenge = value;
                OnPropertyChanged(nameof(MailAnhaenge));
            }
        }

        public bool MailNurAnMich
        {
            get { return _mailNurAnMich; }
            set
            {
                if (_mailNurAnMich == value)
                {
                    return;
                }
                _mailNurAnMich = value;
                OnPropertyChanged(nameof(MailNurAnMich));
            }
        }

        public bool MailKopieAnMich
        {
            get { return _mailKopieAnMich; }
            set
            {
                if (_mailKopieAnMich == value)
                {
                    return;
                }
                _mailKopieAnMich = value;
                OnPropertyChanged(nameof(MailKopieAnMich));
            }
        }

        /// <summary>
        /// Gibt / setzt die ausgewählte Signatur
        /// </summary>
        public int SignaturSelectedIndex
        {
            get { return _signaturSelectedIndex; }
            set
            {
                // Because of this early return, assigning the current index again does not reload
                // the name or the text from disk. InitProduction therefore sets those values
                // itself.
                if (_signaturSelectedIndex == value)
                {
                    return;
                }

                _signaturSelectedIndex = value;
                OnPropertyChanged(nameof(SignaturSelectedIndex));
                // The field is written directly, bypassing the SignaturName setter with its
                // standard-name and trimming rules. Index -1, or an index past the end of the
                // list, gives an empty name.
                _signaturName = ErstelleNeueSignatur || value >= SignaturenListe.Count ? string.Empty : SignaturenListe[value].SignaturName;
                OnPropertyChanged(nameof(SignaturName));
                // SelectedSignaturPfad is computed from the index, so the binding must be told
                // that it changed as well.
                OnPropertyChanged(nameof(SelectedSignaturPfad));

                // New-signature mode shows an empty editor. Otherwise the file at the selected
                // path is read, or the not-found text is shown if the file is missing; for
                // example, index 0 reads the default plain-text signature file.
                SignaturText = ErstelleNeueSignatur ? string.Empty : (!File.Exists(SelectedSignaturPfad) ? Strings.SIGNATUR_WURDE_NICHT_GEFUNDEN : File.ReadAllText(SelectedSignaturPfad));
            }
        }

        /// <summary>
        /// Gibt / setzt den Text der ausgewählten Signatur
        /// </summary>
        public string SignaturText
        {
            get { return _signaturText; }
            set
            {
                if (_signaturText == value)
                {
                    return;
                }
                _signaturText = value;
                OnPropertyChanged(nameof(SignaturText));
            }
        }

        /// <summary>
        /// Name der Signatur
        /// </summary>
        public string SignaturName
        {
            get { return _signaturName; }
            set
            {
                if (_signaturName == value)
                {
                    return;
                }

                _signaturName = value;

                // If the selected entry is the standard signature, any typed name is replaced by
                // the standard name, so the user cannot rename it. At index -1 this check is
                // skipped and the typed name is kept.
                if ((SignaturSelectedIndex > -1) && (SignaturenListe[SignaturSelectedIndex].SignaturName == Strings.STANDARDSIGNATUR))
                {
                    value = Strings.STANDARDSIGNATUR;
                }

                // Only trailing whitespace is removed: " Brief " is stored as " Brief", so the
                // leading space stays part of the name and of any file name built from it.
                _signaturName = value.TrimEnd();
                OnPropertyChanged(nameof(SignaturName));
            }
        }

        /// <summary>
        /// Entweder existierender Pfad
        /// oder bei neuer Signatur ein leerer Text
        /// </summary>
        public string SelectedSignaturPfad
        {
            get
            {
                // An index above 0 uses the entry's own file path. Index 0 falls through to the
                // default plain-text signature file, which is the same file HoleAlleSignaturen
                // leaves out of the folder scan. Index -1 gives an empty string.
                if (SignaturenListe.Any() && SignaturSelectedIndex > 0)
                {
                    return SignaturenListe[SignaturSelectedIndex].SignaturPfad;
                }

                return ErstelleNeueSignatur ? string.Empty : Paths.MailSignaturDateiPlainText.AbsoluterPfad;
            }
        }

        /// <summary>
        /// Text der Email-Message
        /// </summary>
        public string MailMessageText
        {
            get { return _mailMessageText; }
            set
            {
                if (_mailMessageText == value)
                {
                    return;
                }

                _mailMessageText = value;
                OnPropertyChanged(nameof(MailMessageText));
            }
        }

        /// <summary>
        /// Grid Höhe für die Mail-Anhänge, resized bei jedem neuen hinzufügen.
        /// </summary>
        public GridLength GrindHeight
        {
            get { return _grindHeight; }
            set
            {
                if (_grindHeight == value)
                {
                    return;
                }
                _grindHeight = value;
                OnPropertyChanged(nameof(GrindHeight));
            }
        }

        /// <summary>
        /// Liste der Email-Signaturen.
        /// </summary>
        public ObservableCollection<EmailSignaturen> SignaturenListe
        {
            // Created on first access, so callers never get null. AnhangListe below works the same
            // way.
            get { return _signaturenListe ?? (_signaturenListe = new ObservableCollection<EmailSignaturen>()); }
        }

        /// <summary>
        /// Liste der Mail-Anhänge.
        /// </summary>
        public ObservableCollection<EmailAnhang> AnhangListe
        {
            get { return _anhangListe ?? (_anhangListe = new ObservableCollection<EmailAnhang>()); }
        }

        #region command properties
        /// <summary>
        /// Command for testing the connection.
        /// </summary>
        public ICommand VerbindungTesten { get; private set; }

        /// <summary>
        /// Command for adding a new signature.
        /// </summary>
        public ICommand SignaturHinzufuegen { get; private set; }

        /// <summary>
        /// Command for saving signature to disk.
        /// </summary>
        public ICommand SignaturSpeichern { get; private set; }

        /// <summary>
        /// Command for removing a signature.
        /// </summary>
        public ICommand SignaturLoeschen { get; private set; }

        #endregion

        private void SignaturSpeichernExecute(object o)
        {
            // In new-signature mode the name is checked for special characters, and the file path
            // is built in the signatures folder: "Angebot" becomes <folder>/Angebot.txt. An
            // existing signature is written to its current path, and SaveSignatur detects a
            // rename.
            if (ErstelleNeueSignatur)
            {
                if (EmailHandler.DateiNameHatSonderzeichen(SignaturName))
                {
                    MessageBox.Show(Strings.SIGNATURNAME_DARF_KEINE_SONDERZEICHEN);
                    return;
                }

                var sigPfad = Path.Combine(Paths.MailSignaturenOrdner.AbsoluterPfad, SignaturName + ".txt");
                SaveSignatur(sigPfad, SignaturText);
            }
            else
            {
                SaveSignatur(SelectedSignaturPfad, SignaturText);
            }
        }

        /// <summary>
        /// Gets executed when the credentials should be tested.
        /// </summary>
        private void VerbindungTestenExecute(object o)
        {
            // The test message goes from and to the own configured address, so a successful run
            // proves the stored SMTP settings work end to end.
            var m = new MailMessage();
            try
            {
                var fromMailAddress = new MailAddress(Einstellungen.Settings.Instance.MailAddress, Einstellungen.Settings.Instance.Name, Encoding.UTF8);
                m.From = fromMailAddress;
                m.Subject = "E-Mail Test";
                m.To.Add(Einstellungen.Settings.Instance.MailAddress);
                m.IsBodyHtml = false;
                m.Body = $"Diese eMail wurde von WelleNex versendet.\r\n\r\nAbsender: {Einstellungen.Settings.Instance.MailAddress}";

                // The success box appears only when EmailHandler.SendEmail returns true. A false
                // result shows nothing here.
                if (EmailHandler.SendEmail(m, null, false))
                {
                    MessageBox.Show(Strings.VERBINDUNG_ERFOLGREICH);
                }

            }
            catch (Exception ex)
            {
                // Any exception, for example a FormatException from the MailAddress constructor on
                // a malformed own address, is reported by showing its stack trace.
                MessageBox.Show(ex.StackTrace);
            }
        }

        private bool VerbindungTestenCanExecute(object o)
        {
            // The test command is enabled only when an SMTP user name is configured.
            return !string.IsNullOrEmpty(Einstellungen.Settings.Instance.User);
        }

        /// <summary>
        /// Gets executed when an new signature should be added/created.
        /// </summary>
        /// <param name="o"></param>
        private void NeueSignaturSpeichernExecute(object o)
        {
            // Setting -1 makes the index setter clear the name, text and path, so the next save
            // creates a new file instead of overwriting one.
            SignaturSelectedIndex = -1;
        }

        /// <summary>
        /// Gets executed when the signature should be removed.
        /// </summary>
        private void EntferneSignaturExecute(object o)
        {
            // Deletes the file of the current selection. EntferneSignatur refuses index 0. In
            // new-signature mode the path is empty, so File.Delete throws, and the error is shown
            // by EntferneSignatur's catch.
            EntferneSignatur(SelectedSignaturPfad);
        }

        /// <summary>
        /// Die Auswahl für die Anhänge zuerst "leeren", dann wird die neue Auswahl zugewiesen.
        /// </summary>
        public void SetAnhangStringList()
        {
            if (AnhangListe != null)
            {
                // Joins the names with "; ", the separator ErhalteSelektiertenText later splits
                // on: ["a.pdf", "b.pdf"] becomes "a.pdf; b.pdf".
                MailAnhaenge = string.Join("; ", AnhangListe.Select(item => item.AnhangName));
            }
        }

        private bool CheckBeforeSend()
        {
            // When CommonCode.IsKbo3 is true, only the own mail address is required; otherwise
            // password, port, SMTP address and user must also be set. If any is missing, the
            // settings dialog opens modally and this send attempt is abandoned, so the user must
            // send again afterwards.
            if (Einstellungen.Settings.Instance.MailAddress == "" || (Einstellungen.Settings.Instance.Password == "" && !CommonCode.IsKbo3) ||
                     (Einstellungen.Settings.Instance.Port == 0 && !CommonCode.IsKbo3) || (Einstellungen.Settings.Instance.SmtpAddress == "" && !CommonCode.IsKbo3) ||
                     (Einstellungen.Settings.Instance.User == "" && !CommonCode.IsKbo3))
            {
                MessageBox.Show(Strings.BITTE_SMTP_ZUGANGSDATEN);
                EinstellungenNurEine.Instance.FirmaEmail();
                EinstellungenNurEine.Instance.ShowDialog();
                return false;
            }
            if (!Instance.MailNurAnMich && string.IsNullOrEmpty(Instance.MailTo))
            {
                MessageBox.Show(Strings.BITTE_EMAIL);
                return false;
            }
            // This catches a null own address, which the comparison with "" above lets through.
            if (string.IsNullOrEmpty(Einstellungen.Settings.Instance.MailAddress))
            {
                MessageBox.Show(Strings.KEINE_EIGENE_EMAIL_ADRESSE);
                return false;
            }
            if (string.IsNullOrEmpty(Instance.MailSubject))
            {
                MessageBox.Show(Strings.BITTE_BETREFF);
                return false;
            }

            // Missing attachment names are collected first and removed only after the loop, so the
            // indexes used inside the loop still match the list.
            var removeAnhang = new List<string>();
            var e = Instance.AnhangListe.ToList();
            for (var i = 0; i <= e.Count - 1; i++)
            {
                if (!File.Exists(Instance.AnhangListe[i].AnhangPfad))
                {
                    removeAnhang.Add(Instance.AnhangListe[i].AnhangName);
                }
            }
            foreach (var s in removeAnhang)
            {
                Instance.AnhangAusListeEntfernen(s);
            }

            // Returns true only when every attachment file exists. Otherwise the missing ones are
            // already removed from the list, they are shown joined with ", ", and sending stops so
            // the user sees the shortened list before retrying.
            if (removeAnhang.Count == 0)
            {
                return true;
            }

            var pfad = string.Join(", ", removeAnhang);
            MessageBox.Show(Strings.ANHANG_NICHT_GEFUNDEN + pfad);
            return false;
        }

        /// <summary>
        /// Sends an email.
        /// </summary>
        public void SendEmail()
        {
            // Nothing is built or sent unless every check passes. A failed check has already shown
            // its own message.
            if (CheckBeforeSend())
            {
                // Send message
                var gesendet = false;
                var m = new MailMessage();
                try
                {

                    var fromMailAddress = new MailAddress(Einstellungen.Settings.Instance.MailAddress, Einstellungen.Settings.Instance.Name, Encoding.UTF8);
                    m.From = fromMailAddress;

                    if (!Instance.MailNurAnMich)
                    {
                        if (Instance.MailTo.Split(';').Count() > 1)
                        {
                            foreach (var to in Instance.MailTo.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).ToList())
                            {
                                m.To.Add(to);
                            }
                        }
                        else
                        {
                            m.To.Add(Instance.MailTo);
                        }

                        // Cc and Bcc follow the same splitting rule and are skipped when null or
                        // empty.
                        if (!string.IsNullOrEmpty(Instance.MailCc))
                        {
                            if (Instance.MailCc.Split(';').Count() > 1)
                            {
                                foreach (var cc in Instance.MailCc.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).ToList())
                                {
                                    m.CC.Add(cc);
                                }
                            }
                            else
                            {
                                m.CC.Add(Instance.MailCc);
                            }
                        }

                        if (!string.IsNullOrEmpty(Instance.MailBcc))
                        {
                            if (Instance.MailBcc.Split(';').Count() > 1)
                            {
                                foreach (var bcc in Instance.MailBcc.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)).ToList())
                                {
                                    m.Bcc.Add(bcc);
                                }
                            }
                            else
                            {
                                m.Bcc.Add(Instance.MailBcc);
                            }
                        }

                        // The copy to self goes to Bcc, so other recipients do not see it. Either
                        // the per-mail checkbox or the global CopyForMe setting turns it on.
                        if (Instance.MailKopieAnMich || Einstellungen.Settings.Instance.CopyForMe)
                        {
                            m.Bcc.Add(Einstellungen.Settings.Instance.MailAddress);
                        }
                    }
                    else if (Instance.MailNurAnMich)
                    {
                        // In only-to-me mode, the own address is the sole To recipient and no Cc
                        // or Bcc is added.
                        m.To.Add(Einstellungen.Settings.Instance.MailAddress);
                    }

                    m.Subject = Instance.MailSubject;
                    m.IsBodyHtml = false;
                    m.Body = Instance.MailMessageText;

                    // The attachments are passed as a separate list built from AnhangListe at this
                    // moment.
                    gesendet = EmailHandler.SendEmail(m, Instance.AnhangListe.ToList(), false);
                    m.Dispose();

                    // On success, CloseCommand runs and the finally block also closes
                    // SendMailView.Instance. On a false result the window stays open with all
                    // fields kept, so the user can retry.
                    if (gesendet)
                    {
                        CloseCommand.Execute(null);
                    }
                }
                catch (Exception ex)
                {
                    // Only the stack trace goes to the log; the user sees the message. If the
                    // exception happens after gesendet became true, for example in CloseCommand,
                    // the finally block still closes the view.
                    Logger.Error(ex.StackTrace);
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    if (gesendet)
                    {
                        SendMailView.Instance.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Löschen aller Felder.
        /// </summary>
        public void ClearData()
        {
            // Resets every field through Instance. Setting index 0 reloads the standard signature
            // text only if another index was selected. GrindHeight is not reset here.
            Instance.MailMessageText = string.Empty;
            Instance.MailAnhaenge = string.Empty;
            Instance.AnhangListe.Clear();
            Instance.MailBcc = string.Empty;
            Instance.MailCc = string.Empty;
            Instance.MailSubject = string.Empty;
            Instance.MailTo = string.Empty;
            Instance.SignaturSelectedIndex = 0;
        }
        
        /// <summary>
        /// Setzt den Email-Standard-Text
        /// </summary>
        private void SetDefaultMailMessage()
        {
            // The two leading line breaks leave empty lines above the signature for the user's own
            // text.
            Instance.MailMessageText = Environment.NewLine + Environment.NewLine + Instance.SiebKriterienString();
        }

        /// <summary>
        /// Einfügen der Funktions-Keys wenn man sie im Email-Text verwendet.
        /// </summary>
        public void SetMailTextAndSignature()
        {
            // Replaces the current selection in the text box with the processed signature. For
            // example, with text "Hallo Welt", SelectionStart 6 and SelectionLength 4, the result
            // is "Hallo " followed by the signature.
            Instance.MailMessageText = Instance.MailMessageText.Substring(0, SendMailView.Instance.MailMessageTextBox.SelectionStart)
                                       + Instance.SiebKriterienString() +
                                       Instance.MailMessageText.Substring(SendMailView.Instance.MailMessageTextBox.SelectionStart + SendMailView.Instance.MailMessageTextBox.SelectionLength);
        }

        /// <summary>
        /// Übergeben einzelner Parameter um vom Aufrufer diese in die Felder zu übernehmen.
        /// </summary>
        /// <param name="customeremail"></param>
        /// <param name="subject"></param>
        /// <param name="exportBase"></param>
        /// <param name="betreffExport"></param>
        public void GetData(string customeremail, string subject, string exportBase, string betreffExport)
        {
            // Signatures are reloaded before index 0 is chosen, so the body is built from the
            // freshly loaded standard signature. Old attachments are cleared before the new one is
            // added.
            Instance.HoleAlleSignaturen();
            Instance.SignaturSelectedIndex = 0;
            Instance.MailTo = customeremail;
            Instance.MailSubject = subject;
            SetDefaultMailMessage();
            Instance.AnhangListe.Clear();
            // The first argument becomes the attachment's display name and the second its file
            // path. A path already in the list is ignored.
            Instance.AnhangInListeEinfuegen(betreffExport, exportBase);
            Instance.MailKopieAnMich = Einstellungen.Settings.Instance.CopyForMe;
        }

        /// <summary>
        /// Übergeben einzelner Parameter um vom Aufrufer diese in die Felder zu übernehmen.
        /// </summary>
        /// <param name="customeremail"></param>
        /// <param name="subject"></param>
        /// <param name="exportUndBase"></param>
        public void GetData(string customeremail, string subject, Dictionary<string, string> exportUndBase)
        {
            Instance.HoleAlleSignaturen();
            Instance.SignaturSelectedIndex = 0;
            Instance.MailTo = customeremail;
            Instance.MailSubject = subject;
            SetDefaultMailMessage();
            Instance.AnhangListe.Clear();
            // Each key is used as an attachment name and each value as its path, so several
            // exports can be attached at once.
            foreach (var pair in exportUndBase)
            {
                Instance.AnhangInListeEinfuegen(pair.Key, pair.Value);
            }
            Instance.MailKopieAnMich = Einstellungen.Settings.Instance.CopyForMe;
        }

        /// <summary>
        /// Übergeben einzelner Parameter um vom Aufrufer diese in die Felder zu übernehmen.
        /// </summary>
        public void GetData(string exportBase, string betreffExport, string customeremail = null)
        {
            Instance.HoleAlleSignaturen();
            Instance.SignaturSelectedIndex = 0;
            // A null address keeps whatever MailTo already holds. Unlike the other overloads, this
            // one does not touch MailKopieAnMich.
            if (customeremail != null)
            {
                Instance.MailTo = customeremail;
            }
            Instance.MailSubject = betreffExport;
            SetDefaultMailMessage();
            Instance.AnhangListe.Clear();
            // The display name is the subject plus ".pdf": "Rechnung 12" becomes "Rechnung
            // 12.pdf".
            Instance.AnhangInListeEinfuegen(betreffExport + ".pdf", exportBase);
        }

        /// <summary>
        /// Hier wird die im InitDesigner definiert die Properties gesetzt,
        /// diese werden dann als DesignData gespeichert/ausgegeben!
        /// Wenn es z.B. eine besonder Ordner-Struktur im Produktiv-Bereich gibt,
        /// könnte man das hier berücksichtigen.
        /// </summary>
        protected override void InitDesigner()
        {
            // Writes sample values into the shared settings object so the designer has data to
            // show.
            Einstellungen.Settings.Instance.User = "UserTest";
            Einstellungen.Settings.Instance.SmtpAddress = "SmtpadressTest";
            Einstellungen.Settings.Instance.Password = "PasswortTest";
            Einstellungen.Settings.Instance.Port = 123;
            Einstellungen.Settings.Instance.Ssl = false;
            Einstellungen.Settings.Instance.Name = "NameTest";
            Einstellungen.Settings.Instance.MailAddress = "EmailAdresseTest";
            Einstellungen.Settings.Instance.CopyForMe = false;
            SignaturText = "SignaturTest";
            GrindHeight = new GridLength(25);
        }

        protected override void InitProduction()
        {
            HoleAlleSignaturen();
            GrindHeight = new GridLength(25);
            MailMessageText = string.Empty;
            // These values are set directly rather than through the index setter, because after
            // HoleAlleSignaturen the index is usually unchanged and the setter would return early
            // without loading the name or the text.
            _signaturName = SignaturenListe[SignaturSelectedIndex].SignaturName;
            OnPropertyChanged(nameof(SignaturName));
            OnPropertyChanged(nameof(SelectedSignaturPfad));
            SignaturText = !File.Exists(SelectedSignaturPfad) ? Strings.SIGNATUR_WURDE_NICHT_GEFUNDEN : File.ReadAllText(SelectedSignaturPfad);
        }

        /// <summary>
        /// Setzt ein Offset um für jede neue Reihe der Textbox auf der View das Grid zu vergrößern
        /// </summary>
        /// <param name="zeilenhoehe"></param>
        private void ResizeTextBox(int zeilenhoehe)
        {
            // A WPF TextBox reports a LineCount of -1 before its layout is measured. In that case
            // the height is left as it is.
            if (SendMailView.Instance.MailAnhaengeTextBox.LineCount < 1)
            {
                return;
            }

            // Each line after the first adds one line height. With 16 and three lines the offset
            // is 32, giving a grid row of 57 and a text box of 52.
            zeilenhoehe = zeilenhoehe * (SendMailView.Instance.MailAnhaengeTextBox.LineCount - 1);
            Instance.GrindHeight = new GridLength(25 + zeilenhoehe);
            SendMailView.Instance.MailAnhaengeTextBox.Height = 20 + zeilenhoehe;
        }

        /// <summary>
        /// Anhänge der Liste für den Versand hinzufügen.
        /// </summary>
        /// <param name="name">Mailanhang-Dateiname.</param>
        /// <param name="pfad">Mailanhang-Pfad.</param>
        public void AnhangInListeEinfuegen(string name, string pfad)
        {
            // Duplicates are detected by path, not by name, so the same file cannot be attached
            // twice even under different names.
            var anhang = new EmailAnhang(name, pfad);
            var pf = Instance.AnhangListe.ToList();
            if (pf.Exists(x => x.AnhangPfad == anhang.AnhangPfad))
            {
                return;
            }
            Instance.AnhangListe.Add(anhang);
            Instance.SetAnhangStringList();
            ResizeTextBox(16);
        }

        /// <summary>
        /// Anhänge von der Liste entfernen.
        /// </summary>
        /// <param name="name"></param>
        public void AnhangAusListeEntfernen(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // Only the first entry with a matching name is removed. A name not in the list gives
            // index -1, which RemoveAt rejects with an ArgumentOutOfRangeException.
            Instance.AnhangListe.RemoveAt(Instance.AnhangListe.ToList().FindIndex(y => y.AnhangName == name));
            Instance.SetAnhangStringList();
            ResizeTextBox(16);
        }

        // Helper function to retrieve text block.
        public string ErhalteSelektiertenText(int start, string text)
        {
            // Returns the "; "-separated entry that contains position start. For "a.pdf; b.pdf;
            // c.pdf" with start 8, the next separator is at 12, cutting the text to "a.pdf;
            // b.pdf"; the last separator is at 5, so removing the first 7 characters leaves
            // "b.pdf".
            var position = text.IndexOf("; ", start);
            if (position != -1)
            {
                text = text.Remove(position);
            }

            start = text.LastIndexOf("; ");
            // If there is no separator before the entry, or it sits at position 0, the cut text is
            // returned whole, so the first entry comes back unchanged.
            if (start == -1 || start <= 0)
            {
                return text;
            }

            start += 2;
            text = text.Remove(0, start);
            return text;
        }

        /// <summary>
        /// Signaturen anzeigen sowie Speichern
        /// </summary>
        /// <param name="dateiPfad">Datei-Pfad für die auszuwählende Signatur</param>
        /// <param name="s">Text der Signatur, muss dateiPfad nicht enthalten - Nur für Rückgabe und Weiterverarbeitung</param>
        private void SaveSignatur(string dateiPfad, string s)
        {
            // Saving the standard signature under its own name at index 0 skips the name checks,
            // so its text can still be saved. Every other case must pass SignaturNameVorhanden
            // first.
            if (SignaturSelectedIndex != 0 || (SignaturName != Strings.STANDARDSIGNATUR))
            {
                if (SignaturNameVorhanden(SignaturName))
                {
                    // At index 0 with a changed name, the attempt is only logged, and nothing is
                    // written.
                    if (SignaturSelectedIndex == 0)
                    {
                        Logger.Information(Strings.STANDARDSIGNATURNAME_DARF_NICHT_GEAENDERT_WERDEN);
                        return;
                    }

                    if (SignaturName == "")
                    {
                        MessageBox.Show(Strings.SIGNATURNAME_DARF_NICHT_LEER_SEIN);
                        return;
                    }

                    if (SignaturName == Strings.STANDARDSIGNATUR)
                    {
                        MessageBox.Show(Strings.STANDARDSIGNATUR_UNGUELTIG_ALS_SIGNATURNAME);
                        return;
                    }

                    // Reached when the name is free of the special cases but another entry already
                    // uses it. The file is not written.
                    MessageBox.Show(Strings.SIGNATURNAME_VERGEBEN);
                    return;
                }
            }

            var sigPfad = dateiPfad;

            // A rename is detected when the selected path belongs to an entry whose name differs
            // from the typed one. The file is then written under the new name in the same folder.
            if (SignaturUmbenennen(SignaturName, dateiPfad))
            {
                if (EmailHandler.DateiNameHatSonderzeichen(SignaturName))
                {
                    MessageBox.Show(Strings.SIGNATURNAME_DARF_KEINE_SONDERZEICHEN);
                    return;
                }

                sigPfad = Path.Combine(Path.GetDirectoryName(dateiPfad), SignaturName + ".txt");
                // EntferneSignatur deletes the old file and reloads the list. sigPfad and s were
                // captured beforehand, so selection changes during the reload do not affect the
                // write below.
                EntferneSignatur(dateiPfad);
            }

            // Creates the file, or overwrites an existing one at that path.
            File.WriteAllText(sigPfad, s);

            // Reloading makes a new or renamed file appear in the list, and the selection is then
            // restored through LetzteId.
            HoleAlleSignaturen();
        }

        /// <summary>
        /// Beim Umbenennen einer Signatur wird im Textfeld nochmals der Name eingegeben und übergeben
        /// es ist aber der Vorname des vorgenommenen Umbenennens, trotzdem wird neu gespeichert, also müsste
        /// man den selben Namen hier haben und ausserdem eine gleichbenannte Datei existieren
        /// Somit wird die alte Datei nach Umbenennung gelöscht und die neue listet normal auf
        /// </summary>
        /// <param name="neuname">Im Textfeld eingegebener Name</param>
        /// <param name="datpfad">Aktuell ausgewählte Signatur</param>
        /// <returns></returns>
        private bool SignaturUmbenennen(string neuname, string datpfad)
        {
            // True if any entry has datpfad as its path but a different name. For an entry "Alt"
            // at .../Alt.txt with "Neu" typed, this returns true.
            return SignaturenListe.Any(sig => (sig.SignaturName != neuname) && (sig.SignaturPfad == datpfad));
        }

        /// <summary>
        /// Prüft den aufzunehmenden Namen auf korrektheit sowie vorhanden/existent
        /// </summary>
        /// <param name="name">Eingegebener Name im Textfeld der Signatur</param>
        /// <returns></returns>
        private bool SignaturNameVorhanden(string name)
        {
            // Index 0 always counts as taken, so the standard signature can never be saved under
            // another name.
            if (SignaturSelectedIndex == 0)
            {
                return true;
            }

            // The standard name and the empty name also count as taken, so neither can be used for
            // another signature.
            if (name == Strings.STANDARDSIGNATUR || (name == ""))
            {
                return true;
            }

            // Compares only other positions. With the list ["Standard", "Brief", "Angebot"], index
            // 1 and name "Angebot", the result is true. In new-signature mode (-1) every entry is
            // compared.
            return SignaturenListe.Where((t, i) => (t.SignaturName == name) && (i != SignaturSelectedIndex)).Any();
        }

        /// <summary>
        /// Löschen einer Signatur wenn der Standard nicht ausgewählt wurde
        /// </summary>
        /// <param name="dateiPfad"></param>
        private void EntferneSignatur(string dateiPfad)
        {
            // This guard checks the current selection, not dateiPfad, so any delete while index 0
            // is selected is refused.
            if (SignaturSelectedIndex == 0)
            {
                MessageBox.Show(Strings.STANDARDSIGNATUR_NICHT_LOESCHBAR);
                return;
            }

            try
            {
                File.Delete(dateiPfad);
                HoleAlleSignaturen();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Holt aus dem Signatur-Ordner alle Namen der Signaturen und legt sie in der Signaturenliste ab
        /// </summary>
        private void HoleAlleSignaturen()
        {
            // In design mode the list is left alone, so the values set by InitDesigner stay.
            if (IsInDesignMode())
            {
                return;
            }
            try
            {
                if (SignaturenListe.Count != 0)
                {
                    SignaturenListe.Clear();
                }

                // The standard entry is always added first, which keeps index 0 meaning "standard
                // signature" in every other method.
                SignaturenListe.Add(new EmailSignaturen(Strings.STANDARDSIGNATUR));

                if (Paths.MailSignaturenOrdner.Existiert())
                {
                    try
                    {
                        var sigPfad = new DirectoryInfo(Paths.MailSignaturenOrdner.AbsoluterPfadIntern);
                        if ((sigPfad.GetFiles()).Any())
                        {
                            // die Standardsignatur liegt auch im Ordner, steht aber schon an erster Stelle
                            foreach (var file in sigPfad.GetFiles().Where(f => f.FullName != Path.GetFullPath(Paths.MailSignaturDateiPlainText.AbsoluterPfadIntern)))
                            {
                                SignaturenListe.Add(new EmailSignaturen(Path.GetFileNameWithoutExtension(file.Name)));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Folder errors are logged with only the inner exception. The list then
                        // keeps just the standard entry.
                        Logger.Warning("Email.cs - HoleAlleSignaturen - Fehler: " + ex.InnerException);
                    }
                }

                // New-signature mode (-1) reselects 0; otherwise LetzteId is used. If that equals
                // the current index, the setter returns early and the name and text keep their old
                // values.
                SignaturSelectedIndex = ErstelleNeueSignatur ? 0 : LetzteId;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Ermittelt den Email-Text und überprüft ihn nach dem angebenenen Datumsschlüssel: ###DATUM###,
        /// wenn definiert auch nach ###DATUM-/+x### und tauscht das Datum ein.
        /// </summary>
        /// <returns></returns>
        private string SiebKriterienString()
        {
            var wortliste = new List<string>();
            var text = Instance.SignaturText;
            // The words are split on the listed separators, so a placeholder cannot contain any of
            // them. '#', '+' and '-' are not separators, so "###DATUM+5###," still produces the
            // word "###DATUM+5###".
            var worte = Instance.SignaturText.Split(new[] {'.', '?', '!', ' ', ';', ':', ',', '_', '/'}, StringSplitOptions.RemoveEmptyEntries);
            var siebKriterienDatum = worte.Where(word => word.Contains("###DATUM###"));
            // siebKriterienDatumMinus collects the words that contain "###DATUM+", and
            // siebKriterienDatumPlus collects those with "###DATUM-".
            var siebKriterienDatumMinus = worte.Where(word => word.Contains("###DATUM+"));
            var siebKriterienDatumPlus = worte.Where(word => word.Contains("###DATUM-"));
            if (siebKriterienDatum.Any())
            {
                wortliste.Add("###DATUM###");
            }
            foreach (var satz in siebKriterienDatumMinus)
            {
                // Cuts the offset between the prefix and the next "###": "bis###DATUM+5###"
                // becomes "5###", then "5", which is rebuilt as "###DATUM+5###". A word with no
                // closing "###" is skipped, and a repeated placeholder is kept only once.
                var satz2 = satz.Remove(0, satz.IndexOf("###DATUM+", StringComparison.Ordinal) + "###DATUM+".Length);
                var ende = satz2.IndexOf("###", StringComparison.Ordinal);
                if (ende < 0)
                {
                    continue;
                }
                var satz3 = satz2.Remove(ende);
                var satz4 = "###DATUM+" + satz3 + "###";
                if (!wortliste.Contains(satz4))
                {
                    wortliste.Add(satz4);
                }
            }
            foreach (var satz in siebKriterienDatumPlus)
            {
                var satz2 = satz.Remove(0, satz.IndexOf("###DATUM-", StringComparison.Ordinal) + "###DATUM-".Length);
                var ende = satz2.IndexOf("###", StringComparison.Ordinal);
                if (ende < 0)
                {
                    continue;
                }
                var satz3 = satz2.Remove(ende);
                var satz4 = "###DATUM-" + satz3 + "###";
                if (!wortliste.Contains(satz4))
                {
                    wortliste.Add(satz4);
                }
            }

            // The current time is read again for each placeholder, so one offset never carries
            // over to the next.
            foreach (var s in wortliste)
            {
                var now = DateTime.Now;
                if (s.Equals("###DATUM###"))
                {
                    text = Instance.EmailSignaturSieb(text, true, s, now.ToShortDateString());
                }
                else
                {
                    try
                    {
                        // Remove(0, 9) strips the 9-character prefix "###DATUM+" or "###DATUM-".
                        // For "###DATUM-3###" that leaves "3###", then 3, and because the token
                        // has a '-' the date moves back three days.
                        var dazu = Convert.ToInt32(s.Remove(0, 9).Replace("###", string.Empty));
                        if (s.Contains("+"))
                        {
                            now = now.AddDays(dazu);
                        }
                        else if (s.Contains("-"))
                        {
                            now = now.AddDays(-dazu);
                        }
                        text = Instance.EmailSignaturSieb(text, true, s, now.ToShortDateString());
                    }
                    catch (Exception)
                    {
                        // A non-numeric offset such as "###DATUM+x###" makes Convert throw a
                        // FormatException. That placeholder is then replaced with today's date,
                        // since now was not changed.
                        text = Instance.EmailSignaturSieb(text, true, s, now.ToShortDateString());
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Email-Sieb-Kriterie für SiebKriterienString einsetzen
        /// </summary>
        private string EmailSignaturSieb(string signatur, bool textErsetzen, string alterText = "", string neuerText = "")
        {
            // Replace swaps every occurrence of the placeholder in the text. Without a match, or
            // when textErsetzen is false, the text is returned unchanged.
            if (textErsetzen && signatur.Contains(alterText))
            {
                signatur = signatur.Replace(alterText, neuerText);
            }

            return signatur;
        }
    }
}
