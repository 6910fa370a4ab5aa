// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces the List & Label enums the WelleNex code names, each with only the values it uses.

namespace combit.ListLabel21
{
    /// <summary>Zustand eines Buttons in der Toolbar des Vorschau-Controls.</summary>
    public enum LlButtonState
    {
        Default
    }

    /// <summary>Ausgabeziel beim automatischen Drucken.</summary>
    public enum LlPrintMode
    {
        File
    }

    /// <summary>Debug-Modus; WelleNex setzt nur <c>default(LlDebug)</c>.</summary>
    public enum LlDebug
    {
    }

    /// <summary>Sprache der Oberfläche (Designer, Vorschau).</summary>
    public enum LlLanguage
    {
        German
    }

    /// <summary>Art des Projekts.</summary>
    public enum LlProject
    {
        /// <summary>
        /// List is 0 here, unlike List &amp; Label, where its number follows Label's, so a cast to
        /// int gives a different value.
        /// </summary>
        List
    }

    /// <summary>Zoom-Modus des Vorschau-Controls.</summary>
    public enum LlZoomMode
    {
        LlZoomFull
    }

    /// <summary>Ziel eines Exports.</summary>
    public enum LlExportTarget
    {
        Preview,
        Pdf
    }

    /// <summary>Option eines Exports.</summary>
    public enum LlExportOption
    {
        /// <summary>Konformität eines PDF-Exports (z.B. "PDF/A-1b").</summary>
        PdfConformance
    }

    /// <summary>Druckerindex in der Druckerdatei eines Projekts.</summary>
    public enum LlPrinterIndex
    {
        LlPrinteridxAuto
    }

    /// <summary>Feldtyp einer Variable.</summary>
    public enum LlFieldType
    {
        Text,
        Basic,
        FormattedText,
        RTF,
        Boolean
    }

    /// <summary>Aktionen im Designer, die verboten werden können.</summary>
    public enum LlDesignerAction
    {
        SelectionToolFileAssignMacroDialog,
        UserPropertiesColorAssistMyColorsMenuPillgun,
        ToolbarButtonFileSave,
        SystemOpenSelectedFile,
        EditPageSetup,
        ToolbarButtonPageSetup,
        ShowRightClickMenuFormSection,
        LineHandlerDrag,
        ElementsCreateHtmlElements,
        EditAdjustContainerBoundsFree,
        MovementRefuseToLeaveedgeForSelected,
        MacroRecordingToggle,
        PreviewShowCompleteJobAfterClose,
        MenuElementsLLObjekthaenge
    }
}
