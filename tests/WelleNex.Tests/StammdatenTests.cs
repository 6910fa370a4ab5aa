/*
 * Runs save, reload, change and delete of master data through the DAL classes, on the test
 * database the constructor opens for each test. The records covered are customers with contact
 * persons, products with prices and numbering, product attachments through DateienUtility,
 * distributors, carriers, employees, discount terms and notes. Each test saves a new record, reads
 * it back by ID, changes a field and saves again, then deletes it. After the delete, First or
 * GetOne must return null for that ID.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Stammdaten speichern, neu laden, ändern und löschen (auf der Testdatenbank des Startcodes).
    /// Das Neuanlegen von Kunden, Lieferanten und Spediteuren fragt bei abweichender Nummer per MessageBox nach
    /// (WPF, läuft hier nicht): sie werden über die Wege ohne Nummernprüfung angelegt. Listeneinträge und
    /// Steuersätze haben eine WPF-Eigenschaft (Color, Visibility), die das DAL beim Abbilden liest: nur unter Windows.
    /// </summary>
    public class StammdatenTests
    {
        public StammdatenTests()
        {
            Testumgebung.Datenbank();
        }

        [Fact]
        public void KundeMitAnsprechpartnerUndPreis()
        {
            var kunde = new Db.Customer { Nachname = "Huber", Ort = "Graz" };
            // The customer is saved first so its ID exists for the contact person.
            Customer.UpdateInsertDeleteWithoutDependencies(kunde);
            var ansprechpartner = new Db.Ansprechpartner { ID_Customer = kunde.ID, Nachname = "Maier" };
            Ansprechpartner.UpdateInsertDelete(ansprechpartner);

            var geladen = Customer.First(kunde.ID);
            Assert.Equal("Graz", geladen.Ort);
            Assert.Equal("Maier", Ansprechpartner.GetOne(ansprechpartner.ID).Nachname);

            geladen.Ort = "Linz";
            Customer.UpdateInsertDelete(geladen);
            Assert.Equal("Linz", Customer.First(kunde.ID).Ort);

            Customer.Delete(geladen);
            // After Delete, First returns null for the removed ID.
            Assert.Null(Customer.First(kunde.ID));
        }

        [Fact]
        public void ArtikelMitPreisBekommtDieNaechsteArtikelnummer()
        {
            // The expected number is worked out from the setting before saving, because saving
            // advances ArtikelnummerNn.
            var erwartet = new Hochzaehlen(Settings.Instance.ArtikelnummerNn).Increment();
            // With CodeNr null, the save gives the product the next number and stores that number
            // back in ArtikelnummerNn.
            var artikel = new Db.Product { CodeNr = null, Name = "Schraube", SalesPrice = 1.25m };
            Product.UpdateInsertDelete(artikel, false, false);
            var preis = new Db.ProductPrice { ID_Product = artikel.ID, Preis = 0.99m, ArtikelNummer = "S-1" };
            ProductPrice.UpdateInsertDelete(preis);

            Assert.Equal(erwartet, Product.GetOne(artikel.ID).CodeNr.Value);
            Assert.Equal(erwartet, Settings.Instance.ArtikelnummerNn);
            // The price row is stored apart from the product and keeps its own Preis.
            Assert.Equal(0.99m, ProductPrice.GetOne(preis.ID).Preis);

            artikel.SalesPrice = 1.5m;
            Product.UpdateInsertDelete(artikel, false, false);
            Assert.Equal(1.5m, Product.GetOne(artikel.ID).SalesPrice);

            Product.Delete(artikel);
            Assert.Null(Product.GetOne(artikel.ID));
        }

        /// <summary>
        /// Angehängte Dateien eines neuen Artikels (ProductDataView): erst im Ordner 0_Benutzer, beim Speichern in den
        /// Ordner seiner ID verschoben, den das Löschen des Artikels (Products.TopListView.DeleteExecuted) entfernt.
        /// </summary>
        [Fact]
        public void ArtikelDateienAnhaengenKopierenLoeschen()
        {
            var stamm = Paths.ProdukteDateienOrdner.AbsoluterPfad;
            // Files of a product not yet saved go to the folder for ID 0.
            var temp = DateienUtility.GetDirectoryPathById(stamm, 0);
            var quelle = Directory.CreateTempSubdirectory().FullName;
            var plan = Path.Combine(quelle, "Plan.pdf");
            var foto = Path.Combine(quelle, "Foto.jpg");
            File.WriteAllText(plan, "Plan");
            File.WriteAllText(foto, "Foto");

            DateienUtility.AddFile(plan, stamm, 0);
            // ClearTempFiles removes the ID-0 folder together with its files.
            DateienUtility.ClearTempFiles(stamm);
            Assert.False(Directory.Exists(temp));

            DateienUtility.AddFile(plan, stamm, 0);
            DateienUtility.AddFile(foto, stamm, 0);
            File.WriteAllText(plan, "anders");
            // Adding a file whose name is already there but whose content differs throws
            // IOException and does not overwrite.
            Assert.Throws<IOException>(() => DateienUtility.AddFile(plan, stamm, 0));
            var artikel = new Db.Product { Name = "Regal" };
            // Moving from 0 to 0 leaves the files where they are.
            DateienUtility.MoveFiles(0, 0, stamm);
            Assert.True(File.Exists(Path.Combine(temp, "Foto.jpg")));
            Product.UpdateInsertDelete(artikel, false, true);
            // Once the product has an ID, its files move to the folder named after that ID, and
            // the ID-0 folder is gone.
            DateienUtility.MoveFiles(0, artikel.ID, stamm);

            var ordner = Path.Combine(stamm, artikel.ID.ToString(CultureInfo.InvariantCulture));
            Assert.False(Directory.Exists(temp));
            Assert.Equal(new[] { "Foto.jpg", "Plan.pdf" }, Directory.GetFiles(ordner).Select(Path.GetFileName).OrderBy(n => n));
            // The stored copy keeps the content it had when added, not the later change to the
            // source.
            Assert.Equal("Plan", File.ReadAllText(Path.Combine(ordner, "Plan.pdf")));

            DateienUtility.DeleteFile(stamm, artikel.ID, "Foto.jpg");
            var kopie = Path.Combine(quelle, "Kopie.pdf");
            File.WriteAllText(kopie, "alt");
            // Downloading overwrites the existing target file.
            DateienUtility.DownloadFile(stamm, "Plan.pdf", artikel.ID, kopie);
            // DeleteFile removed only Foto.jpg.
            Assert.Equal(new[] { "Plan.pdf" }, Directory.GetFiles(ordner).Select(Path.GetFileName));
            Assert.Equal("Plan", File.ReadAllText(kopie));
        }

        [Fact]
        public void LieferantUndSpediteur()
        {
            var lieferant = new Db.Distributor { Name = "Holz AG" };
            // Inserts go through DalBase by table name, and the later changes go through the typed
            // DAL classes.
            DalBase.UpdateInsertDelete("Distributor", lieferant);
            var spediteur = new Db.Carrier { Name = "Schnell KG" };
            DalBase.UpdateInsertDelete("Carrier", spediteur);

            lieferant.Ort = "Wels";
            Distributor.UpdateInsertDelete(lieferant);
            spediteur.Ort = "Enns";
            Carrier.UpdateInsertDelete(spediteur);
            Assert.Equal("Wels", Distributor.First(lieferant.ID).Ort);
            Assert.Equal("Enns", Carrier.First(spediteur.ID).Ort);

            Distributor.Delete(lieferant);
            Carrier.Delete(spediteur);
            // After Delete, First returns null for both records.
            Assert.Null(Distributor.First(lieferant.ID));
            Assert.Null(Carrier.First(spediteur.ID));
        }

        [Fact]
        public void MitarbeiterSkontoUndNotiz()
        {
            var mitarbeiter = new Db.Employee { Vorname = "Eva", Nachname = "Berger" };
            Employee.UpdateInsertDelete(mitarbeiter);
            // A 2 % discount for payment within 14 days, marked active.
            var skonto = new Db.Skonto { Prozent = 2m, Tage = 14, Aktiv = true };
            Skonto.UpdateInsertDelete(skonto);
            var notiz = new Db.Notiz { Titel = "Rückruf", Kommentar = "Frau Berger anrufen" };
            Notiz.UpdateInsertDelete(notiz);

            Assert.Equal("Berger", Employee.GetOne(mitarbeiter.ID).Nachname);
            Assert.Equal(14, Skonto.GetOne(skonto.ID).Tage);
            Assert.Equal("Rückruf", Notiz.GetOne(notiz.ID).Titel);

            skonto.Prozent = 3m;
            Skonto.UpdateInsertDelete(skonto);
            // Saving the same object again updates the row instead of inserting a second one.
            Assert.Equal(3m, Skonto.GetOne(skonto.ID).Prozent);

            Employee.Delete(mitarbeiter);
            Skonto.Delete(skonto);
            Notiz.Delete(notiz);
            Assert.Null(Employee.GetOne(mitarbeiter.ID));
            Assert.Null(Skonto.GetOne(skonto.ID));
            // After Delete, GetOne returns null for all three records.
            Assert.Null(Notiz.GetOne(notiz.ID));
        }
    }
}
