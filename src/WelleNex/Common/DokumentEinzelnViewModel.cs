/*
 * Prints, saves as PDF or exports a batch of documents or reminders one at a time through a wizard
 * view, and reports percentage progress. The constructors either show a single item in the view or
 * copy a batch into a list and make the progress bar visible. The StartMulti methods then load
 * each item into the view, wait a fixed delay so it can render, and pass it on to printing, saving
 * or export. The WizardView sits in a static field, so every instance shares the one view created
 * on first use.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex.FileUtility;

namespace WelleNex.Common
{
    using System;

    public class DokumentEinzelnViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so it outlives the view model: a later instance reuses the view an earlier one
        /// created.
        /// </summary>
        private static WizardView    _wizardView;
        /// <summary>
        /// Filled only by the document-collection constructor; StartMultiDruck and
        /// StartMultiSpeichern dereference it and so need that constructor.
        /// </summary>
        private readonly List<Dokument> _dokumente;
        /// <summary>
        /// Filled only by the reminder-collection constructor, which StartMultiExportMahnungen
        /// relies on.
        /// </summary>
        private readonly List<Mahnung> _mahnungen;
        private int                  _progress;
        private Visibility           _progressVisibility = Visibility.Collapsed;

        private bool _waitUntilPrintJobIsFinished { get; set; } = false;

        /// <summary>
        /// Every public constructor chains here, so Init runs before the wizard view is set up.
        /// </summary>
        private DokumentEinzelnViewModel() { Init(); }

        public DokumentEinzelnViewModel(Dokument dokument) : this()
        {
            InitWizardView();
            WizardView.Refresh(dokument, false, false);
        }

        public DokumentEinzelnViewModel(IEnumerable<Dokument> dokumente) : this()
        {
            _dokumente = new List<Dokument>();
            foreach (var dokument in dokumente)
            {
                _dokumente.Add(dokument);
            }

            InitWizardView();
            ProgressVisibility = Visibility.Visible;
        }

        public DokumentEinzelnViewModel(Mahnung mahnung) : this()
        {
            InitWizardView();
            WizardView.ErstellePreViewMahnung(mahnung);
        }

        public DokumentEinzelnViewModel(IEnumerable<Mahnung> mahnungen) : this()
        {
            _mahnungen = new List<Mahnung>();
            foreach (var mahnung in mahnungen)
            {
                _mahnungen.Add(mahnung);
            }

            InitWizardView();
            ProgressVisibility = Visibility.Visible;
        }

        public Visibility ProgressVisibility
        {
            get
            {
                return _progressVisibility;
            }

            private set
            {
                _progressVisibility = value;
            }
        }

        /// <summary>
        /// Setting the same value again raises no change notification.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }

            private set
            {
                if (value == _progress)
                {
                    return;
                }

                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public WizardView WizardView
        {
            get
            {
                return _wizardView;
            }
            private set
            {
                _wizardView = value;
                OnPropertyChanged("WizardView");
            }
        }

        /// <summary>
        /// Being async void, the caller gets control back at the first await and cannot await
        /// completion. The right sidebar is hidden for the run and shown again before closing.
        /// </summary>
        public async void StartMultiDruck()
        {
            WizardView.RechteSeitenLeisteAnzeigen = false;
            
            for (int i = 0; i < _dokumente.Count; i++)
            {
                _waitUntilPrintJobIsFinished = true;
                
                // Progress is the share of items already handled. For three documents it reads 0,
                // 33 and 66, then becomes 100 after the loop.
                Progress = (int)(((double)i / (double)_dokumente.Count) * 100.0);

                WizardView.Refresh(_dokumente[i], false, false);

                // Wait because print job is async
                await Task.Delay(2000);

                WizardView.PrintPreviewControl(false);
            }

            Progress = 100;
            WizardView.RechteSeitenLeisteAnzeigen = true;
            CloseCommand.Execute(null);
        }

        /// <summary>
        /// Writes one PDF per document into pfad and collects the subjects of documents whose save
        /// returned false in FehlerListe, which is replaced on each call.
        /// </summary>
        public async void StartMultiSpeichern(string pfad)
        {
            FehlerListe = new List<string>();
            var benutzteNamen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            WizardView.RechteSeitenLeisteAnzeigen = false;
            for (int i = 0; i < _dokumente.Count; i++)
            {
                Progress = (int)(((double)i / (double)_dokumente.Count) * 100.0);

                WizardView.Refresh(_dokumente[i], false, false);

                // Wait because print job is async
                await Task.Delay(2000);
                // Splitting at invalid file name characters and joining with underscores turns
                // "A/B" into "A_B". A null subject becomes an empty name through the
                // concatenation.
                var basisName = string.Join("_", (_dokumente[i].Betreff + "").Split(Path.GetInvalidFileNameChars()));
                var dateiName = basisName;
                // Add returns false for a name already used, ignoring case, so "Rechnung" followed
                // by "rechnung" yields "rechnung_2", then "rechnung_3".
                for (int n = 2; !benutzteNamen.Add(dateiName); n++)
                {
                    dateiName = basisName + "_" + n;
                }
                if (!WizardView.SpeicherePdf(Path.Combine(pfad, dateiName + @".pdf"), Settings.Instance.SaveAsPDFA))
                {
                    FehlerListe.Add(_dokumente[i].Betreff.ToString());
                }
            }

            Progress = 100;
            WizardView.RechteSeitenLeisteAnzeigen = true;
            CloseCommand.Execute(null);
        }
        public List<string> FehlerListe { get; set; }
        /// <summary>
        /// Drucken and Email export each reminder with an empty path. Pdf asks for a folder first.
        /// Any other ExportArt exports nothing and only restores the sidebar.
        /// </summary>
        public async void StartMultiExportMahnungen(ExportArt exportArt)
        {
            WizardView.RechteSeitenLeisteAnzeigen = false;
            switch (exportArt)
            {
                case ExportArt.Drucken:
                case ExportArt.Email:
                    for (int i = 0; i < _mahnungen.Count; i++)
                    {
                        Progress = (int) (((double) i / (double) _mahnungen.Count) * 100.0);

                        WizardView.ErstellePreViewMahnung(_mahnungen[i]);

                        // Wait fo rthe xtbrowser to refresh
                        await Task.Delay(1000);
                        WizardView.ExportAufgaben(exportArt, "");
                    }

                    Progress = 100;
                    CloseCommand.Execute(null);
                    break;
                case ExportArt.Pdf:

                    // Reads the first reminder for the default folder, so the list must not be
                    // empty here.
                    var defaultPath = new DefaultPathHandle(_mahnungen[0]).GetDefaultPath();
                    var pfad = WellenexFileDialog.OpenFolderDialog(defaultPath);
                    // Leaving the switch on cancel skips CloseCommand, so the view stays open, and
                    // the sidebar is still restored below.
                    if (string.IsNullOrEmpty(pfad)) break; // Ordnerauswahl abgebrochen
                    for (int i = 0; i < _mahnungen.Count; i++)
                    {
                        // Files are named by current date and list index, e.g. the first reminder
                        // gets the short date followed by "_Mahnung0.pdf".
                        var einzelPfad = Path.Combine(pfad, DateTime.Now.ToShortDateString() + @"_Mahnung" + i + @".pdf");
                        Progress = (int)(((double)i / (double)_mahnungen.Count) * 100.0);

                        WizardView.ErstellePreViewMahnung(_mahnungen[i]);

                        // Wait fo rthe xtbrowser to refresh
                        await Task.Delay(1000);
                        WizardView.ExportAufgaben(exportArt, einzelPfad);
                    }

                    Progress = 100;
                    CloseCommand.Execute(null);
                    break;
            }
            
            
            WizardView.RechteSeitenLeisteAnzeigen = true;
        }

        private void InitWizardView()
        {
            // Creates the view only when the shared static field is still empty.
            if (WizardView == null)
            {
                WizardView = new WizardView();
                
            }
        }

        protected override void InitDesigner()
        {
            _progressVisibility = Visibility.Visible;
            
            // Design-time preview shows a visible bar a third full.
            _progress = 33;
        }

        protected override void InitProduction()
        {
            _progressVisibility = Visibility.Collapsed;
        }
    }
}
