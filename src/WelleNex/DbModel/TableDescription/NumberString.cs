/*
 * Wraps a text number and orders it naturally. Teile cuts each value into runs of digits and
 * non-digits, and CompareTo compares the runs pairwise: as numbers where both parse as long,
 * otherwise as text ignoring case.
 */
using System;
using System.Text.RegularExpressions;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Nummer, die als Text gespeichert wird (Kundennummer, Betreff "RE-2016-0012", ...).
    /// Beim Sortieren werden die Zahlenteile als Zahlen verglichen, also "RE-9" vor "RE-10".
    /// </summary>
    [Serializable]
    public class NumberString : IComparable
    {
        private static readonly Regex Teile = new Regex(@"\d+|\D+");

        public NumberString(string value)
        {
            // A null value is stored as empty text, so Value is never null.
            Value = value ?? string.Empty;
        }

        public string Value { get; private set; }

        public int CompareTo(object obj)
        {
            var other = obj as NumberString;
            // Anything that is not a NumberString, null included, sorts before this one.
            if (other == null) return 1;

            var a = Teile.Matches(Value);
            var b = Teile.Matches(other.Value);
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                int ergebnis;
                long x, y;
                // Example: "RE-9" splits into "RE-" and "9", and "RE-10" into "RE-" and "10", so 9
                // < 10 decides. Digit runs too long for long fall back to text comparison.
                if (long.TryParse(a[i].Value, out x) && long.TryParse(b[i].Value, out y))
                {
                    ergebnis = x.CompareTo(y);
                }
                else
                {
                    ergebnis = string.Compare(a[i].Value, b[i].Value, StringComparison.CurrentCultureIgnoreCase);
                }
                if (ergebnis != 0) return ergebnis;
            }
            // When all shared runs are equal, the value with fewer runs sorts first, so "RE" comes
            // before "RE-1".
            return a.Count.CompareTo(b.Count);
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
