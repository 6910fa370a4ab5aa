/*
 * Toolbar handlers for the credit-note list, working on state held by
 * CreditNotesListView.Instance. Its SelectedGutschrift drives delete, edit and the copy dialogs,
 * while export takes the whole Gutschriften collection. Add and edit pass a BodyWizardViewModel to
 * Start.Instance.SwitchContent, and back, help and status hand off to Start.Instance or the list
 * view. One instance is built in the static constructor and exposed through Instance.
 */
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Documents
{
	/// <summary>
	/// Interaction logic for CreditNotesTopListView.xaml
	/// </summary>
	public partial class CreditNotesTopListView : UserControl
	{
		/// <summary>
		/// Runs before the first access to Instance. The private constructor makes this the only
		/// place an instance is created, so every caller shares one control.
		/// </summary>
		static CreditNotesTopListView()
		{
			Instance = new CreditNotesTopListView();
		}
		private CreditNotesTopListView()
		{
			this.InitializeComponent();
		}

		public static CreditNotesTopListView Instance { get; private set; }

		/// <summary>
		/// When no row is selected nothing happens, and unlike the copy buttons no message is
		/// shown.
		/// </summary>
		private void ButtonDelete_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				CreditNotesListView.Instance.Helper.DoInsertUpdateDelete(CreditNotesListView.Instance.SelectedGutschrift,
				    ElementAction.Delete, null);
				// Cleared only after the delete call, which still needs the reference; leaving it
				// set would let later buttons act on the deleted document.
				CreditNotesListView.Instance.SelectedGutschrift = null;
			}
		}

		private void ButtonExport_Click(object sender, RoutedEventArgs e)
		{
			// Exports the full Gutschriften collection whatever is currently selected.
			ExportView maskView = new ExportView(Strings.GUTSCHRIFTEN, CreditNotesListView.Instance.Gutschriften);
			maskView.ShowDialog();
		}

		/// <summary>
		/// Each copy handler below differs only in the CopyTargetType it passes. The dialog is
		/// modal, so the handler returns only once it is closed.
		/// </summary>
		private void ButtonCopyToAngebot_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(CreditNotesListView.Instance.SelectedGutschrift, CopyTargetType.Angebot);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToAuftrag_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(CreditNotesListView.Instance.SelectedGutschrift, CopyTargetType.Auftrag);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToLieferschein_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(CreditNotesListView.Instance.SelectedGutschrift, CopyTargetType.Lieferschein);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToRechnung_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(CreditNotesListView.Instance.SelectedGutschrift, CopyTargetType.Rechnung);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToGutschrift_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(CreditNotesListView.Instance.SelectedGutschrift, CopyTargetType.Gutschrift);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToBestellung_Click(object sender, RoutedEventArgs e)
		{
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(CreditNotesListView.Instance.SelectedGutschrift, CopyTargetType.Bestellung);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonBack_Click(object sender, RoutedEventArgs e)
		{
			Start.Instance.SwitchContent(SwitchContentType.Last, null);
		}

		private void ButtonStatus_Click(object sender, RoutedEventArgs e)
		{
			CreditNotesListView.Instance.OpenStatus();
		}

		/// <summary>
		/// The second argument is null because a new DokumentGutschrift has no existing document
		/// behind it, whereas edit passes the selected original there.
		/// </summary>
		private void ButtonAdd_Click(object sender, RoutedEventArgs e)
		{
			BodyWizardViewModel bodyWizardViewModel = new BodyWizardViewModel(new DokumentGutschrift(true), null);
			Start.Instance.SwitchContent(SwitchContentType.Wizard, bodyWizardViewModel);
		}

		private void ButtonEdit_Click(object sender, RoutedEventArgs e)
		{
			// With no selection the click is ignored without a message.
			if (CreditNotesListView.Instance.SelectedGutschrift != null)
			{
				// The wizard edits a clone, while the selected original goes alongside it as the
				// second constructor argument.
				var newDocument = (Dokument)CreditNotesListView.Instance.SelectedGutschrift.Clone();
				BodyWizardViewModel bodyWizardViewModel = new BodyWizardViewModel(newDocument, CreditNotesListView.Instance.SelectedGutschrift);

				// Positionen is replaced with a fresh collection of per-position clones, so the
				// wizard's document holds its own collection and position objects rather than
				// whatever Clone left in that property.
				bodyWizardViewModel.NewDocument.Positionen = new System.Collections.ObjectModel.ObservableCollection<DokumentPosition>();
				foreach (var position in bodyWizardViewModel.SelectedDocument.Positionen)
				{
					bodyWizardViewModel.NewDocument.Positionen.Add((DokumentPosition)position.Clone());
				}
				Start.Instance.SwitchContent(SwitchContentType.Wizard, bodyWizardViewModel);
			}
		}

		private void ButtonHelp_Click(object sender, RoutedEventArgs e)
		{
			Start.Instance.ShowHelp(Start.SwitchHelp.Documents);
		}
	}
}
