/*
 * Code-behind for a wizard step that edits a document's general data on the shared
 * BodyWizardViewModel. For invoices with Skonto active, it keeps the embedded SkontoUserControl in
 * step with the document: it loads it at construction, updates it when the customer changes,
 * stores it on save and rebuilds SkontoText when the gross total changes. Date pickers derive the
 * due date and the next dunning date. Most changes end in WizardView.Refresh, which updates the
 * preview.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.DbModel.TableDescription;
using WelleNex.Einstellungen;
using WelleNex._Resources.Languages;
using WelleNex.Extensions;

namespace WelleNex.Wizard
{
    public partial class StepGeneralView : UserControl
    {
        /// <summary>
        /// Starts true so that the first radio button event is swallowed, and is never reset.
        /// </summary>
        private bool _firstTimeRbButton = true;

        private readonly BodyWizardViewModel _dataContext;

        public StepGeneralView(BodyWizardViewModel vm)
        {
            _dataContext = vm;
            // The DataContext is set before InitializeComponent, so bindings in the XAML find the
            // view model when they are created.
            DataContext = _dataContext;
            InitializeComponent();

            // The view model calls these handlers back later, on save and on customer change.
            vm.SubscribeToSave(OnSaveExecuted);
            vm.SubscribeToCustomerChanged(OnCustomerChangedExecuted);

            // OnSaveExecuted and OnCustomerChangedExecuted test the same condition, so Skonto
            // handling only ever happens for invoices while Skonto is active.
            if (_dataContext.NewDocument is DokumentRechnung && Credentials.CredentialManager.Credential.Skonto.Aktiv)
            {
                if (vm.SelectedDocument != null)
                {
                    // Only an existing document has an ID here; a new one gets its ID passed in
                    // OnSaveExecuted.
                    SkontoUserControl.IdDokumentRechnung = vm.SelectedDocument.ID;
                }
                SkontoUserControl.DokumentAenderungDurchfuehren(false);
                SkontoUserControl.SubscribeToChanges(SkontoChanged);
                
                // The handler is called once directly, with nulls it never reads, so SkontoText is
                // filled before any change arrives.
                SkontoChanged(null, null);
                
                // The weak event manager recomputes the text whenever SummeBrutto changes, without
                // the document holding a strong reference to this view.
                System.ComponentModel.PropertyChangedEventManager.AddHandler(_dataContext.NewDocument, SkontoChanged, "SummeBrutto");
            }
        }

        private void SkontoChanged(object sender, PropertyChangedEventArgs args)
        {
            _dataContext.NewDocument.SkontoText = SkontoUserControl.GetLlText(_dataContext.NewDocument.SummeBrutto, _dataContext.NewDocument.Datum);

            // The preview is refreshed only while this step is the visible content.
            if (_dataContext.NewDocument != null && _dataContext.CurrentContent is StepGeneralView)
            {
                RefreshPreview(_dataContext.NewDocument, null);
            }
        }

        private void OnSaveExecuted(object sender, EventArgs args)
        {
            if (_dataContext.NewDocument is DokumentRechnung && Credentials.CredentialManager.Credential.Skonto.Aktiv)
            {
                // The ID is read at save time, so a newly created invoice stores its Skonto data
                // under its own ID.
                SkontoUserControl.IdDokumentRechnung = _dataContext.NewDocument.ID;
                SkontoUserControl.Speichern();
            }
        }

        private void OnCustomerChangedExecuted(object sender, EventArgs args)
        {
            if (_dataContext.NewDocument is DokumentRechnung && Credentials.CredentialManager.Credential.Skonto.Aktiv)
            {
                // The customer ID is passed before DokumentAenderungDurchfuehren(true), and the
                // text is rebuilt afterwards from the current total and date.
                SkontoUserControl.IdCustomer = _dataContext.NewDocument.Customer.ID;
                SkontoUserControl.DokumentAenderungDurchfuehren(true);
                _dataContext.NewDocument.SkontoText = SkontoUserControl.GetLlText(_dataContext.NewDocument.SummeBrutto, _dataContext.NewDocument.Datum);
            }

            if (_dataContext.NewDocument != null)
            {
                _dataContext.WizardView.Refresh(_dataContext.NewDocument, true, false);
            }
        }


        /// <summary>
        /// The routed-event signature lets XAML use this as a handler, and code calls it directly
        /// with null arguments.
        /// </summary>
        private void RefreshPreview(object sender, RoutedEventArgs e)
        {
            _dataContext.WizardView.Refresh(_dataContext.NewDocument, true, false);
        }

        private void RbNettoBruttoChanged_Click(object sender, RoutedEventArgs e)
        {
            //Radiobutton wird beim ersten Laden immer ausgelöst, daher wird hiermit sichergestellt, 
            //dass die Vorschau nicht doppelt aktualisiert wird.
            if (_firstTimeRbButton)
            {
                _firstTimeRbButton = false;
                return;
            }
            _dataContext.WizardView.Refresh(_dataContext.NewDocument, true, false);
        }
        
        private void DatePickerDokumentDatum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // For an existing document, the first change arrives with OldValue null and is
            // ignored, so loading does not rewrite its dates.
            if (_dataContext.SelectedDocument != null && e.OldValue == null)
            {
                return;
            }

            DateTime? oldTime = _dataContext.NewDocument.FaelligkeitsDatum;
            if (DatePickerDokumentDatum.Value == null)
            {
                return;
            }
            if (_dataContext.NewDocument.FaelligkeitsDatum == null)
            {

                int zahlungsbedingungDays;
                bool zahlungszielGefunden;
                // The customer's Zahlungsziel is used only for Premium or demo credentials and
                // only when it is zero or more; otherwise FaelligkeitZeit is parsed. For example,
                // Datum 1 March with 14 days gives 15 March.
                if ((Credentials.CredentialManager.Credential.Premium || Credentials.CredentialManager.Credential.IsDemo)
                    && _dataContext.NewDocument.Customer != null && _dataContext.NewDocument.Customer.Zahlungsziel >= 0)
                {
                    zahlungsbedingungDays = _dataContext.NewDocument.Customer.Zahlungsziel;
                    zahlungszielGefunden = true;
                }
                else
                {
                    zahlungszielGefunden = int.TryParse(Settings.Instance.FaelligkeitZeit, out zahlungsbedingungDays);
                }

                if (zahlungszielGefunden)
                {
                    //Das Datum um die hinterlegte Tage zu versetzen
                    _dataContext.NewDocument.FaelligkeitsDatum = _dataContext.NewDocument.Datum.Value.AddDays(zahlungsbedingungDays);
                }
            }

            if (_dataContext.NewDocument.FaelligkeitsDatum == null)
            {
                return;
            }

            var timeSpan= _dataContext.NewDocument.FaelligkeitsDatum.Value - _dataContext.NewDocument.Datum.Value;
            // Days counts whole days only, so any time-of-day remainder is dropped before the due
            // date is set again.
            int days = timeSpan.Days;

            if(_dataContext.NewDocument.Datum != null)
                _dataContext.NewDocument.FaelligkeitsDatum = _dataContext.NewDocument.Datum.Value.AddDays(days);

            // If dunning has started, the user is warned and the due date reverts to its value
            // before this handler ran.
            if (_dataContext.NewDocument.MahnStatus > 0)
            {
                MessageBox.Show(Strings.WENN_DAS_MAHNVERFAHREN_FUER_EIN_DOKUMENT_USW, Strings.WARNUNG);
                _dataContext.NewDocument.FaelligkeitsDatum = oldTime;
            }
            else
            {      
                // The next dunning date is always the day after the due date.
                if (_dataContext.NewDocument.FaelligkeitsDatum != null)
                    _dataContext.NewDocument.NextMahnDatum =
                        _dataContext.NewDocument.FaelligkeitsDatum.Value.AddDays(1);
                else
                    _dataContext.NewDocument.NextMahnDatum = null;
            }



        }

        private void DatePickerFaelligkeitsdatum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // This only runs for a non-null picker value while the due date is editable.
            if (DatePickerFaelligkeitsdatum.Value != null && _dataContext.FaelligkeitsdatumEnabled)
            {
                if (_dataContext.NewDocument.FaelligkeitsDatum != null)
                    _dataContext.NewDocument.NextMahnDatum =
                        _dataContext.NewDocument.FaelligkeitsDatum.Value.AddDays(1);
                else
                    _dataContext.NewDocument.NextMahnDatum = null;
            }
        }
    }
}
