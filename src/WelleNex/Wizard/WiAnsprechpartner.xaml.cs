/*
 * Lets the user pick one contact person (Ansprechpartner) from a customer's or distributor's list
 * and copies that contact's details onto the record. SetData works on a clone, so the caller's
 * object stays unchanged. After the window closes, the caller checks DialogResult and reads the
 * edited clone through GetDataCustomer or GetDataDistributor. Only one of Customer and Distributor
 * is set at a time, and the static constructor creates a single shared instance that is reused.
 */
using System.Windows;
using System.Windows.Media.Animation;
using WelleNex.DbModel.TableDescription;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex.Extensions;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Interaction logic for WiAnsprechpartner.xaml
    /// </summary>
    public partial class _wiAnsprechpartner : WellenexWindow
    {
        /// <summary>
        /// Created once in the static constructor; because the constructor is private, this
        /// property is the only way to obtain the window.
        /// </summary>
        public static _wiAnsprechpartner Instance { get; private set; }

        /// <summary>
        /// A plain field, reset by each SetData call and set to true only after a contact has been
        /// applied; closing through ButtonBack leaves it false.
        /// </summary>
        public bool DialogResult = false;

        Customer Customer { get; set; }

        Distributor Distributor { get; set; }

        static _wiAnsprechpartner()
        {
            Instance = new _wiAnsprechpartner();
        }

        private _wiAnsprechpartner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears Distributor so that SelectAnsprechpartner takes the customer branch, and binds
        /// the list to the clone's contacts rather than the caller's.
        /// </summary>
        public void SetData(Customer customer)
        {
            DialogResult = false;
            Customer = (Customer)customer.Clone();
            Distributor = null;
            ListViewAnsprechpartner.ItemsSource = Customer.Ansprechpartner;
        }
        /// <summary>
        /// Mirrors the customer overload: it clears Customer so that the distributor branch runs.
        /// </summary>
        public void SetData(Distributor distributor)
        {
            DialogResult = false;
            Distributor = (Distributor)distributor.Clone();
            Customer = null;
            ListViewAnsprechpartner.ItemsSource = Distributor.Ansprechpartner;
        }
        public Customer GetDataCustomer()
        {
            return Customer;
        }

        public Distributor GetDataDistributor()
        {
            return Distributor;
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared by the save button and the double-click handler. With no selection it returns and
        /// the window stays open. Address fields are overwritten only when AdresseCheckBox is
        /// checked, but phone and email are always overwritten, even with empty values.
        /// </summary>
        private void SelectAnsprechpartner()
        {
            var selectedAnsprechpartner = (Ansprechpartner)ListViewAnsprechpartner.SelectedItem;
            if (selectedAnsprechpartner == null) return;

            if (Customer != null)
            {
                if (AdresseCheckBox.IsChecked.GetValueOrDefault() && AdresseCheckBox.IsChecked.HasValue)
                {
                    Customer.Straße = selectedAnsprechpartner.Adresse;
                    Customer.PLZ = selectedAnsprechpartner.PLZ;
                    Customer.Ort = selectedAnsprechpartner.Ort;
                }
                // Only the customer branch copies the mobile number.
                Customer.TelefonFirma = selectedAnsprechpartner.Telefon;
                Customer.Email = selectedAnsprechpartner.Email;
                Customer.TelefonMobil = selectedAnsprechpartner.Mobil;
                // The contact name is Vorname, a space and Nachname, so "V" and "N" give "V N". A
                // null part counts as empty, so a missing Vorname yields " N". A non-empty Firma
                // also replaces the company name.
                if (string.IsNullOrEmpty(selectedAnsprechpartner.Firma))
                    Customer.Kontaktperson = selectedAnsprechpartner.Vorname + " " + selectedAnsprechpartner.Nachname;
                else
                {
                    Customer.Firma = selectedAnsprechpartner.Firma;
                    Customer.Kontaktperson = selectedAnsprechpartner.Vorname + " " + selectedAnsprechpartner.Nachname;
                }
            }
            else if (Distributor != null)
            {
                if (AdresseCheckBox.IsChecked.GetValueOrDefault() && AdresseCheckBox.IsChecked.HasValue)
                {
                    Distributor.Straße = selectedAnsprechpartner.Adresse;
                    Distributor.PLZ = selectedAnsprechpartner.PLZ;
                    Distributor.Ort = selectedAnsprechpartner.Ort;
                }
                Distributor.TelefonFirma = selectedAnsprechpartner.Telefon;
                Distributor.Email = selectedAnsprechpartner.Email;
                // Same rule as for customers, except that the company goes into Distributor.Name.
                if (string.IsNullOrEmpty(selectedAnsprechpartner.Firma))
                    Distributor.KontaktpersonName = selectedAnsprechpartner.Vorname + " " + selectedAnsprechpartner.Nachname;
                else
                {
                    Distributor.Name = selectedAnsprechpartner.Firma;
                    Distributor.KontaktpersonName = selectedAnsprechpartner.Vorname + " " + selectedAnsprechpartner.Nachname;
                }
            }
            else
                return;
            
            // Reached only when one of the two records was updated; otherwise the window stays
            // open and DialogResult stays false.
            DialogResult = true;
            Close();
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            SelectAnsprechpartner();
        }

        private void ListViewAnsprechpartner_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectAnsprechpartner();
        }
    }
}
