/*
 * Shows the contact persons of one customer or supplier in a window with two panels, a list and an
 * edit form, and Umschalten keeps exactly one of them visible. The collection passed in is both
 * shown and changed here, and new entries come from the supplied factory, which sets the owner.
 * Edits go through the AnsprechpartnerData object, whose SwitchToList event brings the list back.
 * Deleting goes straight to the database and then to both in-memory lists.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions;

namespace WelleNex.Data
{
    /// <summary>
    /// Die Ansprechpartner eines Kunden oder Lieferanten: Liste und Bearbeitung über AnsprechpartnerData,
    /// das Hinzufügen und Aktualisieren speichert; Löschen entfernt den Ansprechpartner aus der Datenbank.
    /// </summary>
    public partial class AnsprechpartnerView : WellenexWindow
    {
        private readonly AnsprechpartnerData _daten;
        /// <summary>
        /// Factory from the caller; CustomerDataView passes one that sets ID_Customer to the
        /// customer's ID.
        /// </summary>
        private readonly Func<Ansprechpartner> _neuerAnsprechpartner;

        /// <param name="ansprechpartner">die Ansprechpartner des Kunden oder Lieferanten</param>
        /// <param name="neuerAnsprechpartner">legt einen Ansprechpartner an, der ihm gehört</param>
        public AnsprechpartnerView(ObservableCollection<Ansprechpartner> ansprechpartner, Func<Ansprechpartner> neuerAnsprechpartner)
        {
            _neuerAnsprechpartner = neuerAnsprechpartner;
            _daten = new AnsprechpartnerData { AnsprechpartnerCollection = ansprechpartner };
            _daten.SwitchToList += (sender, args) => Umschalten(false);
            DataContext = _daten;
            InitializeComponent();
        }

        private void Umschalten(bool bearbeiten)
        {
            PanelListe.Visibility = bearbeiten ? Visibility.Collapsed : Visibility.Visible;
            PanelBearbeiten.Visibility = bearbeiten ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ButtonNeu_Click(object sender, RoutedEventArgs e)
        {
            _daten.Ansprechpartner = _neuerAnsprechpartner();
            Umschalten(true);
        }

        private void ButtonBearbeiten_Click(object sender, RoutedEventArgs e)
        {
            var ansprechpartner = ListViewAnsprechpartner.SelectedItem as Ansprechpartner;
            if (ansprechpartner == null) return;
            // Assigning a fresh object first means the following assignment never repeats the
            // reference the data object already holds.
            if (ReferenceEquals(_daten.Ansprechpartner, ansprechpartner))
            {
                // gerade hinzugefügt: erst abwählen, damit eine Kopie bearbeitet wird
                _daten.Ansprechpartner = _neuerAnsprechpartner();
            }
            _daten.Ansprechpartner = ansprechpartner;
            Umschalten(true);
        }

        private void ButtonLoeschen_Click(object sender, RoutedEventArgs e)
        {
            var ansprechpartner = ListViewAnsprechpartner.SelectedItem as Ansprechpartner;
            if (ansprechpartner == null || MessageBox.Show("Den Ansprechpartner löschen?", Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
            // The database row goes first, so if Delete throws, both lists keep the entry.
            // Afterwards the owner's collection and the global StaticTables cache both lose it, so
            // neither shows a deleted contact.
            DbModel.DAL.Ansprechpartner.Delete(ansprechpartner);
            _daten.AnsprechpartnerCollection.Remove(ansprechpartner);
            StaticTables.Ansprechpartner.Collection.Remove(ansprechpartner);
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
