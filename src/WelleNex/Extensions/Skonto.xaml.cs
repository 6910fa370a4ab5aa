using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Die (bis zu fünf) Skontostufen einer Rechnung oder eines Kunden: Anzeige und Bearbeitung über das SkontoViewModel,
    /// Text für die Druckvorlage und Speichern der Zuweisungen.
    /// </summary>
    public partial class Skonto : UserControl
    {
        private readonly SkontoViewModel _viewModel;

        public Skonto()
        {
            _viewModel = new SkontoViewModel();
            InitializeComponent();
            ItemsControlSkonti.DataContext = _viewModel;
        }

        /// <summary>
        /// Die Rechnung, deren Skonti geladen und gespeichert werden (0 = neue Rechnung).
        /// </summary>
        public int IdDokumentRechnung
        {
            get { return _viewModel.DokumentId; }
            set { _viewModel.DokumentId = value; }
        }

        /// <summary>
        /// Der Kunde, dessen Skontovorgaben geladen werden.
        /// </summary>
        public int IdCustomer
        {
            get { return _viewModel.CustomerId; }
            set { _viewModel.CustomerId = value; }
        }

        /// <summary>
        /// Der Kunde hat eigene Skonti (beim Bearbeiten des Kunden).
        /// </summary>
        public bool SkontoAktiv
        {
            get { return _viewModel.SkontoAktiv; }
            set { _viewModel.SkontoAktiv = value; }
        }

        /// <summary>
        /// Lädt die eigenen Skonti des Kunden (IdCustomer), ohne sie die Standardskonti.
        /// </summary>
        public void KundeAenderungDurchfuehren()
        {
            _viewModel.KundeAenderungDurchfuehren();
        }

        /// <summary>
        /// Setzt die Skonti des Kunden auf die Standardskonti zurück.
        /// </summary>
        public void KundeAufStandardZuruecksetzen()
        {
            _viewModel.KundeAufStandardZuruecksetzen();
        }

        /// <summary>
        /// Lädt die Skonti der Rechnung, ihres Kunden (customerLaden) oder die Standardskonti.
        /// </summary>
        public void DokumentAenderungDurchfuehren(bool customerLaden)
        {
            _viewModel.DokumentAenderungDurchfuehren(customerLaden);
        }

        /// <summary>
        /// Meldet jede Änderung an den Skonti (das ViewModel lebt so lange wie dieses Control und sein Besitzer).
        /// </summary>
        public void SubscribeToChanges(PropertyChangedEventHandler handler)
        {
            _viewModel.PropertyChanged += handler;
        }

        /// <summary>
        /// Text der aktiven Skonti für die Druckvorlage.
        /// </summary>
        public string GetLlText(decimal betrag, DateTime? datum)
        {
            return _viewModel.GetLlString(betrag, datum);
        }

        public void Speichern()
        {
            _viewModel.Speichern();
        }
    }
}
