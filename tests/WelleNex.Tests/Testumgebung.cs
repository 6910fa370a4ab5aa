using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.FileUtility;
using Xunit;

// Die Tests teilen sich die statischen Pfade, Zwischenspeicher und Einstellungen des Programms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelleNex.Tests
{
    /// <summary>
    /// Stammordner in einem temporären Ordner und eine Datenbank, die der Startcode des Programms anlegt.
    /// </summary>
    internal static class Testumgebung
    {
        /// <summary>
        /// Root of the shared test database, null until the first call to Datenbank.
        /// </summary>
        private static string _gemeinsam;

        /// <summary>
        /// Setzt die Stammordner (Programm, Firma, Benutzer) auf einen neuen, leeren Ordner.
        /// </summary>
        public static string NeueOrdner()
        {
            var ordner = Path.Combine(Path.GetTempPath(), "WelleNexTests", Guid.NewGuid().ToString("N"));
            Paths.SetzeRoots(Path.Combine(ordner, "Programm"), Path.Combine(ordner, "Programm"),
                Path.Combine(ordner, "Firma"), Path.Combine(ordner, "Benutzer"));
            // New roots mean a different database, so cached tables would show stale rows.
            ZwischenspeicherLeeren();
            return ordner;
        }

        /// <summary>
        /// Die gemeinsame Testdatenbank (beim ersten Aufruf vom Startcode neu angelegt).
        /// </summary>
        public static void Datenbank()
        {
            if (_gemeinsam == null)
            {
                _gemeinsam = NeueOrdner();
                Assert.True(StartInitModel.Instance.DatenbankBereitstellen());
                return;
            }
            // The roots are switched back only if a test moved them with NeueOrdner. Otherwise the
            // caches stay.
            if (Paths.FirmendatenRoot != Path.Combine(_gemeinsam, "Firma"))
            {
                Paths.SetzeRoots(Path.Combine(_gemeinsam, "Programm"), Path.Combine(_gemeinsam, "Programm"),
                    Path.Combine(_gemeinsam, "Firma"), Path.Combine(_gemeinsam, "Benutzer"));
                ZwischenspeicherLeeren();
            }
        }

        /// <summary>
        /// Nach einem Wechsel der Datenbank gelten die Zwischenspeicher nicht mehr: alle geladenen neu laden.
        /// </summary>
        private static void ZwischenspeicherLeeren()
        {
            // Only generic-typed private static fields of StaticTables are reset to null. A cache
            // held in a field of another type would survive a database switch.
            foreach (var feld in typeof(StaticTables).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
                .Where(f => f.FieldType.IsGenericType))
            {
                feld.SetValue(null, null);
            }
        }
    }
}
