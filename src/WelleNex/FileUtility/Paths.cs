/*
 * Describes every file and folder the program uses as Objekt instances, grouped by root (program,
 * company, user), and offers file helpers that catch every exception and report success as a bool.
 * Static fields are initialized top to bottom, so a parent folder field must be declared above the
 * children that receive it. The root properties start with defaults taken from AppContext and the
 * special folders. SetzeRoots replaces these defaults and asks each object in ListeAllerPaths to
 * recompute its paths. The download helper blocks the calling thread until the server has
 * answered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;

namespace WelleNex.FileUtility
{
    /// <summary>
    /// Alle Dateien und Ordner des Programms. Die Stammordner (Programm, Firma, Benutzer) werden beim Start mit
    /// <see cref="SetzeRoots"/> gesetzt; danach werden die Pfade aller Objekte neu berechnet.
    /// </summary>
    public static class Paths
    {
        /// <summary>Download-Server für Dateien mit Herkunft Ladbar.</summary>
        private const string DownloadAdresse = "https://download.wellenex.example/app2016/";

        #region Stammordner

        /// <summary>
        /// Objects whose paths SetzeRoots recomputes; the loop there reads this list directly, so
        /// it must hold a list before SetzeRoots is called.
        /// </summary>
        public static List<Objekt> ListeAllerPaths { get; set; }

        /// <summary>
        /// True when the program, company or user root given to SetzeRoots was null or empty; the
        /// install root is not checked, and the value stays false until SetzeRoots runs.
        /// </summary>
        public static bool RootFehler { get; private set; }

        /// <summary>
        /// Until SetzeRoots runs, both program roots point to the base folder of the running
        /// application.
        /// </summary>
        public static string InstallRoot { get; private set; } = AppContext.BaseDirectory;

        public static string WellenexdatRoot { get; private set; } = AppContext.BaseDirectory;

        /// <summary>
        /// Default company root: a WelleNex folder in the machine-wide application data folder,
        /// shared by all users of the computer.
        /// </summary>
        public static string FirmendatenRoot { get; private set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "WelleNex");

        /// <summary>
        /// Default user root: a WelleNex folder in the current user's local, non-roaming
        /// application data.
        /// </summary>
        public static string NutzerdatenRoot { get; private set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelleNex");

        /// <summary>
        /// Roaming application data of the current user, used for the old version's ini folder.
        /// </summary>
        public static string KingnotesIniRootPfad { get; private set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Kingnotes");

        /// <summary>
        /// Machine-wide counterpart, used for the old version's data folder.
        /// </summary>
        public static string KingnotesDatRootPfad { get; private set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Kingnotes");

        /// <summary>
        /// Setzt die Stammordner und berechnet die Pfade aller Objekte neu.
        /// </summary>
        public static void SetzeRoots(string installRoot, string wellenexdatRoot, string firmendatenRoot, string nutzerdatenRoot)
        {
            // Roots are stored even when empty; nothing is thrown, only RootFehler is set, so
            // callers must check it.
            InstallRoot = installRoot;
            WellenexdatRoot = wellenexdatRoot;
            FirmendatenRoot = firmendatenRoot;
            NutzerdatenRoot = nutzerdatenRoot;
            // Example: with wellenexdatRoot "D:\a", firmendatenRoot "" and nutzerdatenRoot "D:\b",
            // RootFehler becomes true because of the empty company root.
            RootFehler = string.IsNullOrEmpty(wellenexdatRoot) || string.IsNullOrEmpty(firmendatenRoot) || string.IsNullOrEmpty(nutzerdatenRoot);

            // Runs after all four assignments, so the new roots are already in place when
            // ErhaltePfade runs.
            foreach (var objekt in ListeAllerPaths)
            {
                objekt.ErhaltePfade();
            }
        }

        #endregion

        #region Programmdateien

        /// <summary>
        /// Same folder name as ReportsInUseOrdner, but on the program level instead of the company
        /// level.
        /// </summary>
        public static readonly Objekt ReportsTemplateOrdner = new Objekt("Druckvorlagen", Dateiebene.Wellenexdatei);
        /// <summary>
        /// Ladbar with Bedarf: according to the enum values, this file is fetched from the download
        /// server only when it is missing.
        /// </summary>
        public static readonly Objekt LicProtectorDatei = new Objekt("LicProtector.exe", Dateiebene.Wellenexdatei, Herkunft.Ladbar, Vorgehen.Bedarf);
        public static readonly Objekt MirageLicDatei = new Objekt("WelleNex.lic", Dateiebene.Wellenexdatei, Herkunft.Ladbar, Vorgehen.Bedarf);
        /// <summary>
        /// Unlike its neighbours it uses Zwang, so according to Vorgehen an existing file is
        /// replaced.
        /// </summary>
        public static readonly Objekt WelleNexUpdateDatei = new Objekt("WelleNexUpdate.exe", Dateiebene.Wellenexdatei, Herkunft.Ladbar, Vorgehen.Zwang);
        public static readonly Objekt FernwartungsDatei = new Objekt("Fernwartung.exe", Dateiebene.Wellenexdatei, Herkunft.Ladbar, Vorgehen.Bedarf);

        /// <summary>
        /// Parent of the ATrust objects; it is declared above them so it is already built when
        /// their initializers pass it in.
        /// </summary>
        private static readonly Objekt ATrustOrdner = new Objekt("ATrust", Dateiebene.Wellenexdatei);
        public static readonly Objekt ATrust = new Objekt("ATrustRegistrierkasseComLib.dll", ATrustOrdner, Herkunft.Ladbar, Vorgehen.Bedarf);
        /// <summary>
        /// The x86 and x64 subfolders are created inline with ATrustOrdner as parent, so both
        /// asignp11.dll objects share a file name but lie in different folders.
        /// </summary>
        public static readonly Objekt AtrustSign32 = new Objekt("asignp11.dll", new Objekt("x86", ATrustOrdner), Herkunft.Ladbar, Vorgehen.Bedarf);
        /// <summary>
        /// Same as AtrustSign32 apart from the folder and the final true argument, which only this
        /// object passes.
        /// </summary>
        public static readonly Objekt AtrustSign64 = new Objekt("asignp11.dll", new Objekt("x64", ATrustOrdner), Herkunft.Ladbar, Vorgehen.Bedarf, true);

        /// <summary>
        /// The .reg paths are not Objekt instances; they are rebuilt from
        /// ATrustOrdner.AbsoluterPfad on every access, so they reflect whatever that property holds
        /// at that moment.
        /// </summary>
        public static string AtrustRegi32 { get { return Path.Combine(ATrustOrdner.AbsoluterPfad, "asign_x86.reg"); } }
        public static string AtrustRegi64 { get { return Path.Combine(ATrustOrdner.AbsoluterPfad, "asign_x64.reg"); } }
        public static string AtrustRegist { get { return Path.Combine(ATrustOrdner.AbsoluterPfad, "asign.reg"); } }

        #endregion

        #region Firmendaten

        public static readonly Objekt DatenbankOrdner = new Objekt("Datenbank", Dateiebene.Firmendatei);
        /// <summary>
        /// Both database files are Muss, so according to Herkunft they are never created empty or
        /// downloaded.
        /// </summary>
        public static readonly Objekt DatenbankMain = new Objekt("WelleNex.accdb", DatenbankOrdner, Herkunft.Muss, Vorgehen.Bedarf);
        public static readonly Objekt DatenbankKundenZusatz = new Objekt("WelleNexZusatz.accdb", DatenbankOrdner, Herkunft.Muss, Vorgehen.Bedarf);

        public static readonly Objekt ProdukteBilderOrdner = new Objekt("Produktbilder", Dateiebene.Firmendatei);
        public static readonly Objekt ProdukteDateienOrdner = new Objekt("Produktdateien", Dateiebene.Firmendatei);
        public static readonly Objekt MitarbeiterBilderOrdner = new Objekt("Mitarbeiterbilder", Dateiebene.Firmendatei);

        /// <summary>
        /// This field must stay above every Vorlage(...) field: static initializers run in the
        /// order they appear, and an earlier Vorlage call would receive null as its parent.
        /// </summary>
        public static readonly Objekt ReportsInUseOrdner = new Objekt("Druckvorlagen", Dateiebene.Firmendatei);
        /// <summary>
        /// Each report template lies in ReportsInUseOrdner and is Zeugbar with Bedarf, so it is
        /// created empty only when it is missing.
        /// </summary>
        public static readonly Objekt ReportsListeKunden = Vorlage("KundenListe.lst");
        public static readonly Objekt ReportsDetailKunde = Vorlage("KundenDetail.lst");
        public static readonly Objekt ReportsListeLieferanten = Vorlage("LieferantenListe.lst");
        public static readonly Objekt ReportsDetailLieferant = Vorlage("LieferantenDetail.lst");
        public static readonly Objekt ReportsListeSpediteure = Vorlage("SpediteureListe.lst");
        public static readonly Objekt ReportsDetailSpediteur = Vorlage("SpediteurDetail.lst");
        public static readonly Objekt ReportsListeArtikel = Vorlage("ArtikelListe.lst");
        public static readonly Objekt ReportsListeArtikelLagerbewegungen = Vorlage("ArtikelLagerbewegungen.lst");
        public static readonly Objekt ReportsListeArtikelNachbestellen = Vorlage("ArtikelNachbestellen.lst");
        public static readonly Objekt ReportsDetailArtikel = Vorlage("ArtikelDetail.lst");
        public static readonly Objekt ReportsDetailArtikelEtikett = Vorlage("ArtikelEtikett.lst");
        public static readonly Objekt ReportsKassenbuchMonat = Vorlage("KassenbuchMonat.lst");
        public static readonly Objekt ReportsKassenbuchBeleg = Vorlage("KassenbuchBeleg.lst");
        public static readonly Objekt ReportsAusgaben = Vorlage("Ausgaben.lst");
        public static readonly Objekt ReportsListeProvisionen = Vorlage("Provisionen.lst");
        public static readonly Objekt ReportsRegKasBon = Vorlage("RegKasBon.lst");
        public static readonly Objekt ReportsRegKasBeleg = Vorlage("RegKasBeleg.lst");
        public static readonly Objekt ReportsRegKasBelegA4 = Vorlage("RegKasBelegA4.lst");
        public static readonly Objekt ReportsBonDruckA4 = Vorlage("BonDruckA4.lst");
        public static readonly Objekt ReportsRegKasWarengruppenberichtA4 = Vorlage("RegKasWarengruppenberichtA4.lst");
        public static readonly Objekt ReportsRegKasBedienerberichtA4 = Vorlage("RegKasBedienerberichtA4.lst");
        public static readonly Objekt ReportsRegKasFinanzartenberichtA4 = Vorlage("RegKasFinanzartenberichtA4.lst");
        public static readonly Objekt ReportsRegKasTagesabschluss = Vorlage("RegKasTagesabschluss.lst");
        public static readonly Objekt ReportsRegKasTagesabschlussA4 = Vorlage("RegKasTagesabschlussA4.lst");
        public static readonly Objekt ReportsRegKasMonatsberichtA4 = Vorlage("RegKasMonatsberichtA4.lst");
        public static readonly Objekt ReportsUstatArtikel16 = Vorlage("UstatArtikel16.lst");
        public static readonly Objekt ReportsUstatKunden16 = Vorlage("UstatKunden16.lst");
        public static readonly Objekt ReportsUstatZahlungen16 = Vorlage("UstatZahlungen16.lst");
        public static readonly Objekt ReportsUstatDokumente16 = Vorlage("UstatDokumente16.lst");
        public static readonly Objekt ReportsUstatTurnover16 = Vorlage("UstatTurnover16.lst");

        #endregion

        #region Benutzerdaten

        /// <summary>
        /// These user files are Zeugbar with Bedarf, so a missing log, statistics or settings file
        /// is created empty.
        /// </summary>
        public static readonly Objekt LogDatei = new Objekt("WelleNex.log", Dateiebene.Benutzerdatei, Herkunft.Zeugbar, Vorgehen.Bedarf);
        public static readonly Objekt StatsDatei = new Objekt("Statistik.ini", Dateiebene.Benutzerdatei, Herkunft.Zeugbar, Vorgehen.Bedarf);
        public static readonly Objekt EinstellungenDatei = new Objekt("WelleNex.ini", Dateiebene.Benutzerdatei, Herkunft.Zeugbar, Vorgehen.Bedarf);
        /// <summary>Gemerkte Ansicht der Listen (Spaltenreihenfolge und -breiten, ElementStateOperations).</summary>
        public static readonly Objekt ZustandDatei = new Objekt("Zustand.xml", Dateiebene.Benutzerdatei, Herkunft.Zeugbar, Vorgehen.Bedarf);
        /// <summary>
        /// Folders given only a name and a level use the short constructor, without Herkunft or
        /// Vorgehen.
        /// </summary>
        public static readonly Objekt DruckerConfig = new Objekt("Drucker", Dateiebene.Benutzerdatei);
        public static readonly Objekt MailSignaturenOrdner = new Objekt("Signaturen", Dateiebene.Benutzerdatei);
        public static readonly Objekt MailSignaturDateiPlainText = new Objekt("Standardsignatur.txt", MailSignaturenOrdner, Herkunft.Zeugbar, Vorgehen.Bedarf);
        public static readonly Objekt TempOrdner = new Objekt("Temp", Dateiebene.Benutzerdatei);
        /// <summary>
        /// Mail and Reports take TempOrdner as their parent, so their paths sit below the Temp
        /// folder.
        /// </summary>
        public static readonly Objekt TempMailOrdner = new Objekt("Mail", TempOrdner);
        public static readonly Objekt TempReportsOrdner = new Objekt("Reports", TempOrdner);

        #endregion

        /// <summary>
        /// Reads ReportsInUseOrdner at the moment it is called, which is why the field order above
        /// matters.
        /// </summary>
        private static Objekt Vorlage(string name)
        {
            return new Objekt(name, ReportsInUseOrdner, Herkunft.Zeugbar, Vorgehen.Bedarf);
        }

        #region Dateifunktionen

        public static bool OrdnerKopieren(string quelle, string ziel, bool ueberschreiben)
        {
            try
            {
                // The result is true only if DirectoryCopy.Copy throws nothing; any exception is
                // logged with its message and turned into false.
                DirectoryCopy.Copy(quelle, ziel, true, ueberschreiben);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Ordner " + quelle + " konnte nicht kopiert werden: " + ex.Message);
                return false;
            }
        }

        public static bool DateiKopieren(string quelle, string ziel, bool ueberschreiben)
        {
            try
            {
                // File.Copy fails when the target folder is missing, so the folder is created
                // first; GetDirectoryName gives null or empty for a root or a bare file name, and
                // then this step is skipped.
                var ordner = Path.GetDirectoryName(ziel);
                if (!string.IsNullOrEmpty(ordner))
                {
                    Directory.CreateDirectory(ordner);
                }
                // With ueberschreiben false, an existing target makes File.Copy throw, and this is
                // logged and returned as false.
                File.Copy(quelle, ziel, ueberschreiben);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Datei " + quelle + " konnte nicht kopiert werden: " + ex.Message);
                return false;
            }
        }

        /// <param name="nurInhalt">true: nur den Inhalt löschen, der Ordner bleibt.</param>
        public static bool OrdnerLoeschen(string pfad, bool nurInhalt)
        {
            try
            {
                // A folder that does not exist already counts as deleted.
                if (!Directory.Exists(pfad))
                {
                    return true;
                }
                if (!nurInhalt)
                {
                    Directory.Delete(pfad, true);
                    return true;
                }
                // In content-only mode, top-level files are deleted first and then each subfolder
                // with its contents; if one deletion throws, the earlier ones stay done and false
                // is returned.
                foreach (var datei in Directory.GetFiles(pfad))
                {
                    File.Delete(datei);
                }
                foreach (var ordner in Directory.GetDirectories(pfad))
                {
                    Directory.Delete(ordner, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Ordner " + pfad + " konnte nicht gelöscht werden: " + ex.Message);
                return false;
            }
        }

        /// <returns>true, wenn die Datei danach nicht (mehr) vorhanden ist.</returns>
        public static bool DateiLoeschen(string pfad)
        {
            try
            {
                if (File.Exists(pfad))
                {
                    File.Delete(pfad);
                }
                // A file that never existed also gives true.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Datei " + pfad + " konnte nicht gelöscht werden: " + ex.Message);
                return false;
            }
        }

        public static bool OrdnerErstellen(string pfad)
        {
            try
            {
                // CreateDirectory also builds missing parent folders and succeeds when the folder
                // already exists.
                Directory.CreateDirectory(pfad);
                return true;
            }
            catch (Exception)
            {
                // kein Log: der Logger legt seine Datei selbst hierüber an
                return false;
            }
        }

        public static bool DateiErstellen(string pfad, bool ueberschreiben)
        {
            try
            {
                // An existing file is left untouched and counts as success unless ueberschreiben
                // is set.
                if (File.Exists(pfad) && !ueberschreiben)
                {
                    return true;
                }
                var ordner = Path.GetDirectoryName(pfad);
                if (!string.IsNullOrEmpty(ordner))
                {
                    Directory.CreateDirectory(ordner);
                }
                // Writes a zero-byte file; with ueberschreiben set, this truncates any existing
                // content.
                File.WriteAllBytes(pfad, new byte[0]);
                return true;
            }
            catch (Exception)
            {
                // kein Log: der Logger legt seine Datei selbst hierüber an
                return false;
            }
        }

        /// <summary>
        /// Lädt eine Datei vom Download-Server (64-Bit-Dateien aus dem Unterordner x64).
        /// </summary>
        public static bool DateiStandardWebClientDownload(string dateiname, string ziel, bool x64)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    // Waits synchronously for the whole body. Example: dateiname "asignp11.dll"
                    // with x64 true requests DownloadAdresse + "x64/asignp11.dll".
                    var daten = client.GetByteArrayAsync(DownloadAdresse + (x64 ? "x64/" : string.Empty) + dateiname).Result;
                    // The file is written only once all bytes have arrived, and an existing file
                    // at ziel is replaced; the target folder is not created here.
                    File.WriteAllBytes(ziel, daten);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Download von " + dateiname + " fehlgeschlagen: " + ex.Message);
                return false;
            }
        }

        public static bool DateiEntpacken(string zipDatei, string zielOrdner)
        {
            try
            {
                // The third argument makes existing files in the target folder be overwritten
                // instead of causing a failure.
                ZipFile.ExtractToDirectory(zipDatei, zielOrdner, true);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Entpacken von " + zipDatei + " fehlgeschlagen: " + ex.Message);
                return false;
            }
        }

        #endregion
    }
}
