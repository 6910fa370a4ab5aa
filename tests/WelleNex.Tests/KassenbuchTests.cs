/*
 * Drives CashBookViewModel the way its window does, on the test database. A cash book is created
 * and selected, two entries are booked, one is changed, one is deleted, and then the book itself
 * is deleted. The view model is a singleton whose AktuelleKasse, AktuellerEintrag,
 * AusgewaehlterEintrag and Eintraege are set and read in sequence, so each step depends on the
 * state the one before left.
 */
using System.Linq;
using WelleNex.Apps.CashBook;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Das Kassenbuchfenster (CashBookViewModel): Einträge buchen, ändern und löschen, das Kassenbuch löschen.
    /// </summary>
    public class KassenbuchTests
    {
        [Fact]
        public void EinnahmeBruttoUndAusgabeNettoWerdenNummeriertGeaendertUndGeloescht()
        {
            Testumgebung.Datenbank();
            // wie "Neues Kassenbuch" und "Speichern" in den Einstellungen (EinstellungenNurEine)
            var neu = new Db.KassenbuchKasse { Name = "Testkasse", NaechsteNummer = 1 };
            neu.CHECK();
            KassenbuchKasse.UpdateInsertDelete(neu);
            // The refresh is forced so that the window can pick the new book out of the cached
            // collection.
            StaticTables.KassenbuchKasse.Refresh(RefreshArt.Erzwingen);
            var fenster = CashBookViewModel.Instance;
            fenster.AktuelleKasse = StaticTables.KassenbuchKasse.Collection.Single(x => x.ID == neu.ID);

            fenster.NeuCommand.Execute(null);
            fenster.AktuellerEintrag.Buchungstext = "Barverkauf";
            fenster.AktuellerEintrag.Einnahmen = 120m;
            fenster.AktuellerEintrag.Umsatzsteuer = 20m;
            fenster.Speichern();
            fenster.NeuCommand.Execute(null);
            fenster.AktuellerEintrag.Buchungstext = "Büromaterial";
            // With Netto set, the amount counts as net: 50 plus 10 % tax is stored as 55. The
            // income entry without Netto keeps 120 as entered.
            fenster.AktuellerEintrag.Netto = true;
            fenster.AktuellerEintrag.Ausgaben = 50m;
            fenster.AktuellerEintrag.Umsatzsteuer = 10m;
            fenster.Speichern();

            var gespeichert = KassenbuchEintrag.Get().Where(x => x.ID_KassenbuchKasse == neu.ID).OrderBy(x => x.Nummer).ToList();
            // Numbers follow NaechsteNummer = 1 in booking order.
            Assert.Equal(new[] { 1, 2 }, gespeichert.Select(x => x.Nummer));
            Assert.Equal(new[] { 120m, 0m }, gespeichert.Select(x => x.Einnahmen));
            Assert.Equal(new[] { 0m, 55m }, gespeichert.Select(x => x.Ausgaben));
            Assert.Equal(new[] { 1, 2 }, fenster.Eintraege.Select(x => x.Nummer));

            fenster.AusgewaehlterEintrag = fenster.Eintraege[1];
            fenster.AktuellerEintrag.Netto = true;
            // Editing applies the net conversion again: 60 at 10 % becomes 66, and the entry keeps
            // number 2.
            fenster.AktuellerEintrag.Ausgaben = 60m;
            fenster.Speichern();
            var geaendert = KassenbuchEintrag.GetOne(gespeichert[1].ID);
            Assert.Equal(66m, geaendert.Ausgaben);
            Assert.Equal(2, geaendert.Nummer);
            Assert.Equal(66m, fenster.Eintraege[1].Ausgaben);

            fenster.AusgewaehlterEintrag = fenster.Eintraege[0];
            fenster.EintragLoeschen();
            Assert.Equal(new[] { geaendert.ID }, KassenbuchEintrag.Get().Where(x => x.ID_KassenbuchKasse == neu.ID).Select(x => x.ID));
            // Deleting entry 1 does not renumber, so the remaining entry keeps number 2.
            Assert.Equal(2, fenster.Eintraege.Single().Nummer);

            // das Kassenbuch mit seinem letzten Eintrag löschen
            fenster.KassenbuchLoeschen();
            Assert.Null(KassenbuchKasse.GetOne(neu.ID));
            Assert.DoesNotContain(KassenbuchEintrag.Get(), x => x.ID_KassenbuchKasse == neu.ID);
        }
    }
}
