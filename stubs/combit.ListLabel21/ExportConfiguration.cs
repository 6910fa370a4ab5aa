// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces ExportConfiguration: export target, target file, project file and options of an export.

using System.Collections.Generic;

namespace combit.ListLabel21
{
    public class ExportConfiguration
    {
        public ExportConfiguration(LlExportTarget exportTarget, string exportFile, string projectFile)
        {
            ExportTarget = exportTarget;
            ExportFile = exportFile;
            ProjectFile = projectFile;
        }

        internal LlExportTarget ExportTarget { get; private set; }

        /// <summary>Die Zieldatei des Exports.</summary>
        public string ExportFile { get; private set; }

        internal string ProjectFile { get; private set; }

        /// <summary>Weitere Optionen des Exports (z.B. die PDF-Konformität).</summary>
        public Dictionary<LlExportOption, string> ExportOptions { get; } = new Dictionary<LlExportOption, string>();
    }
}
