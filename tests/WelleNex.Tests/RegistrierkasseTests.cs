/*
 * Tests cash register bookings. Each row type (booking, position, VAT, payment, credit note) is
 * saved through its DAL UpdateInsert, and the stored Hash must equal
 * Kassenaufgaben.GetHashFromProps over the row read back. BezahlterBeleg builds a new register
 * from KasseViewModel with one day and a paid receipt for 4 coffees at 3 gross (20 %).
 * GutschriftZu books a credit note over one coffee of that receipt. RegKasseRechner.Analyse
 * reports are checked against the receipt minus its credit notes. Each test opens a new database,
 * and the first receipt number is 00001.
 */
using System;
using System.Linq;
using WelleNex.Apps.Kasse;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.Model.Apps.Kasse;
using WelleNex.Model.Common;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class RegistrierkasseTests
    {
        [Fact]
        public void KassenbuchungMitPositionMwstUndZahlungWirdMitHashGespeichert()
        {
            Testumgebung.Datenbank();
            var buchung = new Db.Kassenbuchung { BuchungTyp = RegKasseTyp.Beleg, BuchungStatus = RegKasseStatus.Erstellt, SummeBrutto = 12m, SummeNetto = 10m };

            // Saved with status Erstellt; the read-back check expects Geschlossen, so this save
            // changes the status.
            Kassenbuchung.UpdateInsert(buchung, true);
            KassenbuchungPosition.UpdateInsert(new Db.KassenbuchungPosition { IdKassenbuchung = buchung.ID, Name = "Kaffee", Menge = 4, Preis = 3m, Mwst = 20m });
            KassenbuchungMwst.UpdateInsert(new Db.KassenbuchungMwst(buchung.ID, 20m, 2m, 10m, 12m));
            KassenbuchungZahlung.UpdateInsert(new Db.KassenbuchungZahlung(buchung.ID, RegKasseZahlArt.Bar.ToString(), 12m, 20m));

            var gespeichert = Kassenbuchung.GetOneOrAll(buchung.ID).Single();
            Assert.Equal(RegKasseStatus.Geschlossen, gespeichert.BuchungStatus);
            Assert.Equal(gespeichert.Hash, Kassenaufgaben.GetHashFromProps(gespeichert));
            var position = KassenbuchungPosition.GetOneOrAll().Single(x => x.IdKassenbuchung == buchung.ID);
            Assert.Equal(position.Hash, Kassenaufgaben.GetHashFromProps(position));
            // The VAT row carries 2 tax on 10 net and 12 gross.
            Assert.Equal(2m, KassenbuchungMwst.GetOneOrAll().Single(x => x.IdKassenbuchung == buchung.ID).Betrag);
            var mwst = new Db.KassenbuchungMwst(buchung.ID, 20m, 44.5m / 6m, 44.5m / 1.2m, 44.5m); // 7,41666… wird 7,416667
            KassenbuchungMwst.UpdateInsert(mwst);
            // The hash of the in-memory row must equal the hash of the row read back, which holds
            // only if the hash uses the stored, rounded amount.
            Assert.Equal(mwst.Hash, Kassenaufgaben.GetHashFromProps(KassenbuchungMwst.GetOneOrAll(mwst.ID).Single()));
            // Erhalten is the amount handed over, 20 against 12 due.
            Assert.Equal(20m, KassenbuchungZahlung.GetOneOrAll().Single(x => x.IdKassenbuchung == buchung.ID).Erhalten);
            // Saving also puts the booking into the cached Kassenbuchungen collection.
            Assert.Contains(StaticTables.Kassenbuchungen.Collection, x => x.ID == buchung.ID);

            gespeichert.SummeBrutto = 1m;
            // Changing SummeBrutto breaks the match, so the hash covers that field.
            Assert.NotEqual(gespeichert.Hash, Kassenaufgaben.GetHashFromProps(gespeichert));
        }

        [Fact]
        public void BelegBarUndMitKarteBezahltHashAusDenGelesenenZeilen()
        {
            Testumgebung.Datenbank();
            // KarteNutz is reset in finally, so a failure cannot leave the setting on for other
            // tests that share Settings.Instance.
            Settings.Instance.KarteNutz = true;
            Db.Kassenbuchung beleg;
            try { beleg = BezahlterBeleg(); }
            finally { Settings.Instance.KarteNutz = false; }

            var gelesen = Kassenbuchung.GetOneOrAll(beleg.ID).Single();
            Assert.Equal(RegKasseStatus.Bezahlt, gelesen.BuchungStatus);
            Assert.Equal("00001", gelesen.Buchungnummer);
            Assert.Equal(gelesen.Hash, Kassenaufgaben.GetHashFromProps(gelesen));
            var position = KassenbuchungPosition.GetOneOrAll().Single(x => x.IdKassenbuchung == beleg.ID);
            // 4 × 3 gross gives a position total of 12.
            Assert.Equal(12m, position.Summe);
            Assert.Equal(position.Hash, Kassenaufgaben.GetHashFromProps(position));
            var zahlungen = KassenbuchungZahlung.GetOneOrAll().Where(x => x.IdKassenbuchung == beleg.ID).OrderBy(x => x.ID).ToList();
            // Payments in insert order: 5 cash, then 7 card, which sum to 12.
            Assert.Equal(new[] { "Bar", "EcKarte" }, zahlungen.Select(x => x.Art));
            Assert.Equal(12m, zahlungen.Sum(x => x.Einnahme));
            Assert.All(zahlungen, x => Assert.Equal(x.Hash, Kassenaufgaben.GetHashFromProps(x)));
        }

        [Fact]
        public void GutschriftWirdWieDieBelegeNummeriert()
        {
            Testumgebung.Datenbank();
            var beleg = BezahlterBeleg();
            var gutschrift = GutschriftZu(beleg, 1m);

            var gelesen = Kassenbuchung.GetOneOrAll(gutschrift.ID).Single();
            // Credit notes are counted apart from receipts: the first one is also 00001.
            Assert.Equal("00001", gelesen.Buchungnummer);
            Assert.Equal(RegKasseStatus.WartetAufGutschrift, gelesen.BuchungStatus);
            Assert.Equal("00002", GutschriftZu(beleg, 1m).Buchungnummer);
            // The receipt counter answers 00002 after the receipt's 00001, so the two credit notes
            // did not advance it.
            Assert.Equal("00002", RegKasseInstance.NaechstenummerHochzaehlen(beleg.IdKassenkassa, false));
        }

        [Fact]
        public void WarengruppenberichtDesTagesZiehtDieGutschriftAb()
        {
            Testumgebung.Datenbank();
            var beleg = BezahlterBeleg();
            GutschriftZu(beleg, 1m);

            // 4 sold minus 1 credited leaves 3 in the Getränke group: 9 gross and 7.5 net (9 /
            // 1.2).
            var zeile = RegKasseRechner.Analyse(RegKasseAnalyse.Artikelgruppen, beleg.IdKassenkassa, tagId: beleg.IdKassentag).Single();
            Assert.Equal("Getränke", zeile.Artikelgruppe);
            Assert.Equal(3m, zeile.Menge);
            Assert.Equal(9m, zeile.BrtNetMwst.Single().BruttoBetrag);
            Assert.Equal(7.5m, zeile.BrtNetMwst.Single().NettoBetrag);
        }

        [Fact]
        public void ZahlungsartenberichtZaehltGutschriftMitRabattNachIhremBetrag()
        {
            Testumgebung.Datenbank();
            var beleg = BezahlterBeleg();
            GutschriftZu(beleg, 1m);
            // A 10 % discount on one coffee gives 3 − 0.30 = 2.70.
            GutschriftZu(beleg, 1m, 10m);

            var zeile = RegKasseRechner.Analyse(RegKasseAnalyse.Zahlungsarten, beleg.IdKassenkassa, tagId: beleg.IdKassentag)
                .Single(x => x.Zahlungsart == RegKasseZahlArt.Gutschrift.ToString());
            // The credit-note payment line counts each note after discount: 3 + 2.70 = 5.70.
            Assert.Equal(5.7m, zeile.BrtNetMwst.Single().BruttoBetrag);
        }

        /// <summary>
        /// Neue Kassa aus den Kasse-Einstellungen mit einem Kassentag; darauf wie die Kasse ein Beleg über
        /// 4 Kaffee zu 3 € (20 %), bar mit 5 € angezahlt und der Rest (7 €) mit Karte am Terminal bezahlt.
        /// </summary>
        private static Db.Kassenbuchung BezahlterBeleg()
        {
            // NeuCommand fills AktuelleKassenkassa from the register settings. It is saved so the
            // day and the bookings can refer to its ID.
            KasseViewModel.Instance.NeuCommand.Execute(null);
            var kassa = KasseViewModel.Instance.AktuelleKassenkassa;
            Kassenkassa.UpdateInsert(kassa);
            var tag = new Db.Kassentag(kassa.ID);
            Kassentag.UpdateInsert(tag);

            StaticTables.Kassenbuchungen.Refresh(); // wie beim Öffnen der Kasse geladen
            StaticTables.KassenbuchungPositionen.Refresh();
            var beleg = new Db.Kassenbuchung { IdKassenkassa = kassa.ID, IdKassentag = tag.ID, BuchungTyp = RegKasseTyp.Beleg, BuchungStatus = RegKasseStatus.Erstellt };
            // Saved first with status Erstellt to get the ID that the payments below refer to.
            Kassenbuchung.UpdateInsert(beleg, true);
            var position = new Db.KassenbuchungPosition { Name = "Kaffee", Gruppe = "Getränke", Position = 1, Menge = 4, OriginalEp = 3m, OriginalMwst = 20m, OriginalIstBrutto = true };
            // AktualisiereWerte derives Summe from quantity and the gross unit price: 4 × 3 = 12.
            position.AktualisiereWerte(false, false);
            var kaffee = new KassenbuchungPositionExtended(position);
            beleg.SummeBrutto = 12m;
            beleg.SummeNetto = 10m;

            KassenbuchungZahlung.UpdateInsert(new Db.KassenbuchungZahlung(beleg.ID, RegKasseZahlArt.Bar.ToString(), 5m, 5m));
            var terminal = new RegKasseKartenSchnittstelle { TransaktionsStatus = RegKasseKartenSchnittstelle.AktStatus.Keiner };
            // An empty return and status Erfolg mean the terminal accepted the 7 paid by card.
            Assert.Equal(string.Empty, terminal.BkEps42Zahlung(7m));
            Assert.Equal(RegKasseKartenSchnittstelle.AktStatus.Erfolg, terminal.TransaktionsStatus);
            KassenbuchungZahlung.UpdateInsert(new Db.KassenbuchungZahlung(beleg.ID, RegKasseZahlArt.EcKarte.ToString(), 7m, 7m));

            beleg.BuchungStatus = RegKasseStatus.Bezahlt;
            // The number is given only once the receipt is paid; false selects the receipt
            // counter, while GutschriftZu passes true.
            beleg.Buchungnummer = RegKasseInstance.NaechstenummerHochzaehlen(kassa.ID, false);
            // Saved again with status Bezahlt, which the reading test finds unchanged.
            Kassenbuchung.UpdateInsert(beleg, true);
            kaffee.UpdateInsert(beleg.ID);
            // 12 gross at 20 % splits into 10 net and 2 tax.
            KassenbuchungMwst.UpdateInsert(new Db.KassenbuchungMwst(beleg.ID, 20m, 2m, 10m, 12m));
            return beleg;
        }

        /// <summary>
        /// Gutschrift über eine Menge Kaffee des Belegs (mit dem Rabatt des Belegs in Prozent), gebucht wie RegKasseGutschrift sie bucht.
        /// </summary>
        private static Db.Kassenbuchung GutschriftZu(Db.Kassenbuchung beleg, decimal menge, decimal rabattProzent = 0m)
        {
            StaticTables.KassenbuchungGutschrift.Refresh(); // wie beim Öffnen des Journals geladen
            // The clone leaves the receipt's own position unchanged while quantity and totals are
            // set for the credit note.
            var position = (Db.KassenbuchungPosition)beleg.BuchungPositionen.Single().Clone();
            position.Menge = menge;
            position.AktualisiereWerte(false, false);
            // The discount is a percent of the credited gross: 3 × 10 % = 0.30.
            var rabatt = position.Summe * rabattProzent / 100m;
            var gutschrift = new Db.Kassenbuchung
            {
                IdKassenkassa = beleg.IdKassenkassa, IdKassentag = beleg.IdKassentag, BuchungTyp = RegKasseTyp.Gutschrift, BuchungStatus = RegKasseStatus.Erstellt,
                BuchungZahlart = RegKasseZahlArt.Gutschrift, SummeBrutto = position.Summe - rabatt, SummeNetto = (position.Summe - rabatt) / 1.2m, Rabatt = rabatt
            };
            // true selects the credit-note counter.
            gutschrift.Buchungnummer = RegKasseInstance.NaechstenummerHochzaehlen(gutschrift.IdKassenkassa, true);
            Kassenbuchung.UpdateInsert(gutschrift, true);
            // The VAT row comes from the discounted totals at the fixed 20 %: 2.70 gross gives
            // 2.25 net and 0.45 tax.
            KassenbuchungMwst.UpdateInsert(new Db.KassenbuchungMwst(gutschrift.ID, 20m, gutschrift.SummeBrutto - gutschrift.SummeNetto, gutschrift.SummeNetto, gutschrift.SummeBrutto));
            // Links the credit note to the credited position.
            KassenbuchungGutschrift.UpdateInsert(new Db.KassenbuchungGutschrift(gutschrift.ID, position));
            return gutschrift;
        }
    }
}
