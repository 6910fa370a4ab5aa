using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Model.Common
{
    /// <summary>
    /// Aufgaben rund um die gesicherten Registrierkassen-Datensätze.
    /// </summary>
    public static class Kassenaufgaben
    {
        /// <summary>
        /// SHA-256 (Base64) über die gespeicherten Spalten der Tabellenklasse T (wie DalBase sie abbildet) samt ID,
        /// ohne den Hash selbst; Eigenschaften einer abgeleiteten Klasse (z. B. KassenbuchungExtended) zählen nicht.
        /// Werte werden so geschrieben, wie sie aus der Datenbank zurückkommen (Datum auf Sekunden, Beträge auf die sechs
        /// Nachkommastellen der Spalten DECIMAL(24,6)), damit der Hash eines gelesenen Datensatzes nachgerechnet werden kann.
        /// </summary>
        public static string GetHashFromProps<T>(T element) where T : DbModelBasis
        {
            var props = DalBase.SicherheitsGetProps<T>()
                .Where(p => p.Name != "Hash")
                .OrderBy(p => p.Name, StringComparer.Ordinal);

            var text = new StringBuilder();
            foreach (var prop in props)
            {
                text.Append(prop.Name).Append('=').Append(Wert(prop.GetValue(element))).Append(';');
            }

            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())));
            }
        }

        private static string Wert(object wert)
        {
            if (wert == null) return string.Empty;
            if (wert is DateTime) return ((DateTime)wert).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (wert is decimal) return Math.Round((decimal)wert, 6, MidpointRounding.AwayFromZero).ToString("0.######", CultureInfo.InvariantCulture);
            if (wert is TimeSpan) return ((TimeSpan)wert).TotalMinutes.ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(wert, CultureInfo.InvariantCulture);
        }
    }
}
