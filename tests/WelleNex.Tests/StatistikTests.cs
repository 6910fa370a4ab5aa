/*
 * Computes the sales statistics classes from invoices and cash postings in the shared test
 * database. The Rechnung helper writes invoice headers straight through DalBase and optionally one
 * 20 % position. Each statistic object is built with a period, customer and print type and is then
 * read through its lists. Assertions pick rows by subject, date or article ID, because the
 * database also holds rows from other tests.
 */
using System;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.ListLabel;
using WelleNex.Dokumente;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Die Umsatzstatistik rechnet mit den Statistikklassen (Ustat*), die ListLabelInstance.AnsichtStatistik dem
    /// Druck als Datenquelle übergibt (AnsichtStatistik selbst nennt eine MessageBox und läuft hier nicht).
    /// Rechnungsstatus: 0 offen, 1 bezahlt, 2 storniert, 3 teilweise bezahlt.
    /// </summary>
    public class StatistikTests
    {
        public StatistikTests()
        {
            // Reattaches the static paths to the shared database before each test.
            Testumgebung.Datenbank();
        }

        [Fact]
        public void OffenePostenSindDieUnbezahltenUndTeilbezahltenRechnungenDesKunden()
        {
            var kunde = new Db.Customer { Firma = "Offen GmbH", Ort = "Passau", Land = "Deutschland" };
            Customer.UpdateInsertDeleteWithoutDependencies(kunde);
            Rechnung(kunde, "OP-offen", 0, 120m, 120m, null);
            Rechnung(kunde, "OP-teilweise", 3, 240m, 40m, null);
            Rechnung(kunde, "OP-bezahlt", 1, 60m, 0m, null);
            Rechnung(kunde, "OP-storniert", 2, 80m, 80m, null);

            // Built for one customer with the open-items print type, so only that customer's
            // invoices are considered.
            var statistik = new UstatPayment(null, null, kunde, null, null, PrintViewPrintType.ZahlungenOffenPosten);

            // Worked: status 0 and 3 count while paid and cancelled do not, even though the
            // cancelled one still has 80 open; the open sum is 120 + 40 = 160.
            Assert.Equal(new[] { "OP-offen", "OP-teilweise" }, statistik.ZahlungenOffen.Select(x => x.Betreff).OrderBy(x => x));
            Assert.Equal(160m, statistik.ZahlungenOffen.Sum(x => x.OffeneBetrag));
            Assert.Equal("Deutschland", statistik.Land);
            Assert.Equal("Passau", statistik.Ort);
        }

        [Fact]
        public void MehrwertsteuerAufteilungZaehltStornierteRechnungenNichtMit()
        {
            var tag = new DateTime(2001, 3, 15);
            Rechnung(null, "UST-gueltig", 0, 120m, 120m, tag, 100m);
            Rechnung(null, "UST-storniert", 2, 60m, 60m, tag, 50m);
            // Forces a reload so the cached invoices include the two rows just written.
            StaticTables.Rechnungen.Refresh(RefreshArt.Erzwingen);

            var statistik = new UstatDocument(tag.AddDays(-1), tag.AddDays(1), PrintViewPrintType.DokumenteAusgangsrechnungen, true);

            // Both invoices of the period are listed, the cancelled one included.
            Assert.Equal(2, statistik.AusgangsRechnungen.Count);
            var steuer = Assert.Single(statistik.MwStVerteilung);
            Assert.Equal(20m, steuer.MwstSatz);
            // Worked: only the valid invoice's net 100 at 20 % enters the split, not 100 + 50.
            Assert.Equal(100m, steuer.NettoBetrag);
        }

        [Fact]
        public void BesteArtikelZaehlenDenKassenverkaufVomLetztenTagDesZeitraums()
        {
            var artikel = new Db.Product { Name = "Tagesartikel", SalesPrice = 3m };
            Product.UpdateInsertDelete(artikel, false, false);
            // A paid receipt, so its positions count as sold.
            var beleg = new Db.Kassenbuchung { BuchungTyp = RegKasseTyp.Beleg, BuchungStatus = RegKasseStatus.Bezahlt };
            Kassenbuchung.UpdateInsert(beleg, true);
            KassenbuchungPosition.UpdateInsert(new Db.KassenbuchungPosition { IdKassenbuchung = beleg.ID, IdProdukt = artikel.ID, Name = "Tagesartikel", Menge = 2, Preis = 3m, Summe = 6m, Mwst = 20m });

            var statistik = new UstatProduct(DateTime.Today.AddDays(-7), DateTime.Today, 0, null, PrintViewPrintType.BesteArtikel);

            // Stueckzahl equals the position's Menge of 2; other articles in the shared data are
            // skipped by matching the ID.
            Assert.Equal(2, statistik.ProdukteBeste.Single(x => x.ID_Product == artikel.ID).Stueckzahl);
        }

        /// <summary>
        /// With no customer the invoice gets ID 0 and name "Bar", and with no date it gets today. A
        /// net of 0 ends after the header, so no position is written. Otherwise the ID returned by
        /// DalBase links one position of quantity 1 at 20 %.
        /// </summary>
        private static void Rechnung(Db.Customer kunde, string betreff, int status, decimal brutto, decimal offen, DateTime? datum, decimal netto = 0)
        {
            var rechnung = new Db.DokumentRechnung
            {
                Betreff = new Db.NumberString(betreff),
                ID_Customer = kunde == null ? 0 : kunde.ID,
                KundeName = kunde == null ? "Bar" : kunde.Firma,
                Datum = datum ?? DateTime.Today,
                Status = status,
                SummeBrutto = brutto,
                OffeneBetrag = offen
            };
            var id = DalBase.UpdateInsertDelete("DokumentRechnung", rechnung);
            if (netto == 0) return;
            var position = new Db.DokumentRechnungPosition { Artikelname = "Leistung", Menge = 1, EinzelpreisNetto = netto, MwStProzent = 20m, ID_DokumentRechnung = id };
            DokumentRechnungPosition.UpdateInsertDelete(position);
        }
    }
}
