/*
 * Code-behind for a notice shown before the cash-register module is enabled, exposing Abbrechen
 * and Weiter commands for the XAML to bind. Both commands branch on whether the current credential
 * is a demo: in demo mode they close the MirageStart dialog with a result, otherwise they move the
 * start flow to another step. The constructor used decides which Weiter path runs afterwards.
 */
using System;
using System.Windows.Controls;
using WelleNex.Common;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;

namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Interaction logic for KasseHinweis.xaml
    /// </summary>
    public partial class KasseHinweis
    {
        /// <summary>
        /// Set only by the key constructor and passed on to the upgrade step.
        /// </summary>
        private String _schlueesel;
        private WelleNex.Mirage.MirageStart _miragestart;
        /// <summary>
        /// Set only by the package constructor; when non-null, Weiter tests this package instead of
        /// switching to the upgrade step.
        /// </summary>
        private WelleNex.Credentials.CredentialModule _zusatzpaket;

        public ICommand Abbrechen { get; private set; }
        public ICommand Weiter { get; private set; }
        
        public KasseHinweis(String schluessel, WelleNex.Mirage.MirageStart miragestart = null)
        {
            _miragestart = miragestart;
            _schlueesel = schluessel;
            // The commands are assigned before InitializeComponent because the properties raise no
            // change notification, so bindings made while loading must already find them.
            Abbrechen = new RelayCommand(new Action<object>(AbbrechenExecute), new Predicate<object>(AbbrechenCanExecute));
            Weiter = new RelayCommand(new Action<object>(WeiterExecute), new Predicate<object>(WeiterCanExecute));
            InitializeComponent();
        }
        public KasseHinweis(WelleNex.Credentials.CredentialModule zusatzpaket, WelleNex.Mirage.MirageStart miragestart)
        {
            _miragestart = miragestart;
            _zusatzpaket = zusatzpaket;
            Abbrechen = new RelayCommand(new Action<object>(AbbrechenExecute), new Predicate<object>(AbbrechenCanExecute));
            Weiter = new RelayCommand(new Action<object>(WeiterExecute), new Predicate<object>(WeiterCanExecute));
            InitializeComponent();
        }
        private void AbbrechenExecute(Object o)
        {
            if (WelleNex.Credentials.CredentialManager.Credential.IsDemo)
            {
                // Setting DialogResult closes the MirageStart window with false, so the caller
                // treats the step as cancelled.
                _miragestart.DialogResult = false;
            }
            else
            {
                Common.StartInitModel.Instance.SwitchContentMirage(Common.StartInitModel.Schritte.MirageModuleAktivieren, "");
            }
        }
        private Boolean AbbrechenCanExecute(Object o)
        {
            return true;
        }
        private void WeiterExecute(Object o)
        {
            // This blocking message appears on every Weiter, before the demo check.
            System.Windows.Forms.MessageBox.Show("Hinweis: Zum Aktivieren der Registrierkasse muss WelleNex neu gestartet werden.");
            if (WelleNex.Credentials.CredentialManager.Credential.IsDemo)
            {
                _miragestart.DialogResult = true;
            }
            else
            {
                if (_zusatzpaket != null)
                {
                    Credentials.CredentialManager.Credential.TesteZusatzpaket(_zusatzpaket, cashregistermodul: true);
                }
                else
                {
                    // The stored key travels into the upgrade step.
                    Common.StartInitModel.Instance.SwitchContentMirage(Common.StartInitModel.Schritte.MirageUpgrade, _schlueesel);
                }
            }
        }
        private Boolean WeiterCanExecute(Object o)
        {
            return true;
        }
    }

}
