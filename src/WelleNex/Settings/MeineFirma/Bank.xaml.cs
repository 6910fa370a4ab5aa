/*
 * Code-behind for a setup step control. The static constructor builds one shared Instance, and
 * bindings in its markup read from Settings.Instance. Its two buttons ask StartInitModel.Instance
 * to show the VorEinTemplates step or to go back to the VorEinFirmendaten step.
 */
using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;


namespace WelleNex.Einstellungen.MeineFirma
{
    /// <summary>
    /// Interaktionslogik für Bank.xaml
    /// </summary>
    public partial class Bank
        : UserControl
    {
        // --- Felder ----------------------------------------------
        // --- Eigenschaften ---------------------------------------
        public static Bank Instance { get; private set; }
        // --- Konstruktoren ---------------------------------------
        static Bank()
        {
            Instance = new Bank();
        }

        public Bank()
        {
            InitializeComponent();
            DataContext = Settings.Instance;
            // Fortschritt is written at construction time, so showing the shared Instance again
            // later does not set it to 80 a second time.
            StartInitModel.Instance.Fortschritt = 80;
        }

        // --- Methoden --------------------------------------------
        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinTemplates);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinFirmendaten);
        }
    }
}
