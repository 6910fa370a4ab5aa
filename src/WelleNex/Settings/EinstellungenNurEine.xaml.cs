using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Fenster für eine einzelne Einstellung: die Verwaltung einer Auswahlliste (Tabelle List, ein Abschnitt)
    /// oder das E-Mail-Konto der Firma. Einmal vorhanden; beim Schließen wird es nur versteckt.
    /// </summary>
    public partial class EinstellungenNurEine
    {
        #region Felder

        private static EinstellungenNurEine _instance;
        private string _section;

        #endregion

        #region Singleton

        public static EinstellungenNurEine Instance
        {
            get { return _instance ?? (_instance = new EinstellungenNurEine()); }
        }

        private EinstellungenNurEine()
        {
            InitializeComponent();
        }

        #endregion

        #region Seiten

        /// <summary>
        /// Zeigt die Einträge des Abschnitts zum Bearbeiten.
        /// </summary>
        public void Listenverwaltung(string section)
        {
            _section = section;
            Title = "Liste bearbeiten";
            TextBlockListe.Text = "Einträge: " + section;
            TextBoxEintrag.Text = string.Empty;
            PanelEmail.Visibility = Visibility.Collapsed;
            PanelSeite.Visibility = Visibility.Collapsed;
            PanelListe.Visibility = Visibility.Visible;
            EintraegeLaden();
        }

        /// <summary>
        /// Zeigt das E-Mail-Konto (SMTP) der Firma zum Bearbeiten.
        /// </summary>
        public void FirmaEmail()
        {
            _section = null;
            Title = "E-Mail-Einstellungen";
            Settings einstellungen = Settings.Instance;
            TextBoxMailAddress.Text = einstellungen.MailAddress;
            TextBoxName.Text = einstellungen.Name;
            TextBoxSmtpAddress.Text = einstellungen.SmtpAddress;
            TextBoxPort.Text = einstellungen.Port > 0 ? einstellungen.Port.ToString(CultureInfo.InvariantCulture) : string.Empty;
            TextBoxUser.Text = einstellungen.User;
            PasswordBoxPassword.Password = einstellungen.Password;
            CheckBoxSsl.IsChecked = einstellungen.Ssl;
            CheckBoxCopyForMe.IsChecked = einstellungen.CopyForMe;
            CheckBoxUseKbEmail.IsChecked = einstellungen.UseKbEmail;
            PanelListe.Visibility = Visibility.Collapsed;
            PanelSeite.Visibility = Visibility.Collapsed;
            PanelEmail.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Zeigt die Webshop-Einstellungen.
        /// </summary>
        public void WebShop()
        {
            Seite("Webshop-Einstellungen", new Apps.WebShop.WebShopView());
        }

        /// <summary>
        /// Zeigt die manuelle Datensicherung.
        /// </summary>
        public void Datensicherung()
        {
            Seite("Datensicherung", new Backup.ManuellesBackupView());
        }

        private void Seite(string titel, UIElement inhalt)
        {
            _section = null;
            Title = titel;
            TextBlockSeite.Text = titel;
            ContentSeite.Content = inhalt;
            PanelListe.Visibility = Visibility.Collapsed;
            PanelEmail.Visibility = Visibility.Collapsed;
            PanelSeite.Visibility = Visibility.Visible;
        }

        #endregion

        #region Listenverwaltung

        private void EintraegeLaden()
        {
            ListBoxEintraege.ItemsSource = StaticTables.Lists.Collection
                .Where(eintrag => eintrag.Section == _section)
                .OrderBy(eintrag => SortierZahl(eintrag.SortIndex))
                .ThenBy(eintrag => eintrag.Val)
                .ToList();
        }

        private static int SortierZahl(string sortIndex)
        {
            int zahl;
            return int.TryParse(sortIndex, out zahl) ? zahl : int.MaxValue;
        }

        private void ListBoxEintraege_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var eintrag = ListBoxEintraege.SelectedItem as List;
            if (eintrag != null)
            {
                TextBoxEintrag.Text = eintrag.Val;
            }
        }

        private bool EintragPruefen(string wert, List ausser)
        {
            if (string.IsNullOrWhiteSpace(wert))
            {
                MessageBox.Show("Bitte einen Eintrag eingeben.", Title);
                return false;
            }
            if (StaticTables.Lists.Collection.Any(eintrag => eintrag.Section == _section && eintrag.Val == wert && !ReferenceEquals(eintrag, ausser)))
            {
                MessageBox.Show("Diesen Eintrag gibt es bereits.", Title);
                return false;
            }
            return true;
        }

        private void ButtonHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            string wert = TextBoxEintrag.Text.Trim();
            if (!EintragPruefen(wert, null)) return;

            int naechster = StaticTables.Lists.Collection
                .Where(eintrag => eintrag.Section == _section)
                .Select(eintrag => SortierZahl(eintrag.SortIndex))
                .Where(zahl => zahl != int.MaxValue)
                .DefaultIfEmpty(-1)
                .Max() + 1;
            Speichern(() => DbModel.DAL.List.UpdateInsertDelete(new List { Section = _section, Val = wert, SortIndex = naechster.ToString(CultureInfo.InvariantCulture) }));
            TextBoxEintrag.Text = string.Empty;
        }

        private void ButtonUmbenennen_Click(object sender, RoutedEventArgs e)
        {
            var eintrag = ListBoxEintraege.SelectedItem as List;
            if (eintrag == null) return;
            string wert = TextBoxEintrag.Text.Trim();
            if (!EintragPruefen(wert, eintrag)) return;

            eintrag.Val = wert;
            Speichern(() => DbModel.DAL.List.UpdateInsertDelete(eintrag));
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var eintrag = ListBoxEintraege.SelectedItem as List;
            if (eintrag == null) return;
            if (MessageBox.Show("\"" + eintrag.Val + "\" löschen?", Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

            Speichern(() => DbModel.DAL.List.Delete(eintrag));
            TextBoxEintrag.Text = string.Empty;
        }

        private void Speichern(Action aktion)
        {
            try
            {
                aktion();
            }
            catch (Exception ex)
            {
                Logger.Error("Liste " + _section + " konnte nicht gespeichert werden: " + ex);
                MessageBox.Show("Die Änderung konnte nicht gespeichert werden.", Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EintraegeLaden();
        }

        #endregion

        #region E-Mail

        private void ButtonEmailSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (EmailUebernehmen())
            {
                Close();
            }
        }

        /// <summary>
        /// Übernimmt die Eingaben und sendet eine Testnachricht an die eigene Adresse (EmailViewModel.VerbindungTesten).
        /// </summary>
        private void ButtonVerbindungTesten_Click(object sender, RoutedEventArgs e)
        {
            if (!EmailUebernehmen()) return;
            var test = Email.EmailViewModel.Instance.VerbindungTesten;
            if (test.CanExecute(null))
            {
                test.Execute(null);
            }
            else
            {
                MessageBox.Show("Bitte den Benutzernamen für den SMTP-Server eingeben.", Title);
            }
        }

        private bool EmailUebernehmen()
        {
            int port = 0;
            if (TextBoxPort.Text.Trim().Length > 0 && !int.TryParse(TextBoxPort.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                MessageBox.Show("Der Port muss eine Zahl sein.", Title);
                return false;
            }
            Settings einstellungen = Settings.Instance;
            einstellungen.MailAddress = TextBoxMailAddress.Text.Trim();
            einstellungen.Name = TextBoxName.Text.Trim();
            einstellungen.SmtpAddress = TextBoxSmtpAddress.Text.Trim();
            einstellungen.Port = port;
            einstellungen.User = TextBoxUser.Text.Trim();
            einstellungen.Password = PasswordBoxPassword.Password;
            einstellungen.Ssl = CheckBoxSsl.IsChecked == true;
            einstellungen.CopyForMe = CheckBoxCopyForMe.IsChecked == true;
            einstellungen.UseKbEmail = CheckBoxUseKbEmail.IsChecked == true;
            Logger.Information("E-Mail-Einstellungen gespeichert.");
            return true;
        }

        #endregion

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
