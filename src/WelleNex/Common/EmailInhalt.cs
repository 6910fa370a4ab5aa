namespace WelleNex.Common
{
    /// <summary>
    /// Inhalt der internen Email an einen Mitarbeiter (Mitarbeiter.SendeEmail).
    /// </summary>
    public enum EmailInhalt
    {
        /// <summary>Bestätigungscode für eine neue Emailadresse</summary>
        EmailToken,
        /// <summary>Neues Passwort, das beim nächsten Login geändert wird</summary>
        KennwortVergessen,
        /// <summary>Neuer Bestätigungscode</summary>
        TokenVergessen
    }
}
