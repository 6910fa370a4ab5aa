/*
 * These tests cover startup and infrastructure. They check that database provisioning and the
 * licence check behave correctly in fresh folders, and that backup rotation keeps the newest
 * copies. They also check the update query against a local HttpListener, the order of lines in the
 * log file, click counting, salted password hashes, and the counter behind background workers.
 * Tests that touch files call Testumgebung.NeueOrdner first, so the Paths entries point into new
 * folders.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using WelleNex.Backup;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.Einstellungen;
using WelleNex.ExceptionHandler;
using WelleNex.FileUtility;
using Xunit;

namespace WelleNex.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartAufNeuemRechnerLegtDieDatenbankAnUndEndetOhneLizenz()
        {
            // The main database path must lie under the folder that NeueOrdner returns.
            var ordner = Testumgebung.NeueOrdner();
            var start = StartInitModel.Instance;

            Assert.True(start.DatenbankBereitstellen());
            // Provisioning succeeds, but the licence check fails. The credential is then expired,
            // is not a demo, has the cash register off, and the failure is written to the log.
            Assert.False(start.LizenzPruefen());

            Assert.StartsWith(ordner, Paths.DatenbankMain.AbsoluterPfadIntern);
            Assert.True(CredentialManager.Credential.IsExpired);
            Assert.False(CredentialManager.Credential.IsDemo);
            Assert.False(CredentialManager.Credential.Registrierkasse.Aktiv);
            Assert.Contains("Keine gültige Lizenz", File.ReadAllText(Paths.LogDatei.AbsoluterPfadIntern));
        }

        [Fact]
        public void DatensicherungBehaeltDieDreiNeuesten()
        {
            Testumgebung.NeueOrdner();
            StartInitModel.Instance.DatenbankBereitstellen();
            var ordner = Paths.DatenbankOrdner.AbsoluterPfadIntern;
            // Four dated backup copies are faked next to the main database before the backup runs.
            foreach (var tag in new[] { "2020.01.01", "2020.01.02", "2020.01.03", "2020.01.04" })
            {
                File.WriteAllText(Path.Combine(ordner, tag + ".accdb"), tag);
            }

            AutoBackup.DoBackup();

            var sicherungen = Directory.GetFiles(ordner, "*.accdb").Select(Path.GetFileName).OrderBy(x => x).ToList();
            // Sorted by name, the folder keeps the two newest old copies and today's new copy, so
            // the 2020.01.01 and 2020.01.02 files are gone. The main WelleNex.accdb stays as well.
            Assert.Equal(new[] { "2020.01.03.accdb", "2020.01.04.accdb", DateTime.Now.ToString("yyyy.MM.dd") + ".accdb", "WelleNex.accdb" }, sicherungen);
            // Today's copy must have the same byte length as the main database.
            Assert.Equal(new FileInfo(Paths.DatenbankMain.AbsoluterPfadIntern).Length,
                new FileInfo(Path.Combine(ordner, DateTime.Now.ToString("yyyy.MM.dd") + ".accdb")).Length);
        }

        [Fact]
        public void UpdatePruefungFragtDenUpdateServer()
        {
            // Random.Next excludes its upper bound, so the port lies between 20000 and 39999.
            var port = new Random().Next(20000, 40000);
            var adresse = "http://127.0.0.1:" + port + "/update.asp";
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            try
            {
                // A "Ja|version|url" reply makes the check return true, and the request query must
                // start with "ver=".
                Assert.True(MitAntwort(server, "Ja|2.1.0|https://download.example/WelleNexUpdate.exe", adresse, out var anfrage));
                Assert.StartsWith("ver=", anfrage);
                // A plain "Nein" reply makes the check return false.
                Assert.False(MitAntwort(server, "Nein", adresse, out anfrage));
            }
            finally
            {
                // Stopping the listener in finally frees the port even when an assertion fails.
                server.Stop();
            }
        }

        /// <summary>
        /// The server task answers exactly one request and returns that request's query without the
        /// leading '?'. The task's Result is read only after CheckAusfuehren returns, so both
        /// values come from the same exchange.
        /// </summary>
        private static bool MitAntwort(HttpListener server, string antwort, string adresse, out string anfrage)
        {
            var beantwortet = Task.Run(() =>
            {
                var kontext = server.GetContext();
                var inhalt = Encoding.UTF8.GetBytes(antwort);
                kontext.Response.OutputStream.Write(inhalt, 0, inhalt.Length);
                kontext.Response.Close();
                return kontext.Request.Url.Query.TrimStart('?');
            });
            var ergebnis = CheckAufUpdate.CheckAusfuehren(adresse);
            anfrage = beantwortet.Result;
            return ergebnis;
        }

        [Fact]
        public void ProtokollSchreibtNeuesteZeileZuerstUndStatistikZaehltKlicks()
        {
            Testumgebung.NeueOrdner();

            Logger.Information("erste Meldung");
            Logger.Warning("zweite Meldung");
            Logger.Statistik("Speichern_ButtonSave");
            Logger.Statistik("Speichern_ButtonSave");

            var zeilen = File.ReadAllLines(Paths.LogDatei.AbsoluterPfadIntern);
            Assert.Contains("WARNING", zeilen[0]);
            Assert.EndsWith("zweite Meldung", zeilen[0]);
            Assert.EndsWith("erste Meldung", zeilen[1]);
            // The two Statistik calls for the same key leave a count of 2 in the
            // ButtonClickStatistics section of the stats INI file.
            Assert.Equal("2", new IniReader(Paths.StatsDatei.AbsoluterPfadIntern).GetSetting("ButtonClickStatistics", "Speichern_ButtonSave"));
        }

        [Fact]
        public void PasswortWirdGesalzenGespeichertUndBeimAnmeldenGeprueft()
        {
            var hash = HashHandling.ErstelleHash("Geheim!1", null, HashHandling.HashAlgorithmus.Sha256);

            // Hashing the same password twice gives different strings, so each hash carries its
            // own salt.
            Assert.NotEqual(hash, HashHandling.ErstelleHash("Geheim!1", null, HashHandling.HashAlgorithmus.Sha256));
            Assert.True(HashHandling.Verifiziere("Geheim!1", hash, HashHandling.HashAlgorithmus.Sha256));
            // Verification is case-sensitive, fails when a different algorithm is named, and fails
            // for an empty stored hash.
            Assert.False(HashHandling.Verifiziere("geheim!1", hash, HashHandling.HashAlgorithmus.Sha256));
            Assert.False(HashHandling.Verifiziere("Geheim!1", hash, HashHandling.HashAlgorithmus.Sha1));
            Assert.False(HashHandling.Verifiziere("Geheim!1", string.Empty, HashHandling.HashAlgorithmus.Sha256));
            // Split on '$', part 1 holds the salt and part 2 the digest. The digest must not equal
            // a single SHA-256 over the salt followed by the password.
            var teile = hash.Split('$');
            Assert.NotEqual(Convert.ToHexStringLower(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(teile[1] + "Geheim!1"))), teile[2]);
        }

        [Fact]
        public void BeendenWartetBisDerLetzteHintergrundvorgangEndet()
        {
            var meldungen = new System.Collections.Generic.List<bool>();
            // The subscriber records IsAnyWorkerActive on each notification.
            BackgroundWorkerHandler.Subscribe(() => meldungen.Add(BackgroundWorkerHandler.IsAnyWorkerActive));

            BackgroundWorkerHandler.Activate();
            BackgroundWorkerHandler.Activate();
            BackgroundWorkerHandler.End();
            // Two Activate calls and one End call still leave one worker counted, so the state
            // stays active.
            Assert.True(BackgroundWorkerHandler.IsAnyWorkerActive);
            BackgroundWorkerHandler.End();

            Assert.False(BackgroundWorkerHandler.IsAnyWorkerActive);
            // Each of the four calls notified the subscriber. The state reads false only after the
            // second End.
            Assert.Equal(new[] { true, true, true, false }, meldungen);
        }
    }
}
