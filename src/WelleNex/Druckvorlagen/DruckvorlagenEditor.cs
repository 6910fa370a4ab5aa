/*
 * Edits the paper size of a print template in the reports-in-use folder through the List & Label
 * DOM. Each public method calls InitLL, then OpenLL, then edits the first region's paper and ends
 * with CloseAndSaveLL. The static LL and proj fields are shared by all calls and replaced by every
 * InitLL. aktuelleBreite and aktuelleHoehe keep their values between calls, so a failed open
 * returns the last size seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using combit.ListLabel21;
using combit.ListLabel21.Dom;
using WelleNex.FileUtility;
using System.IO;

namespace WelleNex.Druckvorlagen
{
    public class DruckvorlagenEditor
    {
        // Falls eine neue Bondrucker hinzugefügt wird, geben Sie dessen Workstation/Kasse Namen in "ErhalteBonId" ein
        static combit.ListLabel21.ListLabel LL;
        private static ProjectList proj;
        static int aktuelleHoehe;
        static int aktuelleBreite;


        /// <summary>
        /// Width is given in whole units and stored times 1000. For example, 210 becomes "210000"
        /// and is accepted. 298 gives 298000, which is above 297010, so the current width is read
        /// instead. A value of zero or below also only reads the width. If the stored text does not
        /// parse, TryParse sets the result to 0. The template is saved even when nothing changed.
        /// </summary>
        public static int SetLayoutBreite(string druckvorlage, int breite = 0)
        {
            InitLL();
            if (!OpenLL(druckvorlage))
                return aktuelleBreite;
            if (proj.Regions[0] != null)
            {
                if (breite > 0 && breite * 1000 <= 297010)
                {
                    proj.Regions[0].Paper.Extent.Horizontal = ((breite) * 1000).ToString();
                    aktuelleBreite = (breite) * 1000;
                }
                else
                { 
                    int.TryParse(proj.Regions[0].Paper.Extent.Horizontal, out aktuelleBreite);
                }
            }
            CloseAndSaveLL();
            return aktuelleBreite;
        }

        /// <summary>
        /// Works like SetLayoutBreite but on the vertical extent, with the same 297010 limit and
        /// read-back behaviour.
        /// </summary>
        public static int SetLayoutHoehe(string druckvorlage, int hoehe = 0)
        {
            InitLL();
            if (!OpenLL(druckvorlage))
                return aktuelleHoehe;
            if (proj.Regions[0] != null)
            {
                if (hoehe > 0 && hoehe * 1000 <= 297010)
                {
                    proj.Regions[0].Paper.Extent.Vertical = ((hoehe) * 1000).ToString();
                    aktuelleHoehe = (hoehe) * 1000;
                }
                else
                {
                    int.TryParse(proj.Regions[0].Paper.Extent.Vertical, out aktuelleHoehe);
                }
            }
            CloseAndSaveLL();
            return aktuelleHoehe;
        }


        /// <summary>
        /// Returns the number paired with the first key that contains this machine's name, ignoring
        /// case. If no key matches, FirstOrDefault gives a default pair, so the result is "0".
        /// </summary>
        private static string ErhalteBonId()
        {
            // HIER eventuelle Bon-Drucker hinzufügen!
            List<KeyValuePair<String, int>> bondrucker = new List<KeyValuePair<String, int>>()
            {
            new KeyValuePair<String, int> ("KBO4-TS01", 157),
            new KeyValuePair<String, int> ("KBO4-TS02", 127),
            new KeyValuePair<String, int> ("KBO4-TS03", 133),
            new KeyValuePair<String, int> ("KBO4-TS04", 157),
            new KeyValuePair<String, int> ("KBO4-TS05", 119),
            new KeyValuePair<String, int> ("KBO4-TS06", 165),
            new KeyValuePair<String, int> ("KBO4-TS07", 157),
            //HP, da sehr unterschiedliche Modelle verwendet werden, muss die Bonsize=119 individuell gesetzt werden
            new KeyValuePair<String, int> ("KBO4-TS08", 157)
            };
            return bondrucker.FirstOrDefault(w => w.Key.ToLower().Contains(System.Environment.MachineName.ToLower())).Value.ToString(); // muss auf den Computernamen der jeweiligen Kasse unter Umständen erweitert werden
        }


        /// <summary>
        /// Sets the format from ErhalteBonId, then a fixed 80010 by 299970 extent. The template is
        /// saved after each of the first two changes. A height of 299970 is above the limit that
        /// SetLayoutHoehe accepts. Any exception is logged and not rethrown.
        /// </summary>
        public static void SetLayoutBonFormat(string druckvorlage)
        {
            try
            {
                InitLL();
                if (!OpenLL(druckvorlage))
                    return;
                if (proj.Regions[0] == null)
                    return;
                proj.Regions[0].Paper.Format = ErhalteBonId();
                proj.Save();
                proj.Regions[0].Paper.Extent.Horizontal = Convert.ToString(80010);
                proj.Save();
                aktuelleBreite = 80010;
                proj.Regions[0].Paper.Extent.Vertical = Convert.ToString(299970);
                aktuelleHoehe = 299970;
                CloseAndSaveLL();
            }
            catch (Exception ex)
            {
                Logger.Information("Bonformat konnte nicht gesetzt werden: " + ex.ToString());
            }
        }

        private static void InitLL()
        {
            LL = new combit.ListLabel21.ListLabel();
            LL.LicensingInfo = "YOUR_LICENSING_INFO";
            proj = new combit.ListLabel21.Dom.ProjectList(LL);
        }

        /// <summary>
        /// Opens the template for read-write. On failure it logs and returns false, so callers
        /// return early without saving.
        /// </summary>
        private static bool OpenLL(string druckvorlage)
        {
            try
            {
                proj.Open(Path.Combine(Paths.ReportsInUseOrdner.AbsoluterPfad, druckvorlage), LlDomFileMode.Open,
                    LlDomAccessMode.ReadWrite, true);        
                return true;
            }
            catch (Exception ex)
            {
                Logger.Information("Druckvorlage konnte nicht geöffnet werden: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Must only follow a successful OpenLL, since it saves and closes the shared proj.
        /// </summary>
        private static void CloseAndSaveLL()
        {
            proj.Save();
            proj.Close();
        }
    }
}
