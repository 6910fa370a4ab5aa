using System;
using System.Collections.Generic;

namespace WelleNex.Common
{
    /// <summary>
    /// Steuert den Programmstart.
    /// </summary>
    public class StartInitModel
    {
        private static StartInitModel _instance;

        public static StartInitModel Instance
        {
            get { return _instance ?? (_instance = new StartInitModel()); }
        }

        /// <summary>
        /// Ein Zeichen (8 Bit) des Datenbank-Kennworts, wird in DalBase eingesetzt.
        /// </summary>
        public List<int> DlZus
        {
            get { return new List<int> { 0, 1, 0, 1, 1, 0, 0, 0 }; }
        }

        /// <summary>
        /// Beendet das Programm (z. B. wenn die Datenbank fehlt).
        /// </summary>
        public void Beenden()
        {
            Logger.Information("Programm wird beendet.");
            Environment.Exit(0);
        }
    }
}
