using System.Windows;
using WelleNex.Home;

namespace WelleNex.Apps.Kasse
{
    /// <summary>
    /// Die geöffnete Registrierkasse: zeigt ihr KasseViewViewModel.
    /// </summary>
    public partial class KasseView
    {
        public KasseView(KasseViewViewModel kvvm)
        {
            KvvmInstance = kvvm;
            DataContext = kvvm;
            InitializeComponent();
        }

        /// <summary>Das ViewModel der geöffneten Kasse.</summary>
        public KasseViewViewModel KvvmInstance { get; private set; }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            ContentView.Instance.StartAnzeigen();
        }
    }
}
