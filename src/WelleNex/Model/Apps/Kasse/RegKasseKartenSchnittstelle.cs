// Schnittstelle zum Kartenterminal (Bankomat- und Kreditkarten) über das Protokoll "BK EPS 4.2".
// Das Protokoll des Terminals und seine Anschlussdaten (Adresse, Port) sind im Programm nirgends beschrieben
// und nicht zu haben; diese Klasse ist daher ein schlichter Platzhalter: sie baut keine Verbindung auf und
// meldet jede Transaktion als nicht möglich (TransaktionsStatus = Abbruch, BkEps42Zahlung gibt einen
// Fehlertext zurück), so dass die Kasse keine Kartenzahlung verbucht, die nicht stattgefunden hat.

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

        private const string KeinTerminal = "Kartenterminal (BK EPS 4.2) nicht erreichbar: die Anbindung des Terminals ist in diesem Programm nicht vorhanden.";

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
        /// Startet das Warten auf Antworten des Terminals. Ohne Terminalanbindung wird nur protokolliert.
        /// </summary>
        public void BkEps42WaitForResponseStarten()
        {
            Logger.Warning(KeinTerminal);
        }

        /// <summary>
        /// Startet eine Kartenzahlung über den Betrag.
        /// </summary>
        /// <returns>Leer, wenn die Transaktion gestartet wurde, sonst der Fehlertext.</returns>
        public string BkEps42Zahlung(decimal betrag)
        {
            TransaktionsStatus = AktStatus.Abbruch;
            Logger.Warning(string.Format("Kartenzahlung über {0:c} nicht möglich. {1}", betrag, KeinTerminal));
            return KeinTerminal;
        }

        /// <summary>
        /// Tagesabschluss der Kreditkarten am Terminal.
        /// </summary>
        public void BkEps42EndeCredit()
        {
            Logger.Warning("Kreditkarten-Abschluss nicht möglich. " + KeinTerminal);
        }

        /// <summary>
        /// Tagesabschluss der Bankomatkarten am Terminal.
        /// </summary>
        public void BkEps42EndeDebit()
        {
            Logger.Warning("Bankomatkarten-Abschluss nicht möglich. " + KeinTerminal);
        }

        #endregion
    }
}
