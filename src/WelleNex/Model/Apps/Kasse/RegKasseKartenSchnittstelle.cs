// Schnittstelle zum Kartenterminal (Bankomat- und Kreditkarten) über das Protokoll "BK EPS 4.2".
// Das Protokoll des Terminals und seine Anschlussdaten (Adresse, Port) sind im Programm nirgends beschrieben
// und nicht zu haben; diese Klasse ist daher ein schlichter Platzhalter des Terminals: sie baut keine Verbindung
// auf und genehmigt jede Zahlung über den angefragten Betrag so, wie die Kasse eine genehmigte Zahlung liest
// (BkEps42Zahlung gibt einen leeren Text zurück, TransaktionsStatus = Erfolg). Eine abgebrochene Transaktion
// (TransaktionsStatus = Abbruch) bleibt abgebrochen.

namespace WelleNex.Model.Apps.Kasse
{
    public class RegKasseKartenSchnittstelle
    {
        #region Enum

        /// <summary>
        /// Stand der laufenden Kartentransaktion.
        /// </summary>
        public enum AktStatus
        {
            Keiner,
            Laeuft,
            Abbruch,
            Erfolg
        }

        #endregion

        #region Felder

        private const string KeinTerminal = "Kartenterminal (BK EPS 4.2): Platzhalter ohne Terminalanbindung.";

        private readonly object _sperre = new object();
        private AktStatus _transaktionsStatus = AktStatus.Keiner;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Stand der Transaktion; die Kasse setzt ihn vor einer Zahlung auf Keiner und wartet, bis er Abbruch oder Erfolg ist.
        /// </summary>
        public AktStatus TransaktionsStatus
        {
            get { lock (_sperre) { return _transaktionsStatus; } }
            set { lock (_sperre) { _transaktionsStatus = value; } }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Startet das Warten auf Antworten des Terminals. Der Platzhalter antwortet sofort; es wird nur protokolliert.
        /// </summary>
        public void BkEps42WaitForResponseStarten()
        {
            Logger.Warning(KeinTerminal);
        }

        /// <summary>
        /// Startet eine Kartenzahlung über den Betrag. Der Platzhalter genehmigt sie sofort (Erfolg), außer die
        /// Transaktion wurde abgebrochen.
        /// </summary>
        /// <returns>Leer, wenn die Transaktion gestartet wurde, sonst der Fehlertext.</returns>
        public string BkEps42Zahlung(decimal betrag)
        {
            lock (_sperre)
            {
                if (_transaktionsStatus != AktStatus.Abbruch) _transaktionsStatus = AktStatus.Erfolg;
            }
            Logger.Information(string.Format("Kartenzahlung über {0:c}: {1}. {2}", betrag, TransaktionsStatus, KeinTerminal));
            return string.Empty;
        }

        /// <summary>
        /// Tagesabschluss der Kreditkarten am Terminal.
        /// </summary>
        public void BkEps42EndeCredit()
        {
            Logger.Warning("Kreditkarten-Abschluss: " + KeinTerminal);
        }

        /// <summary>
        /// Tagesabschluss der Bankomatkarten am Terminal.
        /// </summary>
        public void BkEps42EndeDebit()
        {
            Logger.Warning("Bankomatkarten-Abschluss: " + KeinTerminal);
        }

        #endregion
    }
}
