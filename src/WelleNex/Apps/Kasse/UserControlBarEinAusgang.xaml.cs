/*
 * WPF user control that takes a RegKasseJournal in its constructor and exposes it through a public
 * settable property.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Interaktionslogik für UserControlBarEinAusgang.xaml
    /// </summary>
    public partial class UserControlBarEinAusgang : UserControl
    {
        public UserControlBarEinAusgang(RegKasseJournal rgjournal)
        {
            // Set before InitializeComponent, so the property already holds the journal while the
            // XAML content is being built.
            JournalInstance = rgjournal;
            this.InitializeComponent();
        }

        public RegKasseJournal JournalInstance { get; set;}
    }
}
