using System.Collections.Generic;

namespace WelleNex.Common
{
    // ReSharper disable once InconsistentNaming
    public class ZuweisungsDaten
    {
        /// <summary>
        ///     Konstruktor
        /// </summary>
        /// <param name="externeSpalten"></param>
        /// <param name="interneSpalten"></param>
        public ZuweisungsDaten(List<string> externeSpalten, ObservableDictionary<string, string> interneSpalten)
        {
            ExterneSpalten = externeSpalten;
            InterneSpalten = interneSpalten;
        }

        /// <summary>
        ///     Externe Spalten
        /// </summary>
        public List<string> ExterneSpalten { get; set; }

        /// <summary>
        /// Interne Spalten
        /// </summary>
        public ObservableDictionary<string, string> InterneSpalten { get; set; }
    }
}
