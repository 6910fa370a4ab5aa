using System;
using System.Windows;

namespace WelleNex.Credentials
{
    /// <summary>
    /// Was die Lizenz erlaubt: Test- oder Vollversion, Premium und die einzelnen Zusatzpakete.
    /// Gebildet aus dem LicHandler; ohne gültige Lizenz (LicHandler null) ist nichts freigeschaltet.
    /// </summary>
    public class Credential
    {
        #region Felder

        private readonly LicHandler _lizenz;

        #endregion

        #region Konstruktor

        internal Credential(LicHandler lizenz)
        {
            _lizenz = lizenz;

            // Die Kennungen der Zusatzpakete stehen nicht im Quelltext; jedes Modul trägt seinen Namen als Kennung.
            PremiumModul = new CredentialModule("Premium", "Premium");
            Kassenbuch = new CredentialModule("Kassenbuch", "Kassenbuch");
            Registrierkasse = new CredentialModule("Registrierkasse", "Registrierkasse");
            ERechnung = new CredentialModule("E-Rechnung", "ERechnung");
            Fibu = new CredentialModule("Fibu", "Fibu");
            Lager = new CredentialModule("Lager", "Lager");
            Provisionen = new CredentialModule("Provisionen", "Provisionen");
            RechnungWiederholung = new CredentialModule("Rechnungswiederholung", "RechnungWiederholung");
            Skonto = new CredentialModule("Skonto", "Skonto");

            Aktualisieren();
        }

        #endregion

        #region Eigenschaften

        /// <summary>Lizenzart des Hauptmoduls.</summary>
        public CredentialType Typ { get; private set; }

        /// <summary>Das Hauptmodul läuft im Testmodus (Testtage laufen).</summary>
        public bool IsDemo { get; private set; }

        /// <summary>Weder aktiviert noch im Test: die Lizenz ist abgelaufen bzw. fehlt.</summary>
        public bool IsExpired { get; private set; }

        /// <summary>Die Premium-Ausgabe ist lizenziert.</summary>
        public bool Premium
        {
            get { return PremiumModul.Aktiv; }
        }

        public CredentialModule Kassenbuch { get; private set; }
        public CredentialModule Registrierkasse { get; private set; }
        public CredentialModule ERechnung { get; private set; }
        public CredentialModule Fibu { get; private set; }
        public CredentialModule Lager { get; private set; }
        public CredentialModule Provisionen { get; private set; }
        public CredentialModule RechnungWiederholung { get; private set; }
        public CredentialModule Skonto { get; private set; }

        private CredentialModule PremiumModul { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Schaltet ein Zusatzpaket in den Testmodus (LicHandler.TestModule).
        /// </summary>
        /// <param name="modul">Das Zusatzpaket.</param>
        /// <param name="cashregistermodul">Registrierkasse: wird erst nach einem Neustart aktiv.</param>
        public void TesteZusatzpaket(CredentialModule modul, bool cashregistermodul)
        {
            if (modul == null) return;
            if (_lizenz == null)
            {
                Logger.Warning("Zusatzpaket " + modul.Name + " kann nicht getestet werden: keine gültige Lizenz.");
                MessageBox.Show("Das Zusatzpaket \"" + modul.Name + "\" kann nicht getestet werden, da keine gültige Lizenz vorliegt.",
                                "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (!_lizenz.IstZusatzmodul(modul.LizenzCode, CredentialManager.Hauptmodul))
            {
                Logger.Warning(modul.Name + " ist kein Zusatzpaket und kann nicht getestet werden.");
                return;
            }

            try
            {
                _lizenz.TestModule(modul.LizenzCode);
            }
            catch (Exception ex)
            {
                Logger.Error("Test des Zusatzpakets " + modul.Name + " fehlgeschlagen: " + ex);
            }
            modul.Pruefen(_lizenz);

            if (!modul.Aktiv)
            {
                MessageBox.Show("Das Zusatzpaket \"" + modul.Name + "\" konnte nicht zum Testen freigeschaltet werden.",
                                "Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Logger.Information("Zusatzpaket " + modul.Name + " wird getestet.");
            if (cashregistermodul)
            {
                App.Restart(true);
            }
        }

        /// <summary>
        /// Liest alle Werte neu aus der Lizenz.
        /// </summary>
        internal void Aktualisieren()
        {
            string hauptmodul = CredentialManager.Hauptmodul;
            Typ = _lizenz != null ? _lizenz.GetCredentialType(hauptmodul) : CredentialType.Unbekannt;
            IsDemo = _lizenz != null && _lizenz.GetTestModus(hauptmodul);
            IsExpired = !IsDemo && (Typ != CredentialType.Vollversion || !_lizenz.GetCodeActive(hauptmodul));

            foreach (CredentialModule modul in new[] { PremiumModul, Kassenbuch, Registrierkasse, ERechnung, Fibu, Lager, Provisionen, RechnungWiederholung, Skonto })
            {
                modul.Pruefen(IsExpired ? null : _lizenz);
            }
        }

        #endregion
    }
}
