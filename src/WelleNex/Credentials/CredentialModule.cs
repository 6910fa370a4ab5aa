namespace WelleNex.Credentials
{
    /// <summary>
    /// Ein lizenzierbares Modul (Zusatzpaket) von WelleNex.
    /// </summary>
    public class CredentialModule
    {
        public CredentialModule(string name, string lizenzCode)
        {
            Name = name;
            LizenzCode = lizenzCode;
        }

        /// <summary>Anzeigename des Moduls.</summary>
        public string Name { get; private set; }

        /// <summary>Modulkennung in der Lizenzdatei (LicProtector).</summary>
        public string LizenzCode { get; private set; }

        /// <summary>Das Modul ist lizenziert oder wird gerade getestet.</summary>
        public bool Aktiv { get; private set; }

        /// <summary>
        /// Liest den Zustand des Moduls aus der Lizenz; ohne gültige Lizenz ist kein Modul aktiv.
        /// </summary>
        internal void Pruefen(LicHandler lizenz)
        {
            Aktiv = lizenz != null && (lizenz.GetCodeActive(LizenzCode) || lizenz.GetTestModus(LizenzCode));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
