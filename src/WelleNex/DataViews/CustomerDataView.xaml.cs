/*
 * Edits one customer in the main window through a single shared instance, together with its
 * discount settings, notes and contact persons. Bearbeiten clones the list's record into
 * NewCustomer, loads the discount control and builds a separate note list from the CustomerInfo
 * table. Saving first stores the customer through the list view, then the changed notes, then the
 * discounts, and finally keeps a fresh clone for further editing. Contact persons are edited in
 * their own window and need a saved customer.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Import;
using WelleNex.Common;
using WelleNex.Data;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.GeoData;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Bearbeitung eines Kunden: NewCustomer ist die bearbeitete Kopie, SelectedCustomer das Original
    /// in der Liste (null bei einem neuen Datensatz).
    /// </summary>
    public partial class CustomerDataView : INotifyPropertyChanged
    {
        #region Felder

        private Customer _neuerKunde;
        private Customer _ausgewaehlterKunde;
        private ObservableCollection<KundenNotiz> _notizen = new ObservableCollection<KundenNotiz>();

        #endregion

        #region Konstruktor

        static CustomerDataView()
        {
            Instance = new CustomerDataView();
        }

        private CustomerDataView()
        {
            InitializeComponent();
            DataContext = this;
            DropDownAnrede.TextBinden("Anrede");
            DropDownLand.TextBinden("Land");
            DropDownGruppe.TextBinden("Gruppe");
            // The license is checked only here. Because the view is built once, a discount module
            // unlocked later leaves these controls hidden until the program restarts.
            if (!Credentials.CredentialManager.Credential.Skonto.Aktiv)
            {
                TextBlockSkonto.Visibility = PanelSkonto.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Eigenschaften

        public static CustomerDataView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Der angezeigte und bearbeitete Datensatz
        /// </summary>
        public Customer NewCustomer
        {
            get { return _neuerKunde; }
            set
            {
                _neuerKunde = value;
                OnPropertyChanged("NewCustomer");
            }
        }

        /// <summary>
        /// Der Datensatz der Liste, den NewCustomer beim Speichern ersetzt
        /// </summary>
        public Customer SelectedCustomer
        {
            get { return _ausgewaehlterKunde; }
            set
            {
                _ausgewaehlterKunde = value;
                OnPropertyChanged("SelectedCustomer");
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Zeigt den Kunden (null: einen neuen) mit seinen Skonti und Notizen zum Bearbeiten im Hauptfenster.
        /// </summary>
        public void Bearbeiten(Customer kunde)
        {
            SelectedCustomer = kunde;
            NewCustomer = kunde == null ? new Customer(false) : (Customer)kunde.Clone();
            SkontoLaden();
            // Notes exist only for a stored customer (ID above 0), and only the active ones are
            // shown. The Select index numbers the rows from 0, and a missing date, text or editor
            // becomes today or an empty string.
            _notizen = new ObservableCollection<KundenNotiz>(StaticTables.CustomerInfo.Collection
                .Where(info => NewCustomer.ID > 0 && info.ID_Customer == NewCustomer.ID && info.IstAktiv)
                .Select((info, zeile) => new KundenNotiz(zeile, info.ID, info.Datum ?? DateTime.Today, info.Beschreibung ?? string.Empty, info.Bearbeiter ?? string.Empty)));
            // A new collection is built on each call, so the grid's source is reassigned here.
            DataGridNotizen.ItemsSource = _notizen;
            Start.Instance.Zeigen(null, this);
        }

        private void SkontoLaden()
        {
            // The control is fed the ID and the customer's discount flag and then reloads its data
            // for that customer.
            SkontoUserControl.IdCustomer = NewCustomer.ID;
            SkontoUserControl.SkontoAktiv = NewCustomer.SkontoAktiv;
            SkontoUserControl.KundeAenderungDurchfuehren();
        }

        /// <summary>
        /// Speichert die geänderten Notizen des Kunden (Tabelle CustomerInfo); gelöschte werden inaktiv.
        /// </summary>
        private void NotizenSpeichern()
        {
            foreach (var notiz in _notizen.Where(notiz => notiz.Bearbeitet))
            {
                // Notes added in the form have Id 0 and never match, so they always count as new.
                var info = StaticTables.CustomerInfo.Collection.FirstOrDefault(x => notiz.Id > 0 && x.ID == notiz.Id);
                if (info == null)
                {
                    // A note added and deleted before saving is never written.
                    if (notiz.Loeschen) continue;
                    info = new CustomerInfo { ID_Customer = NewCustomer.ID, IstAktiv = true };
                    StaticTables.CustomerInfo.Collection.Add(info);
                }
                info.Datum = notiz.Datum;
                info.Beschreibung = notiz.Beschreibung;
                info.Bearbeiter = notiz.Bearbeiter;
                // Deleted notes that were stored are not removed but set inactive, so Bearbeiten
                // no longer loads them.
                info.IstAktiv = !notiz.Loeschen;
                DbModel.DAL.CustomerInfo.UpdateInsertDelete(info);
            }
        }

        #endregion

        #region Ereignisse

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (NewCustomer == null)
            {
                return;
            }
            var neu = NewCustomer.ID == 0;
            ListViews.Customers.ListView.Helper.DoInsertUpdateDelete(NewCustomer, neu ? ElementAction.Insert : ElementAction.Update, neu ? null : SelectedCustomer);
            // Runs after the customer itself is saved, because new notes take NewCustomer.ID as
            // their owner.
            NotizenSpeichern();
            // Discounts are stored only when the customer uses them and the license module is
            // active. The Skonto table is then reloaded so other views see the new values.
            if (NewCustomer.SkontoAktiv && Credentials.CredentialManager.Credential.Skonto.Aktiv)
            {
                SkontoUserControl.IdCustomer = NewCustomer.ID;
                SkontoUserControl.Speichern();
                StaticTables.Skonto.Refresh(RefreshArt.Erzwingen);
            }
            SelectedCustomer = NewCustomer;
            // The saved object stays as SelectedCustomer, and the form works on a fresh clone from
            // here on.
            NewCustomer = (Customer)NewCustomer.Clone();
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        /// <summary>
        /// Sucht zur eingegebenen Postleitzahl den Ort.
        /// </summary>
        private void TextBoxPlz_LostFocus(object sender, RoutedEventArgs e)
        {
            var orte = GeoDataFinder.FindeOrte(((TextBox)sender).Text);
            if (NewCustomer != null && orte.Any() && !orte.Contains(NewCustomer.Ort))
            {
                NewCustomer.Ort = orte[0];
            }
        }

        private void CheckBoxSkonto_Click(object sender, RoutedEventArgs e)
        {
            SkontoLaden();
        }

        private void ButtonSkontoStandard_Click(object sender, RoutedEventArgs e)
        {
            SkontoUserControl.KundeAufStandardZuruecksetzen();
        }

        private void ButtonNotizNeu_Click(object sender, RoutedEventArgs e)
        {
            var bearbeiter = StartInitModel.AktuellerBenutzer != null && StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter != null
                ? StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter.VollerName
                : Environment.UserName;
            // A new note gets the next row number and Id 0. Its editor is the signed-in employee's
            // full name, or the Windows user name when no employee is linked.
            _notizen.Add(new KundenNotiz(_notizen.Count, 0, DateTime.Today, string.Empty, bearbeiter));
        }

        /// <summary>
        /// Übernimmt einen Kunden aus einer Textzeile als neuen Kunden (gespeichert wird mit "Speichern").
        /// </summary>
        private void ButtonImport_Click(object sender, RoutedEventArgs e)
        {
            var import = new StringCustomerViewModel();
            new StringCustomerView(import).ShowDialog();
            if (import.Customer != null)
            {
                // Clearing SelectedCustomer means nothing in the list is replaced, and the notes
                // of the previous customer are dropped from the form.
                SelectedCustomer = null;
                NewCustomer = import.Customer;
                SkontoLaden();
                _notizen.Clear();
            }
        }

        private void ButtonAnsprechpartner_Click(object sender, RoutedEventArgs e)
        {
            if (NewCustomer == null) return;
            // New contacts are tied to the customer's ID, so a customer without one must be saved
            // first.
            if (NewCustomer.ID == 0)
            {
                MessageBox.Show("Bitte speichern Sie den Kunden zuerst.", "Ansprechpartner");
                return;
            }
            // The customer is captured in a local, so the factory keeps using this customer even
            // if NewCustomer is reassigned later.
            var kunde = NewCustomer;
            new AnsprechpartnerView(kunde.Ansprechpartner, () => new Ansprechpartner { ID_Customer = kunde.ID }).ShowDialog();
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
