/*
 * Handles the toolbar of the invoice list. Each click handler reads the invoice selected in the
 * singleton InvoicesListView and works on a clone of it. It passes the clone and the original to
 * the list's Helper.DoInsertUpdateDelete to store the change, then makes the clone the selection.
 * Cancelling may first run a stock-control wizard and book cash-register withdrawals for the
 * deposits held by the list's register extension. Dunning builds reminders for the selected
 * invoices and writes the dunning data back only after the user confirms dispatch; an invoice past
 * the last level can be handed over for collection as a PDF.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Apps.Kasse;
using WelleNex.Apps.PaymentReminders;
using WelleNex.Common;
using WelleNex.Credentials;
using WelleNex.DbModel;
using WelleNex.DbModel.DAL;
using WelleNex.DbModel.Internal;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;
using WelleNex.Landania;
using WelleNex._Resources.Languages;
using WelleNex.Wizard;
using Kassenbewegung = WelleNex.DbModel.TableDescription.Kassenbewegung;
using DokumentRechnung = WelleNex.DbModel.TableDescription.DokumentRechnung;
using ActionLog = WelleNex.DbModel.TableDescription.ActionLog;
using Payment = WelleNex.DbModel.TableDescription.Payment;

namespace WelleNex.ListViews.Documents
{
    public partial class InvoicesTopListView
    {
        /// <summary>
        /// Single shared instance created by the static constructor; the private constructor keeps
        /// other code from making more.
        /// </summary>
        public static InvoicesTopListView Instance { get; private set; }

        static InvoicesTopListView()
        {
            Instance = new InvoicesTopListView();
        }

        private InvoicesTopListView()
        {
            // Builds the controls declared in the XAML part of this partial class.
            InitializeComponent();
        }

        #region Click-Events

        /// <summary>
        /// Deletes the selected invoice unless any of its payments is linked to a cash-register
        /// movement (IdRegKassenbewegung above zero), which locks the invoice against deletion.
        /// With nothing selected the click does nothing.
        /// </summary>
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                if (InvoicesListView.Instance.SelectedRechnung.Payments.Any(x => x.IdRegKassenbewegung > 0))
                {
                    MessageBox.Show("Diese Rechnung beinhaltet eine Registrierkassenzahlung und darf nicht mehr bearbeitet werden?");
                    return;
                }
                InvoicesListView.Instance.Helper.DoInsertUpdateDelete(InvoicesListView.Instance.SelectedRechnung, ElementAction.Delete);
                // Clears the selection after the delete so later handlers do not keep working on
                // the removed invoice.
                InvoicesListView.Instance.SelectedRechnung = null;
            }
        }

        /// <summary>
        /// Reports whether any entry in the static commission table points at this invoice, either
        /// by invoice ID or by the ID of one of its positions. It returns at the first match, and
        /// false for an invoice with no direct link and no linked positions.
        /// </summary>
        private bool RechnungBeinhaltetProvisionen(DokumentRechnung rechnung)
        {
            if (StaticTables.Provisionen.Collection.Any(prov => prov.ID_DokumentRechnung == rechnung.ID))
            {
                return true;
            }
            foreach (var position in rechnung.Positionen)
            {
                if (StaticTables.Provisionen.Collection.Any(prov => prov.ID_DokumentRechnungPosition == position.ID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cancels the selected invoice after a confirmation whose text depends on whether
        /// commissions exist for it. The original is not changed in place: a clone gets status
        /// Storno, repetition off and open amount 0, and is stored as an update of the original.
        /// The stock wizard, when declined, and the register bookings, when the cash day cannot be
        /// found, each abort before anything is stored.
        /// </summary>
        private void ButtonStorno_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                MessageBoxResult messageBoxResult;
                if (RechnungBeinhaltetProvisionen(InvoicesListView.Instance.SelectedRechnung))
                {
                    messageBoxResult = MessageBox.Show(Strings.FUER_DIESE_RECHNUNG_PROVISONEN_DENNOCH_STORNIEREN, Strings.HINWEIS, MessageBoxButton.OKCancel);
                }
                else
                {
                    messageBoxResult = MessageBox.Show(Strings.AUS_DER_DATENBANK_ENDGUELTIG_ALS_STORNIERT_EINTRAGEN, Strings.WARNUNG, MessageBoxButton.OKCancel);
                }

                if (messageBoxResult == MessageBoxResult.OK)
                {
                    // Already cancelled invoices cannot be reversed, so the user only gets a
                    // message.
                    if (InvoicesListView.Instance.SelectedRechnung.Status != DokStatus.Storno)
                    {
                        var newRechnung = (DokumentRechnung)InvoicesListView.Instance.SelectedRechnung.Clone();

                        // Stock control runs only when at least one position has a product that
                        // uses stock; positions without a product are ignored.
                        if (newRechnung.Positionen.Where(p => p.Product != null && p.Product.UseStock).Count() > 0)
                        {
                            // A second clone with an empty position list is handed to the stock
                            // wizard along with the full clone and an action log that points to
                            // the invoice ID. Only the wizard's DialogResult is read afterwards.
                            var toChangeRechnung = (DokumentRechnung)InvoicesListView.Instance.SelectedRechnung.Clone();
                            toChangeRechnung.Positionen = new ObservableCollection<DokumentPosition>();
                            var actionLog = new ActionLog
                                {
                                    Source_ID_DokumentRechnung = newRechnung.ID
                                };
                            Wizard._wiLagerKontrolle.Instance.ShowDialog(toChangeRechnung, newRechnung, actionLog, false);
                            if (!Wizard._wiLagerKontrolle.Instance.DialogResult)
                            {
                                return;
                            }
                        }
                        // Withdrawals are booked before the status change is stored, so a failure
                        // here leaves the invoice uncancelled.
                        if (!RegistrierkassenEinlagenEntnehmen())
                        {
                            return;
                        }
                        newRechnung.Status = DokStatus.Storno;
                        newRechnung.WiederholungStatus = false;
                        newRechnung.OffeneBetrag = 0;
                        // Passing the original as third argument lets the helper replace it with
                        // the cancelled clone.
                        InvoicesListView.Instance.Helper.DoInsertUpdateDelete(newRechnung, ElementAction.Update, InvoicesListView.Instance.SelectedRechnung);
                        InvoicesListView.Instance.SelectedRechnung = newRechnung;
                    }
                    else
                    {
                        MessageBox.Show(Strings.SIE_KOENNEN_STORNIERTE_RECHNUNGEN_NICHT_ENTSTORNIEREN);
                    }
                }
            }
        }

        /// <summary>
        /// Books one cash-register withdrawal for each deposit in the register extension's
        /// Einlagenliste, tied to the selected invoice, then logs it and prints a receipt. It
        /// returns true at once when the register is inactive or the list is empty. When
        /// KassentagErmitteln fails it returns false with the extension's error text, and nothing
        /// is booked.
        /// </summary>
        private bool RegistrierkassenEinlagenEntnehmen()
        {
            if (!CredentialManager.Credential.Registrierkasse.Aktiv || !InvoicesListView.Instance.RegistrierkassenErweiterung.Einlagenliste.Any())
            {
                return true;
            }
            // This must succeed before the loop, because each movement takes its register, day and
            // employee from EmpKassenkassa, EmpKassentag and Mitarbeiter.
            if (!InvoicesListView.Instance.RegistrierkassenErweiterung.KassentagErmitteln())
            {
                MessageBox.Show(InvoicesListView.Instance.RegistrierkassenErweiterung.Fehlertext);
                return false;
            }
            foreach (var item in InvoicesListView.Instance.RegistrierkassenErweiterung.Einlagenliste)
            {
                var kbEntnahme = new Kassenbewegung(InvoicesListView.Instance.RegistrierkassenErweiterung.EmpKassenkassa.ID, InvoicesListView.Instance.RegistrierkassenErweiterung.EmpKassentag.ID, InvoicesListView.Instance.RegistrierkassenErweiterung.Mitarbeiter.ID,
                    InvoicesListView.Instance.RegistrierkassenErweiterung.Mitarbeiter.Vorname, InvoicesListView.Instance.RegistrierkassenErweiterung.Mitarbeiter.Nachname, item.Text, RegKasseJournalAnsicht.Entnahme, item.Betrag, item.BewegungTyp)
                    { IdDokumentRechnung = InvoicesListView.Instance.SelectedRechnung.ID };
                // The movement is saved first so that kbEntnahme.ID is available for the receipt
                // print below.
                DbModel.DAL.Kassenbewegung.UpdateInsert(kbEntnahme, true);
                // Maps the payment type to a log detail: Bar, EcKarte and Gutschein each have
                // their own detail, and any other type falls back to the value 0.
                var detail = (RegKasseLogger.LogTatDetail)
                    (kbEntnahme.BewegungTyp == RegKasseZahlArt.Bar ? RegKasseLogger.LogTatDetail.BarBezahltRechnung :
                    (kbEntnahme.BewegungTyp == RegKasseZahlArt.EcKarte ? RegKasseLogger.LogTatDetail.EcBezahltRechnung :
                    (kbEntnahme.BewegungTyp == RegKasseZahlArt.Gutschein ? RegKasseLogger.LogTatDetail.GutscheinBezahltRechnung : 0)));
                // The log entry records the selected invoice, the Storno detail and the withdrawn
                // amount of this movement.
                RegKasseLogger.Beleg(kbEntnahme, InvoicesListView.Instance.RegistrierkassenErweiterung.Mitarbeiter).Add(detail, InvoicesListView.Instance.SelectedRechnung, RegKasseLogger.LogTatDetail.Storno, kbEntnahme.Betrag);

                RegKasseInstance.RegKasseBelegdruck(kbEntnahme.ID, true, false);

            }
            return true;
        }

        /// <summary>
        /// Toggles paid and unpaid on a clone of the selected invoice. Turning a paid invoice
        /// unpaid is blocked if any payment came from the cash register and needs confirmation when
        /// there is more than one payment. It then removes all payments and resets the open amount
        /// to the gross total. Any other invoice that is not cancelled gets one payment covering
        /// its open amount and is marked paid; cancelled invoices are refused.
        /// </summary>
        private void ButtonBezahltJaNein_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var origin = InvoicesListView.Instance.SelectedRechnung;
                var newone = (DokumentRechnung)origin.Clone();
                if (InvoicesListView.Instance.SelectedRechnung.Status == DokStatus.Bezahlt)
                {
                    if (origin.Payments.Any(x => x.IdRegKassenbewegung > 0))
                    {
                        MessageBox.Show("Diese Rechnung beinhaltet eine Registrierkassenzahlung und darf nicht mehr bearbeitet werden?");
                        return;
                    }
                    if (origin.Payments.Count > 1)
                    {
                        var result = MessageBox.Show("Es gibt mehr als eine Zahlung zu dieser Rechnung. Möchten Sie alle Zahlungen löschen?", "Warnung", MessageBoxButton.OKCancel);
                        if (result != MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    newone.Payments.Clear();
                    newone.Status = DokStatus.NichtBezahlt;
                    // Example: an invoice with a gross total of 120.00 gets OffeneBetrag 120.00
                    // again, whatever its payments added up to.
                    newone.OffeneBetrag = origin.SummeBrutto;
                    InvoicesListView.Instance.Helper.DoInsertUpdateDelete(newone, ElementAction.Update, origin);
                    InvoicesListView.Instance.SelectedRechnung = newone;
                }
                else if (InvoicesListView.Instance.SelectedRechnung.Status != DokStatus.Storno)
                {
                    var payment = new Payment();
                    // The collection notice is only informational; the payment is recorded either
                    // way.
                    if (origin.IstAnInkassoBueroGesendetWorden)
                    {
                        MessageBox.Show(Strings.BITTE_INFORMIEREN_SIE_DAS_INKASSOBUERO_USW);
                    }
                    payment.Bemerkungen = "";
                    // The payment covers the open amount at the time of the click. After an
                    // earlier partial payment of 40.00 on 120.00, the new payment is 80.00.
                    payment.Betrag = origin.OffeneBetrag;
                    payment.ID_DokumentRechnung = origin.ID;
                    newone.Payments.Add(payment);
                    newone.Status = DokStatus.Bezahlt;
                    newone.OffeneBetrag = 0;
                    InvoicesListView.Instance.Helper.DoInsertUpdateDelete(newone, ElementAction.Update, origin);
                    InvoicesListView.Instance.SelectedRechnung = newone;
                }
                else
                {
                    MessageBox.Show("Stornierte Rechnungen können nicht bezahlt werden");
                }
            }
        }

        private void ButtonExport_Click(object sender, RoutedEventArgs e)
        {
            // Exports the list view's whole Rechnungen collection, not just the selection.
            var exportView = new Common.ExportView(Strings.RECHNUNGEN, InvoicesListView.Instance.Rechnungen);
            exportView.ShowDialog();
        }

        /// <summary>
        /// The six copy handlers differ only in the CopyTargetType passed to WiDokumentKopieren.
        /// Each needs a selected invoice and otherwise asks the user to pick one.
        /// </summary>
        private void ButtonCopyToAngebot_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var dialog = new WiDokumentKopieren(InvoicesListView.Instance.SelectedRechnung, CopyTargetType.Angebot);
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        private void ButtonCopyToAuftrag_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var dialog = new WiDokumentKopieren(InvoicesListView.Instance.SelectedRechnung, CopyTargetType.Auftrag);
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        private void ButtonCopyToLieferschein_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var dialog = new WiDokumentKopieren(InvoicesListView.Instance.SelectedRechnung, CopyTargetType.Lieferschein);
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        private void ButtonCopyToRechnung_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var dialog = new WiDokumentKopieren(InvoicesListView.Instance.SelectedRechnung, CopyTargetType.Rechnung);
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        private void ButtonCopyToGutschrift_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var dialog = new WiDokumentKopieren(InvoicesListView.Instance.SelectedRechnung, CopyTargetType.Gutschrift);
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        private void ButtonCopyToBestellung_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                var dialog = new WiDokumentKopieren(InvoicesListView.Instance.SelectedRechnung, CopyTargetType.Bestellung);
                dialog.ShowDialog();
            }
            else
            {
                MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
            }
        }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the previously shown content.
            Start.Instance.SwitchContent(SwitchContentType.Last, null);
        }

        private void ButtonStatus_Click(object sender, RoutedEventArgs e)
        {
            InvoicesListView.Instance.OpenStatus();
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            // Opens the document wizard on a new invoice built by DokumentRechnung(true).
            Start.Instance.SwitchContent(SwitchContentType.Wizard, new BodyWizardViewModel(new DokumentRechnung(true)));
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            if (InvoicesListView.Instance.SelectedRechnung != null)
            {
                // The wizard gets a clone to edit plus the original as the selected document.
                var wizardElements = new BodyWizardViewModel((DokumentRechnung)InvoicesListView.Instance.SelectedRechnung.Clone(), InvoicesListView.Instance.SelectedRechnung);
                // The clone's position list is replaced with clones of each original position, so
                // edits in the wizard do not touch the positions of the invoice still shown in the
                // list.
                wizardElements.NewDocument.Positionen = new ObservableCollection<DokumentPosition>();
                foreach (var position in wizardElements.SelectedDocument.Positionen)
                {
                    wizardElements.NewDocument.Positionen.Add((DokumentPosition)position.Clone());
                }
                Start.Instance.SwitchContent(SwitchContentType.Wizard, wizardElements);
            }
        }

        #endregion Click-Events

        #region Zahlungen, Mahnungen, Druck der Auswahl

        private void ButtonZahlungen_Click(object sender, RoutedEventArgs e)
        {
            var rechnung = InvoicesListView.Instance.SelectedRechnung;
            if (rechnung == null)
            {
                return;
            }
            // The payments dialog works on this model. Afterwards, the model's Rechnung becomes
            // the selection, so changes made in the dialog reach the list.
            var zahlungen = new Apps.OutstandingPayments.MainView(rechnung);
            new Apps.OutstandingPayments.PaymentsView(zahlungen).ShowDialog();
            InvoicesListView.Instance.SelectedRechnung = zahlungen.Rechnung;
        }

        /// <summary>
        /// Mahnt die ausgewählten fälligen Rechnungen mit ihrem nächsten Mahnschritt: eine Mahnung wird in der Vorschau
        /// gezeigt (Drucken, PDF, E-Mail), mehrere werden gedruckt; danach werden sie verbucht. Hat die Rechnung alle
        /// Mahnstufen durchlaufen, geht der Inkassoauftrag an Landania.
        /// </summary>
        private void ButtonMahnen_Click(object sender, RoutedEventArgs e)
        {
            // Uses the list's multi-selection; OfType drops selected items that are not invoices.
            var auswahl = InvoicesListView.Instance.ListViewDokumente.SelectedItems.OfType<DokumentRechnung>().ToList();
            // Only the invoices returned here get a reminder; the rest of the selection is left
            // out.
            var rechnungen = Mahnwesen.ZuMahnendeRechnungen(auswahl);
            if (!rechnungen.Any())
            {
                // With nothing to remind, this picks the first selected invoice that is at the
                // Kanzlei level, neither paid nor cancelled, and due today or earlier, where a
                // missing date counts as today. Only that one invoice is handed over per click.
                var letzte = auswahl.FirstOrDefault(x => x.MahnStatus == (int)MahnType.Kanzlei && x.Status != DokStatus.Bezahlt && x.Status != DokStatus.Storno
                                                        && (x.NextMahnDatum ?? System.DateTime.Today) <= System.DateTime.Today);
                if (letzte != null)
                {
                    InkassoUebergeben(letzte);
                    return;
                }
                MessageBox.Show("Unter den ausgewählten Rechnungen ist keine zu mahnen.", "Mahnen");
                return;
            }

            // Reminders keep the order of rechnungen, so index i in both lists refers to the same
            // invoice in the loop below.
            var mahnungen = rechnungen.Select(Mahnwesen.ErstelleMahnung).ToList();
            if (mahnungen.Count == 1)
            {
                new DokumentEinzelnView(mahnungen[0]).ShowDialog();
            }
            else
            {
                new DokumentEinzelnView(mahnungen, ExportArt.Drucken).ShowDialog();
            }
            // Nothing is booked unless the user confirms dispatch. Answering No leaves every
            // invoice unchanged even though the reminders were already shown or printed.
            if (MessageBox.Show("Wurden die Mahnungen versandt? Sie werden dann verbucht (Mahnstufe, Spesen, Zinsen).", "Mahnen", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            for (var i = 0; i < rechnungen.Count; i++)
            {
                // A null result skips this invoice: it is neither logged nor saved, while the
                // others continue.
                var neu = MahnschrittRechner.UebernehmeMahnungsDatenInRechnung(rechnungen[i], mahnungen[i]);
                if (neu == null)
                {
                    continue;
                }
                Mahnwesen.Protokollieren(mahnungen[i]);
                InvoicesListView.Instance.Helper.DoInsertUpdateDelete(neu, ElementAction.Update, rechnungen[i]);
            }
        }

        /// <summary>
        /// Hands an invoice past the last dunning level over for collection after confirmation. It
        /// saves the invoice as a PDF in the temporary mail folder and sends a collection file
        /// built from it. On success it stores a clone whose MahnStatus is one past Kanzlei; each
        /// failure stops before the status changes.
        /// </summary>
        private void InkassoUebergeben(DokumentRechnung rechnung)
        {
            if (MessageBox.Show("Die Rechnung " + rechnung.Betreff + " hat alle Mahnstufen durchlaufen. Inkassoauftrag an Landania senden?", "Inkasso", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }
            // The file name is the subject split at every character not allowed in file names and
            // joined with underscores, so "A/B" becomes "A_B.pdf". The + "" turns a null subject
            // value into an empty name.
            var pdf = System.IO.Path.Combine(FileUtility.Paths.TempMailOrdner.AbsoluterPfad, string.Join("_", (rechnung.Betreff.Value + "").Split(System.IO.Path.GetInvalidFileNameChars())) + ".pdf");
            // Whether the file is written as PDF/A follows the SaveAsPDFA setting.
            if (!new DokumentEinzelnViewModel(rechnung).WizardView.SpeicherePdf(pdf, Einstellungen.Settings.Instance.SaveAsPDFA))
            {
                MessageBox.Show("Die Rechnung konnte nicht als PDF gespeichert werden.", "Inkasso");
                return;
            }
            // A false result ends here without a message from this method, and the status stays as
            // it was.
            if (!new LandaniaClient().SendAkt(Mahnwesen.ErstelleInkassoAkt(rechnung, pdf)))
            {
                return;
            }
            var neu = (DokumentRechnung)rechnung.Clone();
            // One above Kanzlei no longer matches the Kanzlei check in ButtonMahnen, so the
            // invoice is not offered for collection again.
            neu.MahnStatus = (int)MahnType.Kanzlei + 1;
            InvoicesListView.Instance.Helper.DoInsertUpdateDelete(neu, ElementAction.Update, rechnung);
            InvoicesListView.Instance.SelectedRechnung = neu;
        }

        private void ButtonAuswahlDrucken_Click(object sender, RoutedEventArgs e)
        {
            // Print and PDF export take any selected document type, not only invoices; with no
            // selection this handler does nothing.
            var auswahl = InvoicesListView.Instance.ListViewDokumente.SelectedItems.OfType<DbModel.TableDescription.Dokument>().ToList();
            if (auswahl.Any())
            {
                // The second argument is null here, whereas the PDF handler passes the chosen
                // folder.
                new DokumentEinzelnView(auswahl, null).ShowDialog();
            }
        }

        private void ButtonAuswahlPdf_Click(object sender, RoutedEventArgs e)
        {
            var auswahl = InvoicesListView.Instance.ListViewDokumente.SelectedItems.OfType<DbModel.TableDescription.Dokument>().ToList();
            if (!auswahl.Any())
            {
                return;
            }
            // The folder dialog starts at the PdfRechnung setting; an empty or null result means
            // the user cancelled and nothing is exported.
            var ordner = WellenexFileDialog.OpenFolderDialog(Einstellungen.Settings.Instance.PdfRechnung);
            if (!string.IsNullOrEmpty(ordner))
            {
                new DokumentEinzelnView(auswahl, ordner).ShowDialog();
            }
        }

        #endregion

        #region Help-Touch

        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            // Opens the help page for documents.
            Start.Instance.ShowHelp(Start.SwitchHelp.Documents);
        }

        #endregion Help-Touch
    }
}
