/*
 * One settings window is reused for several editing pages. Each public page method sets the title,
 * fills its controls from Settings.Instance or a StaticTables collection, and makes exactly one
 * panel visible through Zeigen. The list page edits one section of the List table, kept in
 * _section, which the add, rename and delete handlers and their duplicate check filter by; every
 * other page sets _section to null. Database writes go through Speichern, which logs and reports a
 * failure and then reloads the list. Pages built as separate controls are hosted in PanelSeite
 * through Seite.
 */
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

        /// <summary>
        /// The one shared window, created on the first access to Instance and reused for every page
        /// after that.
        /// </summary>
        private static EinstellungenNurEine _instance;
        /// <summary>
        /// This is the section of the List table that the list page edits, and it is null on every
        /// other page. EintraegeLaden, EintragPruefen, new entries and the error text in Speichern
        /// all read it.
        /// </summary>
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
            // _section is set before EintraegeLaden, because the load filters by it. The text box
            // is cleared so that text left over from another section is not added to this one.
            _section = section;
            Title = "Liste bearbeiten";
            TextBlockListe.Text = "Einträge: " + section;
            TextBoxEintrag.Text = string.Empty;
            Zeigen(PanelListe);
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
            // A port of 0 or less is shown as an empty field. EmailUebernehmen turns an empty
            // field back into 0.
            TextBoxPort.Text = einstellungen.Port > 0 ? einstellungen.Port.ToString(CultureInfo.InvariantCulture) : string.Empty;
            TextBoxUser.Text = einstellungen.User;
            PasswordBoxPassword.Password = einstellungen.Password;
            CheckBoxSsl.IsChecked = einstellungen.Ssl;
            CheckBoxCopyForMe.IsChecked = einstellungen.CopyForMe;
            CheckBoxUseKbEmail.IsChecked = einstellungen.UseKbEmail;
            Zeigen(PanelEmail);
        }

        /// <summary>
        /// Zeigt die Steuersätze zum Bearbeiten.
        /// </summary>
        public void Mehrwertsteuersaetze()
        {
            _section = null;
            Title = "Steuersätze";
            // The grid binds to the shared collection itself, so rows added by ButtonMwstNeu_Click
            // and cell edits change StaticTables.Mehrwertsteuer.Collection before anything is
            // written to the database.
            DataGridMwst.ItemsSource = StaticTables.Mehrwertsteuer.Collection;
            Zeigen(PanelMwst);
        }

        /// <summary>
        /// Zeigt die fünf Standardskonti und ihren Drucktext zum Bearbeiten.
        /// </summary>
        public void StandardSkonti()
        {
            _section = null;
            Title = "Standardskonti";
            Settings einstellungen = Settings.Instance;
            // This builds exactly five rows in slot order from Skonto1Id to Skonto5Id. An ID with
            // no matching Skonto passes null to the Skonto constructor.
            // ButtonSkontoSpeichern_Click casts this List back and maps indexes 0 to 4 onto the
            // five settings, so the type and the order must stay as they are.
            DataGridSkonti.ItemsSource = new[] { einstellungen.Skonto1Id, einstellungen.Skonto2Id, einstellungen.Skonto3Id, einstellungen.Skonto4Id, einstellungen.Skonto5Id }
                .Select(id => new Skonto(StaticTables.Skonto.Collection.FirstOrDefault(skonto => skonto.ID == id), true))
                .ToList();
            TextBoxSkontoDruckvorlage.Text = einstellungen.SkontoDarstellungDruckvorlage;
            Zeigen(PanelSkonto);
        }

        /// <summary>
        /// Zeigt die vier Mahnstufen zum Bearbeiten.
        /// </summary>
        public void Mahnstufen()
        {
            _section = null;
            Title = "Mahnstufen";
            // Levels 1 to 4 are each fetched through GetMahnSchrittByLevel. The result is a List
            // because ButtonMahnstufenSpeichern_Click casts ItemsSource to that type.
            DataGridMahnstufen.ItemsSource = Enumerable.Range(1, 4).Select(Settings.Instance.GetMahnSchrittByLevel).ToList();
            Zeigen(PanelMahnstufen);
        }

        /// <summary>
        /// Zeigt die Kassenbücher zum Bearbeiten.
        /// </summary>
        public void Kassenbuecher()
        {
            _section = null;
            Title = "Kassenbücher";
            DataGridKassenbuecher.ItemsSource = StaticTables.KassenbuchKasse.Collection;
            Zeigen(PanelKassenbuch);
        }

        /// <summary>
        /// Zeigt die Ausgabenrechnungsarten (Eingangsrechnungen) mit ihrem Geldverkehr zum Bearbeiten.
        /// </summary>
        public void Ausgabenrechnungsarten()
        {
            _section = null;
            Title = _Resources.Languages.Strings.AUSGABENRECHNUNGSARTEN;
            DataGridRechnungsarten.ItemsSource = StaticTables.EingangsrechnungsRechnungsarten.Collection;
            Zeigen(PanelRechnungsarten);
        }

        /// <summary>
        /// Panels are compared by reference, so only the given one becomes visible and all the
        /// others are collapsed. A panel that is missing from this array keeps whatever visibility
        /// it already has.
        /// </summary>
        private void Zeigen(UIElement seite)
        {
            foreach (UIElement panel in new UIElement[] { PanelListe, PanelMwst, PanelSkonto, PanelMahnstufen, PanelKassenbuch, PanelRechnungsarten, PanelEmail, PanelSeite })
            {
                panel.Visibility = ReferenceEquals(panel, seite) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Zeigt die Webshop-Einstellungen.
        /// </summary>
        public void WebShop()
        {
            // A new view instance is created on every call, so the previous one is discarded.
            Seite("Webshop-Einstellungen", new Apps.WebShop.WebShopView());
        }

        /// <summary>
        /// Zeigt die manuelle Datensicherung.
        /// </summary>
        public void Datensicherung()
        {
            Seite("Datensicherung", new Backup.ManuellesBackupView());
        }

        /// <summary>
        /// Zeigt die Firmendaten (Seite der Ersteinstellungen, ohne deren Blättern; gespeichert in den Einstellungen).
        /// </summary>
        public void Firmendaten()
        {
            var seite = new MeineFirma.Firmendaten();
            // The first-setup page comes with its own paging panel, which is hidden here because
            // the page is shown on its own.
            seite.PanelBlaettern.Visibility = Visibility.Collapsed;
            Seite("Firmendaten", seite);
        }

        /// <summary>
        /// Zeigt die Bankverbindung (Seite der Ersteinstellungen, ohne deren Blättern; gespeichert in den Einstellungen).
        /// </summary>
        public void Bankverbindung()
        {
            var seite = new MeineFirma.Bank();
            seite.PanelBlaettern.Visibility = Visibility.Collapsed;
            Seite("Bankverbindung", seite);
        }

        /// <summary>
        /// This is the shared host for pages built as separate controls. It replaces
        /// ContentSeite.Content and clears _section, so the list handlers no longer apply to any
        /// section.
        /// </summary>
        private void Seite(string titel, UIElement inhalt)
        {
            _section = null;
            Title = titel;
            TextBlockSeite.Text = titel;
            ContentSeite.Content = inhalt;
            Zeigen(PanelSeite);
        }

        #endregion

        #region Listenverwaltung

        private void EintraegeLaden()
        {
            // Entries of the current section are sorted by their numeric SortIndex and then by
            // text. A SortIndex that is not an integer (null, empty, "x") becomes int.MaxValue in
            // SortierZahl, so such entries come last, ordered by Val. ToList hands the ListBox a
            // snapshot, which is why Speichern reloads it after each change.
            ListBoxEintraege.ItemsSource = StaticTables.Lists.Collection
                .Where(eintrag => eintrag.Section == _section)
                .OrderBy(eintrag => SortierZahl(eintrag.SortIndex))
                .ThenBy(eintrag => eintrag.Val)
                .ToList();
        }

        private static int SortierZahl(string sortIndex)
        {
            int zahl;
            // For example, "3" gives 3, while null, "" or "abc" make TryParse fail and give
            // int.MaxValue, which callers treat as having no number.
            return int.TryParse(sortIndex, out zahl) ? zahl : int.MaxValue;
        }

        private void ListBoxEintraege_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var eintrag = ListBoxEintraege.SelectedItem as List;
            if (eintrag != null)
            {
                // The selected text is copied into the text box, which is where
                // ButtonUmbenennen_Click reads the new value from.
                TextBoxEintrag.Text = eintrag.Val;
            }
        }

        /// <summary>
        /// This rejects blank input and any value already present in the current section, using
        /// exact, case-sensitive string equality. ausser is excluded by reference, so a renamed
        /// entry may keep its own value. Adding passes null, so every entry in the section counts.
        /// </summary>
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
            // The value is trimmed before the check and the save, so " Foo " and "Foo" count as
            // the same entry.
            string wert = TextBoxEintrag.Text.Trim();
            if (!EintragPruefen(wert, null)) return;

            // The next SortIndex is one past the highest numeric SortIndex in the section, and
            // non-numeric ones are ignored. For example, "0", "2" and "x" give 2 + 1 = 3. For an
            // empty section, DefaultIfEmpty(-1) gives -1 + 1 = 0.
            int naechster = StaticTables.Lists.Collection
                .Where(eintrag => eintrag.Section == _section)
                .Select(eintrag => SortierZahl(eintrag.SortIndex))
                .Where(zahl => zahl != int.MaxValue)
                .DefaultIfEmpty(-1)
                .Max() + 1;
            // Speichern catches any exception, so the line that clears the text box runs whether
            // or not the write succeeded.
            Speichern(() => DbModel.DAL.List.UpdateInsertDelete(new List { Section = _section, Val = wert, SortIndex = naechster.ToString(CultureInfo.InvariantCulture) }));
            TextBoxEintrag.Text = string.Empty;
        }

        private void ButtonUmbenennen_Click(object sender, RoutedEventArgs e)
        {
            var eintrag = ListBoxEintraege.SelectedItem as List;
            if (eintrag == null) return;
            string wert = TextBoxEintrag.Text.Trim();
            if (!EintragPruefen(wert, eintrag)) return;

            // Val is changed on the selected entry object itself before the write, so the shared
            // collection shows the new text as soon as this line runs.
            eintrag.Val = wert;
            Speichern(() => DbModel.DAL.List.UpdateInsertDelete(eintrag));
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var eintrag = ListBoxEintraege.SelectedItem as List;
            if (eintrag == null) return;
            // Only an explicit Yes goes on to delete the entry, and any other answer leaves it in
            // place.
            if (MessageBox.Show("\"" + eintrag.Val + "\" löschen?", Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;

            Speichern(() => DbModel.DAL.List.Delete(eintrag));
            TextBoxEintrag.Text = string.Empty;
        }

        /// <summary>
        /// Every exception from the action is caught here, logged with the section name and
        /// reported with a general message. On pages other than the list, _section is null, and
        /// string concatenation turns it into empty text in the log.
        /// </summary>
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
            // The list is reloaded after success and after failure alike, so it always shows the
            // current state of StaticTables.Lists.Collection.
            EintraegeLaden();
        }

        #endregion

        #region Steuersätze, Standardskonti, Kassenbücher, Ausgabenrechnungsarten

        private void ButtonMwstNeu_Click(object sender, RoutedEventArgs e)
        {
            var saetze = StaticTables.Mehrwertsteuer.Collection;
            // This adds a rate of 0 whose ListenPosition is one past the highest; in an empty
            // collection it gets 0. Nothing is written until ButtonMwstSpeichern_Click.
            saetze.Add(new Mehrwertsteuer(0m, saetze.Select(satz => satz.ListenPosition).DefaultIfEmpty(-1).Max() + 1));
        }

        private void ButtonMwstSpeichern_Click(object sender, RoutedEventArgs e)
        {
            // CommitEdit writes a cell that is still being edited into its item before the loop
            // reads the collection.
            DataGridMwst.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
            Speichern(() =>
            {
                // Every rate in the collection is written, not only the changed ones. An exception
                // stops the loop at that rate, and the rates before it are already written.
                foreach (var satz in StaticTables.Mehrwertsteuer.Collection)
                {
                    DbModel.DAL.Mehrwertsteuer.UpdateInsertDelete(satz);
                }
            });
        }

        private void ButtonSkontoSpeichern_Click(object sender, RoutedEventArgs e)
        {
            DataGridSkonti.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
            // The grid's List, built in StandardSkonti with five rows, is copied to an array whose
            // indexes 0 to 4 map to the five settings.
            var skonti = ((System.Collections.Generic.List<Skonto>)DataGridSkonti.ItemsSource).ToArray();
            Speichern(() =>
            {
                foreach (var skonto in skonti)
                {
                    // The Skonto rows are written before their IDs are copied into Settings. The
                    // settings, the print text and the table refresh happen only if every write
                    // succeeds, because an exception jumps to the catch in Speichern.
                    DbModel.DAL.Skonto.UpdateInsertDelete(skonto);
                }
                Settings einstellungen = Settings.Instance;
                einstellungen.Skonto1Id = skonti[0].ID;
                einstellungen.Skonto2Id = skonti[1].ID;
                einstellungen.Skonto3Id = skonti[2].ID;
                einstellungen.Skonto4Id = skonti[3].ID;
                einstellungen.Skonto5Id = skonti[4].ID;
                einstellungen.SkontoDarstellungDruckvorlage = TextBoxSkontoDruckvorlage.Text;
                // A forced refresh reloads the shared Skonto table, so the next StandardSkonti
                // call finds the saved rows.
                StaticTables.Skonto.Refresh(RefreshArt.Erzwingen);
            });
        }

        private void ButtonMahnstufenSpeichern_Click(object sender, RoutedEventArgs e)
        {
            DataGridMahnstufen.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
            var stufen = (System.Collections.Generic.List<Mahnungen.Mahnschritt>)DataGridMahnstufen.ItemsSource;
            // Each step is passed to SetMahnSchritt in list order, which is level 1 to 4.
            Speichern(() => stufen.ForEach(Settings.Instance.SetMahnSchritt));
        }

        private void ButtonKassenbuchNeu_Click(object sender, RoutedEventArgs e)
        {
            // A new cash book gets a default name and NaechsteNummer 1. It is written only by
            // ButtonKassenbuchSpeichern_Click.
            StaticTables.KassenbuchKasse.Collection.Add(new KassenbuchKasse { Name = "Kassenbuch", NaechsteNummer = 1 });
        }

        private void ButtonKassenbuchSpeichern_Click(object sender, RoutedEventArgs e)
        {
            DataGridKassenbuecher.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
            // If any cash book has an empty or whitespace name, nothing at all is written, not
            // even the valid cash books.
            if (StaticTables.KassenbuchKasse.Collection.Any(x => string.IsNullOrWhiteSpace(x.Name)))
            {
                MessageBox.Show(_Resources.Languages.Strings.BITTE_WAEHLEN_SIE_EINEN_NAMEN_FUER_KASSENBUCH, Title);
                return;
            }
            Speichern(() =>
            {
                foreach (var kasse in StaticTables.KassenbuchKasse.Collection)
                {
                    // Each cash book goes through CHECK and is then written before the next one is
                    // handled.
                    kasse.CHECK();
                    DbModel.DAL.KassenbuchKasse.UpdateInsertDelete(kasse);
                }
            });
        }

        private void ButtonRechnungsartNeu_Click(object sender, RoutedEventArgs e)
        {
            // A new invoice type gets the default name "Rechnung" and is written only by
            // ButtonRechnungsartenSpeichern_Click.
            StaticTables.EingangsrechnungsRechnungsarten.Collection.Add(new EingangsrechnungRechnungsart { Name = "Rechnung" });
        }

        private void ButtonRechnungsartenSpeichern_Click(object sender, RoutedEventArgs e)
        {
            DataGridRechnungsarten.CommitEdit(System.Windows.Controls.DataGridEditingUnit.Row, true);
            Speichern(() =>
            {
                foreach (var art in StaticTables.EingangsrechnungsRechnungsarten.Collection)
                {
                    DbModel.DAL.EingangsrechnungRechnungsart.UpdateInsertDelete(art);
                }
            });
        }

        #endregion

        #region E-Mail

        private void ButtonEmailSpeichern_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only if EmailUebernehmen accepted the input, so an invalid port
            // keeps it open.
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
            // The typed values are taken over first, so the test runs with what is on screen. When
            // the command cannot run, the message asks for the SMTP user name.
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
            // An empty port field is accepted as 0. Any other text must parse as an invariant
            // integer: "587" gives 587, and "abc" shows the message before any setting is
            // assigned. NumberStyles.Integer allows a sign, so "-1" is accepted, and FirmaEmail
            // later shows it as empty.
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
            // IsChecked is a bool?, so comparing it with true turns an unset (null) state into
            // false.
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
