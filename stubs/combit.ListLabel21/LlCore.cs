// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces LlCore, the low-level API object of ListLabel. It only stores what it is given.

using System.Collections.Generic;

namespace combit.ListLabel21
{
    public class LlCore
    {
        internal LlCore()
        {
        }

        /// <summary>Gesetzte Optionen (Nummer der Option, Wert).</summary>
        internal Dictionary<int, int> Optionen { get; } = new Dictionary<int, int>();

        internal string PrinterDefaultsDir { get; private set; }

        /// <summary>Gesetzte Drucker je Projektdatei.</summary>
        internal Dictionary<string, string> Drucker { get; } = new Dictionary<string, string>();

        public void LlSetOption(int option, int value)
        {
            Optionen[option] = value;
        }

        public void LlSetPrinterDefaultsDir(string directory)
        {
            PrinterDefaultsDir = directory;
        }

        public void LlSetPrinterInPrinterFile(LlProject projectType, string projectName, LlPrinterIndex printerIndex, string printerName)
        {
            Drucker[projectName ?? string.Empty] = printerName;
        }
    }
}
