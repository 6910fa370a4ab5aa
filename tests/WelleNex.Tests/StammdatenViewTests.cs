/*
 * Tests what the master-data views and settings call through the shared test database. Contact
 * persons are added and edited through the commands of AnsprechpartnerData and dropped when their
 * customer is saved. A default discount is rendered into its print text, and places are looked up
 * by postal code.
 */
using System;
using System.Globalization;
using System.Linq;
using WelleNex.Data;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.GeoData;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Was die Datenansichten der Stammdaten und die Einstellungen aufrufen, soweit es keine WPF-Typen nennt: die
    /// Ansprechpartner (AnsprechpartnerData), die Standardskonti mit ihrem Drucktext und die Ortssuche zur Postleitzahl. Der Kundenimport aus einer Textzeile
    /// (StringCustomerViewModel.IstPrivat liest CustomerDataView) und die Skonti des Kunden (SkontoViewModel nennt
    /// PropertyChangedEventManager aus WindowsBase) laufen hier nicht.
    /// </summary>
    public class StammdatenViewTests
    {
        public StammdatenViewTests()
        {
            // Points the static paths back at the shared database before any DAL call, since other
            // tests may have switched them to a fresh folder.
            Testumgebung.Datenbank();
        }

        [Fact]
        public void AnsprechpartnerEinesKundenAnlegenAendernUndLoeschen()
        {
            var kunde = new Db.Customer { Nachname = "Gruber", Ort = "Wels" };
            // Saving first gives the customer the ID that the new contact's ID_Customer needs.
            Customer.UpdateInsertDeleteWithoutDependencies(kunde);
            var daten = new AnsprechpartnerData { AnsprechpartnerCollection = kunde.Ansprechpartner };

            daten.Ansprechpartner = new Db.Ansprechpartner { ID_Customer = kunde.ID, Nachname = "Maier" };
            daten.Hinzufuegen.Execute(null);
            // Single shows that Hinzufuegen both inserted the row and added it to the customer's
            // collection, which was empty before.
            var neu = kunde.Ansprechpartner.Single();
            Assert.True(neu.ID > 0);
            Assert.Equal("Maier", Ansprechpartner.GetOne(neu.ID).Nachname);

            daten = new AnsprechpartnerData { AnsprechpartnerCollection = kunde.Ansprechpartner, Ansprechpartner = neu };
            daten.Ansprechpartner.Nachname = "Moser";
            // Changing the name through daten.Ansprechpartner leaves neu untouched, so the view
            // edits a separate object until Aktualisieren writes it to the database and the
            // collection entry.
            Assert.Equal("Maier", neu.Nachname);
            daten.Aktualisieren.Execute(null);
            Assert.Equal("Moser", Ansprechpartner.GetOne(neu.ID).Nachname);
            Assert.Equal("Moser", kunde.Ansprechpartner.Single().Nachname);

            // ein entfernter Ansprechpartner wird beim Speichern des Kunden gelöscht
            kunde.Ansprechpartner.Clear();
            kunde.Ort = "Steyr";
            // The full save also writes the customer's own fields, which the changed Ort confirms.
            Customer.UpdateInsertDelete(kunde);
            Assert.Null(Ansprechpartner.GetOne(neu.ID));
            Assert.Equal("Steyr", Customer.First(kunde.ID).Ort);

            Customer.Delete(kunde);
            Assert.Null(Customer.First(kunde.ID));
        }

        [Fact]
        public void StandardskontoUndDrucktextWieDieEinstellungenSieSpeichern()
        {
            var skonto = new Db.Skonto(0, true, 14, 3m);
            Skonto.UpdateInsertDelete(skonto);
            Settings.Instance.Skonto1Id = skonto.ID;
            Settings.Instance.SkontoDarstellungDruckvorlage = "[Skonto] % Skonto bei Zahlung innerhalb von [Tage] Tagen: [ReduzierterBetrag]";

            // Worked: 3 % of 200 is 6, so the reduced amount is 194; [Skonto] and
            // [ReduzierterBetrag] come out with two decimals in the current culture, [Tage] as the
            // plain 14.
            var text = Skonto.GetOne(Settings.Instance.Skonto1Id).ToString(200m, DateTime.Today, Settings.Instance.SkontoDarstellungDruckvorlage);

            Assert.Equal(string.Format(CultureInfo.CurrentCulture, "{0:N2} % Skonto bei Zahlung innerhalb von 14 Tagen: {1:N2}", 3m, 194m), text);
        }

        [Fact]
        public void OrtZurPostleitzahl()
        {
            Assert.Equal(new[] { "Aachen" }, GeoDataFinder.FindeOrte("52062"));
            // Surrounding spaces in the postal code are ignored; an unknown code or an empty
            // string yields an empty result.
            Assert.Contains("Großenhain", GeoDataFinder.FindeOrte(" 01561 "));
            Assert.Empty(GeoDataFinder.FindeOrte("00000"));
            Assert.Empty(GeoDataFinder.FindeOrte(string.Empty));
        }
    }
}
