using System.Windows.Controls;
using WelleNex.Common;

namespace WelleNex.Einstellungen.MeineFirma
{
    /// <summary>
    /// Fenster der Ersteinstellungen beim ersten Start: zeigt die jeweilige Seite und den Fortschritt.
    /// Gesteuert von StartInitModel.SwitchContentErsteinstellungen.
    /// </summary>
    public partial class ErsteinstellungenView
    {
        public ErsteinstellungenView(StartInitModel startInitModel)
        {
            InitializeComponent();
            DataContext = startInitModel;
        }

        public void SeiteAnzeigen(UserControl seite)
        {
            ContentControlSeite.Content = seite;
        }
    }
}
