/*
 * Checks how the database is provided and accessed. StartInitModel.DatenbankBereitstellen either
 * creates a new database or upgrades an older one step by step to version 36, and it refuses when
 * a step has no statements. Further tests round-trip typed values through the DAL, check the
 * message of a failing query, and check the change checksum together with its version lock when
 * the network is in use. Settings.Instance is shared state, so a test that changes DbVersion or
 * NetworkInUse restores them afterwards.
 */
using System;
using System.IO;
using System.Linq;
using SelsaVan.DBUpdate.UpdateTables;
using WelleNex.Common;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;
using Xunit;
using Db = WelleNex.DbModel.TableDescription;

namespace WelleNex.Tests
{
    public class DatenbankTests
    {
        [Fact]
        public void StartLegtNeueDatenbankMitAktuellerVersionAn()
        {
            // NeueOrdner starts from empty folders, so no database file exists yet and
            // Bereitstellen must create one.
            Testumgebung.NeueOrdner();
            Assert.False(Paths.DatenbankMain.Existiert());

            Assert.True(StartInitModel.Instance.DatenbankBereitstellen());

            Assert.True(Paths.DatenbankMain.Existiert());
            Assert.Equal("36", Settings.Instance.DbVersion);
            // Both tables exist after creation. The count on the new, empty table returns 0.
            Assert.Equal(0, DalBase.SQL_get_int("SELECT COUNT(*) FROM RegKassenbuchungGutschrift"));
            Assert.NotNull(DalBase.SQL_get_scalar("SELECT COUNT(*) FROM DokumentText"));
        }

        [Fact]
        public void DatenbankDerVersion26WirdAufDenAktuellenStandGebracht()
        {
            Testumgebung.NeueOrdner();
            // An old database is built by hand: first the folder, then an empty file at the main
            // database path, then the version 26 schema script run into it through OleDb.
            Directory.CreateDirectory(Paths.DatenbankOrdner.AbsoluterPfadIntern);
            File.WriteAllBytes(Paths.DatenbankMain.AbsoluterPfadIntern, new byte[0]);
            SkriptAusfuehren(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Daten", "SchemaV26.sql")));
            // Bereitstellen reads DbVersion as its starting step, so the value must match the
            // script that was run.
            Settings.Instance.DbVersion = "26";

            Assert.True(StartInitModel.Instance.DatenbankBereitstellen());

            Assert.Equal("36", Settings.Instance.DbVersion);
            // Spalten der Schritte 26 bis 34 tragen jetzt die Werte der Tabellenklassen
            var mitarbeiter = new Db.Employee { Nachname = "Neu" };
            // Inserting through the table classes only succeeds if the upgrade added every column
            // they write.
            Employee.UpdateInsertDelete(mitarbeiter);
            var position = new Db.KassenbuchungPosition { Name = "Kaffee", OriginalEp = 2.5m, Datum = DateTime.Now };
            DalBase.SicherheitsUpdateInsert("RegKassenbuchungPosition", position, true);
            Assert.Equal("Neu", Employee.GetOne(mitarbeiter.ID).Nachname);
            Assert.True(position.ID > 0);
        }

        [Fact]
        public void UpdateHaeltVorEinemSchrittDessenAnweisungenFehlen()
        {
            Testumgebung.NeueOrdner();
            // A current database is created first. Lowering DbVersion to 12 then makes
            // Bereitstellen start at a step without statements, so it returns false and leaves the
            // version at 12.
            StartInitModel.Instance.DatenbankBereitstellen();
            Settings.Instance.DbVersion = "12"; // der Umstieg vom alten Layout (Schritt 12) ist nicht im Quelltext

            Assert.False(StartInitModel.Instance.DatenbankBereitstellen());
            Assert.Equal("12", Settings.Instance.DbVersion);
        }

        [Fact]
        public void WerteKommenMitIhremTypZurueck()
        {
            Testumgebung.Datenbank();
            // Each property covers a type the DAL must convert: TimeSpan, a DateTime with seconds
            // on a leap day, bool and int. The rows below add a null date, a null foreign key and
            // a decimal with six decimal places.
            var mitarbeiter = new Db.Employee
            {
                Nachname = "Typen",
                MoSollstunden = TimeSpan.FromHours(8.5),
                DatumGeburt = new DateTime(1980, 2, 29, 13, 45, 10),
                IstAusgetreten = true,
                Urlaubstage = 30
            };
            Employee.UpdateInsertDelete(mitarbeiter);
            var notiz = new Db.Notiz { Titel = "ohne Datum", Datum = null };
            Notiz.UpdateInsertDelete(notiz);
            var text = new Db.DokumentText { Vortext = "Hallo", ID_DokumentAngebot = 7 };
            DalBase.UpdateInsertDelete("DokumentText", text);
            var preis = new Db.ProductPrice { Preis = 1234.567891m };
            ProductPrice.UpdateInsertDelete(preis);

            var geladen = Employee.GetOne(mitarbeiter.ID);
            Assert.Equal(TimeSpan.FromHours(8.5), geladen.MoSollstunden);
            Assert.Equal(new DateTime(1980, 2, 29, 13, 45, 10), geladen.DatumGeburt);
            Assert.Null(Notiz.GetOne(notiz.ID).Datum);
            Assert.True(geladen.IstAusgetreten);
            Assert.Equal(30, geladen.Urlaubstage);
            var textGeladen = DalBase.SQL_select<Db.DokumentText>("SELECT * FROM DokumentText WHERE ID = " + text.ID).Single();
            Assert.Equal(7, textGeladen.ID_DokumentAngebot);
            Assert.Null(textGeladen.ID_DokumentRechnung);
            Assert.Equal(1234.567891m, ProductPrice.GetOne(preis.ID).Preis);
        }

        [Fact]
        public void FehlerhafteAbfrageMeldetNachDenWiederholungenDenEigentlichenFehler()
        {
            Testumgebung.Datenbank();

            // The query still fails after the retries. The exception that comes out names the
            // missing table rather than a generic retry message.
            var fehler = Assert.ThrowsAny<Exception>(() => DalBase.SQL_select_DataTable("SELECT * FROM GibtEsNicht"));

            Assert.Contains("GibtEsNicht", fehler.Message);
        }

        [Fact]
        public void SpeichernVermerktDieAenderungFuerAndereArbeitsplaetzeUndSperrtAlteProgrammversion()
        {
            Testumgebung.Datenbank();
            // Checksum is the change marker that other workstations compare, and any insert must
            // change it.
            var vorher = Notiz.Checksum();

            Notiz.UpdateInsertDelete(new Db.Notiz { Titel = "Netzwerk" });

            Assert.NotEqual(vorher, Notiz.Checksum());

            // A stored version above the program's own (37 against 36), with the network in use,
            // makes the next save throw. The finally block restores both settings for later tests.
            Settings.Instance.DbVersion = "37";
            Settings.Instance.NetworkInUse = "1";
            try
            {
                var fehler = Assert.Throws<Exception>(() => Notiz.UpdateInsertDelete(new Db.Notiz { Titel = "zu alt" }));
                Assert.Contains("Programmversion", fehler.Message);
            }
            finally
            {
                Settings.Instance.NetworkInUse = "0";
                Settings.Instance.DbVersion = "36";
            }
        }

        /// <summary>
        /// Runs a SQL script as single statements in one transaction. The text is split at a
        /// semicolon followed by a newline, lines starting with -- are dropped, empty pieces are
        /// skipped and a trailing semicolon on the last statement is removed. For example, "CREATE
        /// TABLE A (X INT);\r\n-- n\r\nINSERT INTO A VALUES (1);" yields two statements. An
        /// exception from any statement propagates before CommitTrans, so nothing is committed.
        /// </summary>
        private static void SkriptAusfuehren(string skript)
        {
            var zugriff = new OleDbDataAccess(DalBase.DatabaseConnectionString(Paths.DatenbankMain.AbsoluterPfadIntern));
            zugriff.OpenConnection();
            zugriff.BeginTrans();
            foreach (var anweisung in skript.Split(new[] { ";\n", ";\r\n" }, StringSplitOptions.None)
                .Select(x => string.Join("\n", x.Split('\n').Where(z => !z.TrimStart().StartsWith("--"))).Trim())
                .Where(x => x.Length > 0))
            {
                zugriff.ExecuteTransactionNonQuery(anweisung.TrimEnd(';'));
            }
            zugriff.CommitTrans();
            zugriff.CloseConnection();
        }
    }
}
