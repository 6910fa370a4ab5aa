/*
 * A payment-method drop-down built on the "Zahlungsart" string list, to which it appends one entry
 * per cash book and, optionally, a cash-register entry. The constructor adds these extras once,
 * and every later CollectionChanged, whether from the base list or from toggling
 * MitRegistrierkasse, runs the base handling and then appends them again. Picking an entry runs
 * SelectionChangedCommand, which publishes that entry's cash book through SelectedKassenbuch.
 */
using WelleNex.Einstellungen;
using WelleNex.DbModel.TableDescription;
using WelleNex.DbModel;
using WelleNex.Credentials;
using WelleNex.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WelleNex._Resources.Languages;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Interaction logic for PaymentOptionsDropDown.xaml
    /// </summary>
    public partial class PaymentOptionsDropDown : BaseStringListDropDown
    {
        #region DependencyProperties

        /// <summary>
        /// Holds the cash book of the chosen entry; it is null for ordinary payment methods and for
        /// the cash-register entry.
        /// </summary>
        public static readonly DependencyProperty SelectedKassenbuchProperty = DependencyProperty.Register("SelectedKassenbuch", typeof(KassenbuchKasse), typeof(PaymentOptionsDropDown), new PropertyMetadata(null));

        public KassenbuchKasse SelectedKassenbuch
        {
            get { return (KassenbuchKasse)GetValue(SelectedKassenbuchProperty); }
            set { SetValue(SelectedKassenbuchProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so the cash-register entry is missing at construction and only
        /// appears once this is set to true and the callback rebuilds the list.
        /// </summary>
        public static readonly DependencyProperty MitRegistrierkasseProperty = DependencyProperty.Register("MitRegistrierkasse", typeof(bool), typeof(PaymentOptionsDropDown),
            new UIPropertyMetadata(false, new PropertyChangedCallback(AenderungenErfolgt)));

        public bool MitRegistrierkasse
        {
            get { return (bool)GetValue(MitRegistrierkasseProperty); }
            set { SetValue(MitRegistrierkasseProperty, value); }
        }

        private static void AenderungenErfolgt(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PaymentOptionsDropDown wn = d as PaymentOptionsDropDown;
            if (wn == null)
                return;

            if (e.Property.Name == "MitRegistrierkasse")
            {
                // Coerces the new value to a plain bool, with null counting as false.
                wn.MitRegistrierkasse = (e.NewValue != null && (bool)e.NewValue) ? true : false;
                // Rebuilds the items through the override, so the cash-register entry is added or
                // dropped to match the new value.
                wn.CollectionChanged(null, null);
            }
        }

        #endregion

        public PaymentOptionsDropDown()
            : base("Zahlungsart")
        {
            // Copies the Kassenbuch of the selected entry; CanExecute is false with nothing
            // selected, and the selected item must be a List.
            SelectionChangedCommand = new RelayCommand(o => SelectedKassenbuch = ((List)ComboBox.SelectedItem).Kassenbuch, o => ComboBox.SelectedItem != null);
            InitializeComponent();
            ButtonList.Click += ButtonList_Click;

            KassenbuecherHinzufuegen();
        }

        /// <summary>
        /// Appends entries to the list the base class filled; for example two cash books named A
        /// and B yield KASSENBUCH:A and KASSENBUCH:B.
        /// </summary>
        private void KassenbuecherHinzufuegen()
        {
            if (CredentialManager.Credential.Kassenbuch.Aktiv)
            {
                foreach (KassenbuchKasse kb in StaticTables.KassenbuchKasse.Collection)
                {
                    items.Add(new List { Section = "Zahlungsart", Val = Strings.KASSENBUCH + ":" + kb.Name, Kassenbuch = kb });
                }
            }
            // All three conditions must hold, including a cash-book id above zero for the current
            // user's employee.
            if (MitRegistrierkasse && CredentialManager.Credential.Registrierkasse.Aktiv && StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter.IdKassenbuchKassa > 0)
            {
                items.Add(new List { Section = "Zahlungsart", Val = Strings.REGISTRIERKASSE, Kassenbuch = null });
            }
        }

        protected override void CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            base.CollectionChanged(sender, notifyCollectionChangedEventArgs);
            // Runs after the base handling, so the cash-book entries are appended after the base
            // update.
            KassenbuecherHinzufuegen();
        }

        void ButtonList_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine wn = EinstellungenNurEine.Instance;
            // Opens the same "Zahlungsart" list that the base constructor received.
            wn.Listenverwaltung("Zahlungsart");
            wn.ShowDialog();
        }
    }
}
