/*
 * A view model for an in-app file picker that browses folders below a set of root paths, lists
 * their non-hidden entries, and turns the user's choice into a full path for opening, saving or
 * picking a folder. Navigation goes through OpenDirectory, which waits for any running scan to
 * stop, then sets CurrentDirectory, clears Files and restarts the BackgroundWorker. The worker
 * reports each entry, which is appended to Files, and on completion Files is replaced by a sorted
 * copy. UseFileCommand runs the check for the current DialogType, which rewrites SelectedPath to a
 * full path, then sets Ok and executes CloseCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WelleNex._Resources.Languages;
using WelleNex.FileUtility;

namespace WelleNex.Common
{
    public class FileDialogViewModel : ViewModelBase
    {
        private FileDialogType _dialogType;
        private ObservableCollection<FileWithIcon> _files;
        private string[] _searchExtension;
        private FileWithIcon _selectedFile;
        private string _selectedPath;
        private string _selectedRoot;
        public bool Ok;
        /// <summary>
        /// Stripped from CurrentDirectory in UpExecute to detect the top level of a path under this
        /// share, where going up must stop.
        /// </summary>
        private const string Prefix = @"\\TSCLIENT\";

        /// <summary>
        /// Cancellation is cooperative: DoWork checks CancellationPending before each entry, and
        /// OpenDirectory waits until IsBusy is false before starting a new scan.
        /// </summary>
        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        /// <summary>
        /// Starts empty so that the first Path.Combine in OpenDirectory returns the root path
        /// unchanged.
        /// </summary>
        private string _currentDirectory = "";


        /// <summary>
        /// Only ever set to true, after a scan completes; nothing shown resets it.
        /// </summary>
        public bool? Geladen = false;


        /// <summary>
        /// Init is called last, after the handlers, commands and the empty collection exist.
        /// </summary>
        public FileDialogViewModel()
        {
            _backgroundWorker.DoWork += BackgroundWorkerOnDoWork;
            _backgroundWorker.ProgressChanged += BackgroundWorkerOnProgressChanged;
            // Runs after every scan, cancelled or not, and also when DoWork threw, since
            // args.Error is not inspected. OrderBy on a bool puts false first, so files come
            // before folders, each group ordered by name. Assigning a new collection raises Files
            // for bindings; ProgressChanged keeps adding to whatever _files holds.
            _backgroundWorker.RunWorkerCompleted += (sender, args) =>
                                                    {
                                                        Files =
                                                            new ObservableCollection<FileWithIcon>(
                                                                                                    Files.OrderBy(
                                                                                                                  o =>
                                                                                                                  o.IsFolder)
                                                                                                    .ThenBy(
                                                                                                            f =>
                                                                                                            f.FileName)
                                                                                                    .ToList());
                                                        Geladen = true;
                                                    };
            UpCommand = new RelayCommand(UpExecute, CanUpExecute);
            UseFileCommand = new RelayCommand(UseFileExecute, UseFileCanExecute);
            _files = new ObservableCollection<FileWithIcon>();
            Init();
        }

        public FileDialogType DialogType
        {
            get { return _dialogType; }
            set
            {
                if (value == _dialogType)
                    return;
                _dialogType = value;
                OnPropertyChanged("DialogType");
                // IsSave is derived from DialogType, so it is notified here too.
                OnPropertyChanged("IsSave");
            }
        }

        public string SelectedRoot
        {
            get { return _selectedRoot; }
            set
            {
                if (value == _selectedRoot)
                    return;
                _selectedRoot = value;
                // A null root does not navigate. Path.Combine returns a rooted second argument
                // unchanged, so opening a root ignores the current directory.
                if (_selectedRoot != null)
                    OpenDirectory(_selectedRoot);
                OnPropertyChanged("SelectedRoot");
            }
        }

        public List<string> Roots { get; private set; }

        public string CurrentDirectory
        {
            get { return _currentDirectory; }
            set
            {
                if (value == _currentDirectory)
                    return;
                _currentDirectory = value;
                OnPropertyChanged("CurrentDirectory");
            }
        }

        public ICommand UpCommand { get; private set; }
        public ICommand UseFileCommand { get; private set; }

        /// <summary>
        /// Runs "net use" hidden through cmd and reads its whole standard output. On any exception
        /// the stack trace is logged and an empty string returned, which makes GetRemoteDrives
        /// return no roots.
        /// </summary>
        private static string GetNetUse()
        {
            try
            {
                var process = new Process
                {
                    StartInfo =
                        new ProcessStartInfo("cmd", "/c net use")
                        {
                            RedirectStandardOutput = true,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        }
                };
                process.Start();

                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception e)
            {
                Logger.Error(e.StackTrace);
                return "";
            }
        }

        public static string[] GetRemoteDrives()
        {
            var returnList = new List<string>();

            // The loop starts at index 3 and stops before the last non-empty line; for each row
            // only its first space- or tab-separated token is kept, and only if Directory.Exists
            // accepts it.
            string[] mappings = GetNetUse().Split(new[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);

            // Skip beginning of output
            for (int i = 3; i < mappings.Length - 1; i++)
            {
                string[] split = mappings[i].Split(new[] {'\t', ' '}, StringSplitOptions.RemoveEmptyEntries);

                if (split.Length >= 1 && Directory.Exists(split[0]))
                    returnList.Add(split[0]);
            }

            return returnList.ToArray();
        }

        private void BackgroundWorkerOnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The cast holds because DoWork only reports FileWithIcon instances.
            var fileWithIcon = (FileWithIcon) e.UserState;
            _files.Add(fileWithIcon);
        }

        /// <summary>
        /// Lists subfolders first, then files, skipping hidden ones, and reports each as a name
        /// without its path. An exception from the enumeration, for example a denied folder, ends
        /// the scan early.
        /// </summary>
        private void BackgroundWorkerOnDoWork(object sender, DoWorkEventArgs e)
        {
            string current = CurrentDirectory; //der background worker darf nicht aif GUI objekte zugreifen

            foreach (string dir in Directory.EnumerateDirectories(current))
            {
                if (_backgroundWorker.CancellationPending)
                    return;
                // The name is the text after the last backslash: "C:\Daten\Bilder" is reported as
                // "Bilder".
                if ((new DirectoryInfo(dir).Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                    _backgroundWorker.ReportProgress(1,
                                                     new FileWithIcon(
                                                                      dir.Substring(
                                                                                    dir.LastIndexOf("\\",
                                                                                                    StringComparison
                                                                                                        .Ordinal) + 1),
                                                                      true));
            }

            foreach (string file in Directory.EnumerateFiles(current))
            {
                string filename = file.Substring(file.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                if (_backgroundWorker.CancellationPending)
                    return;
                if ((new FileInfo(file).Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                {
                    // A null or empty filter lets every file through.
                    if (_searchExtension != null && _searchExtension.Length > 0)
                    {
                        // Substring(1) drops the leading "*", so "*.txt" matches any path ending
                        // in ".txt" in any case; "*.*" matches everything.
                        if (!_searchExtension.Any(ext => ext == "*.*" || file.EndsWith(ext.Substring(1), StringComparison.OrdinalIgnoreCase)))
                            continue;
                    }
                    _backgroundWorker.ReportProgress(1, new FileWithIcon(filename, false));
                }
            }
        }

        public string[] SearchExtension
        {
            get { return _searchExtension; }
            set
            {
                // Equals on arrays compares references, so a new array with the same extensions
                // still raises the change.
                if (Equals(value, _searchExtension))
                    return;
                _searchExtension = value;
                OnPropertyChanged("SearchExtension");
            }
        }

        public string SelectedPath
        {
            get { return _selectedPath; }
            set
            {
                if (value == _selectedPath)
                    return;
                _selectedPath = value;
                OnPropertyChanged("SelectedPath");
            }
        }

        public FileWithIcon SelectedFile
        {
            get { return _selectedFile; }
            set
            {
                // A file always copies its name into SelectedPath; a folder does so only in Folder
                // mode. A null selection leaves SelectedPath as it was.
                if (ReferenceEquals(value, _selectedFile))
                    return;
                _selectedFile = value;
                if (_selectedFile != null && !_selectedFile.IsFolder)
                    SelectedPath = _selectedFile.FileName;
                else if (_selectedFile != null && _dialogType == FileDialogType.Folder &&
                         _selectedFile.IsFolder)
                    SelectedPath = _selectedFile.FileName;
                OnPropertyChanged("SelectedFile");
            }
        }

        public ObservableCollection<FileWithIcon> Files
        {
            get { return _files; }
            set
            {
                if (Equals(value, _files))
                    return;
                _files = value;
                OnPropertyChanged("Files");
            }
        }

        public bool IsSave
        {
            get { return DialogType == FileDialogType.Save; }
        }

        /// <summary>
        /// Requires SelectedFile to be set. Whether to descend is decided by the attributes on
        /// disk, not by IsFolder. Files go straight to UseFileExecute, bypassing UseFileCanExecute.
        /// </summary>
        public void PathDoubleClicked()
        {
            var attrib = File.GetAttributes(Path.Combine(CurrentDirectory, SelectedFile.FileName));
            if ((attrib & FileAttributes.Directory) == FileAttributes.Directory)
            {
                OpenDirectory(SelectedFile.FileName);
                return;
            }

            UseFileExecute(null);
        }

        /// <summary>
        /// Forces the first filter's extension: every occurrence of it is removed
        /// case-insensitively and one is appended, so with "*.txt" "bericht.TXT" becomes
        /// "bericht.txt" and "a.txt.bak" becomes "a.bak.txt". SearchExtension must not be an empty
        /// array here.
        /// </summary>
        private bool SaveFile()
        {
            if (!Directory.Exists(CurrentDirectory))
            {
                MessageBox.Show(Strings.DIESES_VERZEICHNIS_EXISTIERT_NICHT, Strings.HINWEIS, MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);
                return false;
            }

            string selected;

            if (SearchExtension != null && SearchExtension[0] != "*.*")
                selected = SelectedPath.Replace(SearchExtension[0].Substring(1), "", StringComparison.OrdinalIgnoreCase) + SearchExtension[0].Substring(1);
            else
                selected = SelectedPath;

            string filename;
            // Any exception from Path.Combine shows a message and aborts; an already rooted name
            // passes through unchanged.
            try
            {
                filename = Path.Combine(CurrentDirectory, selected);
            }
            catch
            {
                MessageBox.Show("Es befinden sich illegale Zeichen im Pfad. Der Vorgang konnte nicht durchgeführt werden");
                return false;
            }

            SelectedPath = filename;

            return true;
        }

        private bool UseFileCanExecute(object o)
        {
            // Only checks that something is entered; existence is checked when the command runs.
            return !string.IsNullOrEmpty(SelectedPath);
        }

        /// <summary>
        /// Each mode helper replaces SelectedPath with a full path and returns false to stop
        /// without closing.
        /// </summary>
        private void UseFileExecute(object o)
        {
            if (DialogType == FileDialogType.Open && !SelectFile())
                return;

            if (DialogType == FileDialogType.Save && !SaveFile())
                return;

            if (DialogType == FileDialogType.Folder && !SelectFolder())
                return;

            // In Save mode an existing file is deleted right away once the user confirms, before
            // the dialog closes; answering No keeps the dialog open.
            if (File.Exists(SelectedPath) && DialogType == FileDialogType.Save)
            {
                MessageBoxResult result = MessageBox.Show(Strings.DIE_ANGEGEBENE_DATEI_EXISTIERT_BEREITS_LOESCHEN_FRAGE,
                                                          Strings.LOESCHEN_FRAGE, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.No)
                    return;

                try
                {
                    File.Delete(SelectedPath);
                }
                catch
                {
                    MessageBox.Show(Strings.KONNTE_DATEI_NICHT_LOESCHEN);
                    return;
                }
            }

            Ok = true;
            CloseCommand.Execute(null);
        }

        private bool CanUpExecute(object o)
        {
            // Roots.Contains compares exact strings, so the button is disabled only when
            // CurrentDirectory matches a root entry exactly.
            return !Roots.Contains(CurrentDirectory) && Roots.Count > 0 && !string.IsNullOrEmpty(CurrentDirectory);
        }

        /// <summary>
        /// Cuts at the last backslash: "C:\Daten\Bilder" becomes "C:\Daten", and "C:\Daten" becomes
        /// "C:".
        /// </summary>
        private void UpExecute(object o)
        {
            int index = CurrentDirectory.LastIndexOf("\\", StringComparison.Ordinal);
            // After removing the share prefix, a one-character remainder such as the drive letter
            // of "\\TSCLIENT\C" marks the top, so nothing happens.
            if (index < 0 || CurrentDirectory.Replace(Prefix, string.Empty).Length == 1)
                return;

            string path = CurrentDirectory.Substring(0, index);

            // A root with its backslashes removed equal to the cut path gets its trailing
            // backslash back: "C:" becomes "C:\", which names the drive root rather than the
            // drive's current folder.
            foreach (string root in Roots)
            {
                if (path == root.Replace("\\", string.Empty))
                    path += "\\";
            }

            // Cutting "\\TSCLIENT" at its last backslash leaves "\", which is not navigated to.
            if (path == "\\")
                return;

            // CurrentDirectory is set before the scan, so OpenDirectory combines it with an empty
            // name and scans this same path.
            CurrentDirectory = path;
            OpenDirectory(string.Empty);
        }

        private bool SelectFile()
        {
            if (string.IsNullOrEmpty(SelectedPath))
                return false;
            // A rooted SelectedPath, such as one already expanded by an earlier call, is used as
            // it is.
            string file = Path.Combine(CurrentDirectory, SelectedPath);

            if (!File.Exists(file))
                return false;

            SelectedPath = file;
            return true;
        }

        private bool SelectFolder()
        {
            if (string.IsNullOrEmpty(SelectedPath))
                return false;

            // If the user has already entered the selected folder, CurrentDirectory ends with its
            // name and is used directly, avoiding "C:\Daten\Bilder\Bilder".
            if (CurrentDirectory.EndsWith("\\" + SelectedPath, StringComparison.OrdinalIgnoreCase))
            {
                SelectedPath = CurrentDirectory;
                return Directory.Exists(CurrentDirectory);
            }
            else
            {
                SelectedPath = Path.Combine(CurrentDirectory, SelectedPath);
                return Directory.Exists(SelectedPath);
            }
        }

        /// <summary>
        /// Silently ignores names that don't resolve to an existing folder. The switch happens on
        /// the first timer tick, so it takes at least one second.
        /// </summary>
        private void OpenDirectory(string name)
        {
            string path = Path.Combine(CurrentDirectory, name);

            if (!Directory.Exists(path))
                return;

            var timer = new DispatcherTimer {Interval = new TimeSpan(0, 0, 1)};

            timer.Tick += (o, args) =>
                          {
                              // While a scan runs, cancellation is requested once and the timer
                              // keeps ticking until the worker has stopped.
                              if (_backgroundWorker.IsBusy)
                              {
                                  if (!_backgroundWorker.CancellationPending)
                                      _backgroundWorker.CancelAsync();
                              }
                              else
                              {
                                  // Stopping the timer first makes each navigation start exactly
                                  // one scan; CurrentDirectory is set before RunWorkerAsync
                                  // because DoWork reads it.
                                  timer.Stop();
                                  timer = null;
                                  CurrentDirectory = path;
                                  Files.Clear();
                                  _backgroundWorker.RunWorkerAsync();
                              }
                          };
            timer.Start();
        }

        /// <summary>
        /// Fills fixed sample entries and roots without touching the disk.
        /// </summary>
        protected override void InitDesigner()
        {
            CurrentDirectory = @"C:\Test";
            var selected = new FileWithIcon("Testdatei1.exe", false);
            Files = new ObservableCollection<FileWithIcon>
                    {
                        new FileWithIcon(@"TestOrdner", true),
                        selected, new FileWithIcon("Testdatei2.png", false),
                        new FileWithIcon("Testdatei3.whatever", false), new FileWithIcon("Testdatei4.pdf", false),
                        new FileWithIcon("Testdatei5.txt", false)
                    };
            Roots = new List<string> {"TestRoot1", "TestRoot2"};
            SelectedFile = selected;
        }

        /// <summary>
        /// In the IsKboTest mode only "C:\" is offered; otherwise the roots come from
        /// GetRemoteDrives.
        /// </summary>
        protected override void InitProduction()
        {
            if (CommonCode.IsKboTest) // Backstage bei allein Installation
            {
                Roots = new List<string> {"C:\\"};
                return;
            }
            Roots = GetRemoteDrives().ToList();
            if (CommonCode.IsKbo3) // Normale Anlage
            {
                // Wenn KBO3: Werden die Default Freigabe G: und H: die für die NET USE Variable Bild und Kunstdruck verwendet wird. gelöscht
                string bild = Roots.FirstOrDefault(x => x.StartsWith(@"G:\".Replace("\\", "")));
                // The "\" is stripped, so the match is on the prefix "H:", as "G:" is above; only
                // the first match of each is removed.
                string kunstdruck = Roots.FirstOrDefault(x => x.StartsWith(@"H:\".Replace("\\", "")));

                if (bild != null)
                    Roots.Remove(bild);
                if (kunstdruck != null)
                    Roots.Remove(kunstdruck);
            }
        }

        /// <summary>
        /// Open needs an existing file, Save forces the filter extension and confirms overwriting,
        /// Folder returns a directory path.
        /// </summary>
        public enum FileDialogType
        {
            Open,
            Save,
            Folder
        }
    }
}
