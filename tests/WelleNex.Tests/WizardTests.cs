using System;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.Apps.PaymentReminders;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using WelleNex.Mahnungen;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die Rechnung des Dokumentassistenten. BodyWizardViewModel erstellt die WPF-Vorschau (WizardView), seine Seiten
    /// (Rabatt, Anzahlung, Wiederholung, Provision) brauchen es, und Save wie DAL.DokumentRechnung.UpdateInsertDelete
    /// nennen eine MessageBox: die Tests gehen ihre Schritte mit den Werten, die die Seiten setzen, über das DAL.
    /// Die Lagerbuchung beim Speichern geschieht im Dialog _wiLagerKontrolle (WPF) und läuft hier nicht.
    /// </summary>
    public class WizardTests
    {
        public WizardTests()
        {
            Testumgebung.Datenbank();
        }

        /// <summary>
        /// Eine neue Rechnung wie im Assistenten: Schritt Allgemein, zwei Positionen zu 20 % und 10 %, die Seiten
        /// Rabatt (10 % anteilig), Ab-/Zuschlag (25,00 zu 20 %) und Versandkosten (10,00 zu 20 %); dann die Schritte
        /// des Speicherns (Nummer weiterzählen, Kopf, Positionen, Texte).
        /// </summary>
        private static Db.DokumentRechnung NeueRechnung()
        {
            var rechnung = new Db.DokumentRechnung(true)
            {
                KundeName = "Stadt Wels", Leistungszeitraum = "2026-07-01", ReferenzText = "Z01", Bearbeiter = "Maier"
            };
            rechnung.Positionen.Add(new Db.DokumentRechnungPosition { Artikelname = "Beratung", Menge = 2, EinzelpreisNetto = 100, MwStProzent = 20 });
            rechnung.Positionen.Add(new Db.DokumentRechnungPosition { Artikelname = "Buch", Menge = 1, EinzelpreisNetto = 50, MwStProzent = 10 });
            rechnung.RabattProzent = 10;
            rechnung.RabattMwStProzent = -1;
            rechnung.ZuschlagNetto = 25;
            rechnung.ZuschlagName = "Zuschlag";
            rechnung.ZuschlagMwStProzent = 20;
            rechnung.VersandkostenNetto = 10;
            rechnung.VersandkostenMwStProzent = 20;
            rechnung.VersandkostenName = "Versandkosten";
            rechnung.CalculateSummen();

            var nummer = new Hochzaehlen(Settings.Instance.NummerRechnung);
            nummer.Increment();
            Settings.Instance.NummerRechnung = nummer.SourceString;
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            foreach (Db.DokumentRechnungPosition position in rechnung.Positionen)
            {
                position.SetIdDokumentRechnungFromBackground(rechnung.ID);
                DokumentRechnungPosition.UpdateInsertDelete(position);
            }
            rechnung.SaveDokumentText();
            StaticTables.Rechnungen.Collection.Add(rechnung);
            return rechnung;
        }

        [Fact]
        public void RechnungMitRabattZuschlagVersandUndZweiSteuersaetzenBekommtIhreNummer()
        {
            Settings.Instance.BetreffRechnung = "RE-";
            Settings.Instance.NummerRechnung = "0100";

            var rechnung = NeueRechnung();

            // netto: 20 %: 200 - 20 + 25 + 10 = 215; 10 %: 50 - 5 = 45
            Assert.Equal(260m, rechnung.SummeNetto);
            Assert.Equal(260m + 43m + 4.5m, rechnung.SummeBrutto);
            var geladen = DokumentRechnung.GetOne(rechnung.ID);
            Assert.Equal("RE-0100", geladen.Betreff.Value);
            Assert.Equal("2026-07-01", geladen.Leistungszeitraum);
            Assert.Equal("Z01", geladen.ReferenzText);
            Assert.Equal(307.5m, geladen.SummeBrutto);
            Assert.Equal(new[] { 10m, 20m }, geladen.Positionen.Select(p => p.MwStProzent).OrderBy(x => x));
            Assert.Equal("RE-0101", new Db.DokumentRechnung(true).Betreff.Value);
        }

        /// <summary>
        /// Seite Anzahlung: sie arbeitet auf einer Kopie der Rechnung (Clone), fügt die Zahlung an und übergibt
        /// (SetAnzahlung) Zahlungen und Status "teilweise bezahlt"; die Zahlungen speichert das DAL mit der Rechnung.
        /// </summary>
        [Fact]
        public void AnzahlungMindertDenOffenenBetragUndAendertDieRechnungDerListeNicht()
        {
            var rechnung = NeueRechnung();
            var kopie = (Db.DokumentRechnung)rechnung.Clone();
            kopie.Payments.Add(new Db.Payment { Betrag = 100, Bemerkungen = "Bar" });
            Assert.Empty(rechnung.Payments);

            rechnung.Payments = new ObservableCollection<Db.Payment>(kopie.Payments);
            rechnung.Status = 3;
            rechnung.CalculateSummen();
            Assert.Equal(207.5m, rechnung.OffeneBetrag);

            var zahlung = rechnung.Payments.Single();
            zahlung.ID_DokumentRechnung = rechnung.ID;
            Payment.UpdateInsertDelete(zahlung);
            StaticTables.Payments.Refresh(RefreshArt.Erzwingen);
            var geladen = DokumentRechnung.GetOne(rechnung.ID);
            geladen.CalculateSummen();
            Assert.Equal(100m, geladen.Payments.Single().Betrag);
            Assert.Equal(207.5m, geladen.OffeneBetrag);
        }

        /// <summary>
        /// Seite Wiederholung (WiederholungViewModel.Save, BodyWizardViewModel.SpeichereWiederholung): alle 3 Monate ab
        /// dem 1. 8., insgesamt 4 Rechnungen (BisGesamt 0, Max 4).
        /// </summary>
        [Fact]
        public void RechnungswiederholungWirdGespeichertUndGelesen()
        {
            var rechnung = NeueRechnung();
            var wiederholung = new Db.DokumentRechnungWiederholung
            {
                Zeit = Db.Frequenz.Monate.ToString(), DatumVon = new DateTime(2026, 8, 1), Abstand = 3, BisGesamt = 0, Max = 4,
                ID_DokumentRechnung = rechnung.ID
            };
            rechnung.WiederholungStatus = true;
            rechnung.Wiederholung = wiederholung.DatumVon;
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            DokumentRechnungWiederholung.UpdateInsertDelete(wiederholung);

            StaticTables.DokumentRechnungWiederholung.Refresh(RefreshArt.Erzwingen);
            var geladen = DokumentRechnung.GetOne(rechnung.ID);
            Assert.True(geladen.WiederholungStatus);
            Assert.Equal(Db.Frequenz.Monate, geladen.RechnungWiederholung.Frequenz);
            Assert.Equal(4, geladen.RechnungWiederholung.Max);
            Assert.Equal(new DateTime(2026, 11, 1), geladen.NextWiederholungDatum);
        }

        /// <summary>
        /// Seite Provision (WizardProvisionDokument): Provision eines Mitarbeiters in Prozent vom Nettobetrag; Save speichert sie.
        /// </summary>
        [Fact]
        public void ProvisionAufDieRechnung()
        {
            var rechnung = NeueRechnung();
            var mitarbeiter = new Db.Employee { Vorname = "Eva", Nachname = "Berger" };
            DalBase.UpdateInsertDelete("Employee", mitarbeiter);
            var provision = new Db.Provision { ID_DokumentRechnung = rechnung.ID, ID_Employee = mitarbeiter.ID };

            provision.CalculatedProzent = 5;
            Provision.UpdateInsertDelete(provision);

            var geladen = Provision.GetOne(provision.ID);
            Assert.Equal(13m, geladen.Provisionsbetrag);
            Assert.Equal(5m, geladen.Prozent);
            Assert.Same(rechnung, geladen.Rechnung);
        }

        [Fact]
        public void MahnungRechnetVerzugszinsenMitDemSatzDesMahnschritts()
        {
            var rechnung = new Db.DokumentRechnung { Betreff = new Db.NumberString("RE-7"), MahnStatus = 0, NextMahnDatum = DateTime.Now.AddDays(-73) };
            rechnung.Positionen.Add(new Db.DokumentRechnungPosition { Menge = 1, EinzelpreisNetto = 1000, MwStProzent = 0 });
            rechnung.CalculateSummen();
            var schritt = new Mahnschritt { Level = 1, Verzugszinsen = 4, Frist = 14 };

            var mahnung = MahnschrittRechner.ConvertRechnungToMahnung(rechnung, schritt);

            Assert.Equal(MahnschrittRechner.BerechneVerzugszinsen(rechnung.NextMahnDatum.Value, DateTime.Now, 1000, 4), mahnung.Verzugszinsen);
            Assert.True(mahnung.Verzugszinsen > 7m);
        }
    }
}
