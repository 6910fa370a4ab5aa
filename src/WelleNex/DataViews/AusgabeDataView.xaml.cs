/*
 * Edits one incoming invoice (Eingangsrechnung) inside the main window through a single shared
 * instance. Bearbeiten builds a working copy with cloned positions, discounts and payments, fills
 * the invoicer and account combo boxes and shows the view; the buttons then change only that copy.
 * Ausgabenbuchung recomputes the totals and the open amount after each change, and the open amount
 * is fed into the payment box. Saving commits grid edits, writes the invoicer choice back and lets
 * Ausgabenbuchung.Speichern validate and store, and only then is the original replaced in the list
 * view.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Ausgaben;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex._Resources.Languages;

namespace WelleNex.DataViews
{
    /// <summary>
    /// Bearbeitung einer Ausgabe (Eingangsrechnung) mit Positionen, Skonto und Zahlungen: NewEingangsrechnung ist die
    /// bearbeitete Kopie, SelectedEingangsrechnung das Original in der Liste (null bei einer neuen).
    /// </summary>
    public partial class AusgabeDataView : INotifyPropertyChanged
    {
        #region Felder

        private Eingangsrechnung _neu;
        private Eingangsrechnung _ausgewaehlt;

        #endregion

        #region Konstruktor

        static AusgabeDataView()
        {
            // Built once when the type is first used. Every caller shares Instance, so state from
            // the previous invoice stays until Bearbeiten overwrites it.
            Instance = new AusgabeDataView();
        }

        private AusgabeDataView()
        {
            InitializeComponent();
            DataContext = this;
            ComboBoxArt.ItemsSource = StaticTables.EingangsrechnungsRechnungsarten.Collection;
        }

        #endregion

        #region Eigenschaften

        public static AusgabeDataView Instance { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Die angezeigte und bearbeitete Eingangsrechnung
        /// </summary>
        public Eingangsrechnung NewEingangsrechnung
        {
            get { return _neu; }
            set
            {
                _neu = value;
                OnPropertyChanged("NewEingangsrechnung");
            }
        }

        /// <summary>
        /// Die Eingangsrechnung der Liste, die NewEingangsrechnung beim Speichern ersetzt
        /// </summary>
        public Eingangsrechnung SelectedEingangsrechnung
        {
            get { return _ausgewaehlt; }
            set
            {
                _ausgewaehlt = value;
                OnPropertyChanged("SelectedEingangsrechnung");
            }
        }

        #endregion

        /// <summary>
        /// Zeigt die Eingangsrechnung (null: eine neue) zum Bearbeiten im Hauptfenster.
        /// </summary>
        public void Bearbeiten(Eingangsrechnung rechnung)
        {
            SelectedEingangsrechnung = rechnung;
            Eingangsrechnung kopie;
            if (rechnung == null)
            {
                // A new invoice starts with an empty booking number and the first invoice type of
                // the lookup table, or null if that table is empty.
                kopie = new Eingangsrechnung { Buchungsnummer = new NumberString(string.Empty) };
                kopie.EingangsrechnungenRechnungsarten = StaticTables.EingangsrechnungsRechnungsarten.Collection.FirstOrDefault();
            }
            else
            {
                kopie = (Eingangsrechnung)rechnung.Clone();
            }
            // eigene Listen, damit Zurück das Original unverändert lässt
            kopie.EingangsrechnungenPositionen = new ObservableCollection<EingangsrechnungPosition>(
                rechnung == null ? new EingangsrechnungPosition[0] : rechnung.EingangsrechnungenPositionen.Select(x => (EingangsrechnungPosition)x.Clone()));
            kopie.EingangsrechnungenSkonto = new ObservableCollection<EingangsrechnungSkonto>(
                rechnung == null ? new EingangsrechnungSkonto[0] : rechnung.EingangsrechnungenSkonto.Select(x => (EingangsrechnungSkonto)x.Clone()));
            // Each cloned discount entry is pointed at the copy, the same back-reference
            // ButtonSkontoNeu_Click gives new entries.
            foreach (var skonto in kopie.EingangsrechnungenSkonto)
            {
                skonto.Eingangsrechnungen = kopie;
            }
            kopie.EingangsrechnungenZahlungen = new ObservableCollection<EingangsrechnungZahlung>(
                rechnung == null ? new EingangsrechnungZahlung[0] : rechnung.EingangsrechnungenZahlungen.Select(x => (EingangsrechnungZahlung)x.Clone()));
            NewEingangsrechnung = kopie;

            // Rechnungssteller: ein Kunde, Lieferant oder Spediteur, sonst freier Text
            ComboBoxRechnungssteller.ItemsSource = StaticTables.Customers.Collection.Cast<object>()
                .Concat(StaticTables.Distributors.Collection).Concat(StaticTables.Carriers.Collection).ToList();
            // The first non-null of customer, distributor and carrier wins. An invoice with none
            // of them shows its stored free text instead, or an empty box.
            ComboBoxRechnungssteller.SelectedItem = (object)kopie.Customers ?? (object)kopie.Distributors ?? kopie.Carriers;
            if (ComboBoxRechnungssteller.SelectedItem == null)
            {
                ComboBoxRechnungssteller.Text = kopie.Rechnungssteller ?? string.Empty;
            }

            // Accounts are offered as display strings, and a payment stores whatever text is in
            // the box, so a typed account name is taken as is.
            ComboBoxKonto.ItemsSource = StaticTables.KassenbuchKasse.Collection.Select(x => x.NameUndKassePrefix).ToList();
            ComboBoxKonto.Text = string.Empty;
            DatePickerZahlung.SelectedDate = DateTime.Today;
            SummenAnzeigen();
            Start.Instance.Zeigen(null, this);
        }

        #region Ereignisse

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (NewEingangsrechnung == null)
            {
                return;
            }
            // Pending cell edits in both grids are pushed into their objects before totals and
            // saving read them.
            DataGridPositionen.CommitEdit(DataGridEditingUnit.Row, true);
            DataGridSkonto.CommitEdit(DataGridEditingUnit.Row, true);
            UebernehmeRechnungssteller();

            // ID 0 marks an invoice that has never been stored. It is read before the save call,
            // so the list update below treats such an invoice as an insert.
            var neu = NewEingangsrechnung.ID == 0;
            var fehler = Ausgabenbuchung.Speichern(NewEingangsrechnung, RechnungsstellerConverter.ConvertRechnungssteller(NewEingangsrechnung));
            // A non-null result is an error message. The view then stays open with the copy
            // unchanged so the user can correct it.
            if (fehler != null)
            {
                MessageBox.Show(fehler, Strings.AUSGABEN);
                return;
            }
            // For an update the list replaces the original SelectedEingangsrechnung with the copy;
            // for an insert there is nothing to replace.
            ListViews.Ausgaben.ListView.Helper.DoInsertUpdateDelete(NewEingangsrechnung, neu ? ElementAction.Insert : ElementAction.Update, neu ? null : SelectedEingangsrechnung);
            SelectedEingangsrechnung = NewEingangsrechnung;
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            Start.Instance.SwitchContent(SwitchContentType.Last);
        }

        private void ButtonPositionNeu_Click(object sender, RoutedEventArgs e)
        {
            // New positions start with quantity 1.
            NewEingangsrechnung.EingangsrechnungenPositionen.Add(new EingangsrechnungPosition(true) { Menge = 1 });
        }

        private void ButtonPositionLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var position = DataGridPositionen.SelectedItem as EingangsrechnungPosition;
            if (position != null)
            {
                NewEingangsrechnung.EingangsrechnungenPositionen.Remove(position);
                SummenAnzeigen();
            }
        }

        private void ButtonSkontoNeu_Click(object sender, RoutedEventArgs e)
        {
            NewEingangsrechnung.EingangsrechnungenSkonto.Add(new EingangsrechnungSkonto { Eingangsrechnungen = NewEingangsrechnung });
        }

        private void ButtonSkontoLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var skonto = DataGridSkonto.SelectedItem as EingangsrechnungSkonto;
            if (skonto != null)
            {
                NewEingangsrechnung.EingangsrechnungenSkonto.Remove(skonto);
            }
        }

        private void ButtonBezahlen_Click(object sender, RoutedEventArgs e)
        {
            decimal betrag;
            // Parsed in the current culture with thousands separators allowed, e.g. "1.234,50"
            // under de-DE gives 1234.50. Text that does not parse leaves the payments unchanged.
            if (!decimal.TryParse(TextBoxZahlBetrag.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out betrag))
            {
                MessageBox.Show("Bitte einen Betrag eingeben.", Strings.AUSGABEN);
                return;
            }
            // A cleared date picker falls back to today.
            NewEingangsrechnung.EingangsrechnungenZahlungen.Add(new EingangsrechnungZahlung
            {
                Datum = DatePickerZahlung.SelectedDate ?? DateTime.Today,
                Betrag = betrag,
                Konto = ComboBoxKonto.Text
            });
            SummenAnzeigen();
        }

        private void ButtonZahlungLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var zahlung = DataGridZahlungen.SelectedItem as EingangsrechnungZahlung;
            if (zahlung != null)
            {
                NewEingangsrechnung.EingangsrechnungenZahlungen.Remove(zahlung);
                SummenAnzeigen();
            }
        }

        private void DataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Totals follow the grids whenever the current cell moves, which happens after leaving
            // an edited cell.
            SummenAnzeigen();
        }

        #endregion

        /// <summary>
        /// Summen der Positionen, offener Betrag und als Zahlbetrag vorgeschlagen.
        /// </summary>
        private void SummenAnzeigen()
        {
            // The grids can raise CurrentCellChanged before any invoice is loaded, and then there
            // is nothing to sum.
            if (NewEingangsrechnung == null)
            {
                return;
            }
            Ausgabenbuchung.BerechneSummen(NewEingangsrechnung);
            // BerechneSummen updates BetragOffen on the invoice, which is shown with two decimals,
            // e.g. 1234.5 as "1.234,50" under de-DE. The same text becomes the suggested payment
            // and overwrites any amount typed before.
            TextBlockOffen.Text = NewEingangsrechnung.BetragOffen.ToString("N2", CultureInfo.CurrentCulture);
            TextBoxZahlBetrag.Text = TextBlockOffen.Text;
        }

        /// <summary>
        /// Ein gewählter Kunde, Lieferant oder Spediteur, sonst der eingegebene Text.
        /// </summary>
        private void UebernehmeRechnungssteller()
        {
            var auswahl = ComboBoxRechnungssteller.SelectedItem;
            // At most one of the three IDs ends up non-zero, e.g. a selected Distributor with ID 7
            // gives ID_Distributor 7 and the other two 0.
            NewEingangsrechnung.ID_Customer = auswahl is Customer ? ((Customer)auswahl).ID : 0;
            NewEingangsrechnung.ID_Distributor = auswahl is Distributor ? ((Distributor)auswahl).ID : 0;
            NewEingangsrechnung.ID_Carrier = auswahl is Carrier ? ((Carrier)auswahl).ID : 0;
            // Free text is kept only when nothing is selected; with a selection it is cleared so
            // the invoicer is not stored twice.
            NewEingangsrechnung.Rechnungssteller = auswahl == null ? ComboBoxRechnungssteller.Text.Trim() : null;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps the null check and the call on the same subscriber
            // list.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
