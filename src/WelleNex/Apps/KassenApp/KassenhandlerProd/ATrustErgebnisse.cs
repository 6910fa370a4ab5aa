namespace WelleNex.Apps.KassenApp.KassenhandlerProd
{
    // Rückgabewerte der A-Trust-Signaturbibliothek (ATrustRegistrierkasseComLib), wie ATrustCommunicator sie
    // umwandelt. Die Zahlenwerte sind die Rückgabecodes der Bibliothek: 0 = in Ordnung, 1 = Fehler.
    // Weitere Gerätecodes der Statusabfragen kommen unbenannt als Zahl durch; 6 (WelleNexFehler) setzt
    // ATrustCommunicator selbst, wenn die Bibliothek gar nicht erst geladen oder befragt werden konnte.

    #region Statusabfragen

    /// <summary>Ergebnis von CheckSoftware (Software der Signaturkarte).</summary>
    public enum SoftwareState
    {
        Ok = 0,
        Error = 1,
        /// <summary>Bibliothek nicht ladbar oder Abfrage mit Ausnahme abgebrochen.</summary>
        WelleNexFehler = 6
    }

    /// <summary>Ergebnis von Initialize (Sitzung mit der Signaturkarte).</summary>
    public enum InitializeState
    {
        Ok = 0,
        Error = 1,
        /// <summary>Bibliothek nicht ladbar oder Abfrage mit Ausnahme abgebrochen.</summary>
        WelleNexFehler = 6
    }

    /// <summary>Ergebnis von CheckCard (Signaturkarte vorhanden und lesbar).</summary>
    public enum CardState
    {
        Ok = 0,
        Error = 1,
        /// <summary>Bibliothek nicht ladbar oder Abfrage mit Ausnahme abgebrochen.</summary>
        WelleNexFehler = 6
    }

    /// <summary>Ergebnis von LoadInfo (Zertifikat und ZDA-Kennung gelesen).</summary>
    public enum LoadInfoState
    {
        Ok = 0,
        Error = 1,
        /// <summary>Bibliothek nicht ladbar oder Abfrage mit Ausnahme abgebrochen.</summary>
        WelleNexFehler = 6
    }

    #endregion

    #region Signatur, Sitzung, Kodierung

    /// <summary>Ergebnis von Sign.</summary>
    public enum SignatureResult
    {
        Ok = 0,
        Error = 1,
        /// <summary>Die Sitzung mit der Karte ist nicht initialisiert.</summary>
        ClientNotInitialized = 2
    }

    /// <summary>Ergebnis von Finalize (Sitzung beenden).</summary>
    public enum DbResult
    {
        Ok = 0,
        Error = 1
    }

    /// <summary>
    /// Ergebnis der AES-ICM-, Base64- und SHA-256-Hilfen. (HashSigVorigerBeleg meldet einen Fehler mit -1;
    /// ATrustCommunicator prüft diesen Wert direkt.)
    /// </summary>
    public enum DecryptDecodeResult
    {
        Ok = 0,
        Error = 1
    }

    #endregion
}
