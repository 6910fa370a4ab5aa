/*
 * Code-behind for a setup step that offers three choices: start the migration through
 * StartInitModel.Instance, go on to the VorEinWillkommen step, or open the VorEinNetzwerk step.
 * The static constructor builds the one shared Instance, and its constructor resets Fortschritt to
 * 0.
 */
using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;


namespace WelleNex.Einstellungen.MeineFirma
{
    /// <summary>
    /// Interaktionslogik für MigrationCheck.xaml
    /// </summary>
    public partial class MigrationCheck
        : UserControl
    {
        // --- Felder ----------------------------------------------
        // --- Eigenschaften ---------------------------------------
        public static MigrationCheck Instance { get; private set; }
        // --- Konstruktoren ---------------------------------------
        static MigrationCheck()
        {
            Instance = new MigrationCheck();
        }

        public MigrationCheck()
        {
            InitializeComponent();
            StartInitModel.Instance.Fortschritt = 0;
        }

        // --- Methoden --------------------------------------------
        private void ButtonNein_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinWillkommen);
        }

        private void ButtonJa_Click(object sender, RoutedEventArgs e)
        {

            // Unlike the other two buttons, this handler does not ask for a content switch itself.
            StartInitModel.Instance.MigrationStarten();

        }

        private void ButtonNetzwerk_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinNetzwerk);
        }
    }
}
