using System;
using System.ComponentModel;
using System.Diagnostics;

namespace WelleNex
{
    /// <summary>
    /// Allgemeine Hilfen und Schalter der Programmumgebung.
    /// </summary>
    public static class CommonCode
    {
        /// <summary>Läuft als Terminalserver-Installation ("KBO3"): eigene Dateidialoge, keine Updates.</summary>
        public static bool IsKbo3 { get; set; }

        /// <summary>Testbetrieb der Terminalserver-Installation auf einem Einzelplatz.</summary>
        public static bool IsKboTest { get; set; }

        /// <summary>Kassenbelege werden gedruckt.</summary>
        public static bool IsBelegeDrucken { get; set; } = true;

        /// <summary>Das Land, auf das das Programm eingestellt ist (aus seiner Kultur).</summary>
        public static Landeseinstellung ApplicationCountrySetting
        {
            get { return Landeseinstellung.ZurKultur(CultureBindingHelper.CurrentCulture); }
        }

        public static bool Is64Bit
        {
            get { return Environment.Is64BitProcess; }
        }

        public static bool IsDesignerMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        /// <summary>
        /// Öffnet eine Adresse (Internetseite, mailto:) mit dem Standardprogramm.
        /// </summary>
        public static void OpenLink(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Logger.Error("Link konnte nicht geöffnet werden: " + url + " " + ex.Message);
            }
        }

        public static DateTime to_DateTime(TimeSpan zeit)
        {
            return DateTime.Today.Add(zeit);
        }

        /// <summary>
        /// In der Schweiz wird auf 5 Rappen gerundet, sonst bleibt der Betrag.
        /// </summary>
        public static decimal RoundWithSwissCultureIfNecessary(decimal betrag)
        {
            if (CultureBindingHelper.CurrentCulture.Name.EndsWith("-CH", StringComparison.OrdinalIgnoreCase))
            {
                return Math.Round(betrag * 20, MidpointRounding.AwayFromZero) / 20;
            }
            return betrag;
        }
    }
}
