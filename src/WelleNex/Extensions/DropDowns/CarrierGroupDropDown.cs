/*
 * A drop-down bound to the "CarrierGroups" string list whose list button opens the shared settings
 * window on that same list as a modal dialog.
 */
using WelleNex.Einstellungen;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Interaction logic for CarrierGroupDropDown.xaml
    /// </summary>
    public partial class CarrierGroupDropDown : BaseStringListDropDown
    {
        public CarrierGroupDropDown()
            : base("CarrierGroups")
        {
            InitializeComponent();
            ButtonList.Click += ButtonList_Click;
        }


        void ButtonList_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine wn = EinstellungenNurEine.Instance;
            // The key matches the one given to the base constructor; changing one without the
            // other splits the control from its editor.
            wn.Listenverwaltung("CarrierGroups");
            wn.ShowDialog();
        }
    }
}
