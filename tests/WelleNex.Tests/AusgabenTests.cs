/*
 * Exercises saving incoming invoices through Ausgabenbuchung.Speichern, then checks the results in
 * the cash book, on deletion, in a report export and in the turnover statistics. Every test builds
 * its invoice with the Rechnung helper, whose two positions give 150 net and 175 gross, so these
 * totals recur across the tests. Speichern returns null on success and a message string on
 * refusal, and a refused invoice keeps ID 0. A payment whose Konto is a cash book's
 * NameUndKassePrefix is booked into that cash book. Reports and statistics only see the saved
 * invoices once the static collections are refreshed.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using combit.ListLabel21.DataProviders;
using WelleNex.Apps.Ausgaben;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.ListLabel;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Ausgaben (Eingangsrechnungen): Speichern über Ausgabenbuchung.Speichern, wie die AusgabeDataView es aufruft (den
    /// Rechnungssteller liefert dort RechnungsstellerConverter, eine WPF-Klasse), Druck und Umsatzstatistik.
    /// </summary>
    public class AusgabenTests
    {
        /// <summary>
        /// The constructor prepares the database with Testumgebung.Datenbank. xUnit creates a new
        /// instance for every test, so this runs before each one.
        /// </summary>
        public AusgabenTests()
        {
            Testumgebung.Datenbank();
        }

        [Fact]
        public void BarzahlungZweierSteuersaetzeWirdEinmalInsKassenbuchGebucht()
        {
            // The cash book is created and persisted first so that kasse.ID exists. Its
            // NameUndKassePrefix then serves as the payment's Konto, which routes the payment into
            // this cash book.
            var kasse = new Db.KassenbuchKasse { Name = "Ausgabenkasse" };
            StaticTables.KassenbuchKasse.Collection.Add(kasse);
            kasse.CHECK();
            KassenbuchKasse.UpdateInsertDelete(kasse);
            // The full 175 is paid in cash, so both tax rates are fully covered. This is the case
            // Speichern accepts; the refusal test below shows that a partial payment of 100 is
            // rejected.
            var rechnung = Rechnung("AUS-BAR", new DateTime(2004, 2, 2), 175m, kasse.NameUndKassePrefix);
            var zahlung = rechnung.EingangsrechnungenZahlungen[0];

            Assert.Null(Ausgabenbuchung.Speichern(rechnung, "Büro Huber"));

            // The totals come from the positions: 100 + 50 = 150 net. Adding 20 % of 100 and 10 %
            // of 50 gives 175 gross. Menge 2 on the second position does not multiply its Netto.
            Assert.Equal(150m, rechnung.BetragNetto);
            Assert.Equal(175m, rechnung.BetragBrutto);
            Assert.True(rechnung.Bezahlt);
            // The helper hands in an empty Buchungsnummer, and Speichern fills it in.
            Assert.False(string.IsNullOrEmpty(rechnung.Buchungsnummer.Value));
            Assert.True(zahlung.ID_KassenbuchEintrag > 0);
            // The link to the cash book entry is written to the stored payment row as well, not
            // only to the object in memory.
            Assert.Equal(zahlung.ID_KassenbuchEintrag, EingangsrechnungZahlung.GetOne(zahlung.ID).ID_KassenbuchEintrag);
            // The cash payment is split into one entry per tax rate: 100 + 20 % = 120 and 50 + 10
            // % = 55, which add up to the 175 paid. Umsatzsteuer holds the rate, 20 and 10, not
            // the tax amount.
            var eintraege = KassenbuchEintrag.Get().Where(x => x.ID_KassenbuchKasse == kasse.ID).OrderBy(x => x.ID).ToList();
            Assert.Equal(new[] { 120m, 55m }, eintraege.Select(x => x.Ausgaben));
            Assert.Equal(new[] { 20m, 10m }, eintraege.Select(x => x.Umsatzsteuer));
            // The payment points at the entry with the lower ID, which is the 120 one.
            Assert.Equal(zahlung.ID_KassenbuchEintrag, eintraege[0].ID);
            // The entry text starts with the Rechnungssteller passed to Speichern, followed by a
            // colon and the booking text.
            Assert.Contains("Büro Huber: " + Strings.KASSENBUCH_AUSGABEN_BUCHUNGS_TEXT, eintraege[0].Buchungstext);

            // erneut gespeichert (bearbeitet): keine zweite Kassenbuchung, die Positionen bleiben
            Assert.Null(Ausgabenbuchung.Speichern(rechnung, "Büro Huber"));
            // Both counts are filtered by this cash book and this invoice ID, so rows left by
            // other tests don't affect them.
            Assert.Equal(2, KassenbuchEintrag.Get().Count(x => x.ID_KassenbuchKasse == kasse.ID));
            Assert.Equal(2, EingangsrechnungPosition.Get().Count(x => x.ID_Eingangsrechnung == rechnung.ID));
        }

        [Fact]
        public void GeloeschteAusgabeLaesstKeinePositionenZurueck()
        {
            // Delete must remove the invoice together with its dependent positions and payments.
            // All three are checked by the saved ID.
            var rechnung = Rechnung("AUS-DEL", new DateTime(2004, 6, 6), 175m, "Bank");
            Assert.Null(Ausgabenbuchung.Speichern(rechnung, "Büro Huber"));
            // The ID is kept before deletion because the checks below look up rows by it.
            var id = rechnung.ID;

            Eingangsrechnung.Delete(rechnung);

            Assert.Null(Eingangsrechnung.GetOne(id));
            Assert.DoesNotContain(EingangsrechnungPosition.Get(), x => x.ID_Eingangsrechnung == id);
            Assert.DoesNotContain(EingangsrechnungZahlung.Get(), x => x.ID_Eingangsrechnung == id);
        }

        [Fact]
        public void OhneRechnungsstellerOderMitTeilzahlungBeiZweiSteuersaetzenInsKassenbuchWirdNichtGespeichert()
        {
            // This invoice has no Rechnungssteller (an empty string) and no payment. Speichern
            // answers with the message asking for Rechnungssteller and date and stores nothing, so
            // ID stays 0.
            var ohneSteller = Rechnung("AUS-OHNE", new DateTime(2004, 3, 3), 0m, null);
            Assert.Equal(Strings.BITTE_GEBEN_SIE_DEN_RECHNUNGSSTELLER_UND_DAS_DATUM_DER_RECHNUNG_AN, Ausgabenbuchung.Speichern(ohneSteller, ""));
            Assert.Equal(0, ohneSteller.ID);

            var kasse = new Db.KassenbuchKasse { Name = "Teilkasse" };
            StaticTables.KassenbuchKasse.Collection.Add(kasse);
            kasse.CHECK();
            KassenbuchKasse.UpdateInsertDelete(kasse);
            // Here 100 of 175 is paid into a cash book across two tax rates. Speichern refuses
            // with the MwSt message and writes neither the invoice nor any cash book entry.
            var teilweise = Rechnung("AUS-TEIL", new DateTime(2004, 3, 3), 100m, kasse.NameUndKassePrefix);
            Assert.Equal(Strings.KASSENBUCH_BUCHUNG_KONNTE_NICHT_DURCHGEFUEHRT_WERDEN_AUFGRUND_MWST, Ausgabenbuchung.Speichern(teilweise, "Büro Huber"));
            Assert.Equal(0, teilweise.ID);
            Assert.DoesNotContain(KassenbuchEintrag.Get(), x => x.ID_KassenbuchKasse == kasse.ID);
        }

        [Fact]
        public void AusgabendruckNurOffeneZeigtDieOffenenMitPositionen()
        {
            // DR-OFFEN has no payment and stays open. DR-BEZAHLT is paid in full, so the open-only
            // selection must leave it out.
            Assert.Null(Ausgabenbuchung.Speichern(Rechnung("DR-OFFEN", new DateTime(2005, 5, 5), 0m, null), "Druckerei"));
            Assert.Null(Ausgabenbuchung.Speichern(Rechnung("DR-BEZAHLT", new DateTime(2005, 5, 6), 175m, "Bank"), "Druckerei"));
            // Refresh reloads the static collection so that Auswahl sees the two invoices just
            // saved.
            StaticTables.Eingangsrechnungen.Refresh();
            // The helper's flags and date range drive both the selection and the report variables.
            // The export below shows NurOffene=True.
            var helfer = new ListLabelHelfer.AusgabenLlHelfer(true, true, false, DateTime.Today, DateTime.Today);
            var daten = helfer.Auswahl(StaticTables.Eingangsrechnungen.Collection);
            // ListLabelAuftrag runs the callback to set the variables and the data source. The
            // exported file holds Name=Value lines, which the assertions read as plain text.
            var auftrag = new ListLabelAuftrag(Paths.ReportsAusgaben.AbsoluterPfad, PrintViewPrintType.Eingangsrechnungen,
                lila =>
                {
                    lila.SetzeMeineFirmaVariablen();
                    lila.SetzeAusgabenVariablen(helfer);
                    lila.DataSource = new ObjectDataProvider(daten);
                }, "Ausgaben", string.Empty);
            var pdf = Path.Combine(Paths.TempOrdner.AbsoluterPfad, auftrag.Dateiname + ".pdf");

            Assert.Null(auftrag.ExportierePdf(pdf, false));

            var text = File.ReadAllText(pdf);
            Assert.Contains("NurOffene=True", text);
            Assert.Contains("Rechnungsnummer=DR-OFFEN", text);
            // Beschreibung=Bücher shows that the open invoice is printed together with its
            // positions.
            Assert.Contains("Beschreibung=Bücher", text);
            Assert.DoesNotContain("DR-BEZAHLT", text);
        }

        [Fact]
        public void StatistikZeigtDieGespeicherteAusgabeUndIhreZahlung()
        {
            // The distributor is stored and the cached list is force-refreshed, so the statistics
            // can resolve ID_Distributor to its name.
            var lieferant = new Db.Distributor { Name = "Statistik Lieferant" };
            DalBase.UpdateInsertDelete("Distributor", lieferant);
            StaticTables.Distributors.Refresh(RefreshArt.Erzwingen);
            var rechnung = Rechnung("ST-1", DateTime.Today, 100m, "Bank");
            rechnung.ID_Distributor = lieferant.ID;
            // Rueckblick is captured before saving, and the final check compares differences. Rows
            // already in the database therefore don't matter.
            var vorher = new UstatTurnover(PrintViewPrintType.Turnover).Rueckblick;

            Assert.Null(Ausgabenbuchung.Speichern(rechnung, lieferant.Name));

            // The document statistics for today list the invoice with the helper's totals and its
            // one payment of 100.
            var ausgabe = Assert.Single(new UstatDocument(DateTime.Today, DateTime.Today, PrintViewPrintType.DokumenteAusgaben, false, true).Ausgaben,
                x => x.Rechnungsnummer == "ST-1");
            Assert.Equal("Statistik Lieferant", ausgabe.Rechnungssteller);
            Assert.Equal(150m, ausgabe.SummeNetto);
            Assert.Equal(175m, ausgabe.SummeBrutto);
            Assert.Equal(100m, Assert.Single(ausgabe.Zahlungen).Betrag);
            // Outgoing payments filtered by this distributor contain exactly the one payment.
            var zahlung = Assert.Single(UstatPaymentOutgoing.CreatePaymentOutgoing(DateTime.Today, DateTime.Today, null, lieferant, null, PrintViewPrintType.ZahlungenAusgaenge));
            Assert.Equal(100m, zahlung.Betrag);
            var rueckblick = new UstatTurnover(PrintViewPrintType.Turnover).Rueckblick;
            // The turnover overview grows by the net 150 of the invoice in the Eingangsrechnungen
            // row and by the 100 payment in the Ausgaben row, both in Monat1.
            foreach (var (zeile, betrag) in new[] { ("Eingangsrechnungen", 150m), ("Ausgaben", 100m) })
                Assert.Equal(betrag, rueckblick.Single(x => x.Bezeichnung == zeile).Monat1 - vorher.Single(x => x.Bezeichnung == zeile).Monat1);
        }

        /// <summary>
        /// Eine neue Ausgabe wie die AusgabeDataView sie anlegt: zwei Positionen (100 zu 20 %, 50 zu 10 %), eine Zahlung.
        /// </summary>
        private static Db.Eingangsrechnung Rechnung(string nummer, DateTime datum, decimal zahlbetrag, string konto)
        {
            // The invoice needs a stored Rechnungsart. The first existing one is reused, and a new
            // one is created and stored only when the table is empty, so its ID is set.
            var art = StaticTables.EingangsrechnungsRechnungsarten.Collection.FirstOrDefault();
            if (art == null)
            {
                art = new Db.EingangsrechnungRechnungsart { Name = "Wareneinkauf" };
                StaticTables.EingangsrechnungsRechnungsarten.Collection.Add(art);
                EingangsrechnungRechnungsart.UpdateInsertDelete(art);
            }
            // Buchungsnummer starts empty for Speichern to fill. A zahlbetrag of 0 gives no
            // payment at all; otherwise there is one payment of that amount on the invoice date to
            // konto, which may be a cash book prefix, "Bank" or null.
            return new Db.Eingangsrechnung
            {
                Buchungsnummer = new Db.NumberString(string.Empty),
                Rechnungsnummer = nummer,
                DatumRechnung = datum,
                ID_EingangsrechnungRechnungsart = art.ID,
                EingangsrechnungenPositionen = new ObservableCollection<Db.EingangsrechnungPosition>
                {
                    new Db.EingangsrechnungPosition { Beschreibung = "Papier", Menge = 1, Netto = 100m, MwSt = 20m },
                    new Db.EingangsrechnungPosition { Beschreibung = "Bücher", Menge = 2, Netto = 50m, MwSt = 10m }
                },
                EingangsrechnungenSkonto = new ObservableCollection<Db.EingangsrechnungSkonto>(),
                EingangsrechnungenZahlungen = new ObservableCollection<Db.EingangsrechnungZahlung>(zahlbetrag == 0 ? new Db.EingangsrechnungZahlung[0] :
                    new[] { new Db.EingangsrechnungZahlung { Datum = datum, Betrag = zahlbetrag, Konto = konto } })
            };
        }
    }
}
