using WelleNex.DbModel.TableDescription;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelleNex.Wizard
{
	public class WiederholungViewModel : ViewModelBase
	{
		private readonly BodyWizardViewModel _viewModel;

		#region Bindings

		private DokumentRechnung _newDocument = null;
		private DokumentRechnungWiederholung _rechnungWiederholung = null;

		#endregion Bindings

		#region ctor

		public WiederholungViewModel(BodyWizardViewModel vm)
		{
			_viewModel = vm;
			// clone, because of the live updates. if this row would be displayed in other modules like
			// dokproducer, than the live update would function for that too, whithout any need
			// just the new created object should get the live update
			NewDocument = (DokumentRechnung)_viewModel.NewDocument.Clone();
			RechnungWiederholung = (DokumentRechnungWiederholung)_viewModel.NewDocumentWiederholung.Clone();
			if (String.IsNullOrEmpty(RechnungWiederholung.Zeit))
				RechnungWiederholung.Zeit = Frequenz.Monate.ToString();

			SaveCommand = new RelayCommand(Save);
			BackCommand = new RelayCommand(Back);

			Init();
		}

		#endregion ctor

		#region Commands

		public ICommand SaveCommand { get; private set; }
		public ICommand BackCommand { get; private set; }

		#endregion Commands

		#region Bindings

		public bool WiederholungsStatus
		{
			get
			{
				if (NewDocument == null) return false;
				return NewDocument.WiederholungStatus;
			}
			set
			{
				NewDocument.WiederholungStatus = value;
				if (!value) // if turned off, then delete
				{
					var list = from x in DbModel.StaticTables.DokumentRechnungWiederholung.Collection
							   where x.ID_DokumentRechnung == NewDocument.ID
							   select x;
					foreach (var item in list)
					{
						DbModel.DAL.DokumentRechnungWiederholung.Delete(item);
					}
				}
				OnPropertyChanged("WiederholungsStatus");
			}
		}

		public DokumentRechnungWiederholung RechnungWiederholung
		{
			get
			{
				return _rechnungWiederholung;
			}
			set
			{
				_rechnungWiederholung = value;
				OnPropertyChanged("RechnungWiederholung");
			}
		}

		/// <summary>
		/// RadioButtonBisZum: die Wiederholung endet am DatumBis (BisGesamt = 1), sonst nach Max Rechnungen (BisGesamt = 0).
		/// </summary>
		public bool BisZum
		{
			get { return RechnungWiederholung.BisGesamt == 1; }
			set
			{
				RechnungWiederholung.BisGesamt = value ? 1 : 0;
				OnPropertyChanged("BisZum");
				OnPropertyChanged("Insgesamt");
			}
		}

		/// <summary>
		/// RadioButtonInsgesamt.
		/// </summary>
		public bool Insgesamt
		{
			get { return !BisZum; }
			set { BisZum = !value; }
		}

		public DokumentRechnung NewDocument
		{
			get
			{
				return _newDocument;
			}
			set
			{
				_newDocument = value;
				OnPropertyChanged("NewDocument");
				OnPropertyChanged("WiederholungsStatus");
			}
		}

		#endregion Bindings

		private void Save(object o)
		{
			NewDocument.Wiederholung = NewDocument.WiederholungStatus ? RechnungWiederholung.DatumVon : null;
			_viewModel.SetWiederholung(NewDocument, RechnungWiederholung);
		}

		private void Back(object o)
		{
			_viewModel.SwitchContent(BodyWizardViewContent.Letzte);
		}

		protected override void InitDesigner()
		{
			
		}

		protected override void InitProduction()
		{
			
		}
	}
}
