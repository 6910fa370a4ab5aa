using System;

namespace WelleNex.Credentials
{
    /// <summary>
    /// Prüft beim ersten Zugriff die Lizenz (LicHandler) und hält das Ergebnis für das ganze Programm.
    /// </summary>
    public static class CredentialManager
    {
        #region Felder

        /// <summary>Kennung des Hauptmoduls WelleNex 2016 in der Lizenzdatei.</summary>
        public const string Hauptmodul = "KB2016";

        private static readonly object Sperre = new object();
        private static Credential _credential;
        private static GuiRechte _guiRechte;
        private static LicHandler _licHandler;

        #endregion

        #region Eigenschaften

        /// <summary>Was die Lizenz erlaubt.</summary>
        public static Credential Credential
        {
            get
            {
                lock (Sperre)
                {
                    if (_credential == null) LizenzPruefen();
                    return _credential;
                }
            }
        }

        /// <summary>Welche Programmteile die Lizenz in der Oberfläche freigibt.</summary>
        public static GuiRechte GuiRechte
        {
            get
            {
                lock (Sperre)
                {
                    if (_credential == null) LizenzPruefen();
                    return _guiRechte;
                }
            }
        }

        /// <summary>Die geprüfte Lizenz; null, wenn die Lizenzprüfung fehlgeschlagen ist.</summary>
        public static LicHandler LicHandler
        {
            get
            {
                lock (Sperre)
                {
                    if (_credential == null) LizenzPruefen();
                    return _licHandler;
                }
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Prüft die Lizenz (neu). Schlägt die Prüfung fehl, ist nichts freigeschaltet.
        /// </summary>
        public static void LizenzPruefen()
        {
            lock (Sperre)
            {
                try
                {
                    _licHandler = new LicHandler(Hauptmodul);
                }
                catch (Exception ex)
                {
                    Logger.Warning("Lizenzprüfung fehlgeschlagen: " + ex.Message, "CredentialManager");
                    _licHandler = null;
                }
                _credential = new Credential(_licHandler);
                _guiRechte = new GuiRechte(_credential);
                Logger.Information("Lizenz: " + _credential.Typ + (_credential.IsDemo ? " (Test)" : string.Empty) + (_credential.IsExpired ? " (abgelaufen)" : string.Empty), "CredentialManager");
            }
        }

        #endregion
    }
}
