using System;
using System.Linq;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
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

            Kassenbuchung.UpdateInsert(buchung, true);
            KassenbuchungPosition.UpdateInsert(new Db.KassenbuchungPosition { IdKassenbuchung = buchung.ID, Name = "Kaffee", Menge = 4, Preis = 3m, Mwst = 20m });
            KassenbuchungMwst.UpdateInsert(new Db.KassenbuchungMwst(buchung.ID, 20m, 2m, 10m, 12m));
            KassenbuchungZahlung.UpdateInsert(new Db.KassenbuchungZahlung(buchung.ID, RegKasseZahlArt.Bar.ToString(), 12m, 20m));

            var gespeichert = Kassenbuchung.GetOneOrAll(buchung.ID).Single();
            Assert.Equal(RegKasseStatus.Geschlossen, gespeichert.BuchungStatus);
            Assert.Equal(gespeichert.Hash, Kassenaufgaben.GetHashFromProps(gespeichert));
            var position = KassenbuchungPosition.GetOneOrAll().Single(x => x.IdKassenbuchung == buchung.ID);
            Assert.Equal(position.Hash, Kassenaufgaben.GetHashFromProps(position));
            Assert.Equal(2m, KassenbuchungMwst.GetOneOrAll().Single(x => x.IdKassenbuchung == buchung.ID).Betrag);
            Assert.Equal(20m, KassenbuchungZahlung.GetOneOrAll().Single(x => x.IdKassenbuchung == buchung.ID).Erhalten);
            Assert.Contains(StaticTables.Kassenbuchungen.Collection, x => x.ID == buchung.ID);

            gespeichert.SummeBrutto = 1m;
            Assert.NotEqual(gespeichert.Hash, Kassenaufgaben.GetHashFromProps(gespeichert));
        }
    }
}
