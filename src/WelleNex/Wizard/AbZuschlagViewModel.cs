/*
 * Edits the document's surcharge or discount on a wizard page. The constructor splits the stored
 * signed values into a direction flag, a positive amount or percentage and a mode. The bound
 * properties hold the user's edits, and Save writes them back with the sign restored. Save and
 * Delete both change the document, call DokumentGeaendert and return to the last wizard step
 * through SwitchContent(Letzte), while Back returns without touching the document.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Seite Ab-/Zuschlag (UcAbZuschlag): ein Betrag (netto) oder Prozentsatz der Positionen, der dazugerechnet
    /// (Zuschlag) oder abgezogen (Abschlag, im Dokument mit negativem Vorzeichen) wird. Ohne festen
    /// Mehrwertsteuersatz wird er anteilig auf die Sätze der Positionen verteilt (ZuschlagMwStProzent = -1).
    /// </summary>
    public class AbZuschlagViewModel : ViewModelBase
    {
        #region Felder

        /// <summary>
        /// Default name for a surcharge. Save treats it, like Strings.ABSCHLAG, as a default that
        /// follows the chosen direction rather than as a custom name.
        /// </summary>
        private const string ZuschlagName = "Zuschlag";

        private readonly BodyWizardViewModel _viewModel;
        private bool _istProzent;
        private bool _abziehen;
        private decimal? _betrag;
        private decimal? _prozent;
        private string _name;

        #endregion

        #region Konstruktor

        public AbZuschlagViewModel(BodyWizardViewModel vm)
        {
            _viewModel = vm;
            var dokument = vm.NewDocument;
            // A negative value in either field means a discount. For example, ZuschlagNetto -15
            // and ZuschlagProzent 0 give _abziehen true, _betrag 15, _prozent 0 and amount mode.
            _abziehen = dokument.ZuschlagNetto < 0 || dokument.ZuschlagProzent < 0;
            _betrag = Math.Abs(dokument.ZuschlagNetto);
            _prozent = Math.Abs(dokument.ZuschlagProzent);
            // The page opens in percentage mode only when a percentage is stored. With both values
            // zero it opens in amount mode.
            _istProzent = dokument.ZuschlagProzent != 0;
            _name = dokument.ZuschlagName;
            // A rate the document does not supply is shown as -1.
            MwStProzent = dokument.GetZuschlagMwStProzent() ?? -1;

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
            // Goes through IstProzent so both radio-button properties are notified together.
            set { IstProzent = !value; }
        }

        public bool IstProzent
        {
            get { return _istProzent; }
            set
            {
                // Returning on an unchanged value avoids a second round of notifications when the
                // paired radio button writes the same state.
                if (value == _istProzent) return;
                _istProzent = value;
                OnPropertyChanged();
                OnPropertyChanged("IstBetrag");
            }
        }

        /// <summary>
        /// RadioButtonDazurechnen: Zuschlag.
        /// </summary>
        public bool Dazurechnen
        {
            get { return !_abziehen; }
            set { Abziehen = !value; }
        }

        /// <summary>
        /// RadioButtonAbziehen: Abschlag.
        /// </summary>
        public bool Abziehen
        {
            get { return _abziehen; }
            set
            {
                if (value == _abziehen) return;
                _abziehen = value;
                OnPropertyChanged();
                OnPropertyChanged("Dazurechnen");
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

        /// <summary>
        /// Bezeichnung auf dem Dokument; leer = "Zuschlag" bzw. "Abschlag".
        /// </summary>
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
        /// Mehrwertsteuersatz des Ab-/Zuschlags; -1 = anteilig auf die Sätze der Positionen.
        /// </summary>
        public decimal MwStProzent { get; set; }

        #endregion

        private void Save(object o)
        {
            // Empty inputs count as 0. Only the field of the active mode is checked: percentages
            // must lie in 0..100 and amounts must not be negative.
            var betrag = Betrag ?? 0;
            var prozent = Prozent ?? 0;
            if (IstProzent ? prozent < 0 || prozent > 100 : betrag < 0)
            {
                MessageBox.Show(Strings.BITTE_GEBEN_SIE_EINE_GUELTIGE_ZAHL_EIN);
                return;
            }

            // Only the active mode's value is stored, signed by the direction, and the other is
            // zeroed. For example, discount mode with Prozent 5 stores ZuschlagProzent -5 and
            // ZuschlagNetto 0.
            var vorzeichen = Abziehen ? -1 : 1;
            var dokument = _viewModel.NewDocument;
            dokument.ZuschlagNetto = IstProzent ? 0 : vorzeichen * betrag;
            dokument.ZuschlagProzent = IstProzent ? vorzeichen * prozent : 0;
            // A custom name is kept. An empty name or either default name is replaced by the
            // default for the current direction, so switching a saved "Zuschlag" to Abziehen
            // stores Strings.ABSCHLAG.
            dokument.ZuschlagName = !string.IsNullOrWhiteSpace(Name) && Name != ZuschlagName && Name != Strings.ABSCHLAG
                                        ? Name
                                        : (Abziehen ? Strings.ABSCHLAG : ZuschlagName);
            dokument.ZuschlagMwStProzent = MwStProzent;

            _viewModel.DokumentGeaendert();
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Delete(object o)
        {
            var dokument = _viewModel.NewDocument;
            // Both values are zeroed and the name cleared, so the constructor then opens the page
            // as a zero surcharge in amount mode.
            dokument.ZuschlagNetto = 0;
            dokument.ZuschlagProzent = 0;
            dokument.ZuschlagName = null;

            _viewModel.DokumentGeaendert();
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Back(object o)
        {
            // Edits made on this page are not written to the document.
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }
    }
}
