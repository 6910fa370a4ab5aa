using System.IO;
using System.Linq;
using System.Windows.Controls;
using WelleNex.FileUtility;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Auswahl einer Druckvorlage (Dateiname ohne Endung der Vorlagen im Druckvorlagenordner der Firma), z.B. als
    /// Zusatzvorlage eines Dokuments (Dokument.Template, Variable ZusatzVorlage). Text ist frei eingebbar und bindbar.
    /// </summary>
    public class VorlagenDropDown : ComboBox
    {
        public VorlagenDropDown()
        {
            IsEditable = true;
            if (!CommonCode.IsDesignerMode())
            {
                ItemsSource = Vorlagen();
            }
        }

        private static string[] Vorlagen()
        {
            if (!Paths.ReportsInUseOrdner.Existiert())
            {
                return new string[0];
            }
            return Directory.GetFiles(Paths.ReportsInUseOrdner.AbsoluterPfad, "*.lst")
                            .Select(Path.GetFileNameWithoutExtension)
                            .OrderBy(name => name)
                            .ToArray();
        }
    }
}
