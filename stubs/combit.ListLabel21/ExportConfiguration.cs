// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces ExportConfiguration: export target, target file and project file of an export.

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
    }
}
