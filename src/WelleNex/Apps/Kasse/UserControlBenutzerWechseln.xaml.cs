/*
 * Shows the user-switch view of the register: it creates its login control and puts the shared
 * view model into the register view, both before InitializeComponent loads the XAML.
 */
using WelleNex.Einstellungen;
using System.Windows.Controls;

namespace WelleNex.Apps.Kasse
{
    public partial class UserControlBenutzerWechseln : UserControl
    {
        public UserControlBenutzerWechseln()
        {
            LopaemController = new LoginPasswortEmailControl();
            LoPaEmViewModel.Instance.AnsichtInitiieren(LoPaEmViewModel.LpeAnsicht.Regkasse, LoPaEmViewModel.LpeUnterAnsicht.Keine, false);
            InitializeComponent();
        }

        public LoginPasswortEmailControl LopaemController { get; set; }
    }
}
