/*
 * Static helpers ask the user for a folder, a file to save or a file to open, and return the
 * chosen path, or null when nothing was chosen. Each method first checks CommonCode.IsKbo3. When
 * it is set, the method shows the program's own FileDialogView and returns its File only on a true
 * dialog result. Otherwise it falls back to the Windows Forms folder browser or the WPF file
 * dialogs. Filter strings use the standard pipe-separated format and are reduced to wildcard
 * patterns for the own dialog.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelleNex._Resources.Languages;
using Microsoft.Win32;
using WelleNex.Windows.View;


#endregion

namespace WelleNex.Common
{
    /// <summary>
    /// WellenexFileDialog
    /// </summary>
    public static class WellenexFileDialog
    {
        #region static public Methods
 
        /// <summary>
        /// Öffnet den Vordefinierten Directory Dialog mit den angegebenen Optionen.
        /// </summary>
        /// <returns></returns>
        public static string OpenFolderDialog(string initialDirectory = "")
        {
            if (CommonCode.IsKbo3)
            {
                // This branch ignores initialDirectory; the view is opened with an empty name and
                // directory and no filters.
                var fdv = new FileDialogView(FileDialogViewModel.FileDialogType.Folder, "",null,"");
                fdv.ShowDialog();
                return fdv.DialogResult.HasValue && fdv.DialogResult.Value
                           ? fdv.File
                           : null;
            }
            var savef = new FolderBrowserDialog { SelectedPath = initialDirectory };

            // Cancel or close returns null. OK returns the selected path, which may be the initial
            // directory unchanged.
            if (savef.ShowDialog() != DialogResult.OK) return null;
            return savef.SelectedPath;
        }

        private static string TrimFileName(string filename)
        {
            // Replaces each of / \ : * ? " < > | with a hyphen, so "Report 1/2: Q?" becomes
            // "Report 1-2- Q-". A null name stays null because of the ?. operator.
            return filename?.Replace("/", "-").Replace(@"\", "-").Replace(":", "-").Replace("*", "-")
                .Replace("?", "-").Replace(@"""", "-").Replace("<", "-").Replace(">", "-")
                .Replace("|", "-");
        }

        /// <summary>
        /// Öffnet den Vordefinierten Save Dialog mit den angegebenen Optionen.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="defaultExtension"></param>
        /// <param name="defaultFileName"></param>
        /// <param name="initialDirectory"></param>
        /// <returns></returns>
        public static string SaveFileDialog(string filter = null, string defaultExtension = null, string defaultFileName = null,
                                                   string initialDirectory = "")
        {
            if (CommonCode.IsKbo3)
            {                
                // The own dialog gets only the wildcard patterns from the filter and the default
                // name as given, without the hyphen cleanup.
                var filters = ConvertFilter(filter);
                var fdv = new FileDialogView(FileDialogViewModel.FileDialogType.Save, defaultFileName,filters, initialDirectory);
                fdv.ShowDialog();
                return fdv.DialogResult.HasValue && fdv.DialogResult.Value
                           ? fdv.File
                           : null;
            }
            var xaml = new Microsoft.Win32.SaveFileDialog
                           {
                               FileName = TrimFileName(defaultFileName),
                               DefaultExt = defaultExtension,
                               Filter = filter,
                               InitialDirectory = initialDirectory
                           };
// Show dialog
            string s = xaml.ShowDialog() == true ? xaml.FileName : null;
            if (s != null)
            {
                // A chosen file that already exists is deleted at once, before the caller writes
                // anything. If that fails, the user is told about missing write rights and null is
                // returned, as if the dialog had been cancelled.
                if (File.Exists(xaml.FileName))
                {
                    try
                    {
                        File.Delete(s);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format(Strings.KEINE_SCHREIBRECHTE_AUF_X, s));
                        return null;

                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Keeps only the patterns of a standard filter. "Excel|*.xlsx;*.xls|All|*.*" splits into
        /// descriptions and pattern lists, and the parts starting with * give *.xlsx, *.xls and
        /// *.*. A null filter gives null, and an empty one gives an empty array.
        /// </summary>
        private static string[] ConvertFilter(string msfilter)
        {
            var ret = new List<string>();
            if (msfilter != null)
            {
                foreach (string s in msfilter.Split('|'))
                {
                    ret.AddRange(s.Split(';').Where(filter => filter.StartsWith("*")));
                }
                return ret.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Öffnet den Vordefinierten Open Dialog mit den angegebenen Optionen.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="defaultExtension"></param>
        /// <param name="initialDirectory"></param>
        /// <returns></returns>
        public static string OpenFileDialog(string filter = null, string defaultExtension = null,
                                                   string initialDirectory = "")
        {
            // Unlike the save and folder dialogs, this method logs any exception and turns it into
            // null.
            try
            {
                if (CommonCode.IsKbo3)
                {                    
                    var filters = ConvertFilter(filter);
                    var fdv = new FileDialogView(FileDialogViewModel.FileDialogType.Open, null, filters,initialDirectory);
                    fdv.ShowDialog();
                    return fdv.DialogResult.HasValue && fdv.DialogResult.Value
                               ? fdv.File
                               : null;
                }
                var xaml = new Microsoft.Win32.OpenFileDialog {InitialDirectory = initialDirectory};
                // DefaultExt and Filter are set only when given, so otherwise the dialog keeps its
                // own defaults.
                if (defaultExtension != null)
                {
                    xaml.DefaultExt = defaultExtension;
                }
                if (filter != null)
                {
                    xaml.Filter = filter;
                }
                // Show dialog
                return xaml.ShowDialog() == true ? xaml.FileName : null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return null;
            }
            
        }
        #endregion
    }
}
