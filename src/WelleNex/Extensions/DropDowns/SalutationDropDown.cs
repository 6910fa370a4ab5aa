/*
 * A drop-down bound to the "CustomerSalutation" string list that puts an empty entry at the top,
 * and whose list button opens the settings window on that list as a modal dialog.
 */
using WelleNex.Einstellungen;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Interaction logic for SalutationDropDown.xaml
    /// </summary>
    public partial class SalutationDropDown : BaseStringListDropDown
    {
        public SalutationDropDown()
            : base("CustomerSalutation")
        {
            InitializeComponent();

            // An entry with an empty value lets the user leave the salutation blank.
            DbModel.TableDescription.List kosong = new DbModel.TableDescription.List() { Val = string.Empty };
            Items.Add(kosong);
            // Add appends at the end, so the entry is moved to index 0 to make it the first
            // choice.
            Items.Move(Items.IndexOf(kosong),0);


            ButtonList.Click += ButtonList_Click;
        }


        void ButtonList_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenNurEine wn = EinstellungenNurEine.Instance;
            wn.Listenverwaltung("CustomerSalutation");
            wn.ShowDialog();
        }
    }
}
