/*
 * Converts between RTF and plain text for WPF bindings, using a Windows Forms RichTextBox to parse
 * or produce RTF. Convert strips RTF down to its text, and ConvertBack wraps plain text in RTF
 * using the font and size from the settings. GetTextFormat decides which case applies. Conversion
 * errors are logged as warnings, and the incoming value is then returned unchanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Forms;
using RichTextBox = System.Windows.Forms.RichTextBox;

namespace WelleNex.Extensions.Converter
{
    public class RtfToTextConverter : IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
		{
			try
			{
                // Only RTF input is converted; plain or empty text passes through. A non-string
                // value fails the cast inside the try, is logged, and is returned as-is.
                if (GetTextFormat((string)value) != TextFormat.Rtf) { return value; }
                using (RichTextBox converter = new RichTextBox())
                {
                    converter.Rtf = value.ToString();
                    // A true bool parameter turns each line break into a space so the text fits on
                    // one line; any other parameter keeps the line breaks.
                    return parameter is bool && (bool)parameter ? converter.Text.Replace("\n", " ") : converter.Text;
                }
            }
            catch (Exception exception)
			{
			    Logger.Warning(exception.ToString());
			}
		    return value;
		}

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            // Only plain text is wrapped; input that is already RTF, or is empty, goes back
            // unchanged.
            if (GetTextFormat((string)value) != TextFormat.Plain) { return value; }
            try
            {
                using (RichTextBox richTextBox = new RichTextBox())
                {
                    richTextBox.Text = value.ToString();
                    richTextBox.SelectAll();
                    // The font size is stored as a string and parsed here; a parse failure is
                    // caught below and the plain text is returned.
                    richTextBox.SelectionFont = new Font(WelleNex.Einstellungen.Settings.Instance.Font, System.Single.Parse(WelleNex.Einstellungen.Settings.Instance.FontSizeSetting));
                    return richTextBox.Rtf;
                }
            }
            catch (Exception exception)
            {
                Logger.Warning(exception.ToString());
            }
            return value;
        }

        public static TextFormat GetTextFormat(string text)
        {
            if (string.IsNullOrEmpty(text)) return TextFormat.Non;
            // Leading whitespace is ignored, so any text that starts with {\rtf counts as RTF; all
            // other non-empty text counts as plain.
            return text.TrimStart().StartsWith("{\rtf1", StringComparison.Ordinal) || text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal) ? TextFormat.Rtf : TextFormat.Plain;
        }
	}
}
