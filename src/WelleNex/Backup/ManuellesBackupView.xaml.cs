/*
 * Settings page that creates a manual backup under a name the user enters, then reports whether a
 * matching file appeared in the database folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using WelleNex.FileUtility;

namespace WelleNex.Backup
{
    /// <summary>
    /// Seite Datensicherung im Einstellungsfenster: legt mit <see cref="AutoBackup.ErstelleManuellesBackup" /> eine benannte Sicherung an.
    /// </summary>
    public partial class ManuellesBackupView
    {
        public ManuellesBackupView()
        {
            InitializeComponent();
        }

        private void ButtonSicherung_Click(object sender, RoutedEventArgs e)
        {
            var name = TextBoxBezeichnung.Text.Trim();
            // The name becomes part of a file name, so blank input or characters invalid in file
            // names are rejected before anything is written.
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show("Bitte eine Bezeichnung ohne Sonderzeichen eingeben.", "Datensicherung");
                return;
            }

            AutoBackup.ErstelleManuellesBackup(name);
            var ordner = Paths.DatenbankOrdner.AbsoluterPfadIntern;
            // Success is judged only by whether a file named name_yyyy.MM.dd.* with today's date
            // exists in that folder.
            MessageBox.Show(Directory.GetFiles(ordner, name + "_" + DateTime.Now.ToString("yyyy.MM.dd") + ".*").Any()
                ? "Die Sicherung wurde im Ordner " + ordner + " angelegt."
                : "Die Sicherung konnte nicht angelegt werden.", "Datensicherung");
        }
    }
}
