/*
 * Shows the expense invoices (Eingangsrechnung) in a single shared WPF list with search, new,
 * edit, delete and print. The static constructor creates the one Instance and then a
 * ListHelperForAusgaben, whose Get overrides hand the base class this window's refresh button,
 * search box, list, counter and progress bar. The helper's Collection change is forwarded as a
 * change of Eingangsrechnungen, so bindings re-read it. New and edit open AusgabeDataView. Delete
 * asks first, then goes through Helper.DoInsertUpdateDelete. Print passes the check boxes and date
 * range to an AusgabenLlHelfer and shows a preview dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Ausgaben;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex._Resources.Languages;
using static WelleNex.Common.ListLabelHelfer;

namespace WelleNex.ListViews.Ausgaben
{
    /// <summary>
    /// Liste der Ausgaben (Eingangsrechnungen) mit Suche und Druck
    /// </summary>
    public partial class ListView : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field of SelectedEingangsrechnung; null means nothing is selected.
        /// </summary>
        private Eingangsrechnung _selected;

        #endregion

        #region Konstruktor

        /// <summary>
        /// The order matters: Instance must exist before the helper, because the helper's Get
        /// overrides cast its Instance back to this window. The Collection handler is registered
        /// before Load, so a change raised while loading is already forwarded.
        /// </summary>
        static ListView()
        {
            Instance = new ListView();
            Helper = new ListHelperForAusgaben(Instance);
            // Raising PropertyChanged for "Eingangsrechnungen" makes the WPF binding call the
            // getter again and pick up the helper's current Collection.
            PropertyChangedEventManager.AddHandler(Helper, (sender, args) => Instance.OnPropertyChanged("Eingangsrechnungen"), "Collection");
            Helper.Load();
        }

        /// <summary>
        /// Private, so only the static constructor creates the window.
        /// </summary>
        private ListView()
        {
            InitializeComponent();
            DataContext = this;
            // The print date range starts on 1 January of the current year and ends today; for any
            // day in a year, it covers the year up to that day.
            DatePickerVon.SelectedDate = new DateTime(DateTime.Today.Year, 1, 1);
            DatePickerBis.SelectedDate = DateTime.Today;
        }

        #endregion

        #region Eigenschaften

        public static ListView Instance { get; private set; }

        public static ListHelperForAusgaben Helper { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die angezeigten (gefilterten) Eingangsrechnungen
        /// </summary>
        public ObservableCollection<Eingangsrechnung> Eingangsrechnungen
        {
            // Helper is still null while the static constructor builds Instance, so bindings read
            // during InitializeComponent get null instead of an exception.
            get { return Helper != null ? Helper.Collection : null; }
        }

        public Eingangsrechnung SelectedEingangsrechnung
        {
            get { return _selected; }
            set
            {
                // Setting the same invoice again raises no change notification.
                if (Equals(value, _selected))
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged("SelectedEingangsrechnung");
            }
        }

        #endregion

        #region Neu, Bearbeiten, Löschen

        private void ButtonNeu_Click(object sender, RoutedEventArgs e)
        {
            // Passing null asks the data view for a new expense rather than editing one.
            DataViews.AusgabeDataView.Instance.Bearbeiten(null);
        }

        private void ButtonBearbeiten_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedEingangsrechnung != null)
            {
                DataViews.AusgabeDataView.Instance.Bearbeiten(SelectedEingangsrechnung);
            }
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            // The null check comes first, so the prompt never reads a missing selection. The
            // prompt shows the converted invoicer and the invoice number, as in "Name 4711"
            // löschen?, and any answer other than Yes stops.
            if (SelectedEingangsrechnung == null || MessageBox.Show("\"" + RechnungsstellerConverter.ConvertRechnungssteller(SelectedEingangsrechnung) + " " +
                SelectedEingangsrechnung.Rechnungsnummer + "\" löschen?", Strings.AUSGABEN, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            Helper.DoInsertUpdateDelete(SelectedEingangsrechnung, ElementAction.Delete);
            // The deleted invoice is cleared from the selection, which also notifies the binding.
            SelectedEingangsrechnung = null;
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Drucken

        /// <summary>
        /// Die Ausgaben mit den gewählten Optionen drucken.
        /// </summary>
        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is bool?, so "== true" treats an unset check box as false. An empty start
            // date falls back to DateTime.MinValue (no lower limit), and an empty end date falls
            // back to today.
            var helfer = new AusgabenLlHelfer(CheckBoxPositionen.IsChecked == true, CheckBoxNurOffene.IsChecked == true, CheckBoxDatumFiltern.IsChecked == true,
                DatePickerVon.SelectedDate ?? DateTime.MinValue, DatePickerBis.SelectedDate ?? DateTime.Today);
            var printView = new PrintView();
            // The report is loaded into the preview control before ShowDialog, which blocks until
            // the print window closes.
            ListLabelInstance.Instance.AnsichtAusgaben(printView.LiLaInView.PreviewControl, helfer);
            printView.ShowDialog();
        }

        #endregion

        #region Listenhilfe

        /// <summary>
        /// Connects the generic list logic to this window: the base class gets the expense table
        /// description, and the overrides supply the controls it drives.
        /// </summary>
        public class ListHelperForAusgaben : ListHelperClass<Eingangsrechnung>
        {
            public ListHelperForAusgaben(ListView instance) : base(StaticTables.Eingangsrechnungen)
            {
                // Instance belongs to the base class; each Get override casts it back to ListView
                // to reach the named controls.
                Instance = instance;
            }

            protected override Button GetRefreshButton()
            {
                return ((ListView)Instance).ButtonAktualisieren;
            }

            protected override TextBox GetSearchTextBox()
            {
                return ((ListView)Instance).TextBoxSuche;
            }

            protected override Button GetSearchButton()
            {
                return ((ListView)Instance).ButtonSuchen;
            }

            protected override WelleNexListView GetListView()
            {
                return ((ListView)Instance).ListViewAusgaben;
            }

            protected override TextBlock GetCounterTextBlock()
            {
                return ((ListView)Instance).TextBlockAnzahl;
            }

            protected override ProgressBar GetProgressBar()
            {
                return ((ListView)Instance).ProgressBarSuche;
            }

            /// <summary>
            /// Only Delete touches the database here. Insert and Update leave the row alone, so
            /// calling DoInsertUpdateDelete with them only affects the helper's list handling.
            /// </summary>
            protected override void InsertUpdateDelete(Eingangsrechnung element, ElementAction action, Eingangsrechnung oldElement = null)
            {
                // Neu und Ändern schreibt Ausgabenbuchung.Speichern (AusgabeDataView), hier wird nur die Liste nachgeführt
                if (action == ElementAction.Delete)
                {
                    DbModel.DAL.Eingangsrechnung.Delete(element);
                }
            }
        }

        #endregion
    }
}
