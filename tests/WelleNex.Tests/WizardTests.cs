using System;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.Apps.PaymentReminders;
using WelleNex.Common;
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
            // Points the static paths back at the shared database, which other tests may have
            // moved.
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
            // -1 stands for the proportional discount named in the summary: 10 % is taken from the
            // base of each rate.
            rechnung.RabattMwStProzent = -1;
            rechnung.ZuschlagNetto = 25;
            rechnung.ZuschlagName = "Zuschlag";
            rechnung.ZuschlagMwStProzent = 20;
            rechnung.VersandkostenNetto = 10;
            rechnung.VersandkostenMwStProzent = 20;
            rechnung.VersandkostenName = "Versandkosten";
            // Totals must be calculated before saving, because the stored SummeBrutto is read back
            // and compared.
            rechnung.CalculateSummen();
            Speichern(rechnung);
            return rechnung;
        }

        /// <summary>
        /// Eine neue Rechnung speichern wie die Rechnungsliste mit DAL.DokumentRechnung.UpdateInsertDelete (das eine
        /// MessageBox nennt): Nummer weiterzählen, Kopf, Positionen, Texte, in den Zwischenspeicher.
        /// </summary>
        private static void Speichern(Db.DokumentRechnung rechnung)
        {
            // The constructor with true has already taken the current number as Betreff. Counting
            // up afterwards gives the next invoice the next number, e.g. "0100" becomes "0101".
            var nummer = new Hochzaehlen(Settings.Instance.NummerRechnung);
            nummer.Increment();
            Settings.Instance.NummerRechnung = nummer.SourceString;
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            foreach (Db.DokumentRechnungPosition position in rechnung.Positionen)
            {
                // The positions get the header's ID only after the header insert has produced it,
                // so the header is saved first.
                position.SetIdDokumentRechnungFromBackground(rechnung.ID);
                DokumentRechnungPosition.UpdateInsertDelete(position);
            }
            rechnung.SaveDokumentText();
            // The invoice is added to the cache by hand. Provision.Rechnung resolves to this same
            // instance (see Assert.Same).
            StaticTables.Rechnungen.Collection.Add(rechnung);
        }

        /// <summary>
        /// Die Schritte von WiederholungViewModel.Save und BodyWizardViewModel.SpeichereWiederholung.
        /// </summary>
        private static void Wiederholen(Db.DokumentRechnung rechnung, Db.DokumentRechnungWiederholung wiederholung)
        {
            wiederholung.ID_DokumentRechnung = rechnung.ID;
            rechnung.WiederholungStatus = true;
            // Wiederholung holds the next due date and starts at DatumVon. The start code moves it
            // on after each created invoice.
            rechnung.Wiederholung = wiederholung.DatumVon;
            DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            DokumentRechnungWiederholung.UpdateInsertDelete(wiederholung);
            // Forced, so the start code and GetOne see the new repetition.
            StaticTables.DokumentRechnungWiederholung.Refresh(RefreshArt.Erzwingen);
        }

        [Fact]
        public void RechnungMitRabattZuschlagVersandUndZweiSteuersaetzenBekommtIhreNummer()
        {
            Settings.Instance.BetreffRechnung = "RE-";
            Settings.Instance.NummerRechnung = "0100";

            var rechnung = NeueRechnung();

            // netto: 20 %: 200 - 20 + 25 + 10 = 215; 10 %: 50 - 5 = 45
            Assert.Equal(260m, rechnung.SummeNetto);
            // VAT: 215 × 20 % = 43 and 45 × 10 % = 4.50, so gross is 307.50.
            Assert.Equal(260m + 43m + 4.5m, rechnung.SummeBrutto);
            var geladen = DokumentRechnung.GetOne(rechnung.ID);
            Assert.Equal("RE-0100", geladen.Betreff.Value);
            Assert.Equal("2026-07-01", geladen.Leistungszeitraum);
            Assert.Equal("Z01", geladen.ReferenzText);
            Assert.Equal(307.5m, geladen.SummeBrutto);
            Assert.Equal(new[] { 10m, 20m }, geladen.Positionen.Select(p => p.MwStProzent).OrderBy(x => x));
            // After saving, the counter stands at "0101", with its leading zero kept.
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
            // The page edits a clone, so adding a payment leaves the invoice in the list
            // unchanged.
            var kopie = (Db.DokumentRechnung)rechnung.Clone();
            kopie.Payments.Add(new Db.Payment { Betrag = 100, Bemerkungen = "Bar" });
            Assert.Empty(rechnung.Payments);

            rechnung.Payments = new ObservableCollection<Db.Payment>(kopie.Payments);
            rechnung.Status = 3;
            rechnung.CalculateSummen();
            // 307.50 gross minus the 100 paid leaves 207.50 open.
            Assert.Equal(207.5m, rechnung.OffeneBetrag);

            var zahlung = rechnung.Payments.Single();
            zahlung.ID_DokumentRechnung = rechnung.ID;
            // The payment is stored with the invoice's ID. The forced refresh lets the reloaded
            // invoice see it.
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
            Wiederholen(rechnung, new Db.DokumentRechnungWiederholung
            {
                Zeit = Db.Frequenz.Monate.ToString(), DatumVon = new DateTime(2026, 8, 1), Abstand = 3, BisGesamt = 0, Max = 4
            });

            var geladen = DokumentRechnung.GetOne(rechnung.ID);
            Assert.True(geladen.WiederholungStatus);
            Assert.Equal(Db.Frequenz.Monate, geladen.RechnungWiederholung.Frequenz);
            Assert.Equal(4, geladen.RechnungWiederholung.Max);
            // The first date is 1 Aug; three months later the next one is 1 Nov.
            Assert.Equal(new DateTime(2026, 11, 1), geladen.NextWiederholungDatum);
        }

        /// <summary>
        /// Beim Start (App.RechnungenWiederholen: StartInitModel.RechnungenWiederholen speichert dort über die Rechnungsliste,
        /// hier mit deren Schritten): eine monatliche Wiederholung, seit drei Tagen fällig, ergibt genau eine Rechnung mit der
        /// nächsten Nummer; die Quelle rückt einen Monat weiter, ein zweiter Start am selben Tag erstellt keine.
        /// </summary>
        [Fact]
        public void FaelligeMonatlicheWiederholungErstelltEineRechnung()
        {
            // A fresh database, so invoices and repetitions left by other tests create no extra
            // due invoices.
            Testumgebung.NeueOrdner();
            Assert.True(StartInitModel.Instance.DatenbankBereitstellen());
            Settings.Instance.BetreffRechnung = "RE-";
            Settings.Instance.NummerRechnung = "0200";
            var quelle = NeueRechnung();
            quelle.Vortext = "Wartung";
            quelle.SaveDokumentText();
            var beginn = DateTime.Today.AddDays(-3);
            Wiederholen(quelle, new Db.DokumentRechnungWiederholung { Zeit = "Monate", DatumVon = beginn, Abstand = 1, BisGesamt = 0, Max = 12 });

            // The save step is passed in. Speichern numbers and stores the copy the same way as a
            // new invoice.
            var neu = StartInitModel.Instance.RechnungenWiederholen(Speichern).Single();

            var geladen = DokumentRechnung.GetOne(neu.ID);
            Assert.Equal("RE-0201", geladen.Betreff.Value);
            // The copy is dated on its due date, not on today.
            Assert.Equal(beginn, geladen.Datum);
            Assert.Equal(new[] { "Beratung", "Buch" }, geladen.Positionen.Select(p => p.Artikelname).OrderBy(x => x));
            Assert.Equal(307.5m, geladen.SummeBrutto);
            Assert.Equal(307.5m, geladen.OffeneBetrag);
            Assert.Equal("Wartung", geladen.Vortext);
            // The copy is not a repetition itself; otherwise it would repeat on its own.
            Assert.False(geladen.WiederholungStatus);
            Assert.Equal(beginn.AddMonths(1), DokumentRechnung.GetOne(quelle.ID).Wiederholung);
            Assert.Equal(1, DokumentRechnungWiederholung.Get().Single().TotWiederholung);
            // The source now falls due one month after beginn, so a second run on the same day
            // creates nothing, and the source's text stays.
            Assert.Empty(StartInitModel.Instance.RechnungenWiederholen(Speichern));
            Assert.Equal("Wartung", DokumentRechnung.GetOne(quelle.ID).Vortext);
        }

        /// <summary>
        /// Alle 10 Tage seit 25 Tagen: versäumte Termine werden nachgeholt, aber nur bis zur Anzahl (Max 2) bzw. bis zum
        /// Enddatum; eine Wiederholung über ihrer Anzahl erstellt keine mehr.
        /// </summary>
        [Fact]
        public void WiederholungEndetMitIhrerAnzahlUndIhremEnddatum()
        {
            Testumgebung.NeueOrdner();
            Assert.True(StartInitModel.Instance.DatenbankBereitstellen());
            var beginn = DateTime.Today.AddDays(-25);
            Wiederholen(NeueRechnung(), new Db.DokumentRechnungWiederholung { Zeit = "Tage", DatumVon = beginn, Abstand = 10, BisGesamt = 0, Max = 2 });
            // Due dates are 25, 15 and 5 days ago; Max 2 stops after the first two.
            Assert.Equal(new DateTime?[] { beginn, beginn.AddDays(10) }, StartInitModel.Instance.RechnungenWiederholen(Speichern).Select(x => x.Datum));

            // With BisGesamt 1 the end date counts. DatumBis is five days after the start, so only
            // the start date comes before it.
            Wiederholen(NeueRechnung(), new Db.DokumentRechnungWiederholung { Zeit = "Tage", DatumVon = beginn, Abstand = 10, BisGesamt = 1, DatumBis = beginn.AddDays(5) });
            Assert.Equal(new DateTime?[] { beginn }, StartInitModel.Instance.RechnungenWiederholen(Speichern).Select(x => x.Datum));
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
            // 5 % of the net 260 is 13.
            Assert.Equal(13m, geladen.Provisionsbetrag);
            Assert.Equal(5m, geladen.Prozent);
            Assert.Same(rechnung, geladen.Rechnung);

            var leer = new Db.DokumentRechnung(true) { KundeName = "Leer" };
            Speichern(leer);
            var ohneBetrag = new Db.Provision { ID_DokumentRechnung = leer.ID, ID_Employee = mitarbeiter.ID };
            ohneBetrag.CalculatedProvisionsBetrag = 10;
            // An invoice without positions has a net of 0. A fixed amount of 10 then gives 0 %,
            // not a division by zero.
            Assert.Equal(0m, ohneBetrag.Prozent);
        }

        [Fact]
        public void MahnungRechnetVerzugszinsenMitDemSatzDesMahnschritts()
        {
            // The reminder date lies 73 days in the past.
            var rechnung = new Db.DokumentRechnung { Betreff = new Db.NumberString("RE-7"), MahnStatus = 0, NextMahnDatum = DateTime.Now.AddDays(-73) };
            rechnung.Positionen.Add(new Db.DokumentRechnungPosition { Menge = 1, EinzelpreisNetto = 1000, MwStProzent = 0 });
            rechnung.CalculateSummen();
            var schritt = new Mahnschritt { Level = 1, Verzugszinsen = 4, Frist = 14 };

            var mahnung = MahnschrittRechner.ConvertRechnungToMahnung(rechnung, schritt);

            // Interest runs from NextMahnDatum to now on 1000 at the step's 4 %. For a 365-day
            // year that is 8.00, and the bound of 7 leaves room for the exact day count.
            Assert.Equal(MahnschrittRechner.BerechneVerzugszinsen(rechnung.NextMahnDatum.Value, DateTime.Now, 1000, 4), mahnung.Verzugszinsen);
            Assert.True(mahnung.Verzugszinsen > 7m);
        }
    }
}
