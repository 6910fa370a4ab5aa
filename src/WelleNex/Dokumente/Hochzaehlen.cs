using System.Text;

namespace WelleNex.Dokumente
{
    /// <summary>
    /// Zählt eine alphanumerische Nummer weiter: die letzte Ziffer oder der letzte Buchstabe wird erhöht,
    /// mit Übertrag nach links ("RE-0099" → "RE-0100", "A" → "B", "AZ" → "BA", "9" → "10").
    /// Vorsilben und führende Nullen bleiben erhalten.
    /// </summary>
    public class Hochzaehlen
    {
        public Hochzaehlen(string source)
        {
            SourceString = source ?? string.Empty;
        }

        /// <summary>
        /// Die aktuelle Nummer (nach <see cref="Increment"/> die erhöhte).
        /// </summary>
        public string SourceString { get; private set; }

        /// <summary>
        /// Erhöht die Nummer um eins und gibt die neue Nummer zurück.
        /// </summary>
        public string Increment()
        {
            var nummer = new StringBuilder(SourceString);
            int i = nummer.Length - 1;
            while (i >= 0 && !IstZaehlzeichen(nummer[i]))
            {
                i--;
            }

            if (i < 0)
            {
                // nichts zum Zählen: Zähler an das Ende anhängen
                nummer.Append('1');
                SourceString = nummer.ToString();
                return SourceString;
            }

            while (true)
            {
                char zeichen = nummer[i];
                if (zeichen == '9' || zeichen == 'z' || zeichen == 'Z')
                {
                    nummer[i] = zeichen == '9' ? '0' : (char)(zeichen - 25);
                    if (i == 0 || !IstZaehlzeichen(nummer[i - 1]))
                    {
                        // Übertrag über die erste Stelle: eine Stelle mehr
                        nummer.Insert(i, zeichen == '9' ? '1' : (char)(zeichen - 25));
                        break;
                    }
                    i--;
                }
                else
                {
                    nummer[i] = (char)(zeichen + 1);
                    break;
                }
            }

            SourceString = nummer.ToString();
            return SourceString;
        }

        /// <summary>
        /// Meldungstext, wenn eine eingegebene Nummer von der erwarteten abweicht, mit den Nummern,
        /// die bei Übernahme folgen würden.
        /// </summary>
        public static string GetMessageBoxTextWithExamples(string eingegeben, string erwartet)
        {
            var beispiel = new Hochzaehlen(eingegeben);
            var folgende = beispiel.Increment() + ", " + beispiel.Increment() + ", " + beispiel.Increment();
            return string.Format(
                "Die eingegebene Nummer \"{0}\" weicht von der erwarteten Nummer \"{1}\" ab.\n\n" +
                "Soll das Nummernsystem übernommen werden? Die nächsten Nummern wären dann: {2}.",
                eingegeben, erwartet, folgende);
        }

        private static bool IstZaehlzeichen(char zeichen)
        {
            return (zeichen >= '0' && zeichen <= '9') || (zeichen >= 'a' && zeichen <= 'z') || (zeichen >= 'A' && zeichen <= 'Z');
        }
    }
}
