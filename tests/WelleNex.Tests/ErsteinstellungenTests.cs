/*
 * Runs the first-start steps of StartInitModel against fresh folder roots from
 * Testumgebung.NeueOrdner. The steps are providing the database, setting up print templates,
 * moving the company data to a shared network folder, and loading and saving the UI state.
 * Paths.SetzeRoots sets the program, template, company and user roots, and the tests check that
 * later paths such as DatenbankMain, ReportsInUseOrdner and ZustandDatei point into them.
 * StartInitModel.Instance and Settings.Instance are shared singletons. A restart is therefore
 * simulated by calling DatenbankBereitstellen again and checking what Settings holds afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;

namespace WelleNex.Tests
{
    public class ErsteinstellungenTests
    {
        /// <summary>Neue Stammordner; der Programmordner ist die Testausgabe mit den mitgelieferten Druckvorlagen.</summary>
        private static string MitMitgeliefertenVorlagen()
        {
            // The second root passed below is the template source that Mitgeliefert reads through
            // ReportsTemplateOrdner.
            var ordner = Testumgebung.NeueOrdner();
            Paths.SetzeRoots(Path.Combine(ordner, "Programm"), AppContext.BaseDirectory,
                Path.Combine(ordner, "Firma"), Path.Combine(ordner, "Benutzer"));
            // Returned so a test can later re-root under the same base folder, as the template
            // test does.
            return ordner;
        }

        /// <summary>
        /// Reads a shipped template as text, so the tests compare file content rather than file
        /// identity.
        /// </summary>
        private static string Mitgeliefert(string name)
        {
            return File.ReadAllText(Path.Combine(Paths.ReportsTemplateOrdner.AbsoluterPfadIntern, name));
        }

        [Fact]
        public void ErsterStartRichtetFirmaBankUndDruckvorlagenEin()
        {
            MitMitgeliefertenVorlagen();
            var start = StartInitModel.Instance;
            // The first call must succeed on empty roots before any setting can be written.
            Assert.True(start.DatenbankBereitstellen());

            // Firmen- und Bankseite schreiben über ihre Bindungen in die Einstellungen
            Settings.Instance.Firma = "Muster GmbH";
            Settings.Instance.FirmenAdresse = "Hauptplatz 1";
            Settings.Instance.FirmenEmail = "office@muster.example";
            Settings.Instance.FirmenIban = "AT611904300234573201";
            Settings.Instance.FirmenBic = "BKAUATWW";
            // Runs after the company and bank fields are set, in the order the wizard pages use.
            Assert.True(start.DruckvorlagenEinrichten());

            // Nächster Start: die Einstellungen kommen neu aus der Datenbank. SetzeMeineFirmaVariablen nennt WPF-Typen
            // (ColorConverter): gelesen wird, was es für MeineFirma.* liest.
            Assert.True(start.DatenbankBereitstellen());
            // These values survive the second DatenbankBereitstellen, so they were stored in the
            // database and not only held in the singleton.
            Assert.Equal("Muster GmbH", Settings.Instance.Firma);
            Assert.Equal("Hauptplatz 1", Settings.Instance.FirmenAdresse);
            Assert.Equal("office@muster.example", Settings.Instance.FirmenEmail);
            Assert.Equal("AT611904300234573201", Settings.Instance.FirmenIban);
            Assert.Equal("BKAUATWW", Settings.Instance.FirmenBic);

            // Jeder Druckpfad nennt eine mitgelieferte Vorlage, Belege die Standardvorlage
            var vorlagen = Paths.ListeAllerPaths.Where(x => x.UeberOrdner == Paths.ReportsInUseOrdner).ToList();
            // The count pins the number of print paths under ReportsInUseOrdner, so adding or
            // removing a report path must change it.
            Assert.Equal(30, vorlagen.Count);
            foreach (var vorlage in vorlagen)
            {
                // Each in-use file must equal the shipped template of the same name.
                Assert.Equal(Mitgeliefert(vorlage.Name), File.ReadAllText(vorlage.AbsoluterPfadIntern));
            }
            // The Standardvorlage setting names a file in ReportsInUseOrdner whose content must
            // equal Standardvorlage.lst.
            Assert.Equal(Mitgeliefert("Standardvorlage.lst"),
                File.ReadAllText(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfadIntern, Settings.Instance.Standardvorlage)));
        }

        [Fact]
        public void DruckvorlagenSchrittBehaeltGeaenderteUndErsetztLeere()
        {
            var ordner = MitMitgeliefertenVorlagen();
            var start = StartInitModel.Instance;
            // The KundenListe path under ReportsInUseOrdner stands for the empty-file case, and
            // the step must fill it from the shipped file.
            var leer = Paths.ReportsListeKunden.AbsoluterPfad; // ein Druck vorher legt sie bei Bedarf leer an
            var geaendert = Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, "ArtikelListe.lst");
            // A non-empty in-use file stands for a template the user changed, and the step must
            // keep it.
            File.WriteAllText(geaendert, "im Designer geändert");

            Assert.True(start.DruckvorlagenEinrichten());

            Assert.Equal(Mitgeliefert("KundenListe.lst"), File.ReadAllText(leer));
            Assert.Equal("im Designer geändert", File.ReadAllText(geaendert));

            // ohne mitgelieferte Vorlagen meldet der Schritt den Fehler
            Paths.SetzeRoots(Path.Combine(ordner, "Programm"), Path.Combine(ordner, "Programm"),
                Path.Combine(ordner, "Firma"), Path.Combine(ordner, "Benutzer"));
            // With the template root pointed at the Programm folder, which holds no shipped
            // templates, the step returns false rather than throwing.
            Assert.False(start.DruckvorlagenEinrichten());
        }

        [Fact]
        public void NetzwerkSchrittLegtDieFirmendatenInDenGemeinsamenOrdner()
        {
            var ordner = Testumgebung.NeueOrdner();
            var programm = Path.Combine(ordner, "Programm");
            var start = StartInitModel.Instance;
            Assert.True(start.DatenbankBereitstellen());
            var netz = Path.Combine(ordner, "Netz");
            // The expected shared database path is the chosen folder plus Datenbank and
            // WelleNex.accdb.
            var gemeinsam = Path.Combine(netz, "Datenbank", "WelleNex.accdb");

            // The folder does not exist yet, so the step fails and network mode stays off.
            Assert.False(start.NetzwerkdatenbankEinrichten(netz)); // Ordner nicht erreichbar
            Assert.False(Settings.Instance.IstNetzwerkModus);

            Directory.CreateDirectory(netz);
            Assert.True(start.NetzwerkdatenbankEinrichten(netz));
            // After success, DatenbankMain points into the shared folder and the database file
            // exists there.
            Assert.Equal(gemeinsam, Paths.DatenbankMain.AbsoluterPfadIntern);
            Assert.True(Paths.DatenbankMain.Existiert());
            // Written while the shared database is active, so a second workstation can read it
            // back.
            Settings.Instance.Firma = "Gemeinsam GmbH";

            // Ein zweiter Arbeitsplatz mit eigener Datenbank wählt denselben Ordner und benutzt die vorhandene Datenbank
            Paths.SetzeRoots(programm, programm, Path.Combine(ordner, "Firma2"), Path.Combine(ordner, "Benutzer2"));
            Assert.True(start.DatenbankBereitstellen());
            // The second workstation's own new database has an empty company name, so the shared
            // data are not yet in use.
            Assert.Equal(string.Empty, Settings.Instance.Firma);
            // Choosing the same folder reuses the database already there and does not overwrite
            // it, so the first workstation's company name appears.
            Assert.True(start.NetzwerkdatenbankEinrichten(netz));
            Assert.Equal("Gemeinsam GmbH", Settings.Instance.Firma);

            // Beim nächsten Start des ersten Arbeitsplatzes gilt der gemeinsame Ordner vor dem ersten Datenbankzugriff
            Paths.SetzeRoots(programm, programm, Path.Combine(ordner, "Firma"), Path.Combine(ordner, "Benutzer"));
            // Called before any DatenbankBereitstellen, so the remembered shared folder applies
            // before the database is first opened.
            start.NetzwerkOrdnerAnwenden();
            Assert.Equal(gemeinsam, Paths.DatenbankMain.AbsoluterPfadIntern);
        }

        [Fact]
        public void SpaltenreihenfolgeBleibtUeberDenNeustartErhalten()
        {
            var ordner = Testumgebung.NeueOrdner();
            var start = StartInitModel.Instance;
            // The state file must lie under the Benutzer root, so UI state is kept per user.
            Assert.StartsWith(Path.Combine(ordner, "Benutzer"), Paths.ZustandDatei.AbsoluterPfadIntern);

            // Lauf 1 endete nach dem Verschieben einer Spalte der Kundenliste und dem Ausblenden einer anderen
            File.WriteAllText(Paths.ZustandDatei.AbsoluterPfad,
                "<state><element uid=\"Customers.ListView\"><property name=\"ColumnOrder\" value=\"2,0,1,3,4,5,6,7\" /></element>" +
                "<element uid=\"Customers.ListView.1\"><property name=\"Width\" value=\"0\" /></element></state>");

            // Lauf 2 startet und endet, ohne die Kundenliste zu öffnen
            start.ZustandLaden();
            // Saving without the customer list ever being opened must write the loaded entries
            // back unchanged. Otherwise the column order and the zero width would be lost.
            start.ZustandSpeichern();

            // Maps each element uid to the value of its first property. ToDictionary throws on a
            // duplicate uid, so each uid must be written once.
            var zustand = XDocument.Load(Paths.ZustandDatei.AbsoluterPfadIntern).Root.Elements("element")
                .ToDictionary(x => (string)x.Attribute("uid"), x => (string)x.Element("property").Attribute("value"));
            Assert.Equal("2,0,1,3,4,5,6,7", zustand["Customers.ListView"]);
            Assert.Equal("0", zustand["Customers.ListView.1"]);
        }
    }
}
