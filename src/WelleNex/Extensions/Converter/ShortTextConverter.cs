namespace WelleNex.Extensions.Converter
{
    /// <summary>
    /// Kürzt Texte auf die Länge eines Access-Kurztextfelds (TEXT(255)).
    /// </summary>
    public static class ShortTextConverter
    {
        /// <summary>
        /// Die größte Länge eines Access-Kurztexts.
        /// </summary>
        public const int MaximaleLaenge = 255;

        /// <summary>
        /// Gibt den Text zurück, auf höchstens 255 Zeichen gekürzt; null bleibt null.
        /// </summary>
        public static string Convert(string text)
        {
            if (text == null || text.Length <= MaximaleLaenge)
            {
                return text;
            }
            return text.Substring(0, MaximaleLaenge);
        }
    }
}
