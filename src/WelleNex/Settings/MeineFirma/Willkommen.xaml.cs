/*
 * Code-behind for the welcome step of the setup. The static constructor builds one shared
 * Instance, and its constructor resets Fortschritt to 0. The buttons either go on to the
 * VorEinThemes step or open the VorEinNetzwerk step.
 */
using System.Windows;
using System.Windows.Controls;

using WelleNex.Common;

namespace WelleNex.Einstellungen.MeineFirma
{
    ///<summary>
    /// Interaktionslogik für Willkommen.xaml
    ///</summary>
    public partial class Willkommen
        : UserControl
    {
        // --- Felder ----------------------------------------------
        // --- Eigenschaften ---------------------------------------
        public static Willkommen Instance { get; private set; }
        // --- Konstruktoren ---------------------------------------
        static Willkommen()
        {
            Instance = new Willkommen();
        }

        public Willkommen()
        {
            InitializeComponent();
            StartInitModel.Instance.Fortschritt = 0;
        }

        // --- Methoden --------------------------------------------
        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            // DemodatenInMandantLaden is called first, before the switch to VorEinThemes is
            // requested. The Netzwerk button does not call it.
            StartInitModel.Instance.DemodatenInMandantLaden();
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinThemes);
        }

        private void ButtonNetzwerk_Click(object sender, RoutedEventArgs e)
        {
            StartInitModel.Instance.SwitchContentErsteinstellungen(StartInitModel.Schritte.VorEinNetzwerk);
        }
    }
}
