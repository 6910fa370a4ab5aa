/*
 * Checks the license online and keeps the last result in a lazily filled singleton. Pruefen asks
 * the LicHandler of CredentialManager and maps its answer to a status. AktuellerStatus runs that
 * check only on its first read. After that it returns the stored result until Pruefen is called
 * again.
 */
using System;
using WelleNex.Credentials;

namespace WelleNex.Mirage
{
    /// <summary>
    /// Online-Prüfung der Lizenz (LicHandler.ErhalteOnlineLizenzStatus): gesperrte Seriennummern erkennen.
    /// </summary>
    public class LizenzPruefung
    {
        #region Felder

        /// <summary>Antwort des Lizenzservers: Seriennummer gesperrt (vgl. LicHandler.GetLizenzierungFehler).</summary>
        private const int StatusGesperrt = 3018;

        private static readonly LizenzPruefung _instance = new LizenzPruefung();
        /// <summary>
        /// Null until the first check; Pruefen stores its result here whether the check succeeded
        /// or not.
        /// </summary>
        private Lizenzierungsstati? _aktuellerStatus;

        #endregion

        #region Singleton

        public static LizenzPruefung Instance
        {
            get { return _instance; }
        }

        private LizenzPruefung()
        {
        }

        #endregion

        /// <summary>
        /// Der Status der letzten Prüfung; beim ersten Zugriff wird geprüft.
        /// </summary>
        public Lizenzierungsstati AktuellerStatus
        {
            get
            {
                if (!_aktuellerStatus.HasValue) Pruefen();
                return _aktuellerStatus.Value;
            }
        }

        /// <summary>
        /// Fragt den Lizenzstatus online ab.
        /// </summary>
        public Lizenzierungsstati Pruefen()
        {
            Lizenzierungsstati status = Lizenzierungsstati.Unbekannt;
            LicHandler lizenz = CredentialManager.LicHandler;
            if (lizenz == null)
            {
                Logger.Warning("Online-Lizenzprüfung nicht möglich: keine gültige Lizenz.", "LizenzPruefung");
            }
            else
            {
                try
                {
                    int antwort = lizenz.ErhalteOnlineLizenzStatus();
                    // Answer 0 means valid and StatusGesperrt means blocked; any other answer is
                    // only logged, and the status stays Unbekannt.
                    if (antwort == 0)
                    {
                        status = Lizenzierungsstati.InOrdnung;
                    }
                    else if (antwort == StatusGesperrt)
                    {
                        status = Lizenzierungsstati.Gesperrt;
                    }
                    else
                    {
                        Logger.Warning("Online-Lizenzprüfung: Antwort " + antwort, "LizenzPruefung");
                    }
                }
                catch (Exception ex)
                {
                    // A failed call also leaves the status at Unbekannt, so an exception is never
                    // read as blocked.
                    Logger.Error("Online-Lizenzprüfung fehlgeschlagen: " + ex, "LizenzPruefung");
                }
            }
            // Unbekannt is cached like any other result, so AktuellerStatus does not repeat a
            // failed first check.
            _aktuellerStatus = status;
            return status;
        }
    }
}
