/*
 * The main window has a header slot, a content slot and a fixed footer, and changes what the first
 * two show while keeping a back history of views. SwitchContent and Zeigen route each request.
 * Wechseln pushes the current view onto the history unless the new content is the same object, and
 * Anzeigen is the only place that sets the current view and both slots. Home clears the history,
 * and Last pops it, falling back to the home view when it is empty. ShowHelp builds a manual page
 * address from a topic map.
 */
using System;
using System.Collections.Generic;
using WelleNex.Common;
using WelleNex.DataViews;
using WelleNex.Home;
using WelleNex.Wizard;

namespace WelleNex
{
    /// <summary>
    /// Was das Hauptfenster anzeigen soll.
    /// </summary>
    public enum SwitchContentType
    {
        /// <summary>Die Startseite (Home.ContentView).</summary>
        Home,
        /// <summary>Zurück zur zuletzt angezeigten Ansicht.</summary>
        Last,
        /// <summary>Der Dokumenten-Assistent; Parameter: das BodyWizardViewModel.</summary>
        Wizard,
        /// <summary>Die Artikeldaten (ProductDataView).</summary>
        ProductsData
    }

    /// <summary>
    /// Das Hauptfenster: oben die Leiste der aktuellen Ansicht, in der Mitte die Ansicht, unten die Fußleiste (BottomView).
    /// </summary>
    public partial class Start
    {
        #region Hilfe

        /// <summary>
        /// Die Themen der Online-Hilfe.
        /// </summary>
        public enum SwitchHelp
        {
            Documents,
            ProductsList,
            WizardStepCustomer,
            WizardStepGeneral,
            WizardStepProduct
        }

        /// <summary>Das Online-Handbuch (vgl. LicHandler: handbuch-wellenex-2016/aktivieren).</summary>
        private const string HandbuchAdresse = "http://www.vendor.example/handbuch-wellenex-2016/";

        /// <summary>
        /// Each of the five SwitchHelp members has an entry, so the indexer in ShowHelp finds a
        /// page for every defined topic.
        /// </summary>
        private static readonly Dictionary<SwitchHelp, string> HilfeSeiten = new Dictionary<SwitchHelp, string>
        {
            { SwitchHelp.Documents, "dokumente" },
            { SwitchHelp.ProductsList, "artikel" },
            { SwitchHelp.WizardStepCustomer, "assistent-kunde" },
            { SwitchHelp.WizardStepGeneral, "assistent-allgemein" },
            { SwitchHelp.WizardStepProduct, "assistent-artikel" }
        };

        #endregion

        #region Felder

        /// <summary>
        /// The top of the stack is the view Last returns to; only Wechseln pushes onto it.
        /// </summary>
        private readonly Stack<Ansicht> _verlauf = new Stack<Ansicht>();
        private Ansicht _aktuelleAnsicht;

        /// <summary>
        /// Header and content are kept together so that going back restores both; a null header
        /// leaves the header slot empty.
        /// </summary>
        private class Ansicht
        {
            public Ansicht(object kopf, object inhalt)
            {
                Kopf = kopf;
                Inhalt = inhalt;
            }

            public object Kopf { get; private set; }
            public object Inhalt { get; private set; }
        }

        #endregion

        #region Konstruktor

        public Start()
        {
            InitializeComponent();
            // Start.Instance stays null until a window is constructed, and a later Start would
            // replace it.
            Instance = this;

            ContentControlFuss.Content = BottomView.Instance;
            // Shown through Anzeigen and not Wechseln, so the first home view is never pushed onto
            // the history.
            Anzeigen(new Ansicht(null, ContentView.Instance));

            Loaded += (sender, args) =>
            {
                // Checked once the window has loaded, so the register view opens on top of the
                // home view already shown.
                if (StartInitModel.RegistrierKasseStarten)
                {
                    ContentView.Instance.KassenViewOeffnen();
                }
            };
            // Das Programm endet mit dem Hauptfenster, nach den laufenden Hintergrundvorgängen.
            Closed += (sender, args) => App.Shutdown(true);
        }

        #endregion

        #region Singleton

        public static Start Instance { get; private set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Wechselt die Ansicht des Hauptfensters.
        /// </summary>
        /// <param name="typ">Die neue Ansicht.</param>
        /// <param name="parameter">Bei Wizard das BodyWizardViewModel.</param>
        public void SwitchContent(SwitchContentType typ, object parameter = null)
        {
            switch (typ)
            {
                case SwitchContentType.Home:
                    // After the history is cleared, a following Last finds it empty and shows the
                    // home view again.
                    _verlauf.Clear();
                    Anzeigen(new Ansicht(null, ContentView.Instance));
                    break;
                case SwitchContentType.Last:
                    // Popping does not push the view being left, so navigation only goes back,
                    // with no forward step.
                    Anzeigen(_verlauf.Count > 0 ? _verlauf.Pop() : new Ansicht(null, ContentView.Instance));
                    break;
                case SwitchContentType.Wizard:
                    var viewModel = parameter as BodyWizardViewModel;
                    // A missing or wrongly typed parameter is logged and the current view stays
                    // unchanged.
                    if (viewModel == null)
                    {
                        Logger.Error("Assistent ohne BodyWizardViewModel aufgerufen.");
                        return;
                    }
                    // Both views are new objects on every call, so Wechseln always pushes the view
                    // being left.
                    Wechseln(new Ansicht(new TopView(viewModel), new BodyWizardView(viewModel)));
                    break;
                case SwitchContentType.ProductsData:
                    // ProductDataView is one shared instance, so switching to it while it is
                    // already shown adds no duplicate history entry.
                    Wechseln(new Ansicht(null, ProductDataView.Instance));
                    break;
            }
        }

        /// <summary>
        /// Zeigt eine Liste mit ihrer Kopfleiste (z. B. OffersTopListView und OffersListView).
        /// </summary>
        public void Zeigen(object kopf, object inhalt)
        {
            Wechseln(new Ansicht(kopf, inhalt));
        }

        private void ButtonStartseite_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SwitchContent(SwitchContentType.Home);
        }

        private void ButtonZurueck_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SwitchContent(SwitchContentType.Last);
        }

        /// <summary>
        /// Öffnet die Online-Hilfe zum Thema.
        /// </summary>
        public void ShowHelp(SwitchHelp hilfe)
        {
            // The topic path goes between the base address and the page name, so Documents ends in
            // "dokumente/index.html".
            CommonCode.OpenLink(HandbuchAdresse + HilfeSeiten[hilfe] + "/index.html");
        }

        private void Wechseln(Ansicht neu)
        {
            // Only the content is compared, and by reference. If ProductDataView.Instance is shown
            // and requested again, nothing is pushed, even if the header differs.
            if (_aktuelleAnsicht != null && !ReferenceEquals(_aktuelleAnsicht.Inhalt, neu.Inhalt))
            {
                _verlauf.Push(_aktuelleAnsicht);
            }
            Anzeigen(neu);
        }

        private void Anzeigen(Ansicht ansicht)
        {
            // Setting the current view here keeps it in step with what the slots display, which
            // Wechseln depends on when deciding whether to push.
            _aktuelleAnsicht = ansicht;
            ContentControlKopf.Content = ansicht.Kopf;
            ContentControlInhalt.Content = ansicht.Inhalt;
        }

        #endregion
    }
}
