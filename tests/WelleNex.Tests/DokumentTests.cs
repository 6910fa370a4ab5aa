/*
 * Tests two kinds of document behaviour. The first is the date placeholder in a Rechnung's
 * ExtraText. The second is an Angebot saved step by step, with its number taken from the
 * Nummernkreis in Settings. Constructing an Angebot with true forms its Betreff from
 * BetreffAngebot followed by NummerAngebot. The number setting is counted up before saving, so the
 * next Angebot gets the following number.
 */
using System;
using System.Linq;
using WelleNex.DbModel.DAL;
using WelleNex.Dokumente;
using WelleNex.Einstellungen;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    /// <summary>
    /// Ein Angebot mit Positionen und Texten speichern und seine Nummer aus dem Nummernkreis bekommen.
    /// DAL.DokumentAngebot.UpdateInsertDelete nennt in seinem Rumpf eine MessageBox (WPF, läuft hier nicht);
    /// der Test geht seine Schritte: Betreff aus dem Nummernkreis, Kopf, Positionen, Texte, Nummer weiterzählen.
    /// </summary>
    public class DokumentTests
    {
        [Fact]
        public void DatumsplatzhalterImTextWirdErsetztEinUnvollstaendigerBleibtStehen()
        {
            Testumgebung.Datenbank();
            // Setting ExtraText replaces ###DATUM+14### with today plus 14 days in short date
            // form. ###DATUM+7 lacks the closing ### and stays as plain text.
            var rechnung = new Db.DokumentRechnung { ExtraText = "Zahlbar bis ###DATUM+14###, Skonto bis ###DATUM+7" };

            Assert.Equal("Zahlbar bis " + DateTime.Now.AddDays(14).ToShortDateString() + ", Skonto bis ###DATUM+7", rechnung.ExtraText);
        }

        [Fact]
        public void AngebotMitPositionenBekommtDieNummerAusDemNummernkreis()
        {
            Testumgebung.Datenbank();
            Settings.Instance.BetreffAngebot = "AN-";
            Settings.Instance.NummerAngebot = "0041";

            var angebot = new Db.DokumentAngebot(true) { KundeName = "Huber" };
            angebot.Vortext = "Wir bieten an:";
            Assert.Equal("AN-0041", angebot.Betreff.Value);

            // Hochzaehlen keeps the leading zeros, so 0041 becomes 0042, as the last assertion
            // shows.
            var nummer = new Hochzaehlen(Settings.Instance.NummerAngebot);
            nummer.Increment();
            Settings.Instance.NummerAngebot = nummer.SourceString;
            var id = DalBase.UpdateInsertDelete("DokumentAngebot", angebot);
            var position = new Db.DokumentAngebotPosition { Artikelname = "Beratung", Menge = 3 };
            // The position is tied to the ID returned by the header save. SaveDokumentText then
            // stores the Vortext separately.
            position.SetDokumentAngebotWithoutPropertyChanging(id);
            DokumentAngebotPosition.UpdateInsertDelete(position);
            angebot.SaveDokumentText();

            var geladen = DokumentAngebot.GetOne(id);
            Assert.Equal("AN-0041", geladen.Betreff.Value);
            Assert.Equal("Wir bieten an:", geladen.Vortext);
            Assert.Equal("Beratung", geladen.Positionen.Single().Artikelname);
            Assert.Equal("AN-0042", new Db.DokumentAngebot(true).Betreff.Value);
        }
    }
}
