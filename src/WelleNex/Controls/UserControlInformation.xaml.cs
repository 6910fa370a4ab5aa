using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Kasse;

namespace WelleNex.Controls
{
    /// <summary>
    /// Ausgrau-Überlagerung der Kasse: Hinweistext, Ladeanzeige, Auswahl der Zahlungsart, Journal,
    /// Kassierwechsel, OK und Abbrechen (die Ausgrauen*-Eigenschaften der Kasse).
    /// </summary>
    public partial class UserControlInformation : UserControl
    {
        public UserControlInformation(KasseViewViewModel kvvm)
        {
            KvvmInstance = kvvm;
            InitializeComponent();
            DataContext = kvvm;
        }

        public KasseViewViewModel KvvmInstance { get; private set; }

        private void KassierWechselnClick(object sender, RoutedEventArgs e)
        {
            KvvmInstance.NutzerWechselControllerSichtbar = true;
        }
    }
}
