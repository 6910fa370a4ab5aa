using System.Windows.Controls;

namespace WelleNex.Mirage
{
    /// <summary>
    /// Lizenzfenster: zeigt eine Seite der Lizenzierung (gesperrte Lizenz, Hinweis zur Registrierkasse).
    /// Gesteuert von StartInitModel.SwitchContentMirage; die Seiten setzen DialogResult.
    /// </summary>
    public partial class MirageStart
    {
        public MirageStart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zeigt eine Seite im Fenster.
        /// </summary>
        public void SeiteAnzeigen(UserControl seite)
        {
            ContentControlSeite.Content = seite;
        }
    }
}
