using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.DBUpdate;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.Einstellungen.MeineFirma;
using WelleNex.Extensions.ElementState;
using WelleNex.FileUtility;
using WelleNex.Mirage;

namespace WelleNex.Common
{
    /// <summary>
    /// Steuert den Programmstart: die Ersteinstellungen beim ersten Start, die Lizenzseiten (Mirage),
    /// den angemeldeten Benutzer und das Beenden.
    /// </summary>
    public class StartInitModel : INotifyPropertyChanged
    {
        #region Schritte

        /// <summary>
        /// Die Seiten der Ersteinstellungen (VorEin...) und der Lizenzierung (Mirage...).
        /// </summary>
        public enum Schritte
        {
            VorEinMigration,
            VorEinWillkommen,
            VorEinNetzwerk,
            VorEinThemes,
            VorEinFirmendaten,
            VorEinBank,
            VorEinTemplates,
            MirageGesperrt,
            MirageKasseHinweis,
            MirageModuleAktivieren,
            MirageUpgrade
        }

        /// <summary>Reihenfolge der Ersteinstellungen; der Netzwerkzweig liegt außerhalb.</summary>
        private static readonly Schritte[] Ersteinstellungen =
        {
            Schritte.VorEinMigration,
            Schritte.VorEinWillkommen,
            Schritte.VorEinThemes,
            Schritte.VorEinFirmendaten,
            Schritte.VorEinBank,
            Schritte.VorEinTemplates
        };

        /// <summary>Fortschritt (Prozent), wenn eine Seite angezeigt wird; die Seiten setzen ihn auch selbst.</summary>
        private static readonly Dictionary<Schritte, int> FortschrittJeSchritt = new Dictionary<Schritte, int>
        {
            { Schritte.VorEinMigration, 0 },
            { Schritte.VorEinWillkommen, 0 },
            { Schritte.VorEinThemes, 20 },
            { Schritte.VorEinFirmendaten, 50 },
            { Schritte.VorEinBank, 80 },
            { Schritte.VorEinTemplates, 100 }
        };

        #endregion

        #region Felder

        private static StartInitModel _instance;

        private int _fortschritt;
        private Schritte _aktuellerSchritt = Schritte.VorEinMigration;
        private ErsteinstellungenView _ersteinstellungenView;
        private MirageStart _mirageStart;

        #endregion

        #region Singleton

        public static StartInitModel Instance
        {
            get { return _instance ?? (_instance = new StartInitModel()); }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Der angemeldete Benutzer (gesetzt von Mitarbeiter.MitarbeiterAlsAktuell).
        /// </summary>
        public static Mitarbeiter AktuellerBenutzer { get; set; }

        /// <summary>
        /// Das Programm startet direkt in die Registrierkasse.
        /// </summary>
        public static bool RegistrierKasseStarten { get; set; }

        /// <summary>
        /// Ein Zeichen (8 Bit) des Datenbank-Kennworts, wird in DalBase eingesetzt.
        /// </summary>
        public List<int> DlZus
        {
            get { return new List<int> { 0, 1, 0, 1, 1, 0, 0, 0 }; }
        }

        /// <summary>
        /// Fortschritt der Ersteinstellungen in Prozent.
        /// </summary>
        public int Fortschritt
        {
            get { return _fortschritt; }
            set
            {
                if (value == _fortschritt) return;
                _fortschritt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Pfad des Firmenlogos (Datei "Logo.*" im Firmendaten-Ordner), leer wenn es keines gibt.
        /// </summary>
        public string LogoPfad
        {
            get
            {
                try
                {
                    if (!Directory.Exists(Paths.FirmendatenRoot)) return string.Empty;
                    string[] bildEndungen = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };
                    string logo = Directory.GetFiles(Paths.FirmendatenRoot, "Logo.*", SearchOption.TopDirectoryOnly)
                        .FirstOrDefault(datei => bildEndungen.Contains(Path.GetExtension(datei).ToLowerInvariant()));
                    return logo ?? string.Empty;
                }
                catch (Exception ex)
                {
                    Logger.Warning("Firmenlogo nicht lesbar: " + ex.Message);
                    return string.Empty;
                }
            }
        }

        #endregion

        #region Ersteinstellungen

        /// <summary>
        /// Zeigt eine Seite der Ersteinstellungen. Beim ersten Aufruf öffnet sich das Fenster der Ersteinstellungen
        /// und der Aufruf kehrt erst zurück, wenn sie abgeschlossen sind. Seiten, die es (noch) nicht gibt, werden
        /// in Blätterrichtung übersprungen; nach der letzten Seite sind die Ersteinstellungen abgeschlossen.
        /// </summary>
        public void SwitchContentErsteinstellungen(Schritte schritt)
        {
            if (schritt == Schritte.VorEinNetzwerk)
            {
                // Der Netzwerkzweig liegt außerhalb der Reihenfolge (von der Migrations- und der Willkommensseite aus).
                if (_ersteinstellungenView != null)
                {
                    _ersteinstellungenView.SeiteAnzeigen(Netzwerk.Instance);
                }
                return;
            }

            int ziel = Array.IndexOf(Ersteinstellungen, schritt);
            if (ziel < 0)
            {
                Logger.Error("Ersteinstellungen: unbekannter Schritt " + schritt);
                return;
            }
            int aktuell = Array.IndexOf(Ersteinstellungen, _aktuellerSchritt);
            int richtung = ziel < aktuell ? -1 : 1;

            UserControl seite = ErsteinstellungsSeite(Ersteinstellungen[ziel]);
            while (seite == null)
            {
                ziel += richtung;
                if (ziel >= Ersteinstellungen.Length)
                {
                    ErsteinstellungenAbschliessen();
                    return;
                }
                if (ziel < 0)
                {
                    ziel = 0;
                    richtung = 1;
                }
                seite = ErsteinstellungsSeite(Ersteinstellungen[ziel]);
            }

            _aktuellerSchritt = Ersteinstellungen[ziel];
            Fortschritt = FortschrittJeSchritt[_aktuellerSchritt];

            if (_ersteinstellungenView != null)
            {
                _ersteinstellungenView.SeiteAnzeigen(seite);
                return;
            }
            _ersteinstellungenView = new ErsteinstellungenView(this);
            _ersteinstellungenView.SeiteAnzeigen(seite);
            try
            {
                _ersteinstellungenView.ShowDialog();
            }
            finally
            {
                _ersteinstellungenView = null;
            }
        }

        private static UserControl ErsteinstellungsSeite(Schritte schritt)
        {
            switch (schritt)
            {
                case Schritte.VorEinMigration:
                    return MigrationCheck.Instance;
                case Schritte.VorEinWillkommen:
                    return Willkommen.Instance;
                case Schritte.VorEinFirmendaten:
                    return Firmendaten.Instance;
                case Schritte.VorEinBank:
                    return Bank.Instance;
                case Schritte.VorEinTemplates:
                    return Templates.Instance;
                default:
                    // Für die Farbschemen (Themes) hält der Quelltext nichts: weiter zur nächsten Seite.
                    return null;
            }
        }

        public void ErsteinstellungenAbschliessen()
        {
            Logger.Information("Ersteinstellungen abgeschlossen.");
            Fortschritt = 100;
            _aktuellerSchritt = Schritte.VorEinMigration;
            if (_ersteinstellungenView != null)
            {
                _ersteinstellungenView.DialogResult = true;
            }
        }

        /// <summary>
        /// Schritt Druckvorlagen: kopiert die mitgelieferten Druckvorlagen (Paths.ReportsTemplateOrdner) in den
        /// Druckvorlagenordner der Firma (Paths.ReportsInUseOrdner). Vorhandene bleiben, außer leeren, die ein Druck
        /// vorher bei Bedarf angelegt hat.
        /// </summary>
        /// <returns>false, wenn die mitgelieferten Druckvorlagen fehlen.</returns>
        public bool DruckvorlagenEinrichten()
        {
            string quelle = Paths.ReportsTemplateOrdner.AbsoluterPfadIntern;
            if (!Directory.Exists(quelle))
            {
                Logger.Error("Die mitgelieferten Druckvorlagen fehlen: " + quelle);
                return false;
            }
            bool erfolg = true;
            foreach (string vorlage in Directory.GetFiles(quelle, "*.lst"))
            {
                string ziel = Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, Path.GetFileName(vorlage));
                if (!File.Exists(ziel) || new FileInfo(ziel).Length == 0)
                {
                    erfolg &= Paths.DateiKopieren(vorlage, ziel, true);
                }
            }
            Logger.Information("Druckvorlagen eingerichtet: " + Paths.ReportsInUseOrdner.AbsoluterPfadIntern);
            return erfolg;
        }

        /// <summary>
        /// Schritt Netzwerk: die Firmendaten (Datenbank, Druckvorlagen, Bilder) liegen ab jetzt im gemeinsamen Ordner.
        /// Gibt es dort noch keine Datenbank, wird sie angelegt, sonst die vorhandene benutzt.
        /// </summary>
        /// <returns>false, wenn der Ordner nicht erreichbar ist oder die Datenbank nicht bereitsteht.</returns>
        public bool NetzwerkdatenbankEinrichten(string ordner)
        {
            if (string.IsNullOrWhiteSpace(ordner) || !Directory.Exists(ordner))
            {
                Logger.Warning("Netzwerkordner nicht erreichbar: " + ordner);
                return false;
            }
            Settings.Instance.NetzwerkOrdner = ordner;
            Settings.Instance.NetworkInUse = "1";
            NetzwerkOrdnerAnwenden();
            return DatenbankBereitstellen();
        }

        /// <summary>
        /// Im Netzwerkbetrieb (Einstellungen NetworkInUse, NetzwerkOrdner) liegen die Firmendaten im gemeinsamen Ordner;
        /// beim Start vor dem ersten Zugriff auf die Datenbank.
        /// </summary>
        public void NetzwerkOrdnerAnwenden()
        {
            if (!Settings.Instance.IstNetzwerkModus || string.IsNullOrEmpty(Settings.Instance.NetzwerkOrdner)) return;
            Paths.SetzeRoots(Paths.InstallRoot, Paths.WellenexdatRoot, Settings.Instance.NetzwerkOrdner, Paths.NutzerdatenRoot);
            Logger.Information("Netzwerkbetrieb: Firmendaten in " + Paths.FirmendatenRoot);
        }

        /// <summary>
        /// Übernahme der Daten einer Vorgängerversion. Der Übernahmeschritt (V12) ist nicht im Quelltext enthalten:
        /// der Benutzer erfährt es, die Ersteinstellungen gehen mit der Willkommensseite weiter.
        /// </summary>
        public void MigrationStarten()
        {
            Logger.Warning("Ersteinstellungen: Datenübernahme aus der Vorgängerversion ist nicht verfügbar.");
            MessageBox.Show("Die Übernahme der Daten aus der Vorgängerversion ist in dieser Version nicht verfügbar. Die Einrichtung wird ohne Datenübernahme fortgesetzt.",
                            "Datenübernahme", MessageBoxButton.OK, MessageBoxImage.Information);
            SwitchContentErsteinstellungen(Schritte.VorEinWillkommen);
        }

        /// <summary>
        /// Legt in einer leeren Firma (Mandant) ein paar Beispieldatensätze an: Anreden, Zahlungsarten,
        /// einen Musterkunden und einen Beispielartikel. Vorhandene Daten bleiben unberührt.
        /// </summary>
        public void DemodatenInMandantLaden()
        {
            try
            {
                ListeneintraegeAnlegen("CustomerSalutation", "Herr", "Frau", "Firma");
                ListeneintraegeAnlegen("Zahlungsart", "Bar", "Überweisung");

                if (!StaticTables.Customers.Collection.Any())
                {
                    var kunde = new Customer(false)
                    {
                        Anrede = "Firma",
                        Firma = "Musterfirma GmbH",
                        Vorname = "Max",
                        Nachname = "Mustermann",
                        Straße = "Musterstraße 1",
                        PLZ = "1010",
                        Ort = "Wien",
                        Land = "Österreich",
                        Email = "office@musterfirma.example"
                    };
                    DbModel.DAL.Customer.UpdateInsertDelete(kunde);
                }

                if (!StaticTables.Products.Collection.Any())
                {
                    var artikel = new Product(false)
                    {
                        Name = "Beispielartikel",
                        Description = "Ein Artikel zum Ausprobieren",
                        Unit = "Stk",
                        SalesPrice = 10m
                    };
                    DbModel.DAL.Product.UpdateInsertDelete(artikel, false, false);
                }
                Logger.Information("Demodaten geladen.");
            }
            catch (Exception ex)
            {
                Logger.Error("Demodaten konnten nicht geladen werden: " + ex);
            }
        }

        private static void ListeneintraegeAnlegen(string section, params string[] werte)
        {
            if (StaticTables.Lists.Collection.Any(eintrag => eintrag.Section == section)) return;
            for (int i = 0; i < werte.Length; i++)
            {
                DbModel.DAL.List.UpdateInsertDelete(new List { Section = section, Val = werte[i], SortIndex = i.ToString() });
            }
        }

        #endregion

        #region Lizenz (Mirage)

        /// <summary>
        /// Zeigt eine Seite der Lizenzierung oder führt ihren Schritt aus.
        /// </summary>
        /// <param name="schritt">MirageGesperrt, MirageKasseHinweis, MirageModuleAktivieren oder MirageUpgrade.</param>
        /// <param name="schluessel">Der Lizenzschlüssel (Seriennummer) für Hinweis und Upgrade.</param>
        public void SwitchContentMirage(Schritte schritt, string schluessel)
        {
            switch (schritt)
            {
                case Schritte.MirageGesperrt:
                    MirageSeiteAnzeigen(mirage => new Gesperrt(mirage));
                    break;
                case Schritte.MirageKasseHinweis:
                    MirageSeiteAnzeigen(mirage => new KasseHinweis(schluessel, mirage));
                    break;
                case Schritte.MirageModuleAktivieren:
                    MirageSeiteAnzeigen(mirage => new ModuleAktivieren(mirage, schluessel));
                    break;
                case Schritte.MirageUpgrade:
                    MirageSchliessen(LizenzUpgrade(schluessel));
                    break;
                default:
                    Logger.Error("Lizenz: kein Lizenzschritt " + schritt);
                    break;
            }
        }

        /// <summary>
        /// Hinweis zu einem Zusatzpaket im Lizenzfenster, von dem aus es getestet oder aktiviert wird.
        /// </summary>
        public void ZusatzpaketHinweis(CredentialModule zusatzpaket)
        {
            MirageSeiteAnzeigen(mirage => new KasseHinweis(zusatzpaket, mirage));
        }

        private void MirageSeiteAnzeigen(Func<MirageStart, UserControl> seiteErstellen)
        {
            if (_mirageStart != null)
            {
                _mirageStart.SeiteAnzeigen(seiteErstellen(_mirageStart));
                return;
            }
            _mirageStart = new MirageStart();
            _mirageStart.SeiteAnzeigen(seiteErstellen(_mirageStart));
            try
            {
                _mirageStart.ShowDialog();
            }
            finally
            {
                _mirageStart = null;
            }
        }

        private void MirageSchliessen(bool ergebnis)
        {
            if (_mirageStart != null)
            {
                _mirageStart.DialogResult = ergebnis;
            }
        }

        /// <summary>
        /// Registriert den Schlüssel online und aktiviert ihn; danach wird die Lizenz neu geprüft.
        /// </summary>
        private static bool LizenzUpgrade(string schluessel)
        {
            LicHandler lizenz = CredentialManager.LicHandler;
            if (lizenz == null)
            {
                Logger.Warning("Lizenz-Upgrade nicht möglich: keine gültige Lizenz.");
                MessageBox.Show("Die Lizenz kann nicht erweitert werden, da keine gültige Lizenzdatei vorliegt.",
                                "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (string.IsNullOrWhiteSpace(schluessel) || !lizenz.CheckKeyValid(schluessel))
            {
                MessageBox.Show("Die Seriennummer ist ungültig.", "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string fehler = LicHandler.GetLizenzierungFehler(
                lizenz.Register("WelleNex 2016", version, schluessel, Settings.Instance.FirmenEmail, Settings.Instance.Firma), true);
            if (!string.IsNullOrEmpty(fehler))
            {
                Logger.Warning("Lizenz-Upgrade: " + fehler);
                MessageBox.Show(fehler, "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            lizenz.Activate(schluessel);
            CredentialManager.LizenzPruefen();
            Logger.Information("Lizenz-Upgrade durchgeführt.");
            return true;
        }

        #endregion

        #region Datenbank

        /// <summary>
        /// Stellt die Datenbank bereit: fehlt die Datei oder hat sie keine Tabellen, wird sie aus dem Schema neu
        /// angelegt, sonst auf die aktuelle Version gebracht.
        /// </summary>
        /// <returns>true, wenn die Datenbank danach auf dem aktuellen Stand ist.</returns>
        public bool DatenbankBereitstellen()
        {
            if (!Paths.DatenbankMain.Existiert() || DbModel.DAL.DalBase.SQL_get_scalar("SELECT COUNT(*) FROM Setting") == null)
            {
                return DbAktualisierung.Erstellen();
            }
            // Die Version steht in den Einstellungen dieser Datenbank (nach dem Wechsel in den Netzwerkordner neu lesen).
            StaticTables.Settings.Refresh(RefreshArt.Erzwingen);
            return DbAktualisierung.Aktualisieren();
        }

        #endregion

        #region Lizenz

        /// <summary>
        /// Prüft die Lizenz (LicHandler) und online, ob die Seriennummer gesperrt ist.
        /// </summary>
        /// <returns>false: ohne gültige Lizenz oder mit gesperrter Seriennummer startet das Programm nicht.</returns>
        public bool LizenzPruefen()
        {
            CredentialManager.LizenzPruefen();
            if (CredentialManager.Credential.IsExpired)
            {
                Logger.Warning("Keine gültige Lizenz: das Programm wird nicht gestartet.");
                return false;
            }
            return LizenzPruefung.Instance.Pruefen() != Lizenzierungsstati.Gesperrt;
        }

        #endregion

        #region Benutzer

        /// <summary>
        /// Beim ersten Start gibt es noch keinen Mitarbeiter: der erste Administrator wird angelegt (Name und E-Mail aus
        /// den Firmendaten) und bekommt die erste Registrierkasse.
        /// </summary>
        public void ErstenAdminAnlegen()
        {
            if (StaticTables.Employees.Collection.Any(x => !x.IstGeloescht)) return;
            Settings einstellungen = Settings.Instance;
            var admin = new Mitarbeiter
            {
                Vorname = string.IsNullOrWhiteSpace(einstellungen.FirmenVorname) ? "Admin" : einstellungen.FirmenVorname,
                Nachname = string.IsNullOrWhiteSpace(einstellungen.FirmenNachname) ? "WelleNex" : einstellungen.FirmenNachname,
                EmailAdresse = einstellungen.FirmenEmail,
                IstAdmin = true
            };
            MitarbeiterHandling.Speichern(admin);
            KasseViewModel.Instance.ErstKassaAnlegen(admin);
            Logger.Information("Erster Administrator angelegt: " + admin.NamensHandler.Benutzername);
        }

        /// <summary>
        /// Ohne Passwortschutz meldet sich niemand an: aktueller Benutzer wird <see cref="AnzumeldenderMitarbeiter"/>.
        /// </summary>
        public void OhnePasswortAnmelden()
        {
            Employee employee = AnzumeldenderMitarbeiter();
            if (employee == null) return;
            var mitarbeiter = new Mitarbeiter(employee.ID);
            mitarbeiter.MitarbeiterAlsAktuell();
            LoPaEmViewModel.Instance.MitarbeiterHandler.AnmeldedatenSpeichern(mitarbeiter);
        }

        /// <summary>
        /// Der Mitarbeiter, der sich an diesem Rechner zuletzt mit gemerktem Passwort angemeldet hat, sonst der erste
        /// Administrator, sonst der erste Mitarbeiter (jeweils weder gelöscht noch ausgetreten).
        /// </summary>
        public Employee AnzumeldenderMitarbeiter()
        {
            var aktive = StaticTables.Employees.Collection.Where(x => !x.IstGeloescht && !x.IstAusgetreten).OrderBy(x => x.ID).ToList();
            return aktive.FirstOrDefault(x => x.LetzteLoginErfolg && x.Maschine == Environment.UserName)
                   ?? aktive.FirstOrDefault(x => x.IstAdmin)
                   ?? aktive.FirstOrDefault();
        }

        #endregion

        #region Rechnungswiederholung

        /// <summary>
        /// Erstellt beim Start die fälligen Rechnungswiederholungen: für jede Rechnung mit Wiederholung, deren
        /// Wiederholungsdatum (Dokument.Wiederholung) heute oder früher ist, eine Kopie (Clone) mit der nächsten
        /// Rechnungsnummer, datiert auf das Wiederholungsdatum, offen, ohne Zahlungen und ohne eigene Wiederholung.
        /// Danach rückt die Rechnung auf NextWiederholungDatum weiter und TotWiederholung zählt eins hoch; nach dem
        /// Enddatum (BisGesamt 1) bzw. nach Max Rechnungen (BisGesamt 0) entsteht keine mehr.
        /// </summary>
        /// <param name="speichern">speichert eine neue Rechnung (wie der Assistent: über die Rechnungsliste)</param>
        /// <returns>die neuen Rechnungen</returns>
        public List<DokumentRechnung> RechnungenWiederholen(Action<DokumentRechnung> speichern)
        {
            var neue = new List<DokumentRechnung>();
            var rechnungen = StaticTables.Rechnungen.Collection;
            foreach (var alt in rechnungen.Where(x => x.WiederholungStatus && x.Wiederholung?.Date <= DateTime.Today).ToList())
            {
                // frisch gelesen: jede Kopie lädt Texte und Positionen selbst (sonst teilt Clone sie mit der Liste)
                var quelle = DbModel.DAL.DokumentRechnung.GetOne(alt.ID);
                var wiederholung = quelle.RechnungWiederholung;
                while (wiederholung != null && quelle.Wiederholung.Value.Date <= DateTime.Today && quelle.NextWiederholungDatum > quelle.Wiederholung
                       && (wiederholung.BisGesamt == 1 ? quelle.Wiederholung.Value.Date <= wiederholung.DatumBis : wiederholung.TotWiederholung < wiederholung.Max))
                {
                    var kopie = (DokumentRechnung)quelle.Clone();
                    kopie.Id0DokumentText();
                    var positionen = kopie.Positionen;
                    kopie.ID = 0;
                    foreach (var position in positionen)
                    {
                        position.ID = 0;
                        position.Dokument = kopie;
                    }
                    kopie.Betreff = kopie.CreateBetreff();
                    kopie.Datum = quelle.Wiederholung.Value.Date;
                    kopie.NextMahnDatum = kopie.FaelligkeitsDatum?.AddDays(1);
                    kopie.Status = (int)DbModel.Internal.StatusBezahlt.NochNichtBezahlt;
                    kopie.MahnStatus = 0;
                    kopie.Payments = new ObservableCollection<Payment>();
                    kopie.DokumentStatus = new ObservableCollection<DatensatzInformation>();
                    kopie.Wiederholung = null;
                    kopie.WiederholungStatus = false;
                    kopie.CalculateSummen();
                    speichern(kopie);
                    neue.Add(kopie);

                    quelle.Wiederholung = quelle.NextWiederholungDatum;
                    wiederholung.TotWiederholung++;
                    DbModel.DAL.DalBase.UpdateInsertDelete("DokumentRechnung", quelle);
                    DbModel.DAL.DokumentRechnungWiederholung.UpdateInsertDelete(wiederholung);
                }
                rechnungen[rechnungen.IndexOf(alt)] = quelle;
            }
            return neue;
        }

        #endregion

        #region Ansicht der Listen

        /// <summary>
        /// Lädt beim Start die gemerkte Ansicht der Listen (Spaltenreihenfolge und -breiten) aus Paths.ZustandDatei.
        /// </summary>
        public void ZustandLaden()
        {
            if (!Paths.ZustandDatei.Existiert()) return;
            using (var datei = File.OpenRead(Paths.ZustandDatei.AbsoluterPfadIntern))
            {
                ElementStateOperations.Load(datei);
            }
        }

        /// <summary>
        /// Speichert beim Beenden die Ansicht der Listen in Paths.ZustandDatei.
        /// </summary>
        public void ZustandSpeichern()
        {
            try
            {
                using (var datei = File.Create(Paths.ZustandDatei.AbsoluterPfad))
                {
                    ElementStateOperations.Save(datei);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning("Ansicht der Listen nicht gespeichert: " + ex.Message);
            }
        }

        #endregion

        #region Beenden

        /// <summary>
        /// Beendet das Programm (z. B. wenn die Datenbank fehlt oder die Lizenz gesperrt ist),
        /// nachdem laufende Hintergrundvorgänge abgeschlossen sind.
        /// </summary>
        public void Beenden()
        {
            Logger.Information("Programm wird beendet.");
            App.Shutdown(true);
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
