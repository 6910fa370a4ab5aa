using System.Windows;
using System.Windows.Input;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Interaktionslogik für UserControlParkhausListe.xaml
    /// </summary>
    public partial class UserControlParkhausListe
    {
        /// <summary>
        /// VM-Instanz
        /// </summary>
        public KasseViewViewModel KvvmInstance { get; set; }

        /// <summary>
        /// Initialisierungsmethode/Konstruktor
        /// </summary>
        /// <param name="kvvm">VM-Instanz</param>
        public UserControlParkhausListe(KasseViewViewModel kvvm)
        {
            KvvmInstance = kvvm;
            InitializeComponent();
        }

        /// <summary>
        /// Schliesst die Parkhaus-Liste bei Klick ausserhalb der Liste
        /// </summary>
        /// <param name="sender">Objekt</param>
        /// <param name="e">MouseButton-Event</param>
        private void MbAbbrechen(object sender, MouseButtonEventArgs e)
        {
            KvvmInstance.ParkhausControllerSichtbar = false;
        }

        /// <summary>
        /// Schliesst die Parkhaus-Liste bei Klick auf den Schliessen-Button
        /// </summary>
        /// <param name="sender">Objekt</param>
        /// <param name="e">Click-Event</param>
        private void ClAbbrechen(object sender, RoutedEventArgs e)
        {
            KvvmInstance.ParkhausControllerSichtbar = false;
        }
    }
}
