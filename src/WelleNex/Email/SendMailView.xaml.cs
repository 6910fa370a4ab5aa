/*
 * Shows a single send-mail dialog bound to the shared EmailViewModel instance; the view model's
 * methods do the sending, the signature and the attachment work. The window closes itself when the
 * view model raises CloseRequested. After closing, it detaches from that event and clears the
 * static instance, so the next access to Instance builds a fresh window.
 */
using System;
using System.IO;
using System.Windows;
using WelleNex.Common;

namespace WelleNex.Email
{
    /// <summary>
    /// Dialog zum Versenden einer E-Mail über den eigenen SMTP-Zugang (<see cref="EmailViewModel" />).
    /// </summary>
    public partial class SendMailView : Window
    {
        #region Felder

        private static SendMailView _instance;

        #endregion

        #region Konstruktoren

        private SendMailView()
        {
            InitializeComponent();

            DataContext = EmailViewModel.Instance;
            // Subscribing to the shared view model ties it to this window. Geschlossen removes the
            // handler again; without that, a later CloseRequested would call Close on a window
            // that is already closed.
            EmailViewModel.Instance.CloseRequested += SchliessenAngefordert;
            Closed += Geschlossen;

            // WPF does not accept an owner window that has not been shown yet. So the main window
            // becomes the owner only while it is visible; otherwise the dialog stands on its own.
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
            {
                Owner = Application.Current.MainWindow;
            }
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Der Dialog; nach dem Schließen wird beim nächsten Zugriff ein neuer erzeugt.
        /// </summary>
        public static SendMailView Instance
        {
            get { return _instance ?? (_instance = new SendMailView()); }
        }

        #endregion

        #region Ereignisse

        private void SchliessenAngefordert(object sender, EventArgs e)
        {
            Close();
        }

        private void Geschlossen(object sender, EventArgs e)
        {
            EmailViewModel.Instance.CloseRequested -= SchliessenAngefordert;
            // Clears the instance only while this window is still the stored one, so a closed
            // older window cannot null out a newer instance.
            if (_instance == this)
            {
                _instance = null;
            }
        }

        private void ButtonSenden_Click(object sender, RoutedEventArgs e)
        {
            EmailViewModel.Instance.SendEmail();
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonSignaturEinfuegen_Click(object sender, RoutedEventArgs e)
        {
            EmailViewModel.Instance.SetMailTextAndSignature();
        }

        private void ButtonAnhangHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            // The file name is used as the display text, and the full path is kept for sending.
            var pfad = WellenexFileDialog.OpenFileDialog();
            if (!string.IsNullOrEmpty(pfad))
            {
                EmailViewModel.Instance.AnhangInListeEinfuegen(Path.GetFileName(pfad), pfad);
            }
        }

        private void ButtonAnhangEntfernen_Click(object sender, RoutedEventArgs e)
        {
            var text = MailAnhaengeTextBox.Text;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // The caret position is capped at the text length. It then goes, together with the
            // whole text, to ErhalteSelektiertenText, whose result is handed to
            // AnhangAusListeEntfernen.
            EmailViewModel.Instance.AnhangAusListeEntfernen(
                EmailViewModel.Instance.ErhalteSelektiertenText(Math.Min(MailAnhaengeTextBox.SelectionStart, text.Length), text));
        }

        #endregion
    }
}
