/*
 * Final page of first-time setup. Finishing tries to set up the print templates and then closes
 * setup even if that failed, after showing a warning; going back returns to the bank step. The
 * progress value of 100 is set once, when the static constructor builds the single shared
 * instance, not each time the page is shown.
 */
using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;


namespace WelleNex.Einstellungen.MeineFirma
{
    /// <summary>
    /// Interaktionslogik für Templates.xaml: der letzte Schritt der Ersteinstellungen richtet die Druckvorlagen ein.
    /// </summary>
    public partial class Templates
        : UserControl
    {
        // --- Eigenschaften ---------------------------------------
        public static Templates Instance { get; private set; }
        // --- Konstruktoren ---------------------------------------
        static Templates()
        {
            Instance = new Templates();
        }

        public Templates()
        {
            InitializeComponent();
            StartInitModel.Instance.Fortschritt = 100;
        }

        // --- Methoden --------------------------------------------
        private void ButtonFertigstellen_Click(object sender, RoutedEventArgs e)
        {
            if (!StartInitModel.Instance.DruckvorlagenEinrichten())
            {
                MessageBox.Show("Die Druckvorlagen konnten nicht vollständig eingerichtet werden. Einzelheiten stehen im Protokoll.",
                                "Ersteinstellungen", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // Reached in both cases, so a failed template setup never blocks finishing.
            StartInitModel.Instance.ErsteinstellungenAbschliessen();
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinBank);
        }
    }
}
