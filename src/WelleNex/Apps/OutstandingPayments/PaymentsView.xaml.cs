/*
 * Records payments against the invoice held by the shared MainView, which is both the binding
 * source and the target of every change. The window proposes today's date and the invoice's open
 * amount, passes new and deleted payments to MainView, and then refreshes the
 * Rechnungsinformationen control.
 */
using System;
using System.Windows;
using System.Windows.Input;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions;

namespace WelleNex.Apps.OutstandingPayments
{
    public partial class PaymentsView : WellenexWindow
    {
        private readonly MainView _context;


        public PaymentsView(MainView context)
        {
            _context = context;
            DataContext = context;
            InitializeComponent();
            NeueZahlungVorschlagen();
        }

        private void NeueZahlungVorschlagen()
        {
            DatePickerPaymentDate.Value = DateTime.Today;
            // With no invoice loaded, the proposed amount is 0, which the record button ignores.
            DecimalUpDownPaymentBetrag.Value = _context.Rechnung != null ? _context.Rechnung.OffeneBetrag : 0;
        }

        private void ButtonZahlungErfassen_Click(object sender, RoutedEventArgs e)
        {
            // A null or zero amount adds nothing.
            if ((DecimalUpDownPaymentBetrag.Value ?? 0) == 0)
                return;
            _context.ZahlungHinzufuegen(DatePickerPaymentDate.Value ?? DateTime.Today, DecimalUpDownPaymentBetrag.Value.Value);
            Rechnungsinformationen.Refresh();
            // Reads OffeneBetrag again after the payment was added.
            NeueZahlungVorschlagen();
        }

        private void DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only a non-null parameter enables delete, and DeleteExecuted casts that parameter to
            // Payment.
            e.CanExecute = e.Parameter != null;
        }

        private void DeleteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var zahlung = (Payment)e.Parameter;
            _context.LoescheZahlung(zahlung);
            Rechnungsinformationen.Refresh();
        }

        private void Rechnungsinformationen_OnSaveClicked(object sender, SaveClickedArgs args)
        {
            if (args.Rechnung == null)
                return;
            _context.SpeichereRechnungsInformationen(args.Rechnung);
        }
    }
}
