using System.Globalization;

namespace WelleNex
{
    /// <summary>
    /// Die Länder, auf die WelleNex eingestellt sein kann (Fußleiste, Rundung).
    /// </summary>
    public enum CountrySettings
    {
        DE = 1,
        AT = 2,
        CH = 3,
        Neutral = 4
    }

    /// <summary>
    /// Das Land, auf das die Anwendung eingestellt ist (aus der Kultur des Programms).
    /// </summary>
    public class Landeseinstellung
    {
        public Landeseinstellung(CountrySettings land)
        {
            Land = land;
        }

        public CountrySettings Land { get; private set; }

        /// <summary>Kennzahl des Landes (= (int)CountrySettings).</summary>
        public int ID
        {
            get { return (int)Land; }
        }

        /// <summary>
        /// Das Land zur Kultur (de-DE, de-AT, de-CH); jede andere ist neutral.
        /// </summary>
        public static Landeseinstellung ZurKultur(CultureInfo kultur)
        {
            string name = kultur != null ? kultur.Name : string.Empty;
            if (name.EndsWith("-DE", System.StringComparison.OrdinalIgnoreCase)) return new Landeseinstellung(CountrySettings.DE);
            if (name.EndsWith("-AT", System.StringComparison.OrdinalIgnoreCase)) return new Landeseinstellung(CountrySettings.AT);
            if (name.EndsWith("-CH", System.StringComparison.OrdinalIgnoreCase)) return new Landeseinstellung(CountrySettings.CH);
            return new Landeseinstellung(CountrySettings.Neutral);
        }
    }
}
