/*
 * These tests cover open balances, payments, dunning steps, the debt-collection export and the
 * home page's due reminders. Each test stores an invoice through GespeicherteRechnung and then
 * records payments or dunning log entries through the DAL classes. Where a test reads the invoice
 * back, it first force-refreshes the cached table, reloads the invoice and recalculates its sums
 * before asserting on OffeneBetrag. The assertions show the arithmetic the tests expect: VAT on
 * the net price, fees and interest added per dunning step, and payments subtracted.
 */
using System;
using System.IO;
using System.Linq;
using WelleNex.Apps.PaymentReminders;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.ListViews.Documents;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;
using WelleNex.Mahnungen;

namespace WelleNex.Tests
{
    /// <summary>
    /// Offene Posten, Mahnungen, Inkasso und die Erinnerungen der Startseite. Was die Rechnungsliste dazu aufruft
    /// (Apps.OutstandingPayments.MainView, DAL.DokumentRechnung.UpdateInsertDelete, MahnschrittRechner.
    /// UebernehmeMahnungsDatenInRechnung, EmailHandler.SendEmail beim Inkassoauftrag) nennt in seinem Rumpf WPF-Typen
    /// (MessageBox, Listenansicht) und läuft hier nicht: die Tests gehen die Schritte darunter.
    /// </summary>
    public class MahnungTests
    {
        /// <summary>
        /// xUnit creates a new instance for each Fact, so Testumgebung.Datenbank runs before every
        /// test body.
        /// </summary>
        public MahnungTests()
        {
            Testumgebung.Datenbank();
        }

        /// <summary>
        /// Builds an invoice with one position of quantity 1. For example, a net price of 100 at
        /// 20% VAT gives a total of 120.
        /// </summary>
        private static Db.DokumentRechnung GespeicherteRechnung(decimal netto, decimal mwst)
        {
            var rechnung = new Db.DokumentRechnung(true) { KundeName = "Huber", KundeAnrede = "Herr", KundeAdresse = "Hauptplatz 1", KundePLZ = "4020", KundeOrt = "Linz" };
            var position = new Db.DokumentRechnungPosition { Artikelname = "Beratung", Menge = 1, EinzelpreisNetto = netto, MwStProzent = mwst };
            rechnung.Positionen.Add(position);
            // The sums are calculated before the insert so that the stored totals match the
            // position.
            rechnung.CalculateSummen();
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            // The position's foreign key can only be set here, because the invoice ID exists only
            // after the invoice has been inserted.
            position.ID_DokumentRechnung = rechnung.ID;
            DokumentRechnungPosition.UpdateInsertDelete(position);
            return rechnung;
        }

        [Fact]
        public void ZahlungErfassenUndLoeschenAendertDenOffenenBetrag()
        {
            // A net price of 100 plus 20% VAT leaves 120 open while there are no payments.
            var rechnung = GespeicherteRechnung(100m, 20m);
            Assert.Equal(120m, rechnung.OffeneBetrag);

            var zahlung = new Db.Payment { ID_DokumentRechnung = rechnung.ID, Betrag = 50m, Datum = DateTime.Today };
            Payment.UpdateInsertDelete(zahlung);
            // The cached payment table is reloaded by force before the invoice is read back, so
            // that the new 50 payment appears in the invoice's Payments.
            StaticTables.Payments.Refresh(RefreshArt.Erzwingen);
            var geladen = DokumentRechnung.GetOne(rechnung.ID);
            // The status is set to partially paid before the sums are recalculated, so 120 minus
            // 50 leaves 70 open.
            geladen.Status = DokStatus.TeilweiseBezahlt;
            geladen.CalculateSummen();
            Assert.Equal(50m, geladen.Payments.Single().Betrag);
            Assert.Equal(70m, geladen.OffeneBetrag);

            // After the delete, the test repeats the refresh, reload and recalculation, and the
            // open amount returns to 120.
            Payment.Delete(zahlung);
            StaticTables.Payments.Refresh(RefreshArt.Erzwingen);
            geladen = DokumentRechnung.GetOne(rechnung.ID);
            geladen.CalculateSummen();
            Assert.Empty(geladen.Payments);
            Assert.Equal(120m, geladen.OffeneBetrag);
        }

        [Fact]
        public void MahnschrittMitSpesenUndZinsenWirdProtokolliert()
        {
            // Dunning level 1 has a 14-day deadline, a fee of 5 and 4% annual interest.
            Settings.Instance.SetMahnSchritt(new Mahnschritt { Level = 1, Bezeichnung = "1. Mahnung", Frist = 14, Mahnspesen = 5m, Verzugszinsen = 4m });
            var rechnung = GespeicherteRechnung(1000m, 0m);
            // The invoice fell due 11 days ago, and the next dunning date is 10 days ago. So a
            // reminder is due today but not on a date before NextMahnDatum.
            rechnung.FaelligkeitsDatum = DateTime.Today.AddDays(-11);
            rechnung.NextMahnDatum = DateTime.Today.AddDays(-10);

            Assert.True(Mahnwesen.IstZuMahnen(rechnung, DateTime.Today));
            Assert.False(Mahnwesen.IstZuMahnen(rechnung, DateTime.Today.AddDays(-11)));

            var mahnung = Mahnwesen.ErstelleMahnung(rechnung);
            Assert.Equal(1, mahnung.Status);
            Assert.Equal("1. Mahnung", mahnung.Bezeichnung);
            Assert.Equal(5m, mahnung.Mahnspesen);
            // The test expects ten days of 4% annual interest on 1000: 1000 × 0.04 × 10 / 365 ≈
            // 1.096, checked to within 0.01.
            Assert.True(Math.Abs(mahnung.Verzugszinsen - 1000m * 0.04m * 10 / 365) < 0.01m, "Zinsen: " + mahnung.Verzugszinsen);
            // The reminder's new due date is today plus the step's 14-day deadline.
            Assert.Equal(DateTime.Today.AddDays(14), mahnung.FaelligkeitsDatum.Value.Date);

            // Protokollieren stores the reminder as a log entry. Its fee and invoice link are read
            // back by the entry's ID.
            Mahnwesen.Protokollieren(mahnung);
            Assert.Equal(5m, PayReminderLog.GetOne(mahnung.ID).Mahnspesen);
            Assert.Equal(rechnung.ID, PayReminderLog.GetOne(mahnung.ID).ID_DokumentRechnung);
            rechnung.CalculateSummen();
            // After one logged reminder, the open amount is 1000 plus the fee of 5 plus that
            // reminder's interest.
            Assert.Equal(1005m + mahnung.Verzugszinsen, rechnung.OffeneBetrag);
            var zweite = Mahnwesen.ErstelleMahnung(rechnung); // jede Mahnung bringt die Zinsen ihres Zeitraums
            Mahnwesen.Protokollieren(zweite);
            rechnung.CalculateSummen();
            // Two fees (2 × 5) and both interest amounts are now added to the 1000.
            Assert.Equal(1010m + mahnung.Verzugszinsen + zweite.Verzugszinsen, rechnung.OffeneBetrag);

            // nach der Kanzlei-Stufe (4) wird nicht mehr gemahnt, eine bezahlte Rechnung nie
            rechnung.MahnStatus = 4;
            Assert.Null(Mahnwesen.ErstelleMahnung(rechnung));
            Assert.False(Mahnwesen.IstZuMahnen(rechnung, DateTime.Today));
            rechnung.MahnStatus = 1;
            // With MahnStatus back at 1, only the paid status keeps the invoice from being due.
            rechnung.Status = DokStatus.Bezahlt;
            Assert.False(Mahnwesen.IstZuMahnen(rechnung, DateTime.Today));
        }

        [Fact]
        public void InkassoauftragAlsXml()
        {
            // A net price of 200 at 20% VAT gives the claim of 240 expected in the Forderung
            // element.
            var rechnung = GespeicherteRechnung(200m, 20m);
            rechnung.FaelligkeitsDatum = new DateTime(2026, 3, 1);
            // The PDF path is built in the temp folder from the invoice subject. The Dokument/URL
            // element must carry its file URI.
            var pdf = Path.Combine(Path.GetTempPath(), rechnung.Betreff.Value + ".pdf");

            var xml = Mahnwesen.ErstelleInkassoAkt(rechnung, pdf).ToXML().Root;

            Assert.Equal("Akt", xml.Name.LocalName);
            Assert.Equal("Herr", xml.Element("Geschlecht").Value);
            Assert.Equal("Huber", xml.Element("Nachname").Value);
            Assert.Equal("4020", xml.Element("PLZ").Value);
            Assert.Equal(rechnung.Betreff.Value, xml.Element("Rechnungsnummer").Value);
            Assert.Equal(240m, decimal.Parse(xml.Element("Forderung").Value));
            Assert.Equal(new Uri(pdf).AbsoluteUri, xml.Element("Dokument").Element("URL").Value);
            Assert.Equal("orders@collection-agency.example", Settings.Instance.InkassoEmpfaenger);

            // Once the EMail element is removed, FromXML reads the missing element as an empty
            // string.
            xml.Element("EMail").Remove();
            var gelesen = Landania.InkassoAkt.FromXML(xml);
            Assert.Equal("Huber", gelesen.Nachname);
            Assert.Equal(string.Empty, gelesen.EMail);
        }

        [Fact]
        public void HeuteFaelligeErinnerungen()
        {
            // The helper saves each reminder and also adds it to the cached collection, so
            // GetAktuelleDatensatzInformationen sees it without a refresh.
            Db.DatensatzInformation Erinnerung(string text, bool zeigen, int tage)
            {
                var eintrag = new Db.DatensatzInformation { Comment = text, ShowErinnerung = zeigen, ShowErinnerungDate = DateTime.Today.AddDays(tage), CreateTime = DateTime.Now };
                DatensatzInformation.UpdateInsertDelete(eintrag);
                StaticTables.DatensatzInformationen.Collection.Add(eintrag);
                return eintrag;
            }
            var heute = Erinnerung("Zahlung prüfen", true, 0);
            var gestern = Erinnerung("Rückruf", true, -1);
            var morgen = Erinnerung("Angebot nachfassen", true, 1);
            var ohne = Erinnerung("nur Notiz", false, -1);

            // A reminder counts as due only with ShowErinnerung set and a date of today or
            // earlier. Tomorrow's entry is left out, and so is the past-dated entry whose flag is
            // off.
            var faellig = DatensatzInformationen.GetAktuelleDatensatzInformationen().ToList();

            Assert.Contains(heute, faellig);
            Assert.Contains(gestern, faellig);
            Assert.DoesNotContain(morgen, faellig);
            Assert.DoesNotContain(ohne, faellig);
        }
    }
}
