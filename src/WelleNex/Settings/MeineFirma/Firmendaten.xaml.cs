using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;


namespace WelleNex.Einstellungen.MeineFirma
{
    /// <summary>
    /// Interaktionslogik für Firmendaten.xaml: die Daten der eigenen Firma (Settings.Firma, FirmenAdresse, ...),
    /// die der Druck (MeineFirma.*), die E-Rechnung, der Fehlerbericht und die Lizenzregistrierung lesen.
    /// </summary>
    public partial class Firmendaten
        : UserControl
    {
        // --- Eigenschaften ---------------------------------------
        public static Firmendaten Instance { get; private set; }
        // --- Konstruktoren ---------------------------------------
        static Firmendaten()
        {
            Instance = new Firmendaten();
        }

        public Firmendaten()
        {
            InitializeComponent();
            DataContext = Settings.Instance;
            StartInitModel.Instance.Fortschritt = 50;
        }

        // --- Methoden --------------------------------------------
        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinBank);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinThemes);
        }
    }
}
