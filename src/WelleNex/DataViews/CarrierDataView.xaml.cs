/*
 * Edits one carrier record in the main window through a single shared instance. Bearbeiten keeps
 * the list's record in SelectedCarrier and works on a clone in NewCarrier, so Zurück leaves the
 * list untouched. Saving hands the clone to the list view, either as an insert or as the
 * replacement for the selected record.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.GeoData;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Bearbeitung eines Spediteurs (wie CustomerDataView): NewCarrier ist die bearbeitete Kopie, SelectedCarrier das Original
    /// in der Liste (null bei einem neuen Datensatz).
    /// </summary>
    public partial class CarrierDataView : INotifyPropertyChanged
    {
        #region Felder

        private Carrier _neu;
        private Carrier _ausgewaehlt;

        #endregion

        #region Konstruktor

        static CarrierDataView()
        {
            Instance = new CarrierDataView();
        }

        private CarrierDataView()
        {
            InitializeComponent();
            DataContext = this;
            DropDownLand.TextBinden("Land");
            DropDownGruppe.TextBinden("Gruppe");
        }

        #endregion

        #region Eigenschaften

        public static CarrierDataView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Der angezeigte und bearbeitete Datensatz
        /// </summary>
        public Carrier NewCarrier
        {
            get { return _neu; }
            set
            {
                _neu = value;
                OnPropertyChanged("NewCarrier");
            }
        }

        /// <summary>
        /// Der Datensatz der Liste, den NewCarrier beim Speichern ersetzt
        /// </summary>
        public Carrier SelectedCarrier
        {
            get { return _ausgewaehlt; }
            set
            {
                _ausgewaehlt = value;
                OnPropertyChanged("SelectedCarrier");
            }
        }

        #endregion

        /// <summary>
        /// Zeigt den Spediteur (null: einen neuen) zum Bearbeiten im Hauptfenster.
        /// </summary>
        public void Bearbeiten(Carrier carrier)
        {
            SelectedCarrier = carrier;
            // Editing always happens on a copy; the original in SelectedCarrier changes only when
            // the list view replaces it on save.
            NewCarrier = carrier == null ? new Carrier(false) : (Carrier)carrier.Clone();
            Start.Instance.Zeigen(null, this);
        }

        #region Ereignisse

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (NewCarrier == null)
            {
                return;
            }
            // ID 0 marks a carrier that has never been stored, and only then is it inserted;
            // otherwise it replaces SelectedCarrier in the list.
            var neu = NewCarrier.ID == 0;
            ListViews.Carriers.ListView.Helper.DoInsertUpdateDelete(NewCarrier, neu ? ElementAction.Insert : ElementAction.Update, neu ? null : SelectedCarrier);
            SelectedCarrier = NewCarrier;
            // The saved object becomes SelectedCarrier and the view keeps a fresh clone, so later
            // edits in the form do not reach the saved object.
            NewCarrier = (Carrier)NewCarrier.Clone();
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void TextBoxPlz_LostFocus(object sender, RoutedEventArgs e)
        {
            var orte = GeoDataFinder.FindeOrte(((TextBox)sender).Text);
            // The town is replaced only when the lookup found places and the current town is not
            // among them. For example, a postcode with three matching places and an empty town
            // takes the first of the three, while a town already in the list stays.
            if (NewCarrier != null && orte.Any() && !orte.Contains(NewCarrier.Ort))
            {
                NewCarrier.Ort = orte[0];
            }
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
