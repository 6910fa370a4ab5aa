/*
 * Keeps the full product list in _produkte and refills the same Treffer collection from it on each
 * change of the search text, keeping only products where every space-separated word appears in one
 * of four text fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Kasse;

namespace WelleNex.Invoices
{
    /// <summary>
    /// Preisabfrage in der Kasse: sucht in den Artikeln der Kasse nach Name, Nummer, Gruppe oder Barcode
    /// (jedes Suchwort muss vorkommen) und zeigt die Preise, ohne etwas zu buchen.
    /// </summary>
    public partial class WindowPreisabfrage : Window
    {
        private readonly List<KassenbuchungPositionExtended> _produkte;

        public WindowPreisabfrage(List<KassenbuchungPositionExtended> produkte)
        {
            // A null list is treated as empty.
            _produkte = produkte ?? new List<KassenbuchungPositionExtended>();
            // Every product is shown before any input is made.
            Treffer = new ObservableCollection<KassenbuchungPositionExtended>(_produkte);
            InitializeComponent();
            Suche.Focus();
        }

        public ObservableCollection<KassenbuchungPositionExtended> Treffer { get; private set; }

        private void SucheTextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty search gives no words, and All then returns true, so every product shows
            // again. For example, "cola 33" keeps a product whose Name contains Cola and whose
            // Nummer contains 33.
            var woerter = Suche.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Treffer.Clear();
            foreach (var produkt in _produkte.Where(p => woerter.All(w => Enthaelt(p, w))))
            {
                Treffer.Add(produkt);
            }
        }

        private static bool Enthaelt(KassenbuchungPositionExtended produkt, string wort)
        {
            // The comparison ignores case in the current culture, and null or empty fields never
            // match.
            return new[] { produkt.Name, produkt.Nummer, produkt.Gruppe, produkt.Barcode }
                .Any(feld => !string.IsNullOrEmpty(feld) && feld.IndexOf(wort, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void SchliessenClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
