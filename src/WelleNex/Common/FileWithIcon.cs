/*
 * Represents one entry of a file dialog, either a file or a folder, together with the small icon
 * Windows shows for that kind of entry. The Icon property loads the image the first time it is
 * read and caches the result, including a null result. SymbolLaden asks the shell through
 * SHGetFileInfo using only file attributes and a made-up name, so the file itself is never opened.
 * The native icon handle is converted into a frozen WPF bitmap and then destroyed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WelleNex.Common
{
    /// <summary>
    /// Ein Eintrag im eigenen Dateidialog: Datei oder Ordner mit dem Symbol, das Windows für diese Art anzeigt.
    /// </summary>
    public class FileWithIcon
    {
        #region Windows-Shell

        private const uint ShgfiIcon = 0x100;
        private const uint ShgfiSmallIcon = 0x1;
        private const uint ShgfiUseFileAttributes = 0x10;
        private const uint FileAttributeDirectory = 0x10;
        private const uint FileAttributeNormal = 0x80;

        /// <summary>
        /// Sequential Unicode layout, so the shell can fill this struct in place through the ref
        /// parameter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShFileInfo
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref ShFileInfo psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion

        private ImageSource _icon;
        private bool _iconGeladen;

        public FileWithIcon(string fileName, bool isFolder)
        {
            FileName = fileName;
            IsFolder = isFolder;
        }

        /// <summary>Name der Datei bzw. des Ordners (ohne Pfad).</summary>
        public string FileName { get; private set; }

        public bool IsFolder { get; private set; }

        /// <summary>
        /// Das kleine Symbol der Datei- bzw. Ordnerart (über die Dateiendung, die Datei muss nicht gelesen werden);
        /// null, wenn Windows keines liefert.
        /// </summary>
        public ImageSource Icon
        {
            get
            {
                if (!_iconGeladen)
                {
                    // The flag is set before loading, so a failed or null load is remembered and
                    // not retried on every read.
                    _iconGeladen = true;
                    _icon = SymbolLaden();
                }
                return _icon;
            }
        }

        private ImageSource SymbolLaden()
        {
            try
            {
                var info = new ShFileInfo();
                // With ShgfiUseFileAttributes only the attribute and the extension matter, so the
                // path need not exist. For example, "Bericht.pdf" becomes "datei.pdf", and a name
                // without an extension becomes "datei".
                string name = IsFolder ? "Ordner" : "datei" + Path.GetExtension(FileName);
                SHGetFileInfo(name, IsFolder ? FileAttributeDirectory : FileAttributeNormal, ref info,
                              (uint)Marshal.SizeOf(info), ShgfiIcon | ShgfiSmallIcon | ShgfiUseFileAttributes);
                // The return value of SHGetFileInfo is ignored; a zero icon handle is what signals
                // that no icon was delivered.
                if (info.hIcon == IntPtr.Zero) return null;
                try
                {
                    BitmapSource bild = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // Freezing makes the bitmap immutable, so it can be shared across threads.
                    bild.Freeze();
                    return bild;
                }
                finally
                {
                    // The handle is destroyed in every case once the bitmap has been created from
                    // it, or after creating it failed.
                    DestroyIcon(info.hIcon);
                }
            }
            catch (Exception ex)
            {
                // Any failure only costs the icon: it is logged at debug level and the entry shows
                // no symbol.
                Logger.Debug("Kein Symbol für " + FileName + ": " + ex.Message);
                return null;
            }
        }

        public override string ToString()
        {
            return FileName;
        }
    }
}
