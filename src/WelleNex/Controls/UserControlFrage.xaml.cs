using System.Windows.Controls;
using WelleNex.Apps.Kasse;

namespace WelleNex.Controls
{
    /// <summary>
    /// Frage der Kasse, ob bei sehr vielen Artikeln die Favoriten genutzt werden sollen
    /// (FrageFrage, FrageInfo, FrageCheckbox, FrageCommand der Kasse).
    /// </summary>
    public partial class UserControlFrage : UserControl
    {
        public UserControlFrage(KasseViewViewModel kvvm)
        {
            KvvmInstance = kvvm;
            InitializeComponent();
            DataContext = kvvm;
        }

        public KasseViewViewModel KvvmInstance { get; private set; }
    }
}
