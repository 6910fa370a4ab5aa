/*
 * Adapts the shared list logic of ListHelperClass to one document list. The six control getters
 * look the controls up by name in the view passed in, so each list's XAML must use exactly these
 * names. Saves and deletes go to the two data-access delegates that the view supplies. OpenStatus
 * opens the modal status dialog for one saved document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Listenhilfe der sechs Dokumentlisten. Die Listen benennen ihre Steuerelemente gleich
    /// (TextBoxSuche, ButtonSuchen, ButtonAktualisieren, TextBlockAnzahl, ProgressBarSuche, ListViewDokumente).
    /// </summary>
    public class DokumentListHelper<T> : ListHelperClass<T> where T : Dokument
    {
        /// <summary>
        /// Returns the database ID of the saved document; InsertUpdateDelete writes it back into
        /// the element, so a new document gets its ID.
        /// </summary>
        private readonly Func<T, int> _speichern;
        private readonly Action<T> _loeschen;

        /// <param name="instance">die Dokumentliste</param>
        /// <param name="tableHandler">Zwischenspeicher der Dokumenttabelle</param>
        /// <param name="speichern">DAL: UpdateInsertDelete des Dokuments</param>
        /// <param name="loeschen">DAL: Delete des Dokuments</param>
        public DokumentListHelper(FrameworkElement instance, TableHandler<T> tableHandler, Func<T, int> speichern, Action<T> loeschen)
            : base(tableHandler)
        {
            Instance = instance;
            _speichern = speichern;
            _loeschen = loeschen;
        }

        /// <summary>
        /// The base class keeps Instance; the cast makes FindName available, so the element passed
        /// to the constructor must hold the named controls in its name scope.
        /// </summary>
        private FrameworkElement Ansicht
        {
            get { return (FrameworkElement)Instance; }
        }

        protected override Button GetRefreshButton()
        {
            return (Button)Ansicht.FindName("ButtonAktualisieren");
        }

        protected override TextBox GetSearchTextBox()
        {
            return (TextBox)Ansicht.FindName("TextBoxSuche");
        }

        protected override Button GetSearchButton()
        {
            return (Button)Ansicht.FindName("ButtonSuchen");
        }

        protected override WelleNexListView GetListView()
        {
            return (WelleNexListView)Ansicht.FindName("ListViewDokumente");
        }

        protected override TextBlock GetCounterTextBlock()
        {
            return (TextBlock)Ansicht.FindName("TextBlockAnzahl");
        }

        protected override ProgressBar GetProgressBar()
        {
            return (ProgressBar)Ansicht.FindName("ProgressBarSuche");
        }

        protected override void InsertUpdateDelete(T element, ElementAction action, T oldElement = null)
        {
            switch (action)
            {
                case ElementAction.Insert:
                case ElementAction.Update:
                    // Insert and Update both go through the same save call; any other action does
                    // nothing.
                    element.ID = _speichern(element);
                    break;
                case ElementAction.Delete:
                    _loeschen(element);
                    break;
            }
        }

        /// <summary>
        /// Zeigt die Status-Einträge (Kommentare und Erinnerungen) des Dokuments zum Bearbeiten.
        /// </summary>
        public void OpenStatus(T dokument)
        {
            // Status entries are tied to the document by its ID, so a null selection or an unsaved
            // document (ID 0 or below) gets a hint instead of the dialog.
            if (dokument == null || dokument.ID <= 0)
            {
                MessageBox.Show("Bitte wählen Sie ein gespeichertes Dokument aus.");
                return;
            }
            // Owner ties the modal dialog to the window that holds this list; ShowDialog blocks
            // until the dialog closes.
            var statusView = new DokumentStatusView(dokument) { Owner = Window.GetWindow(Ansicht) };
            statusView.ShowDialog();
        }
    }
}
