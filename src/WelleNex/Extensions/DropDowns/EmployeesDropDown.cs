using System.Linq;
using System.Windows.Controls;
using WelleNex.DbModel;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Auswahl eines Mitarbeiters nach Namen, z.B. des Bearbeiters eines Dokuments (Dokument.Bearbeiter).
    /// Text ist frei eingebbar und bindbar.
    /// </summary>
    public class EmployeesDropDown : ComboBox
    {
        public EmployeesDropDown()
        {
            IsEditable = true;
            if (!CommonCode.IsDesignerMode())
            {
                ItemsSource = StaticTables.Employees.Collection.Select(x => x.VollerName).OrderBy(name => name).ToList();
            }
        }
    }
}
