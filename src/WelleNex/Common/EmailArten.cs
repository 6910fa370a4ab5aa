namespace WelleNex.Common
{
    /// <summary>
    /// Gründe, aus denen der Versand einer E-Mail nicht (vollständig) gelungen ist.
    /// </summary>
    public enum FehlerEmailSenden
    {
        #region Prüfung vor dem Versand

        KeineAbsender,
        KeinEmpfaenger,
        UsernameLeer,
        PasswortLeer,
        HostLeer,
        PortFalsch,
        BetreffLeer,
        InhaltLeer,

        #endregion

        #region Zusammenstellen der Nachricht

        AbsenderHinzufuegen,
        EmpfaengerHinzufuegen,
        KopieEmpfaengerHinzufuegen,
        BlindKopieEmpfaengerHinzufuegen,
        AnhangExistiertNicht,
        AnhangHinzufuegen,

        #endregion

        #region Versand

        ObjectDisposedEx,
        ArgumentNullEx,
        SmtpFailedRecipientsEx,
        InvalidOperationEx,
        SmtpEx,
        Unbekannt

        #endregion
    }

    /// <summary>
    /// Rolle einer Adresse in einer E-Mail.
    /// </summary>
    public enum ToCcBcc
    {
        /// <summary>Empfänger.</summary>
        To,
        /// <summary>Kopie.</summary>
        Cc,
        /// <summary>Blindkopie.</summary>
        Bcc,
        /// <summary>Absender.</summary>
        Abs
    }
}
