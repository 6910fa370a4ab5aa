/*
 * Builds a display label from a record number and a name, where the private flag decides whether a
 * person's name or the company name is preferred; the other name is used only when the preferred
 * one is empty.
 */
using System;
using WelleNex._Resources.Languages;
using WelleNex.Dokumente;

namespace WelleNex.DbModel.DAL
{
    /// <summary>
    /// Methoden, die mehrere Tabellen beinhalten
    /// </summary>
    public static class DalSpecial
    {
        public static string BuildNumberName(bool isPrivat, string nummer, string firmenname, string nachname,
            string vorname)
        {
            string text = "";

            if (isPrivat)
            {
                // Null and whitespace-only parts count as empty, so a private record with blank
                // name fields falls back to the company name.
                if ((nachname?.Trim() ?? "") + (vorname?.Trim() ?? "") != "")
                {
                    text = vorname + " " + nachname;
                }
                else if ((firmenname?.Trim() ?? "") != "")
                {
                    text = firmenname;
                }
            }
            else
            {
                if ((firmenname?.Trim() ?? "") != "")
                {
                    text = firmenname;
                }
                else if ((nachname?.Trim() ?? "") + (vorname?.Trim() ?? "") != "")
                {
                    // An empty first name is left out together with its space, e.g. vorname "" and
                    // nachname "Smith" give "Smith".
                    text = (vorname != "" ? vorname + " " : "") + nachname;
                }
            }

            // Example: nummer "1001" and text "ABC GmbH" give "1001 | ABC GmbH"; if only one part
            // is present, it is returned alone.
            if (!string.IsNullOrEmpty(nummer) && !string.IsNullOrEmpty(text))
            {
                return nummer + " | " + text;
            }
            else if (string.IsNullOrEmpty(nummer) && !string.IsNullOrEmpty(text))
            {
                return text;
            }

            else if (!string.IsNullOrEmpty(nummer) && string.IsNullOrEmpty(text))
            {
                return nummer;
            }

            return Strings.KEIN_NAME_ZUGEWIESEN;
        }
    }
}
