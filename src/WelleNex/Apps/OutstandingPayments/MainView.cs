/*
 * Shows and edits the payments of one invoice. Each change works on a clone of the current
 * invoice: the clone's payment list is rebuilt, its status and totals are recalculated, and the
 * clone is passed with the old invoice to the invoice list helper as an update. Only after that
 * call returns is the clone assigned to Rechnung, which raises change notices for both Rechnung
 * and Zahlungen. If the helper call throws, the view keeps the old invoice.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.ListViews.Documents;

namespace WelleNex.Apps.OutstandingPayments
{
    /// <summary>
    /// Offene Posten: die Zahlungen einer Rechnung und ihre Rechnungsinformationen.
    /// Gespeichert wird über die Rechnungsliste (InvoicesListView.Helper).
    /// </summary>
    public class MainView : ViewModelBase
    {
        private DokumentRechnung _rechnung;

        public MainView(DokumentRechnung rechnung)
        {
            Rechnung = rechnung;
            Init();
        }

        #region Eigenschaften

        public DokumentRechnung Rechnung
        {
            get { return _rechnung; }
            set
            {
                // When Equals judges the new invoice equal to the current one, no notices are
                // raised.
                if (Equals(value, _rechnung))
                {
                    return;
                }
                _rechnung = value;
                OnPropertyChanged("Rechnung");
                // Zahlungen is read through Rechnung, so it needs its own notice whenever the
                // invoice is replaced.
                OnPropertyChanged("Zahlungen");
            }
        }

        public ObservableCollection<Payment> Zahlungen
        {
            get { return Rechnung != null ? Rechnung.Payments : null; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Entfernt die Zahlung aus der Rechnung; Status und offener Betrag werden neu bestimmt.
        /// </summary>
        public void LoescheZahlung(Payment zahlung)
        {
            if (Rechnung == null || zahlung == null)
            {
                return;
            }
            // A payment linked to a cash register movement (id above zero) is refused with a
            // message box and nothing changes.
            if (zahlung.IdRegKassenbewegung > 0)
            {
                MessageBox.Show("Diese Zahlung ist eine Registrierkassenzahlung und darf nicht gelöscht werden.");
                return;
            }

            var neu = (DokumentRechnung)Rechnung.Clone();
            // Removal is by reference, so only that exact object goes even if another payment has
            // equal values; an object not in the list leaves the payments as they were but still
            // triggers recalculation and saving.
            neu.Payments = new ObservableCollection<Payment>(Rechnung.Payments.Where(x => !ReferenceEquals(x, zahlung)));
            // The status depends only on whether any payments remain: TeilweiseBezahlt if some do,
            // NichtBezahlt if none.
            neu.Status = neu.Payments.Any() ? DokStatus.TeilweiseBezahlt : DokStatus.NichtBezahlt;
            neu.CalculateSummen();

            // The old invoice is passed as the prior state; Rechnung is replaced only after this
            // call returns.
            InvoicesListView.Instance.Helper.DoInsertUpdateDelete(neu, ElementAction.Update, Rechnung);
            Rechnung = neu;
        }

        /// <summary>
        /// Erfasst eine Zahlung zur Rechnung; Status und offener Betrag werden neu bestimmt.
        /// </summary>
        public void ZahlungHinzufuegen(DateTime datum, decimal betrag)
        {
            if (Rechnung == null)
            {
                return;
            }

            var neu = (DokumentRechnung)Rechnung.Clone();
            // The new payment carries the invoice's ID and is appended after the existing ones.
            neu.Payments = new ObservableCollection<Payment>(Rechnung.Payments)
            {
                new Payment { Datum = datum, Betrag = betrag, ID_DokumentRechnung = Rechnung.ID }
            };
            neu.Status = DokStatus.TeilweiseBezahlt;
            neu.CalculateSummen();
            // If the recalculated open amount is zero or negative, e.g. -10, the status becomes
            // Bezahlt and the open amount is set to 0.
            if (neu.OffeneBetrag <= 0)
            {
                neu.Status = DokStatus.Bezahlt;
                neu.OffeneBetrag = 0;
            }

            InvoicesListView.Instance.Helper.DoInsertUpdateDelete(neu, ElementAction.Update, Rechnung);
            Rechnung = neu;
        }

        /// <summary>
        /// Speichert die geänderten Rechnungsinformationen.
        /// </summary>
        public void SpeichereRechnungsInformationen(DokumentRechnung rechnung)
        {
            // The invoice is saved as given, with no clone or recalculation; its payment list
            // becomes what Zahlungen shows.
            InvoicesListView.Instance.Helper.DoInsertUpdateDelete(rechnung, ElementAction.Update, Rechnung);
            Rechnung = rechnung;
        }

        #endregion
    }
}
