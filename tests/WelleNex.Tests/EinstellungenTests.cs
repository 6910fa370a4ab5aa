/*
 * Settings are stored in two places. Workstation values such as the receipt printer go to the
 * user's ini file and are written as soon as they are set. Company values go to the Setting table
 * in the database, which all workstations share. Each test reads the value back directly from its
 * store.
 */
using System.Linq;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;

namespace WelleNex.Tests
{
    public class EinstellungenTests
    {
        [Fact]
        public void ArbeitsplatzEinstellungStehtInDerIniDateiDesBenutzers()
        {
            Testumgebung.NeueOrdner();

            Settings.Instance.BonDrucker = "Kassendrucker 1";
            Settings.Instance.Port = 587;
            Settings.Instance.Ssl = true;

            var ini = new IniReader(Paths.EinstellungenDatei.AbsoluterPfadIntern);
            Assert.Equal("Kassendrucker 1", ini.GetSetting("Drucker", "BonDrucker"));
            Assert.Equal(587, Settings.Instance.Port);
            Assert.True(Settings.Instance.Ssl);
        }

        [Fact]
        public void FirmenEinstellungStehtInDerTabelleSettingFuerAlleArbeitsplaetze()
        {
            Testumgebung.Datenbank();

            Settings.Instance.Firma = "Muster GmbH";

            var zeile = DbModel.DAL.Setting.Get().Single(x => x.Section == "Firma" && x.Key == "Firma");
            Assert.Equal("Muster GmbH", zeile.Val);
            Assert.Equal("Muster GmbH", Settings.Instance.Firma);
        }
    }
}
