/*
 * Shows a source document's header and positions, turns it into a new document of the chosen
 * target type with DokumentCopy, and opens the copy in the document wizard. The copy, its
 * BodyWizardViewModel and a copy log entry are all built inside one try block. Any failure there
 * is logged and reported, and leaves this window open.
 */
using System;
using System.Linq;
using System.Windows;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Dokumente;
using WelleNex._Resources.Languages;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Kopiert ein Dokument in einen anderen Dokumenttyp (z.B. Angebot in Rechnung): zeigt Quelle und Positionen,
    /// erstellt die Kopie und öffnet sie als neues Dokument im Assistenten. Erst dort wird sie gespeichert und
    /// mit dem Quelldokument verknüpft (ActionLog "kopiert aus/in").
    /// </summary>
    public partial class WiDokumentKopieren : Window
    {
        private readonly Dokument _quelle;
        private readonly CopyTargetType _ziel;

        public WiDokumentKopieren(Dokument quelle, CopyTargetType ziel)
        {
            _quelle = quelle;
            _ziel = ziel;
            InitializeComponent();

            Title = string.Format(Strings.KOPIEREN_IN_X, ZielName(ziel));
            ButtonKopieren.Content = Strings.KOPIEREN;
            // Shows source type, subject and date, with the date in short format ({3:d}).
            TextBlockQuelle.Text = string.Format("{0} {1} {2} {3:d}", quelle.Typ, quelle.Betreff, Strings.VOM, quelle.Datum);
            TextBlockKunde.Text = quelle.KundeName;
            // Positions are listed in PosIndex order.
            DataGridPositionen.ItemsSource = quelle.Positionen.OrderBy(x => x.PosIndex).ToList();
        }

        private static string ZielName(CopyTargetType ziel)
        {
            switch (ziel)
            {
                case CopyTargetType.Angebot:
                    return Strings.ANGEBOT;
                case CopyTargetType.Auftrag:
                    return Strings.AUFTRAG;
                case CopyTargetType.Lieferschein:
                    return Strings.LIEFERSCHEIN;
                case CopyTargetType.Rechnung:
                    return Strings.RECHNUNG;
                case CopyTargetType.Gutschrift:
                    return Strings.GUTSCHRIFT;
                // Any value not listed, Bestellung included, maps to the order name.
                default:
                    return Strings.BESTELLUNG;
            }
        }

        private Dokument Kopieren()
        {
            // Each target type picks the matching document class as the generic argument. The
            // default again maps to DokumentBestellung, so ZielName and this switch agree.
            switch (_ziel)
            {
                case CopyTargetType.Angebot:
                    return DokumentCopy<DokumentAngebot>.Kopieren(_quelle);
                case CopyTargetType.Auftrag:
                    return DokumentCopy<DokumentAuftrag>.Kopieren(_quelle);
                case CopyTargetType.Lieferschein:
                    return DokumentCopy<DokumentLieferschein>.Kopieren(_quelle);
                case CopyTargetType.Rechnung:
                    return DokumentCopy<DokumentRechnung>.Kopieren(_quelle);
                case CopyTargetType.Gutschrift:
                    return DokumentCopy<DokumentGutschrift>.Kopieren(_quelle);
                default:
                    return DokumentCopy<DokumentBestellung>.Kopieren(_quelle);
            }
        }

        private void ButtonKopieren_Click(object sender, RoutedEventArgs e)
        {
            BodyWizardViewModel viewModel;
            try
            {
                var kopie = Kopieren();
                // KopierLog ties source and copy together with ActionLog.ActionLogTask.Copy and is
                // handed to the wizard along with the copy.
                viewModel = new BodyWizardViewModel(kopie, null)
                {
                    KopierLog = ActionLog.CreateLog(_quelle, kopie, ActionLog.ActionLogTask.Copy)
                };
                // For orders, the copied supplier is passed through LieferantUebernehmen, the same
                // call the customer step uses when a supplier is picked.
                if (kopie is DokumentBestellung && kopie.Distributor != null)
                {
                    viewModel.LieferantUebernehmen(kopie.Distributor);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Dokument " + _quelle.Betreff + " konnte nicht kopiert werden: " + ex);
                MessageBox.Show(Strings.BEIM_KOPIEREN_IST_EIN_FEHLER_AUFGETRETEN);
                // Returning here keeps the dialog open with DialogResult unset.
                return;
            }

            // Setting DialogResult closes this window before the wizard is shown. The following
            // switch runs outside the try block, so its errors are not caught here.
            DialogResult = true;
            Start.Instance.SwitchContent(SwitchContentType.Wizard, viewModel);
        }
    }
}
