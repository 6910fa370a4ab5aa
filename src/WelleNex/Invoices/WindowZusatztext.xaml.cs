using System.Windows;
using WelleNex.Apps.Kasse;

namespace WelleNex.Invoices
{
    /// <summary>
    /// Zusatztext des Kassenbons bearbeiten. Der Text wird erst bei Übernehmen in die Kasse geschrieben;
    /// Übernehmen und Abbrechen gehen an ZusatztxtResultCommand der Kasse, die das Fenster danach schließt.
    /// </summary>
    public partial class WindowZusatztext : Window
    {
        public WindowZusatztext(KasseViewViewModel kvvm)
        {
            KvvmInstance = kvvm;
            Zusatztext = kvvm.AktZusatztext;
            InitializeComponent();
        }

        public KasseViewViewModel KvvmInstance { get; private set; }

        public string Zusatztext { get; set; }

        private void UebernehmenClick(object sender, RoutedEventArgs e)
        {
            KvvmInstance.AktZusatztext = Zusatztext ?? string.Empty;
            KvvmInstance.ZusatztxtResultCommand.Execute(true);
        }

        private void AbbrechenClick(object sender, RoutedEventArgs e)
        {
            KvvmInstance.ZusatztxtResultCommand.Execute(false);
        }
    }
}
