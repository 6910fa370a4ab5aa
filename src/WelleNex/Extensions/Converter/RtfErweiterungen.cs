/*
 * Wraps plain text in a minimal RTF document for position descriptions, using the font name and
 * size from the settings, with fallbacks. The header declares one font and a size in half-points.
 * Each input line becomes an escaped paragraph. Input that already starts with an RTF group is
 * returned untouched, so applying the conversion twice changes nothing.
 */
using System;
using System.Globalization;
using System.Text;

namespace WelleNex.Extensions.Converter
{
    /// <summary>
    /// Umwandlung von reinem Text in RTF, wie sie die Positionsbeschreibungen erwarten.
    /// </summary>
    public static class RtfErweiterungen
    {
        /// <summary>
        /// These fallbacks apply when the settings give no font name, or no size that parses and is
        /// positive.
        /// </summary>
        private const string StandardSchrift = "Microsoft Sans Serif";
        private const float StandardSchriftgroesse = 8.25f;

        /// <summary>
        /// Macht aus reinem Text ein RTF-Dokument in der eingestellten Schrift (Settings.Font, Settings.FontSizeSetting),
        /// so wie es der RTF-Editor beim Zurückschreiben tut. RTF, null und leerer Text bleiben, wie sie sind.
        /// </summary>
        public static string ConvertIfTypeStringToRtf(this string text)
        {
            if (string.IsNullOrEmpty(text) || IstRtf(text))
            {
                return text;
            }

            var rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 ");
            // The font name is escaped as well, so braces or backslashes in it cannot break the
            // font table.
            rtf.Append(Maskieren(Schriftart()));
            rtf.Append(";}}\r\n");
            rtf.Append(@"\viewkind4\uc1\pard\f0\fs");
            // \fs takes half-points, so the size is doubled and rounded away from zero. For
            // example, 8.25 becomes 16.5 and then 17, and 10.5 becomes 21.
            rtf.Append(((int)Math.Round(Schriftgroesse() * 2, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture));
            rtf.Append(' ');

            // Every line-ending style is normalised to \n before splitting. Each piece, the last
            // one included, ends with \par. So "a\r\nb" gives two paragraphs, and text that ends
            // in a newline gives a trailing empty paragraph.
            var zeilen = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (var i = 0; i < zeilen.Length; i++)
            {
                rtf.Append(Maskieren(zeilen[i]));
                rtf.Append("\\par\r\n");
            }

            rtf.Append('}');
            return rtf.ToString();
        }

        private static bool IstRtf(string text)
        {
            // Leading whitespace is allowed before "{\rtf", and the comparison is ordinal.
            return text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal);
        }

        private static string Schriftart()
        {
            var schrift = WelleNex.Einstellungen.Settings.Instance.Font;
            return string.IsNullOrWhiteSpace(schrift) ? StandardSchrift : schrift;
        }

        private static float Schriftgroesse()
        {
            float groesse;
            var eingestellt = WelleNex.Einstellungen.Settings.Instance.FontSizeSetting;
            // The current culture is tried first, then the invariant culture. Under a German
            // culture "10,5" parses directly. "10.5" fails there, because Float allows no group
            // separators, and then parses as 10.5 under the invariant culture. Zero or a negative
            // size falls back to 8.25.
            if ((float.TryParse(eingestellt, NumberStyles.Float, CultureInfo.CurrentCulture, out groesse)
                 || float.TryParse(eingestellt, NumberStyles.Float, CultureInfo.InvariantCulture, out groesse))
                && groesse > 0)
            {
                return groesse;
            }
            return StandardSchriftgroesse;
        }

        /// <summary>
        /// Steuerzeichen des RTF maskieren; Zeichen außerhalb von ASCII als \uN? (Unicode mit Ersatzzeichen).
        /// </summary>
        private static string Maskieren(string text)
        {
            var ergebnis = new StringBuilder(text.Length);
            foreach (var zeichen in text)
            {
                switch (zeichen)
                {
                    case '\\':
                        ergebnis.Append(@"\\");
                        break;
                    case '{':
                        ergebnis.Append(@"\{");
                        break;
                    case '}':
                        ergebnis.Append(@"\}");
                        break;
                    case '\t':
                        ergebnis.Append(@"\tab ");
                        break;
                    default:
                        // Other characters below a space are dropped. Line breaks are already gone
                        // after the split, and tab is handled above.
                        if (zeichen < 0x20)
                        {
                            break;
                        }
                        if (zeichen > 0x7e)
                        {
                            ergebnis.Append(@"\u");
                            ergebnis.Append(((short)zeichen).ToString(CultureInfo.InvariantCulture));
                            ergebnis.Append('?');
                        }
                        else
                        {
                            ergebnis.Append(zeichen);
                        }
                        break;
                }
            }
            return ergebnis.ToString();
        }
    }
}
