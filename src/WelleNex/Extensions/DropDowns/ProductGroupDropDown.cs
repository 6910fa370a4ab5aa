/*
 * A drop-down bound to the "ProductCategory" string list whose list button opens the shared
 * settings window on that same list as a modal dialog.
 */
using WelleNex.Einstellungen;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Interaction logic for ProductGroupDropDown.xaml
    /// </summary>
    public partial class ProductGroupDropDown : BaseStringListDropDown
    {
        public ProductGroupDropDown()
            : base("ProductCategory")
        {
            InitializeComponent();
            ButtonList.Click += ButtonList_Click;
        }


        void ButtonList_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine wn = EinstellungenNurEine.Instance;
            // Uses the same key as the base constructor, so the editor opens the list this control
            // was built on.
            wn.Listenverwaltung("ProductCategory");
            wn.ShowDialog();
        }
    }
}
