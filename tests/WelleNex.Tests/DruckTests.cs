using System.Collections.Generic;
using System.IO;
using combit.ListLabel21.DataProviders;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.ListLabel;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Drucke über den List&amp;Label-Stand-in, der den Inhalt eines Berichts als Text in die Zieldatei schreibt.
    /// ListLabelInstance (Vorschau im PrintView) nennt MessageBox und läuft hier nicht; der Test gibt den Auftrag,
    /// den ListLabelInstance.AnsichtKunde anlegt, als PDF aus (Vorlage und Betreff wie ListLabelHandler, der für
    /// unbekannte Druckarten eine MessageBox nennt).
    /// </summary>
    public class DruckTests
    {
        [Fact]
        public void KundendatenblattZeigtOffenenBestandUndDokumente()
        {
            Testumgebung.Datenbank();
            var kunde = new Db.Customer { Firma = "Druck KG", Ort = "Wels" };
            Customer.UpdateInsertDeleteWithoutDependencies(kunde);
            // DR-1 is 50 open at dunning level 2. DR-2 is paid at level 0.
            foreach (var (betreff, offen, mahnstufe) in new[] { ("DR-1", 50m, 2), ("DR-2", 0m, 0) })
            {
                DalBase.UpdateInsertDelete("DokumentRechnung", new Db.DokumentRechnung
                {
                    Betreff = new Db.NumberString(betreff), ID_Customer = kunde.ID, KundeName = kunde.Firma,
                    SummeNetto = 100m, SummeBrutto = 120m, OffeneBetrag = offen, MahnStatus = mahnstufe
                });
            }
            // The invoices were inserted past the cached table, so the data sheet would not see
            // them without a forced reload.
            StaticTables.Rechnungen.Refresh(RefreshArt.Erzwingen);
            var daten = new List<KundenDetailBlatt> { new KundenDetailBlatt(kunde) };
            var auftrag = new ListLabelAuftrag(Paths.ReportsDetailKunde.AbsoluterPfad, PrintViewPrintType.KundenDetailBlatt,
                lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeKundenVariablen(kunde, daten);
                    lila.DataSource = new ObjectDataProvider(daten);
                }, "KundenDetail", string.Empty);
            var pdf = Path.Combine(Paths.TempOrdner.AbsoluterPfad, auftrag.Dateiname + ".pdf");

            Assert.Null(auftrag.ExportierePdf(pdf, false));

            var text = File.ReadAllText(pdf);
            Assert.Contains("Kunde.Firma=Druck KG", text);
            // Open 50 + 0 = 50. Net turnover 100 + 100 = 200. Average dunning level (2 + 0) / 2 =
            // 1.
            Assert.Contains("Summen.Offen=50", text);
            Assert.Contains("Summen.UmsatzNetto=200", text);
            Assert.Contains("Summen.MahnungenDurchschnitt=1", text);
            Assert.Contains("Betreff=DR-1;", text);
        }

        /// <summary>
        /// Firmen- und Bankdaten, nach dem ersten Start in den Fenstern der Startseite geändert (EinstellungenNurEine.Firmendaten
        /// und Bankverbindung: die Seiten der Ersteinstellungen, an Settings gebunden), stehen nach dem nächsten Start im Beleg.
        /// Der Beleg (WizardView.Refresh, Wizard.GeneratePrintjob) nennt eine Windows-Forms-RichTextBox: der Auftrag hier setzt
        /// seine Firmenvariablen wie er (AddGeneralVariables: SetzeMeineFirmaVariablen) in die Standardvorlage.
        /// </summary>
        [Fact]
        public void NachDemErstenStartGeaenderteFirmendatenStehenImBeleg()
        {
            Testumgebung.Datenbank();
            // Written before startup, these values must survive DatenbankBereitstellen, as on the
            // start after the first.
            Settings.Instance.Firma = "Umzug GmbH";
            Settings.Instance.FirmenOrt = "Steyr";
            Settings.Instance.FirmenIban = "AT483200000012345864";
            Settings.Instance.FirmenUidNummer = "ATU12345678";
            Assert.True(StartInitModel.Instance.DatenbankBereitstellen());
            var auftrag = new ListLabelAuftrag(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, Settings.Instance.Standardvorlage),
                PrintViewPrintType.Keiner, lila => lila.SetzeMeineFirmaVariablen(), "RE-1", string.Empty);
            var pdf = Path.Combine(Paths.TempOrdner.AbsoluterPfad, "RE-1.pdf");

            Assert.Null(auftrag.ExportierePdf(pdf, false));

            var text = File.ReadAllText(pdf);
            foreach (var zeile in new[] { "Firmenname=Umzug GmbH", "Ort=Steyr", "Iban=AT483200000012345864", "UidNummer=ATU12345678" })
            {
                Assert.Contains("MeineFirma." + zeile, text);
            }
        }
    }
}
