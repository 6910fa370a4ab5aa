/*
 * Loads the invoice's commission entries from the cached provision table into an editable list.
 * The user can add entries for a chosen employee and remove entries that are not yet settled.
 * Nothing is written until Save runs. Deletions of stored entries are queued in _geloeschte and
 * carried out before the remaining entries are saved, so entries added or removed without saving
 * never reach the database. Both Save and Back end by switching the wizard to its final page.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;

namespace WelleNex.Apps.Commission
{
    /// <summary>
    /// ViewModel der Seite Provisionen im Dokumentassistenten (ProvisionDokumentUserControl): Provisionen der
    /// Mitarbeiter für eine gespeicherte Rechnung anlegen, ändern und löschen. Bereits verrechnete bleiben unverändert.
    /// </summary>
    public class WizardProvisionDokument : ViewModelBase
    {
        #region Felder

        private readonly BodyWizardViewModel _viewModel;
        private readonly DokumentRechnung _rechnung;
        /// <summary>
        /// Entries removed from the list that already have a database ID (greater than 0). They are
        /// deleted only when Save runs; entries that were never stored are not queued at all.
        /// </summary>
        private readonly List<Provision> _geloeschte = new List<Provision>();
        private Provision _selectedProvision;
        private Employee _selectedMitarbeiter;

        #endregion

        #region Konstruktor

        public WizardProvisionDokument(BodyWizardViewModel viewModel)
        {
            _viewModel = viewModel;
            // The wizard's current document must be a DokumentRechnung; any other document type
            // makes this cast throw.
            _rechnung = (DokumentRechnung)viewModel.NewDocument;

            // Unsaved positions (ID 0 or less) are left out, so their IDs cannot match provisions
            // by position reference. An entry belongs to this invoice when it points at the
            // invoice itself or at one of its saved positions.
            var positionen = _rechnung.Positionen.Where(x => x.ID > 0).Select(x => x.ID).ToList();
            Provisionen = new ObservableCollection<Provision>(
                StaticTables.Provisionen.Collection.Where(x => x.ID_DokumentRechnung == _rechnung.ID
                                                               || positionen.Contains(x.ID_DokumentRechnungPosition)));
            Mitarbeiter = new ObservableCollection<Employee>(StaticTables.Employees.Collection);

            // Adding needs an employee, because Add reads SelectedMitarbeiter.ID.
            AddCommand = new RelayCommand(Add, o => SelectedMitarbeiter != null);
            // The command parameter wins over the selection, and Delete uses the same rule, so a
            // row button can delete its own entry without selecting it first.
            DeleteCommand = new RelayCommand(Delete, o => (o ?? SelectedProvision) is Provision);
            SaveCommand = new RelayCommand(Save);
            BackCommand = new RelayCommand(Back);

            Init();
        }

        #endregion

        #region Commands

        public ICommand AddCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand BackCommand { get; private set; }

        #endregion

        #region Bindings

        public ObservableCollection<Provision> Provisionen { get; private set; }

        public ObservableCollection<Employee> Mitarbeiter { get; private set; }

        public Provision SelectedProvision
        {
            get { return _selectedProvision; }
            set
            {
                _selectedProvision = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Der Mitarbeiter, für den AddCommand eine Provision anlegt.
        /// </summary>
        public Employee SelectedMitarbeiter
        {
            get { return _selectedMitarbeiter; }
            set
            {
                _selectedMitarbeiter = value;
                OnPropertyChanged();
            }
        }

        #endregion

        private void Add(object o)
        {
            // A new entry has no ID yet, so Save treats it as new. It is tied to the invoice, not
            // to a position.
            var provision = new Provision
            {
                ID_DokumentRechnung = _rechnung.ID,
                ID_Employee = SelectedMitarbeiter.ID
            };
            Provisionen.Add(provision);
            SelectedProvision = provision;
        }

        private void Delete(object o)
        {
            var provision = (o ?? SelectedProvision) as Provision;
            if (provision == null) return;

            // Settled entries are never removed from the list or queued for deletion.
            if (provision.Verrechnet)
            {
                MessageBox.Show(Strings.DIESER_EINTRAG_KANN_NICHT_GEAENDERT_WERDEN_DA_BEREITS_VERRECHNET);
                return;
            }

            Provisionen.Remove(provision);
            // An entry with ID 0 or less was never stored, so dropping it from the list is all
            // that is needed.
            if (provision.ID > 0)
            {
                _geloeschte.Add(provision);
            }
        }

        private void Save(object o)
        {
            // Queued deletions run first and the queue is cleared afterwards, so a second Save
            // does not delete the same rows again.
            foreach (var provision in _geloeschte)
            {
                DbModel.DAL.Provision.Delete(provision);
                StaticTables.Provisionen.Collection.Remove(provision);
            }
            _geloeschte.Clear();

            // Settled entries are skipped, so their stored values stay as they are.
            foreach (var provision in Provisionen.Where(x => !x.Verrechnet))
            {
                // Read before the save call, because only entries that were new get added to the
                // cached table; the others were loaded from it and are already there.
                var istNeu = provision.ID <= 0;
                DbModel.DAL.Provision.UpdateInsertDelete(provision);
                if (istNeu)
                {
                    StaticTables.Provisionen.Collection.Add(provision);
                }
            }

            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }

        private void Back(object o)
        {
            // Leaves without writing: queued deletions and added entries are not saved.
            _viewModel.SwitchContent(BodyWizardViewContent.Letzte);
        }
    }
}
