/*
 * Lets the user pick the shared network folder during first-time setup and hands it to the start
 * model, which sets up the database there. Only on success does setup move on to the welcome step;
 * otherwise a warning appears and the page stays open. The folder box is filled once, from the
 * stored network folder, when the single shared instance is created by the static constructor.
 */
using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;


namespace WelleNex.Einstellungen.MeineFirma
{
    /// <summary>
    /// Interaktionslogik für Netzwerk.xaml: der gemeinsame Ordner der Firmendaten im Netzwerkbetrieb.
    /// </summary>
    public partial class Netzwerk
        : UserControl
    {
        // --- Eigenschaften ---------------------------------------
        public static Netzwerk Instance { get; private set; }
        // --- Konstruktoren ---------------------------------------
        static Netzwerk()
        {
            Instance = new Netzwerk();
        }

        public Netzwerk()
        {
            InitializeComponent();
            TextBoxOrdner.Text = Settings.Instance.NetzwerkOrdner;
        }

        // --- Methoden --------------------------------------------
        private void ButtonDurchsuchen_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens at the folder currently in the box. An empty result, such as a
            // cancelled dialog, leaves the box unchanged.
            string ordner = WellenexFileDialog.OpenFolderDialog(TextBoxOrdner.Text);
            if (!string.IsNullOrEmpty(ordner))
            {
                TextBoxOrdner.Text = ordner;
            }
        }

        private void ButtonUebernehmen_Click(object sender, RoutedEventArgs e)
        {
            if (!StartInitModel.Instance.NetzwerkdatenbankEinrichten(TextBoxOrdner.Text))
            {
                MessageBox.Show("Die Datenbank im Ordner \"" + TextBoxOrdner.Text + "\" konnte nicht bereitgestellt werden. Einzelheiten stehen im Protokoll.",
                                "Netzwerkbetrieb", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinWillkommen);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            // Going back leads to the same welcome step as a successful setup, but no database is
            // set up.
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinWillkommen);
        }
    }
}
