/*
 * Toolbar handlers for the delivery-note list, reading and changing state on
 * DeliveryNotesListView.Instance. SelectedLieferschein is the input for delete, edit and the six
 * copy targets, and export sends the whole Lieferscheine collection. New and edited documents
 * reach the wizard through a BodyWizardViewModel passed to Start.Instance.SwitchContent. Back,
 * help and status hand off to Start.Instance or the list view. The static constructor builds the
 * one instance that Instance exposes.
 */
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;
using WelleNex.Extensions.Lists;

namespace WelleNex.ListViews.Documents
{
	/// <summary>
	/// Interaction logic for DeliveryNotesTopListView.xaml
	/// </summary>
	public partial class DeliveryNotesTopListView : UserControl
	{
		/// <summary>
		/// Because the constructor is private, this is the only instance ever created, and it
		/// exists before any code reads Instance.
		/// </summary>
		static DeliveryNotesTopListView()
		{
			Instance = new DeliveryNotesTopListView();
		}
		private DeliveryNotesTopListView()
		{
			this.InitializeComponent();
		}

		public static DeliveryNotesTopListView Instance { get; private set; }

		/// <summary>
		/// A click with no selected delivery note does nothing and shows no message.
		/// </summary>
		private void ButtonDelete_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				DeliveryNotesListView.Instance.Helper.DoInsertUpdateDelete(DeliveryNotesListView.Instance.SelectedLieferschein,
				    ElementAction.Delete, null);
				// Reset after DoInsertUpdateDelete has used the reference, so edit, copy and
				// delete no longer point at the removed document.
				DeliveryNotesListView.Instance.SelectedLieferschein = null;
			}
		}

		private void ButtonExport_Click(object sender, RoutedEventArgs e)
		{
			// Works on the entire Lieferscheine collection rather than the selected entry.
			ExportView maskView = new ExportView(Strings.LIEFERSCHEINE, DeliveryNotesListView.Instance.Lieferscheine);
			maskView.ShowDialog();
		}

		/// <summary>
		/// This and the following copy handlers share one pattern and change only the
		/// CopyTargetType. ShowDialog blocks until the copy dialog closes, and with no selection a
		/// message is shown instead.
		/// </summary>
		private void ButtonCopyToAngebot_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(DeliveryNotesListView.Instance.SelectedLieferschein, CopyTargetType.Angebot);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToAuftrag_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(DeliveryNotesListView.Instance.SelectedLieferschein, CopyTargetType.Auftrag);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToLieferschein_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(DeliveryNotesListView.Instance.SelectedLieferschein, CopyTargetType.Lieferschein);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToRechnung_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(DeliveryNotesListView.Instance.SelectedLieferschein, CopyTargetType.Rechnung);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToGutschrift_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(DeliveryNotesListView.Instance.SelectedLieferschein, CopyTargetType.Gutschrift);
				maskView.ShowDialog();
			}
			else
			{
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
			}
		}

		private void ButtonCopyToBestellung_Click(object sender, RoutedEventArgs e)
		{
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				WiDokumentKopieren maskView = new WiDokumentKopieren(DeliveryNotesListView.Instance.SelectedLieferschein, CopyTargetType.Bestellung);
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
			DeliveryNotesListView.Instance.OpenStatus();
		}

		private void ButtonAdd_Click(object sender, RoutedEventArgs e)
		{
			// Passing null as the second argument marks a new document with no selected original;
			// edit passes the original in that position.
			BodyWizardViewModel bodyWizardViewModel = new BodyWizardViewModel(new DokumentLieferschein(true), null);
			Start.Instance.SwitchContent(SwitchContentType.Wizard, bodyWizardViewModel);
		}

		private void ButtonEdit_Click(object sender, RoutedEventArgs e)
		{
			// Without a selection, edit silently does nothing.
			if (DeliveryNotesListView.Instance.SelectedLieferschein != null)
			{
				// The clone is what the wizard changes; the selected original is handed over
				// separately as the second argument.
				var newDocument = (Dokument)DeliveryNotesListView.Instance.SelectedLieferschein.Clone();
				BodyWizardViewModel bodyWizardViewModel = new BodyWizardViewModel(newDocument, DeliveryNotesListView.Instance.SelectedLieferschein);

				// Positionen is rebuilt from individually cloned positions taken from
				// SelectedDocument, so the wizard's document gets its own collection and objects
				// instead of relying on what Clone left in that property.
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
