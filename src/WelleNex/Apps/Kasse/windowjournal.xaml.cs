/*
 * Window that hands itself and the view model to a RegKasseJournal, then switches the journal to
 * its Auswahl view.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Apps.Kasse
{
    public partial class WindowJournal : Window
    {
        public RegKasseJournal JournalInstance { get; set; }

        public WindowJournal(KasseViewViewModel kvvm)
        {
            JournalInstance = new RegKasseJournal(this,kvvm);
            InitializeComponent();
            
            // Runs after InitializeComponent, so the window's XAML content already exists.
            JournalInstance.SwitchJournalAnsicht(RegKasseJournalAnsicht.Auswahl);
        }
    }
}
