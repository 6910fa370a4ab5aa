using System.IO;

namespace WelleNex.FileUtility
{
    public static class DirectoryCopy
    {
        public static void Copy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite = true)
        {
            // Get the subdirectories for the specified directory.
            var dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            var files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                // Copy the file, overwriting existing ones if requested
                try
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, overwrite);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex.StackTrace);
                }
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    try
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        Copy(subdir.FullName, temppath, copySubDirs, overwrite);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(ex.StackTrace);
                    }
                }
            }
        }
    }
}
