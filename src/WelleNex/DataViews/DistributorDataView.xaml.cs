/*
 * Edits one distributor in a single shared view. Bearbeiten stores the list record as
 * SelectedDistributor, puts its Clone (or a new Distributor(false)) into NewDistributor and shows
 * the view. Saving passes NewDistributor to the distributor list helper: as an Insert when its ID
 * is 0, otherwise as an Update of SelectedDistributor. The view then returns to the previous
 * content. Contacts can only be opened once the record has an ID.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Data;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.GeoData;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Bearbeitung eines Lieferanten (wie CustomerDataView): NewDistributor ist die bearbeitete Kopie, SelectedDistributor das Original
    /// in der Liste (null bei einem neuen Datensatz).
    /// </summary>
    public partial class DistributorDataView : INotifyPropertyChanged
    {
        #region Felder

        private Distributor _neu;
        private Distributor _ausgewaehlt;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Runs once, on first use of the type; the constructor is private, so Instance is the only
        /// way to reach the view.
        /// </summary>
        static DistributorDataView()
        {
            Instance = new DistributorDataView();
        }

        private DistributorDataView()
        {
            InitializeComponent();
            // Bindings without their own source resolve against this object, and the setters'
            // PropertyChanged lets them follow a replaced record.
            DataContext = this;
            DropDownLand.TextBinden("Land");
            DropDownGruppe.TextBinden("Gruppe");
        }

        #endregion

        #region Eigenschaften

        public static DistributorDataView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Der angezeigte und bearbeitete Datensatz
        /// </summary>
        public Distributor NewDistributor
        {
            get { return _neu; }
            set
            {
                _neu = value;
                OnPropertyChanged("NewDistributor");
            }
        }

        /// <summary>
        /// Der Datensatz der Liste, den NewDistributor beim Speichern ersetzt
        /// </summary>
        public Distributor SelectedDistributor
        {
            get { return _ausgewaehlt; }
            set
            {
                _ausgewaehlt = value;
                OnPropertyChanged("SelectedDistributor");
            }
        }

        #endregion

        /// <summary>
        /// Zeigt den Lieferanten (null: einen neuen) zum Bearbeiten im Hauptfenster.
        /// </summary>
        public void Bearbeiten(Distributor distributor)
        {
            SelectedDistributor = distributor;
            // A null argument means a new record; otherwise the form edits the Clone result, not
            // the list object.
            NewDistributor = distributor == null ? new Distributor(false) : (Distributor)distributor.Clone();
            Start.Instance.Zeigen(null, this);
        }

        #region Ereignisse

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (NewDistributor == null)
            {
                return;
            }
            // ID 0 marks an unsaved record: Insert has no record to replace, while Update replaces
            // SelectedDistributor.
            var neu = NewDistributor.ID == 0;
            ListViews.Distributors.ListView.Helper.DoInsertUpdateDelete(NewDistributor, neu ? ElementAction.Insert : ElementAction.Update, neu ? null : SelectedDistributor);
            // The saved object becomes the new original, and editing continues on a Clone of it.
            SelectedDistributor = NewDistributor;
            NewDistributor = (Distributor)NewDistributor.Clone();
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void TextBoxPlz_LostFocus(object sender, RoutedEventArgs e)
        {
            var orte = GeoDataFinder.FindeOrte(((TextBox)sender).Text);
            // Ort is only replaced when the postal code yields places and none of them equals the
            // current Ort. For example, with two places found and Ort equal to the second, Ort
            // stays; otherwise the first place is taken.
            if (NewDistributor != null && orte.Any() && !orte.Contains(NewDistributor.Ort))
            {
                NewDistributor.Ort = orte[0];
            }
        }

        private void ButtonAnsprechpartner_Click(object sender, RoutedEventArgs e)
        {
            if (NewDistributor == null) return;
            // A contact takes the distributor ID as ID_Distributor, so an unsaved record (ID 0) is
            // refused.
            if (NewDistributor.ID == 0)
            {
                MessageBox.Show("Bitte speichern Sie den Lieferanten zuerst.", "Ansprechpartner");
                return;
            }
            var distributor = NewDistributor;
            new AnsprechpartnerView(distributor.Ansprechpartner, () => new Ansprechpartner { ID_Distributor = distributor.ID }).ShowDialog();
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first keeps the null check and the call on the same delegate.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
