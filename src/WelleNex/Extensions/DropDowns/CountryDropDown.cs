/*
 * A drop-down bound to the "CustomerCountry" string list whose list button opens the shared
 * settings window on that same list as a modal dialog.
 */
using WelleNex.Einstellungen;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Interaction logic for CountryDropDown.xaml
    /// </summary>
    public partial class CountryDropDown : BaseStringListDropDown
    {
        public CountryDropDown()
            : base("CustomerCountry")
        {
            InitializeComponent();
            ButtonList.Click += ButtonList_Click;
        }


        void ButtonList_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine wn = EinstellungenNurEine.Instance;
            // Uses the same key as the base constructor, so the editor opens the list this control
            // was built on.
            wn.Listenverwaltung("CustomerCountry");
            wn.ShowDialog();
        }
    }
}
