/*
 * Edits the shipping costs of a document on a wizard page. The constructor loads net amount, VAT
 * rate and name with defaults, Save checks and writes them back, and Delete resets amount and
 * name. Each command ends with SwitchContent(Letzte) to return to the last wizard step.
 */
using System.Windows;
using System.Windows.Input;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Seite Versandkosten (UcVersandkosten): Nettobetrag, Mehrwertsteuersatz und Bezeichnung der Versandkosten.
    /// </summary>
    public class VersandkostenViewModel : ViewModelBase
    {
        #region Felder

        private readonly BodyWizardViewModel _viewModel;
        private decimal? _netto;
        /// <summary>
        /// Not nullable: the constructor always fills it, either from the document or from the
        /// settings default.
        /// </summary>
        private decimal _mwStProzent;
        private string _name;

        #endregion

        #region Konstruktor

        public VersandkostenViewModel(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            var dokument = vm.NewDocument;
            _netto = dokument.VersandkostenNetto;
            // Without a stored rate, the default VAT rate from
            // Settings.Instance.StandardMehrwertsteuer is offered.
            _mwStProzent = dokument.GetVersandkostenMwstProzent() ?? Settings.Instance.StandardMehrwertsteuer;
            // An empty stored name is shown as Strings.VERSANDKOSTEN.
            _name = string.IsNullOrEmpty(dokument.VersandkostenName) ? Strings.VERSANDKOSTEN : dokument.VersandkostenName;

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

        public decimal? Netto
        {
            get { return _netto; }
            set
            {
                _netto = value;
                OnPropertyChanged();
            }
        }

        public decimal MwStProzent
        {
            get { return _mwStProzent; }
            set
            {
                _mwStProzent = value;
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

        #endregion

        private void Save(object o)
        {
            // An empty amount counts as 0. Amount and rate must not be negative, but the rate has
            // no upper bound.
            if ((Netto ?? 0) < 0 || MwStProzent < 0)
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_EINE_GUELTIGE_ZAHL_EIN);
                return;
            }

            var dokument = _viewModel.NewDocument;
            // A null amount is stored as 0.
            dokument.VersandkostenNetto = Netto ?? 0;
            dokument.VersandkostenMwStProzent = MwStProzent;
            // A blank name is saved as Strings.VERSANDKOSTEN.
            dokument.VersandkostenName = string.IsNullOrWhiteSpace(Name) ? Strings.VERSANDKOSTEN : Name;

            _viewModel.DokumentGeaendert();
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        /// <summary>
        /// Keine Versandkosten: Betrag 0 unter dem Standardnamen erscheint nicht auf dem Dokument.
        /// </summary>
        private void Delete(object o)
        {
            // The VAT rate keeps its stored value; only amount and name are reset.
            var dokument = _viewModel.NewDocument;
            dokument.VersandkostenNetto = 0;
            dokument.VersandkostenName = Strings.VERSANDKOSTEN;

            _viewModel.DokumentGeaendert();
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Back(object o)
        {
            // Returns without writing this page's edits to the document.
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }
    }
}
