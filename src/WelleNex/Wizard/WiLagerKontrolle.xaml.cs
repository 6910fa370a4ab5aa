using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Lager-Kontrolle: zeigt die Lagerartikel, deren Menge sich zwischen zwei Ständen einer Rechnung ändert,
    /// und bucht die angehakten als Lagerbewegung (mit ActionLog-Eintrag) und im Lagerstand des Artikels.
    /// </summary>
    public partial class _wiLagerKontrolle
    {
        #region Felder

        /// <summary>
        /// true, wenn der Benutzer bestätigt hat (oder nichts zu buchen war).
        /// </summary>
        public new bool DialogResult;

        private DokumentRechnung _rechnung;
        private ActionLog _actionLog;
        private bool _abbuchen;
        private List<LagerZeile> _zeilen = new List<LagerZeile>();

        #endregion

        #region Konstruktor

        static _wiLagerKontrolle()
        {
            Instance = new _wiLagerKontrolle();
        }

        private _wiLagerKontrolle()
        {
            InitializeComponent();
        }

        #endregion

        public static _wiLagerKontrolle Instance { get; private set; }

        #region Methoden

        /// <summary>
        /// Zeigt die Mengenänderungen der Lagerartikel und bucht sie nach Bestätigung.
        /// </summary>
        /// <param name="alteRechnung">bisheriger Stand der Rechnung (ihre Positionen sind bereits gebucht)</param>
        /// <param name="neueRechnung">neuer Stand der Rechnung</param>
        /// <param name="actionLog">Vorlage des ActionLog-Eintrags je Lagerbewegung (Quelle = Rechnung)</param>
        /// <param name="abbuchen">true: die Mehrmenge verlässt das Lager (Verkauf); false: sie kommt ins Lager zurück (Storno)</param>
        public void ShowDialog(DokumentRechnung alteRechnung, DokumentRechnung neueRechnung, ActionLog actionLog, bool abbuchen)
        {
            _rechnung = neueRechnung;
            _actionLog = actionLog;
            _abbuchen = abbuchen;
            DialogResult = false;

            var alt = Lagermengen(alteRechnung);
            var neu = Lagermengen(neueRechnung);
            _zeilen = alt.Keys.Union(neu.Keys)
                .Select(produkt => new LagerZeile(produkt, (neu.ContainsKey(produkt) ? neu[produkt] : 0) - (alt.ContainsKey(produkt) ? alt[produkt] : 0)))
                .Where(zeile => zeile.Menge != 0)
                .ToList();

            if (_zeilen.Count == 0)
            {
                DialogResult = true;
                return;
            }

            TextBlockHinweis.Text = abbuchen
                ? "Folgende Mengen werden vom Lager abgebucht:"
                : "Folgende Mengen werden dem Lager wieder gutgeschrieben:";
            ListViewPositionen.ItemsSource = _zeilen;
            ShowDialog();
        }

        private static Dictionary<Product, decimal> Lagermengen(DokumentRechnung rechnung)
        {
            if (rechnung == null || rechnung.Positionen == null)
            {
                return new Dictionary<Product, decimal>();
            }
            return rechnung.Positionen
                .Where(position => position != null && position.Product != null && position.Product.UseStock)
                .GroupBy(position => position.Product)
                .ToDictionary(gruppe => gruppe.Key, gruppe => gruppe.Sum(position => position.Menge));
        }

        private void Buchen()
        {
            var mitarbeiter = StartInitModel.AktuellerBenutzer.EmployeeZuMitarbeiter;
            foreach (var zeile in _zeilen.Where(zeile => zeile.Buchen))
            {
                // positive Menge beim Abbuchen verlässt das Lager, beim Storno kommt sie zurück
                var abgang = _abbuchen ? zeile.Menge > 0 : zeile.Menge < 0;
                var menge = Math.Abs(zeile.Menge);

                var bewegung = new ProductMovement
                {
                    ID_Product = zeile.Produkt.ID,
                    ID_DokumentRechnung = _rechnung.ID,
                    Author = mitarbeiter != null ? mitarbeiter.VollerName : Environment.UserName,
                    MovementDate = DateTime.Now,
                    Quantity = menge,
                    Incoming = !abgang,
                    Comment = "Rechnung " + _rechnung.Betreff
                };
                DbModel.DAL.ProductMovement.UpdateInsertDelete(bewegung);
                StaticTables.ProductMovements.Collection.Add(bewegung);

                zeile.Produkt.StockTot += abgang ? -menge : menge;
                DbModel.DAL.Product.UpdateInsertDelete(zeile.Produkt, false, false);

                if (_actionLog != null)
                {
                    var log = (ActionLog)_actionLog.Clone();
                    log.ID_ProductMovement = bewegung.ID;
                    if (log.ActionTime == null)
                    {
                        log.ActionTime = DateTime.Now;
                    }
                    DbModel.DAL.ActionLog.UpdateInsertDelete(log);
                    StaticTables.Actionlog.Collection.Add(log);
                }
            }
        }

        #endregion

        #region Ereignisse

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Buchen();
            DialogResult = true;
            Hide();
        }

        private void ButtonAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Hide();
        }

        /// <summary>
        /// Das Fenster wird nur versteckt, damit Instance erneut angezeigt werden kann.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        #endregion

        /// <summary>
        /// Ein Lagerartikel mit seiner Mengenänderung.
        /// </summary>
        public class LagerZeile
        {
            public LagerZeile(Product produkt, decimal menge)
            {
                Produkt = produkt;
                Menge = menge;
                Buchen = true;
            }

            public Product Produkt { get; private set; }

            public decimal Menge { get; private set; }

            public bool Buchen { get; set; }
        }
    }
}
