/*
 * A drop-down bound to the "CustomerGroup" string list whose list button opens the shared settings
 * window on that same list as a modal dialog.
 */
using WelleNex.Einstellungen;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Interaction logic for CustomerGroupDropDown.xaml
    /// </summary>
    public partial class CustomerGroupDropDown : BaseStringListDropDown
    {
        public CustomerGroupDropDown()
            : base("CustomerGroup")
        {
            InitializeComponent();
            ButtonList.Click += ButtonList_Click;
        }


        void ButtonList_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine wn = EinstellungenNurEine.Instance;
            // The key matches the one given to the base constructor; changing one without the
            // other splits the control from its editor.
            wn.Listenverwaltung("CustomerGroup");
            wn.ShowDialog();
        }
    }
}
