using System.Collections.Generic;
using WelleNex._Resources.Languages;

namespace WelleNex.Kassabuch
{
    /// <summary>
    /// Wann die fortlaufende Nummer eines Kassenbuchs wieder bei 1 beginnt.
    /// KassenbuchKasse.ResetStyle (Spalte ResetStyle) ist der Index in ResetStyleItemSource.
    /// </summary>
    public static class ResetStyle
    {
        /// <summary>
        /// Die Auswahl in der Anzeigesprache: 0 = jährlich, 1 = monatlich.
        /// </summary>
        public static IList<string> ResetStyleItemSource
        {
            get
            {
                return new List<string>
                {
                    Strings.JAEHRLICH,
                    Strings.MONATLICH
                };
            }
        }
    }
}
