using System.Windows;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Invoices
{
    /// <summary>
    /// Kunde des Kassenbons wählen (Suche und Liste der Kasse) oder neu anlegen. Übernehmen und Abbrechen
    /// gehen an KundeResultCommand der Kasse, die das Fenster danach schließt.
    /// </summary>
    public partial class WindowKunde : Window
    {
        public static readonly DependencyProperty NeuerKundeProperty =
            DependencyProperty.Register("NeuerKunde", typeof(bool), typeof(WindowKunde), new PropertyMetadata(false));

        public WindowKunde(KasseViewViewModel kvvm)
        {
            KvvmInstance = kvvm;
            InitializeComponent();
            DataContext = kvvm;
        }

        public KasseViewViewModel KvvmInstance { get; private set; }

        /// <summary>
        /// Ein neuer Kunde wird aus den Eingaben angelegt (statt einen aus der Liste zu wählen).
        /// </summary>
        public bool NeuerKunde
        {
            get { return (bool)GetValue(NeuerKundeProperty); }
            set { SetValue(NeuerKundeProperty, value); }
        }

        #region Eingaben neuer Kunde

        public string KdFirma { get; set; }
        public string KdVorname { get; set; }
        public string KdNachname { get; set; }
        public string KdStrasse { get; set; }
        public string KdPlz { get; set; }
        public string KdOrt { get; set; }
        public string KdTelefon { get; set; }
        public string KdEmail { get; set; }
        public string KdUid { get; set; }

        #endregion

        /// <summary>
        /// Der neue Kunde aus den Eingaben (mit der nächsten Kundennummer).
        /// </summary>
        public Customer ErhalteKunde()
        {
            return new Customer(false)
            {
                Firma = KdFirma ?? string.Empty,
                Vorname = KdVorname ?? string.Empty,
                Nachname = KdNachname ?? string.Empty,
                Straße = KdStrasse ?? string.Empty,
                PLZ = KdPlz ?? string.Empty,
                Ort = KdOrt ?? string.Empty,
                TelefonFirma = KdTelefon ?? string.Empty,
                Email = KdEmail ?? string.Empty,
                UID = KdUid ?? string.Empty,
                IsPrivat = string.IsNullOrWhiteSpace(KdFirma)
            };
        }

        private void UebernehmenClick(object sender, RoutedEventArgs e)
        {
            if (NeuerKunde && string.IsNullOrWhiteSpace(KdNachname) && string.IsNullOrWhiteSpace(KdFirma))
            {
                MessageBox.Show("Bitte Nachname oder Firma des neuen Kunden angeben.");
                return;
            }
            KvvmInstance.KundeResultCommand.Execute(true);
        }

        private void AbbrechenClick(object sender, RoutedEventArgs e)
        {
            KvvmInstance.KundeResultCommand.Execute(false);
        }
    }
}
