/*
 * Keeps a RichTextBox and the bindable Text property in sync in both directions, with Text holding
 * the whole document as an RTF string. A change of Text from outside reloads the box through
 * TextGeaendert and Laden, and an edit in the box is saved back into Text. The shared _schreibt
 * flag marks that one direction is already writing, so the change it causes on the other side is
 * ignored rather than echoed back.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WelleNex.Extensions.Converter;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Editor für einen Text eines Dokuments (Vortext, Schlusstext, Zahlungsbedingungen, Extratext), der als RTF
    /// gespeichert wird. Text ist in beide Richtungen bindbar; reiner Text wird beim Laden in RTF umgewandelt.
    /// </summary>
    public partial class TextbausteineUserControl : UserControl
    {
        /// <summary>
        /// Binds two way by default, so edits saved into Text reach the bound source without
        /// setting the binding mode.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextbausteineUserControl),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, TextGeaendert));

        /// <summary>
        /// True while one side writes to the other; it is reset in finally so an exception cannot
        /// switch syncing off for good.
        /// </summary>
        private bool _schreibt;

        public TextbausteineUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Der Text als RTF.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void TextGeaendert(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (TextbausteineUserControl)d;
            // Skipped when the change comes from RichTextBoxText_TextChanged, which would
            // otherwise reload the text just typed.
            if (!control._schreibt)
            {
                control.Laden((string)e.NewValue);
            }
        }

        private void Laden(string text)
        {
            _schreibt = true;
            try
            {
                var bereich = new TextRange(RichTextBoxText.Document.ContentStart, RichTextBoxText.Document.ContentEnd);
                // Null or empty clears the box instead of loading an empty RTF stream.
                if (string.IsNullOrEmpty(text))
                {
                    bereich.Text = string.Empty;
                    return;
                }
                // RTF is read from UTF-8 bytes, which matches how RichTextBoxText_TextChanged
                // decodes what it saves.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text.ConvertIfTypeStringToRtf())))
                {
                    bereich.Load(stream, DataFormats.Rtf);
                }
            }
            finally
            {
                _schreibt = false;
            }
        }

        private void RichTextBoxText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_schreibt) return;

            _schreibt = true;
            try
            {
                var bereich = new TextRange(RichTextBoxText.Document.ContentStart, RichTextBoxText.Document.ContentEnd);
                using (var stream = new MemoryStream())
                {
                    bereich.Save(stream, DataFormats.Rtf);
                    // Setting Text calls TextGeaendert right away; the flag makes it skip Laden.
                    Text = Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            finally
            {
                _schreibt = false;
            }
        }
    }
}
