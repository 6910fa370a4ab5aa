/*
 * Code-behind for a window that reports a blocked or undeterminable license status. It exposes two
 * commands and two text properties for XAML binding. Both texts read the current status from the
 * license-check singleton on every get, so they show the blocked-license wording only while that
 * status is Gesperrt. The close command ends through the start model, and the support command
 * opens a contact page.
 */
using System.Windows;
using WelleNex.Common;

namespace WelleNex.Mirage
{
    public partial class Gesperrt
    {
        private readonly MirageStart _mirageStart;

        public Gesperrt(MirageStart mirageStart)
        {
            // Both commands are built before InitializeComponent, so bindings evaluated while the
            // XAML loads see non-null commands.
            CloseClick = new RelayCommand(CloseExecute, CloseCanExecute);
            SupportClick = new RelayCommand(SupportExecute, SupportCanExecute);

            _mirageStart = mirageStart;
            InitializeComponent();

        }
        #region ICommand SupportClick

        public System.Windows.Input.ICommand SupportClick { get; private set; }
        private bool SupportCanExecute(object o) { return true; }
        private void SupportExecute(object o)
        {
            CommonCode.OpenLink("http://www.vendor.example/kontakt/index.html");
        }
        #endregion ICommand SupportClick


        #region ICommand CloseClick

        public System.Windows.Input.ICommand CloseClick { get; private set; }
        private bool CloseCanExecute(object o) { return true; }
        private void CloseExecute(object o)
        {

            // Closing goes entirely through StartInitModel.Instance.Beenden; this window does not
            // close itself here.
            StartInitModel.Instance.Beenden();
        }
        #endregion ICommand CloseClick

        public string LizenzGesperrtUeberText
        {
            get
            {
                // Any status other than Gesperrt falls through to the generic unknown-error
                // heading.
                if (LizenzPruefung.Instance.AktuellerStatus == Lizenzierungsstati.Gesperrt)
                {
                    return "Lizenznummer gesperrt";
                }
                return "Unbekannter Fehler";
            }
        }

        public string LizenzGesperrtText
        {
            get
            {
                if (LizenzPruefung.Instance.AktuellerStatus == Lizenzierungsstati.Gesperrt)
                {
                    return
                        "Ihre Lizenznummer wurde gesperrt. Dies passiert nur dann, wenn die Software nicht bezahlt wurde. Sie können WelleNex nun nicht mehr starten. Bitte kontaktieren Sie uns, zur Klärung dieses Falles.";
                }
                return "Beim ermitteln des Lizenzierungsstatus ist ein unbekannter Fehler aufgetreten. Bitte kontaktieren Sie uns, zur Klärung dieses Falles.";
            }
        }
    }
}
