/*
 * Edits the document's overall discount on a wizard page. The constructor copies amount,
 * percentage, name and VAT rate from the document into bound properties, Save validates and writes
 * them back, and Delete clears the discount. All three commands return to the last wizard step via
 * SwitchContent(Letzte). Unlike the surcharge page no sign is applied, so the discount is stored
 * as a non-negative amount or percentage.
 */
using System.Windows;
using System.Windows.Input;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Seite Rabatt (UcRabatt): Gesamtrabatt des Dokuments als Nettobetrag oder in Prozent der Positionen.
    /// Ohne festen Mehrwertsteuersatz wird er anteilig auf die Sätze der Positionen verteilt (RabattMwStProzent = -1).
    /// </summary>
    public class RabattViewModel : ViewModelBase
    {
        #region Felder

        private readonly BodyWizardViewModel _viewModel;
        private bool _istProzent;
        private decimal? _betrag;
        private decimal? _prozent;
        private string _name;

        #endregion

        #region Konstruktor

        public RabattViewModel(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            var dokument = vm.NewDocument;
            // Copied as stored, without Math.Abs.
            _betrag = dokument.RabattNetto;
            _prozent = dokument.RabattProzent;
            // The page opens in percentage mode only when a percentage is stored. For example,
            // RabattProzent 10 opens with IstProzent true and Prozent 10.
            _istProzent = dokument.RabattProzent != 0;
            // An empty stored name is shown as Strings.RABATT, which also covers the null left by
            // Delete.
            _name = string.IsNullOrEmpty(dokument.RabattName) ? Strings.RABATT : dokument.RabattName;
            MwStProzent = dokument.GetRabattMwStProzent() ?? -1;

            SaveCommand = new RelayCommand(Save);
            DeleteCommand = new RelayCommand(Delete);
            BackCommand = new RelayCommand(Back);

            Init();
        }

        #endregion

        #region Commands

        public ICommand SaveCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand BackCommand { get; private set; }

        #endregion

        #region Bindings

        public bool IstBetrag
        {
            get { return !_istProzent; }
            // Routes through IstProzent so IstBetrag and IstProzent are notified together.
            set { IstProzent = !value; }
        }

        public bool IstProzent
        {
            get { return _istProzent; }
            set
            {
                if (value == _istProzent) return;
                _istProzent = value;
                OnPropertyChanged();
                OnPropertyChanged("IstBetrag");
            }
        }

        public decimal? Betrag
        {
            get { return _betrag; }
            set
            {
                _betrag = value;
                OnPropertyChanged();
            }
        }

        public decimal? Prozent
        {
            get { return _prozent; }
            set
            {
                _prozent = value;
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mehrwertsteuersatz des Rabatts; -1 = anteilig auf die Sätze der Positionen.
        /// </summary>
        public decimal MwStProzent { get; set; }

        #endregion

        private void Save(object o)
        {
            // Null inputs become 0. Percentages must be within 0..100 and amounts non-negative,
            // and only the active mode's field is checked.
            var betrag = Betrag ?? 0;
            var prozent = Prozent ?? 0;
            if (IstProzent ? prozent < 0 || prozent > 100 : betrag < 0)
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_EINE_GUELTIGE_ZAHL_EIN);
                return;
            }

            var dokument = _viewModel.NewDocument;
            // Only the active mode's value is kept. With IstProzent true and a leftover Betrag of
            // 50, RabattNetto becomes 0 and RabattProzent takes the percentage.
            dokument.RabattNetto = IstProzent ? 0 : betrag;
            dokument.RabattProzent = IstProzent ? prozent : 0;
            // Blank or whitespace-only names fall back to Strings.RABATT.
            dokument.RabattName = string.IsNullOrWhiteSpace(Name) ? Strings.RABATT : Name;
            dokument.RabattMwStProzent = MwStProzent;

            _viewModel.DokumentGeaendert();
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Delete(object o)
        {
            var dokument = _viewModel.NewDocument;
            // Both values are cleared and the name nulled, so when reopened the page shows amount
            // mode with Strings.RABATT.
            dokument.RabattNetto = 0;
            dokument.RabattProzent = 0;
            dokument.RabattName = null;

            _viewModel.DokumentGeaendert();
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Back(object o)
        {
            // Returns without writing the page's values to the document.
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }
    }
}
