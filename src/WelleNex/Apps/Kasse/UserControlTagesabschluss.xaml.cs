/*
 * Day-end closing control whose constructor stores the journal in a static property, so every
 * instance sees the latest journal passed.
 */
using System.Windows.Controls;

namespace WelleNex.Apps.Kasse
{
    public partial class UserControlTagesabschluss : UserControl
    {
        public UserControlTagesabschluss(RegKasseJournal rgjournal)
        {
            JournalInstance = rgjournal;
            InitializeComponent();
        }

        public static RegKasseJournal JournalInstance { get; set; }
    }
}
