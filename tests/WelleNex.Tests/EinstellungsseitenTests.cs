/*
 * Tests two pages of the settings window. The webshop page's view model saves its connection
 * values and its product group selection, and a new instance reads them back. A manual backup
 * copies the database file byte for byte.
 */
using System;
using System.IO;
using System.Linq;
using WelleNex.Apps.WebShop;
using WelleNex.Backup;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.FileUtility;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Seiten des Einstellungsfensters (EinstellungenNurEine): Webshop-Einstellungen und Datensicherung.
    /// </summary>
    public class EinstellungsseitenTests
    {
        [Fact]
        public void WebshopEinstellungenWerdenGespeichertUndWiederGelesen()
        {
            Testumgebung.Datenbank();
            foreach (var gruppe in new[] { "Werkzeug", "Garten" })
            {
                // The two products give the two product groups. The forced refresh makes their
                // categories visible to the view model.
                Product.UpdateInsertDelete(new Db.Product { CodeNr = null, Name = "Artikel " + gruppe, Category = gruppe }, false, false);
            }
            StaticTables.Products.Refresh(RefreshArt.Erzwingen);

            var seite = new WebShopViewModel();
            // Before anything is saved, every group starts out selected. After saving, only the
            // cleared group reads back as unselected, and Ssl, which is never set, stays false.
            Assert.All(seite.ArtikelGruppen, x => Assert.True(x.IsSelected));
            seite.Host = "127.0.0.1";
            seite.Port = 2121;
            seite.Passwort = "geheim";
            seite.PassiverModus = true;
            seite.ArtikelGruppen.Single(x => x.ArtikelGruppenText == "Garten").IsSelected = false;
            seite.Speichern();

            var neu = new WebShopViewModel();
            Assert.Equal("127.0.0.1", neu.Host);
            Assert.Equal(2121, neu.Port);
            Assert.Equal("geheim", neu.Passwort);
            Assert.True(neu.PassiverModus);
            Assert.False(neu.Ssl);
            Assert.False(neu.ArtikelGruppen.Single(x => x.ArtikelGruppenText == "Garten").IsSelected);
            Assert.True(neu.ArtikelGruppen.Single(x => x.ArtikelGruppenText == "Werkzeug").IsSelected);
        }

        [Fact]
        public void ManuelleSicherungKopiertDieDatenbankUnterIhremNamen()
        {
            Testumgebung.Datenbank();

            AutoBackup.ErstelleManuellesBackup("VorUpdate");

            // The backup is named after the given name, then an underscore, then today's date in
            // year.month.day form, and it is placed in the database folder.
            var sicherung = Path.Combine(Paths.DatenbankOrdner.AbsoluterPfadIntern, "VorUpdate_" + DateTime.Now.ToString("yyyy.MM.dd") + ".accdb");
            Assert.Equal(File.ReadAllBytes(Paths.DatenbankMain.AbsoluterPfadIntern), File.ReadAllBytes(sicherung));
        }
    }
}
