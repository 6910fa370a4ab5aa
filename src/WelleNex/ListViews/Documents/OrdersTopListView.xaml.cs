/*
 * Handles the toolbar above the orders list. Every handler reads or changes state on
 * OrdersListView.Instance: the selected order, the order collection and its helper. Add and edit
 * switch the Start window to the document wizard, back returns to the previous content, and the
 * copy buttons open a copy dialog for a chosen target type. The class itself is a singleton
 * created once by its static constructor.
 */
using System.Windows;
using System.Windows.Controls;
using WelleNex.Common;
using WelleNex.Einstellungen;
using WelleNex.Extensions.Lists;
using WelleNex.Wizard;
using WelleNex._Resources.Languages;

namespace WelleNex.ListViews.Documents
{
	/// <summary>
	/// Interaction logic for OrdersTopListView.xaml
	/// </summary>
	public partial class OrdersTopListView
	{
		// Singleton
		static OrdersTopListView()
		{
			// The static constructor runs once before Instance is first read, and the private
			// constructor stops other code from making a second toolbar.
			Instance = new OrdersTopListView();
		}
		private OrdersTopListView()
		{
			InitializeComponent();
		}
		public static OrdersTopListView Instance { get; private set; }

		private void ButtonDelete_Click(object sender, RoutedEventArgs e)
		{
			// With nothing selected, delete does nothing and shows no message, unlike the copy
			// buttons.
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				OrdersListView.Instance.Helper.DoInsertUpdateDelete(OrdersListView.Instance.SelectedBestellung, ElementAction.Delete, null);
				// Clearing the selection after deleting means the copy buttons show their message
				// until the user selects another order.
				OrdersListView.Instance.SelectedBestellung = null;
			}
		}

		private void ButtonExport_Click(object sender, RoutedEventArgs e)
		{
			// Exports the whole order collection rather than just the selection, under the
			// localized orders title.
			var exportView = new ExportView(Strings.BESTELLUNGEN, OrdersListView.Instance.Bestellungen);
			exportView.ShowDialog();
		}

		private void ButtonCopyToAngebot_Click(object sender, RoutedEventArgs e)
		{
			// The six copy handlers differ only in the CopyTargetType they pass, and ShowDialog
			// blocks until the copy dialog closes.
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				var window = new WiDokumentKopieren(OrdersListView.Instance.SelectedBestellung, CopyTargetType.Angebot);
				window.ShowDialog();
			}
			else
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
		}

		private void ButtonCopyToAuftrag_Click(object sender, RoutedEventArgs e)
		{
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				var window = new WiDokumentKopieren(OrdersListView.Instance.SelectedBestellung, CopyTargetType.Auftrag);
				window.ShowDialog();
			}
			else
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
		}

		private void ButtonCopyToLieferschein_Click(object sender, RoutedEventArgs e)
		{
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				var window = new WiDokumentKopieren(OrdersListView.Instance.SelectedBestellung, CopyTargetType.Lieferschein);
				window.ShowDialog();
			}
			else
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
		}

		private void ButtonCopyToRechnung_Click(object sender, RoutedEventArgs e)
		{
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				var window = new WiDokumentKopieren(OrdersListView.Instance.SelectedBestellung, CopyTargetType.Rechnung);
				window.ShowDialog();
			}
			else
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
		}

		private void ButtonCopyToGutschrift_Click(object sender, RoutedEventArgs e)
		{
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				var window = new WiDokumentKopieren(OrdersListView.Instance.SelectedBestellung, CopyTargetType.Gutschrift);
				window.ShowDialog();
			}
			else
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
		}

		private void ButtonCopyToBestellung_Click(object sender, RoutedEventArgs e)
		{
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				var window = new WiDokumentKopieren(OrdersListView.Instance.SelectedBestellung, CopyTargetType.Bestellung);
				window.ShowDialog();
			}
			else
				MessageBox.Show(Strings.BITTE_WAEHLEN_SIE_EIN_DOKUMENT_ZUM_KOPIEREN_AUS);
		}

		private void ButtonBack_Click(object sender, RoutedEventArgs e)
		{
			// Last returns to whatever content was shown before the orders list.
			Start.Instance.SwitchContent(SwitchContentType.Last, null);
		}

		private void ButtonStatus_Click(object sender, RoutedEventArgs e)
		{
			OrdersListView.Instance.OpenStatus();
		}

		private void ButtonAdd_Click(object sender, RoutedEventArgs e)
		{
			// A new order document goes into the wizard, with null in place of the existing
			// document that edit passes.
			Start.Instance.SwitchContent(SwitchContentType.Wizard, new BodyWizardViewModel(new DbModel.TableDescription.DokumentBestellung(true), null));
		}
		private void ButtonEdit_Click(object sender, RoutedEventArgs e)
		{
			// With nothing selected, edit silently does nothing.
			if (OrdersListView.Instance.SelectedBestellung != null)
			{
				// The wizard gets a clone to work on and the selected order as its reference.
				var vm = new BodyWizardViewModel((DbModel.TableDescription.Dokument)OrdersListView.Instance.SelectedBestellung.Clone(),
					OrdersListView.Instance.SelectedBestellung);
				// The clone's positions are replaced by a new collection holding clones of each
				// original position, so edits in the wizard touch separate position objects and
				// not the selected order's own.
				vm.NewDocument.Positionen = new System.Collections.ObjectModel.ObservableCollection<DbModel.TableDescription.DokumentPosition>();
				foreach (var item in vm.SelectedDocument.Positionen)
				{
					vm.NewDocument.Positionen.Add((DbModel.TableDescription.DokumentPosition)item.Clone());
				}
				Start.Instance.SwitchContent(SwitchContentType.Wizard, vm);
			}
		}

		private void ButtonHelp_Click(object sender, RoutedEventArgs e)
		{
			// Opens the help for the documents section.
			Start.Instance.ShowHelp(Start.SwitchHelp.Documents);
		}
	}
}
