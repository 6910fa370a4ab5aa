namespace WelleNex.Credentials
{
    /// <summary>
    /// Art der Lizenz eines Moduls. LicHandler.GetCredentialType bildet sie aus der Zahl der Lizenzen + 1:
    /// ohne Aktivierung (0 Lizenzen) Test, nach der Aktivierung (1 Lizenz, vgl. LicHandler.IstBereitsAktiviert) Vollversion.
    /// </summary>
    public enum CredentialType
    {
        Unbekannt = 0,
        Test = 1,
        Vollversion = 2
    }
}
