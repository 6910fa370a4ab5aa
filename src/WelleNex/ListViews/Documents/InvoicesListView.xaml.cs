/*
 * Singleton list of invoices, built once by the static constructor. Its DokumentListHelper loads
 * the invoices from StaticTables.Rechnungen and saves or deletes them through the DokumentRechnung
 * data access. The view republishes the helper's Collection as Rechnungen. It also offers the
 * selection, a cached cash-register evaluation of the selected invoice, the status dialog, and a
 * double click that acts like the toolbar's edit button.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard;

namespace WelleNex.ListViews.Documents
{
    /// <summary>
    /// Liste der Rechnungen mit Suche
    /// </summary>
    public partial class InvoicesListView : INotifyPropertyChanged
    {
        #region Felder

        private DokumentRechnung _selected;
        /// <summary>
        /// Cached result of RegistrierkassenErweiterung and the invoice it was computed for; both
        /// are replaced together.
        /// </summary>
        private RechnungRegKassenErweiterung _registrierkassenErweiterung;
        private DokumentRechnung _registrierkassenErweiterungFuer;

        #endregion

        #region Konstruktor

        static InvoicesListView()
        {
            Instance = new InvoicesListView();
        }

        private InvoicesListView()
        {
            InitializeComponent();
            DataContext = this;
            Helper = new DokumentListHelper<DokumentRechnung>(this, StaticTables.Rechnungen, DbModel.DAL.DokumentRechnung.UpdateInsertDelete, DbModel.DAL.DokumentRechnung.Delete);
            // A weak-event subscription to the helper's Collection change, re-raised as Rechnungen
            // so that bindings pick up a new list. It is registered before Load so that a change
            // raised while loading is not missed.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => OnPropertyChanged("Rechnungen"), "Collection");
            Helper.Load();
        }

        #endregion

        #region Eigenschaften

        public static InvoicesListView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public DokumentListHelper<DokumentRechnung> Helper { get; private set; }

        /// <summary>
        /// Die angezeigten (gefilterten) Rechnungen
        /// </summary>
        public ObservableCollection<DokumentRechnung> Rechnungen
        {
            // DataContext is set before Helper exists, so an early binding gets null here until
            // the Collection notification arrives.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public DokumentRechnung SelectedRechnung
        {
            get { return _selected; }
            set
            {
                // Assigning the same invoice again raises no notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedRechnung");
            }
        }

        /// <summary>
        /// Registrierkassen-Auswertung der ausgewählten Rechnung (u.a. ihre Einlagen in die Kasse);
        /// wird bei einer anderen Auswahl neu ermittelt.
        /// </summary>
        public RechnungRegKassenErweiterung RegistrierkassenErweiterung
        {
            get
            {
                // The evaluation is recomputed when nothing is cached yet or when the selection is
                // a different object from the cached one. Reading again with the same invoice
                // selected reuses the result.
                if (_registrierkassenErweiterung == null || !ReferenceEquals(_registrierkassenErweiterungFuer, SelectedRechnung))
                {
                    _registrierkassenErweiterung = new RechnungRegKassenErweiterung();
                    _registrierkassenErweiterung.Auswerten(SelectedRechnung, StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter, true);
                    _registrierkassenErweiterungFuer = SelectedRechnung;
                }
                return _registrierkassenErweiterung;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Status-Einträge des ausgewählten Dokuments bearbeiten
        /// </summary>
        public void OpenStatus()
        {
            Helper.OpenStatus(SelectedRechnung);
        }

        /// <summary>
        /// Doppelklick öffnet das Dokument wie der Knopf Bearbeiten.
        /// </summary>
        private void ListViewDokumente_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Raises the Click event of the edit button on the invoices toolbar, so a double click
            // runs the same handler as that button.
            InvoicesTopListView.Instance.ButtonEdit.RaiseEvent(new System.Windows.RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler removed in between from causing a call on
            // null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
