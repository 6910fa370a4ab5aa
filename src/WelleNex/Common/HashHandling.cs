using System;
using System.Security.Cryptography;
using System.Text;

namespace WelleNex.Common
{
    /// <summary>
    /// Gesalzene Hashes für Passwörter und Bestätigungscodes, dazu zufällige Zeichenfolgen.
    /// Ein Hash wird in der Form "algorithmus$salz$hash" gespeichert (z.B. "sha1$q0Ez...==$3f2a..."):
    /// Algorithmus und Salz stehen im gespeicherten Wert, so kann Verifiziere ihn ohne weitere Angaben prüfen.
    /// Der Hash ist der Hex-Wert (Kleinbuchstaben) von PBKDF2 mit dem Algorithmus über die UTF-8-Bytes von Text und Salz,
    /// gestreckt über <see cref="Iterationen"/> Durchläufe, damit ein bekannt gewordener Hash nicht billig durchprobiert werden kann.
    /// </summary>
    public static class HashHandling
    {
        #region Enums

        public enum HashAlgorithmus
        {
            Sha1,
            Sha256
        }

        #endregion

        #region Konstanten

        private const char Trennzeichen = '$';
        private const int SalzBytes = 16;
        private const int Iterationen = 100000;

        /// <summary>
        /// Zeichen für Codes und Passwörter, die per Email verschickt und abgetippt werden (ohne 0/O, 1/l/I).
        /// </summary>
        private const string Zeichenvorrat = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";

        #endregion

        #region öffentliche Methoden

        /// <summary>
        /// Erstellt den gespeicherten Hash eines Textes.
        /// </summary>
        /// <param name="text">Zu hashender Text (null wie leer)</param>
        /// <param name="salz">Salz; null oder leer erzeugt ein zufälliges</param>
        /// <param name="algorithmus">Hash-Algorithmus</param>
        /// <returns>"algorithmus$salz$hash"</returns>
        public static string ErstelleHash(string text, string salz, HashAlgorithmus algorithmus)
        {
            if (string.IsNullOrEmpty(salz))
            {
                salz = Convert.ToBase64String(RandomNumberGenerator.GetBytes(SalzBytes));
            }
            else if (salz.IndexOf(Trennzeichen) >= 0)
            {
                throw new ArgumentException("Das Salz darf kein '" + Trennzeichen + "' enthalten.", "salz");
            }
            return AlgorithmusName(algorithmus) + Trennzeichen + salz + Trennzeichen + BerechneHash(text, salz, algorithmus);
        }

        /// <summary>
        /// Prüft, ob der Text zum gespeicherten Hash passt.
        /// </summary>
        /// <param name="text">Eingegebener Text</param>
        /// <param name="hash">Gespeicherter Hash aus ErstelleHash</param>
        /// <param name="algorithmus">Algorithmus, mit dem der Hash erstellt sein muss</param>
        public static bool Verifiziere(string text, string hash, HashAlgorithmus algorithmus)
        {
            if (string.IsNullOrEmpty(hash)) return false;
            string[] teile = hash.Split(Trennzeichen);
            if (teile.Length != 3 || teile[0] != AlgorithmusName(algorithmus) || teile[1].Length == 0) return false;
            string erwartet = BerechneHash(text, teile[1], algorithmus);
            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(erwartet), Encoding.UTF8.GetBytes(teile[2]));
        }

        /// <summary>
        /// Zufällige Zeichenfolge (kryptographischer Zufall) aus gut lesbaren Buchstaben und Ziffern.
        /// </summary>
        /// <param name="laenge">Anzahl der Zeichen</param>
        public static string ZufaelligeZeichenfolge(int laenge)
        {
            if (laenge <= 0) return string.Empty;
            return RandomNumberGenerator.GetString(Zeichenvorrat, laenge);
        }

        #endregion

        #region private Methoden

        private static string AlgorithmusName(HashAlgorithmus algorithmus)
        {
            switch (algorithmus)
            {
                case HashAlgorithmus.Sha1:
                    return "sha1";
                case HashAlgorithmus.Sha256:
                    return "sha256";
                default:
                    throw new ArgumentOutOfRangeException("algorithmus");
            }
        }

        private static string BerechneHash(string text, string salz, HashAlgorithmus algorithmus)
        {
            byte[] daten = Encoding.UTF8.GetBytes(text ?? string.Empty);
            byte[] salzDaten = Encoding.UTF8.GetBytes(salz);
            switch (algorithmus)
            {
                case HashAlgorithmus.Sha1:
                    return Convert.ToHexStringLower(Rfc2898DeriveBytes.Pbkdf2(daten, salzDaten, Iterationen, HashAlgorithmName.SHA1, 20));
                case HashAlgorithmus.Sha256:
                    return Convert.ToHexStringLower(Rfc2898DeriveBytes.Pbkdf2(daten, salzDaten, Iterationen, HashAlgorithmName.SHA256, 32));
                default:
                    throw new ArgumentOutOfRangeException("algorithmus");
            }
        }

        #endregion
    }
}
