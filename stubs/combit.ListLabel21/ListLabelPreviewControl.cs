// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces ListLabelPreviewControl, the Windows Forms control that shows a preview file. The
// stand-in's preview files are plain text (see ListLabel.Export), so it shows their text read-only.

using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace combit.ListLabel21
{
    public class ListLabelPreviewControl : Control
    {
        private readonly TextBox _anzeige;
        private string _fileName;

        public ListLabelPreviewControl()
        {
            ToolbarButtons = new PreviewToolbarButtons();
            _anzeige = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f)
            };
            Controls.Add(_anzeige);
        }

        public PreviewToolbarButtons ToolbarButtons { get; private set; }

        [DefaultValue(false)]
        public bool ShowThumbnails { get; set; }

        /// <summary>Die angezeigte Vorschaudatei; null oder leer leert die Anzeige.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                _anzeige.Text = LeseDatei(value);
            }
        }

        public void RefreshToolbar()
        {
        }

        /// <summary>Der Zoom in Prozent; die Textanzeige hat keinen Zoom, also immer 100.</summary>
        public int GetZoom(LlZoomMode zoomMode)
        {
            return 100;
        }

        private static string LeseDatei(string pfad)
        {
            if(string.IsNullOrEmpty(pfad) || !File.Exists(pfad)) {
                return string.Empty;
            }
            try {
                using(var fs = new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using(var reader = new StreamReader(fs)) {
                    return reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
            }
            catch(IOException) {
                return string.Empty;
            }
        }
    }

    /// <summary>Die Buttons der Vorschau-Toolbar.</summary>
    public class PreviewToolbarButtons
    {
        internal PreviewToolbarButtons()
        {
        }

        public LlButtonState Exit { get; set; }
        public LlButtonState NextFile { get; set; }
        public LlButtonState PreviousFile { get; set; }
        public LlButtonState PrintAllPages { get; set; }
        public LlButtonState PrintCurrentPage { get; set; }
        public LlButtonState PrintToFax { get; set; }
        public LlButtonState SaveAs { get; set; }
        public LlButtonState SearchNext { get; set; }
        public LlButtonState SearchOptions { get; set; }
        public LlButtonState SearchStart { get; set; }
        public LlButtonState SearchText { get; set; }
        public LlButtonState SendTo { get; set; }
        public LlButtonState SlideshowMode { get; set; }
    }
}
