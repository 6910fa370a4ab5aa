/*
 * Builds the main database from an SQL schema embedded in the assembly, or moves an existing one
 * forward one version at a time up to DbUpdateInfo.CurrentDbVersion. Erstellen reads the schema,
 * Anweisungen cuts it into single statements and Ausfuehren runs them in one transaction.
 * Aktualisieren instead uses Klasse to find classes by name for each version and asks each for its
 * statements through reflection before handing them to Ausfuehren. The reached version lives in
 * Settings.Instance.DbVersion; both public methods write it, and Aktualisieren reads it as its
 * starting point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaVan.DBUpdate.UpdateTables;
using WelleNex.DbModel.DAL;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;

namespace WelleNex.DbModel.DBUpdate
{
    /// <summary>
    /// Legt eine neue Datenbank aus dem Schema an oder bringt eine vorhandene mit den Schritten aus
    /// <see cref="DbUpdateInfo"/> auf <see cref="DbUpdateInfo.CurrentDbVersion"/> (aufgerufen beim Start von StartInitModel).
    /// </summary>
    public static class DbAktualisierung
    {
        private const string SchemaResource = "WelleNex._Resources.Datenbank.Schema.sql";

        /// <summary>
        /// Legt die Datenbankdatei an (sofern nötig), führt das Schema aus und vermerkt die aktuelle Version.
        /// </summary>
        public static bool Erstellen()
        {
            var pfad = Paths.DatenbankMain.AbsoluterPfadIntern;
            try
            {
                // The folder is made first because both the new file and the later connection need
                // it; CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(pfad));
                if (!File.Exists(pfad))
                {
                    DateiAnlegen(pfad);
                }

                string schema;
                // If the resource name is not found, GetManifestResourceStream returns null and
                // the StreamReader constructor throws, which the catch below turns into false.
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(SchemaResource))
                using (var reader = new StreamReader(stream))
                {
                    schema = reader.ReadToEnd();
                }
                Ausfuehren(Anweisungen(schema));
            }
            catch (Exception ex)
            {
                // Any failure, including a rolled-back schema run, is logged and reported as false
                // without recording a version.
                Logger.Error("Neue Datenbank konnte nicht angelegt werden: " + ex.Message);
                return false;
            }

            // Only after the schema ran without error is the settings cache reloaded and the
            // current version stored, so a new database starts with no update steps pending.
            StaticTables.Settings.Refresh(RefreshArt.Erzwingen);
            Settings.Instance.DbVersion = DbUpdateInfo.CurrentDbVersion.ToString();
            Logger.Information("Neue Datenbank angelegt: " + pfad);
            return true;
        }

        /// <summary>
        /// Führt die Schritte von der gespeicherten Version bis zur aktuellen aus; nach jedem Schritt wird die
        /// erreichte Version gespeichert. Vor einem Schritt, dessen Anweisungen nicht vorhanden sind, wird angehalten.
        /// </summary>
        public static bool Aktualisieren()
        {
            int version;
            // An empty or unreadable stored version leaves version at 0, so every step from 0 up
            // to CurrentDbVersion is run.
            int.TryParse(Settings.Instance.DbVersion, out version);

            while (version < DbUpdateInfo.CurrentDbVersion)
            {
                // Updates is indexed by the version being left; each entry pairs a key with its
                // UpdateType, and Klasse resolves the class supplying its statements.
                var schritt = DbUpdateInfo.Updates[version].Select(x => new { x.Key, x.Value, Klasse = Klasse(x.Key, x.Value, version) }).ToList();
                var fehlend = schritt.Where(x => x.Klasse == null).Select(x => x.Key).ToList();
                // If any class of this step is missing, no part of the step runs and the stored
                // version stays as it is.
                if (fehlend.Any())
                {
                    Logger.Error(string.Format("Datenbank-Update von Version {0} nicht möglich: die Anweisungen {1} fehlen. Die Datenbank bleibt auf Version {0}.",
                        version, string.Join(", ", fehlend)));
                    return false;
                }

                try
                {
                    var anweisungen = new List<KeyValuePair<string, bool>>();
                    foreach (var teil in schritt)
                    {
                        // Each class needs a static getSQLStatement(string); it receives the
                        // database path and returns either one statement or a List<string>.
                        var sql = teil.Klasse.GetMethod("getSQLStatement", new[] { typeof(string) })
                            .Invoke(null, new object[] { Paths.DatenbankMain.AbsoluterPfadIntern });
                        var liste = sql as List<string> ?? new List<string> { (string)sql };
                        // Only parts marked SQLStatementWithException flag their statements true,
                        // so Ausfuehren logs and skips their failures instead of aborting the
                        // step.
                        anweisungen.AddRange(liste.Select(x => new KeyValuePair<string, bool>(x, teil.Value == DbUpdateInfo.UpdateType.SQLStatementWithException)));
                    }
                    // All statements of one step share one transaction, so a step is applied
                    // completely or not at all.
                    Ausfuehren(anweisungen);
                }
                catch (Exception ex)
                {
                    // Invoke wraps exceptions thrown inside getSQLStatement in a
                    // TargetInvocationException, so the inner message is logged when there is one.
                    Logger.Error(string.Format("Datenbank-Update von Version {0} fehlgeschlagen: {1}", version, (ex.InnerException ?? ex).Message));
                    return false;
                }

                version++;
                // Stored after each finished step. Example: stored 3, current 5, and the step from
                // 4 fails; version 4 is kept, and the next run retries only that step.
                Settings.Instance.DbVersion = version.ToString();
                Logger.Information("Datenbank auf Version " + version + " gebracht.");
            }
            return true;
        }

        private static Type Klasse(string schluessel, DbUpdateInfo.UpdateType art, int version)
        {
            // For key "X" in version 5, SQLStatement and SQLStatementWithException look for
            // SelsaVan.DBUpdate.SQLStatementXV5, and any other type looks for
            // SelsaVan.DBUpdate.SQLStatementListXV5. Assembly.GetType returns null when no such
            // type exists.
            var name = art == DbUpdateInfo.UpdateType.SQLStatement || art == DbUpdateInfo.UpdateType.SQLStatementWithException
                ? "SQLStatement" + schluessel
                : "SQLStatementList" + schluessel;
            return Assembly.GetExecutingAssembly().GetType("SelsaVan.DBUpdate." + name + "V" + version);
        }

        private static IEnumerable<KeyValuePair<string, bool>> Anweisungen(string skript)
        {
            var anweisung = new List<string>();
            // Lines starting with "--" after blanks are dropped; the other lines are gathered
            // until one ends with ";", then joined, trimmed and stripped of trailing semicolons.
            // Example: "CREATE TABLE A (" and " B INT);" yield "CREATE TABLE A (\n B INT)". Text
            // after the last semicolon is never returned. The iterator is lazy, so splitting
            // happens inside Ausfuehren's transaction, and every statement is flagged false.
            foreach (var zeile in skript.Split('\n').Select(x => x.TrimEnd('\r')))
            {
                if (zeile.TrimStart().StartsWith("--")) continue;
                anweisung.Add(zeile);
                if (zeile.TrimEnd().EndsWith(";"))
                {
                    var text = string.Join("\n", anweisung).Trim().TrimEnd(';');
                    anweisung.Clear();
                    if (text.Length > 0) yield return new KeyValuePair<string, bool>(text, false);
                }
            }
        }

        /// <param name="anweisungen">Anweisung und ob ihr Fehlschlagen hingenommen wird; alle oder keine.</param>
        private static void Ausfuehren(IEnumerable<KeyValuePair<string, bool>> anweisungen)
        {
            // Each batch opens its own connection to the main database, and finally always closes
            // it.
            var zugriff = new OleDbDataAccess(DalBase.DatabaseConnectionString(Paths.DatenbankMain.AbsoluterPfadIntern));
            zugriff.OpenConnection();
            try
            {
                zugriff.BeginTrans();
                foreach (var anweisung in anweisungen)
                {
                    try
                    {
                        zugriff.ExecuteTransactionNonQuery(anweisung.Key);
                    }
                    catch (Exception ex)
                    {
                        // An untolerated failure leaves the loop, and the outer catch rolls back
                        // everything run so far.
                        if (!anweisung.Value) throw;
                        Logger.Warning("Update-Anweisung übersprungen: " + ex.Message);
                    }
                }
                zugriff.CommitTrans();
            }
            catch
            {
                // Undoes every statement of the batch before the exception reaches the caller.
                zugriff.Rollback();
                throw;
            }
            finally
            {
                zugriff.CloseConnection();
            }
        }

        /// <summary>
        /// Neue Access-Datei über die Access-Engine (ADOX); wo es sie nicht gibt (der OleDb-Ersatz über SQLite),
        /// genügt eine leere Datei.
        /// </summary>
        private static void DateiAnlegen(string pfad)
        {
            // GetTypeFromProgID returns null when no ADOX.Catalog COM class is registered, which
            // selects the empty-file branch.
            var katalog = Type.GetTypeFromProgID("ADOX.Catalog");
            if (katalog != null)
            {
                // Late-bound COM call; Create builds the file from the same connection string that
                // later opens it.
                dynamic adox = Activator.CreateInstance(katalog);
                adox.Create(DalBase.DatabaseConnectionString(pfad));
                return;
            }
            File.WriteAllBytes(pfad, new byte[0]);
        }
    }
}
