/*
 * Shows and edits the status entries (comments with an optional reminder) of one record in a modal
 * window. Each add or delete is written to the database at once. It is then mirrored into the
 * global StaticTables.DatensatzInformationen cache and into the local Eintraege list the window
 * binds to. Finally the record's DokumentStatus is cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Status-Einträge (Kommentare mit Erinnerung) eines Dokuments; Änderungen werden sofort gespeichert.
    /// </summary>
    public partial class DokumentStatusView
    {
        private readonly DbModelMitDatensatzInformationen _datensatz;

        public DokumentStatusView(DbModelMitDatensatzInformationen datensatz)
        {
            _datensatz = datensatz;
            // Eintraege is filled before InitializeComponent and DataContext, so the first binding
            // already finds it; it holds the cached entries whose foreign key equals the record's
            // ID.
            Eintraege = new ObservableCollection<DatensatzInformation>(
                StaticTables.DatensatzInformationen.Collection.Where(x => x.GetForeignKey(datensatz) == datensatz.ID));
            InitializeComponent();
            DataContext = this;
        }

        public ObservableCollection<DatensatzInformation> Eintraege { get; private set; }

        private void ButtonHinzufuegen_Click(object sender, RoutedEventArgs e)
        {
            // An empty or whitespace-only comment adds nothing and leaves the inputs as they are.
            if (string.IsNullOrWhiteSpace(TextBoxKommentar.Text))
            {
                return;
            }
            // A reminder box that is unchecked or undetermined gives false; the reminder date may
            // stay null.
            var eintrag = new DatensatzInformation
            {
                Comment = TextBoxKommentar.Text,
                CreateTime = DateTime.Now,
                ShowErinnerung = CheckBoxErinnerung.IsChecked == true,
                ShowErinnerungDate = DatePickerErinnerung.SelectedDate
            };
            eintrag.SetForeignKey(_datensatz);
            eintrag.Check();
            DbModel.DAL.DatensatzInformation.UpdateInsertDelete(eintrag);
            StaticTables.DatensatzInformationen.Collection.Add(eintrag);
            Eintraege.Add(eintrag);
            // das Dokument liest seine Einträge beim nächsten Zugriff neu
            _datensatz.DokumentStatus = null;

            // The inputs are reset only after the entry is stored, so they are ready for the next
            // one.
            TextBoxKommentar.Text = string.Empty;
            CheckBoxErinnerung.IsChecked = false;
            DatePickerErinnerung.SelectedDate = null;
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var eintrag = ListViewEintraege.SelectedItem as DatensatzInformation;
            if (eintrag == null)
            {
                return;
            }
            // Delete keeps the same order as add: the database first, then the global cache, then
            // the visible list.
            DbModel.DAL.DatensatzInformation.Delete(eintrag);
            StaticTables.DatensatzInformationen.Collection.Remove(eintrag);
            Eintraege.Remove(eintrag);
            _datensatz.DokumentStatus = null;
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
