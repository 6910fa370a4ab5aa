/*
 * Drives the settings screen for cash registers: it lists non-deleted registers, creates, edits or
 * deletes one, and assigns employees to it. Selecting a register through AktuelleKassenkassa keeps
 * the passed object as the original, edits a clone, and builds two employee lists, a snapshot and
 * editable clones. SwitchKassa sets the mode flags that the commands read to enable themselves.
 * Saving compares the working copies against the originals, copies accepted fields back, writes
 * the register through the DAL and then updates each employee whose assignment changed. Initiieren
 * loads the register list and resets the view; until then ListeKassenkassen yields an empty
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WelleNex.DbModel;
using static WelleNex.DbModel.StaticTables;
using WelleNex.DbModel.TableDescription;
using WelleNex.Helper;

namespace WelleNex.Einstellungen
{
	public class KasseViewModel : ViewModelBase
	{
		private bool _istNeu;
		private bool _editSichtbar;
		private Kassenkassa _aktuelleKassenkassa;
		private int _aktuellerIndex;
		private ObservableCollection<Kassenkassa> _listeKassenkassen;
		private ObservableCollection<KasseViewMitarbeiter> _kassenViewMitarbeiter;
		#region Constructor/Freigabe/Designer

		#region Singleton
		public static KasseViewModel Instance { get; set; }
		#endregion

		static KasseViewModel()
		{
			Instance = new KasseViewModel();
		}

		/// <summary>
		/// The can-execute methods read EditSichtbar or the current register, so their results
		/// follow whatever SwitchKassa last set.
		/// </summary>
		public KasseViewModel()
		{
			LoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
			NeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
			AbbrechenCommand = new RelayCommand(AbbrechenExecute, AbbrechenCanExecute);
			SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
			NeuKassierCommand = new RelayCommand(NeuKassierExecute, NeuKassierCanExecute);
		}


		public void Initiieren()
		{
			KassenkassenAktualisieren();
			SwitchKassa(KasseAnsicht.Keine);
		}

		/// <summary>
		/// The flags are set before the current register changes, because the AktuelleKassenkassa
		/// setter can call back here with Edit when the register has an ID above zero. In Edit mode
		/// only the flags change and the current register is kept.
		/// </summary>
		private void SwitchKassa(KasseAnsicht ansicht)
		{
			AktuelleAnsicht = ansicht;
			IstNeu = ansicht == KasseAnsicht.Neu;
			EditSichtbar = ansicht == KasseAnsicht.Neu || ansicht == KasseAnsicht.Edit;
			switch (ansicht)
			{
				case KasseAnsicht.Keine:
					AktuelleKassenkassa = null;
					AktuellerIndex = -1;
					break;
				case KasseAnsicht.Neu:
					// The default register has ID 0, so the setter does not switch to Edit and the
					// view stays in Neu mode with no employee checked.
					AktuelleKassenkassa = ErhalteNeueKassenkassa();
					break;
			}
		}


		#endregion

		public bool IstNeu
		{
			get { return _istNeu; }
			set
			{
				if (value.Equals(_istNeu)) return;
				_istNeu = value;
				OnPropertyChanged("IstNeu");
			}
		}

		public bool EditSichtbar
		{
			get { return _editSichtbar; }
			set
			{
				if (value.Equals(_editSichtbar)) return;
				_editSichtbar = value;
				OnPropertyChanged("EditSichtbar");
			}
		}

		public KasseAnsicht AktuelleAnsicht { get; set; }

		/// <summary>
		/// Object as received from the list or as the new default; it is the one written on save,
		/// while edits go to the clone in _aktuelleKassenkassa.
		/// </summary>
		private Kassenkassa OriginalKassenkassa { get; set; }
		public Kassenkassa AktuelleKassenkassa
		{
			// Never returns null: with no register selected, a new default with ID 0 is returned,
			// which keeps LoeschenCanExecute false.
			get { return _aktuelleKassenkassa ?? ErhalteNeueKassenkassa(); }
			set
			{
				OriginalKassenkassa = value;
				if (value != null)
				{
					// Working on a clone lets KassaGeaendert compare against the untouched
					// original and lets Abbrechen discard edits by dropping the clone.
					_aktuelleKassenkassa = (Kassenkassa)value.Clone();
					if (_aktuelleKassenkassa.ID > 0) SwitchKassa(KasseAnsicht.Edit);
					// Rebuilt after the clone is set because each employee's Check compares
					// against AktuelleKassenkassa.ID.
					AktualisiereMitarbeiter();
				}
				else
				{
					_aktuelleKassenkassa = null;
				}
				OnPropertyChanged("AktuelleKassenkassa");
			}
		}

		public int AktuellerIndex
		{
			get { return _aktuellerIndex; }
			set
			{
				if (value == _aktuellerIndex) return;
				_aktuellerIndex = value;
				OnPropertyChanged("AktuellerIndex");
			}
		}
		/// <summary>
		/// Until a list is assigned, the getter returns a fresh empty collection that is not
		/// stored.
		/// </summary>
		public ObservableCollection<Kassenkassa> ListeKassenkassen { get { return _listeKassenkassen ?? new ObservableCollection<Kassenkassa>(); } set { if (Equals(value, _listeKassenkassen)) return; _listeKassenkassen = value; OnPropertyChanged("ListeKassenkassen"); } }

		private List<KasseViewMitarbeiter> OriginalKassenViewMitarbeiter { get; set; }
		public ObservableCollection<KasseViewMitarbeiter> KassenViewMitarbeiter { get { return _kassenViewMitarbeiter ?? new ObservableCollection<KasseViewMitarbeiter>(); } set { if (Equals(value, _kassenViewMitarbeiter)) return; _kassenViewMitarbeiter = value; OnPropertyChanged("KassenViewMitarbeiter"); } }
		#region Methoden

		private void KassenkassenAktualisieren()
		{
			ListeKassenkassen = new ObservableCollection<Kassenkassa>(Kassenkassen.Collection.Where(x => !x.IstGeloescht));
		}

		private void AktualisiereMitarbeiter()
		{
			if (AktuelleKassenkassa == null) return;
			Employees.Refresh(RefreshArt.Standard);
			List<KasseViewMitarbeiter> temp;
			// Password mode also requires a password and a company email, so employees without
			// login data are not offered.
			if (Einstellungen.Settings.Instance.NutzePasswort)
			{
				// Check is true only for a saved register the employee already points to; for
				// example, IdKassenbuchKassa 3 with current ID 3 gives true, while for a new
				// register (ID 0) nobody is checked.
				temp = Employees.Collection.Where(x => !x.IstAusgetreten && !x.IstGeloescht && !string.IsNullOrEmpty(x.Passwort) && !string.IsNullOrEmpty(x.EmailFirma) && !string.IsNullOrEmpty(x.Vorname) && !string.IsNullOrEmpty(x.Nachname)).Select(mit => new KasseViewMitarbeiter(mit.ID, mit.IdKassenbuchKassa > 0 && mit.IdKassenbuchKassa == AktuelleKassenkassa.ID, mit.VollerName)).OrderBy(y => y.Name).ToList();
			}
			else
			{
				temp = Employees.Collection.Where(x => !x.IstAusgetreten && !x.IstGeloescht && !string.IsNullOrEmpty(x.Vorname) && !string.IsNullOrEmpty(x.Nachname)).Select(mit => new KasseViewMitarbeiter(mit.ID, mit.IdKassenbuchKassa > 0 && mit.IdKassenbuchKassa == AktuelleKassenkassa.ID, mit.VollerName)).OrderBy(y => y.Name).ToList();
			}
			// The snapshot keeps the loaded Check values while the bound collection gets clones,
			// so ticking a box changes only the clone and MitarbeiterGeaendert can compare both.
			OriginalKassenViewMitarbeiter = new List<KasseViewMitarbeiter>(temp);
			KassenViewMitarbeiter = new ObservableCollection<KasseViewMitarbeiter>();
			foreach (KasseViewMitarbeiter x in OriginalKassenViewMitarbeiter)
			{
				KassenViewMitarbeiter.Add((KasseViewMitarbeiter)x.Clone());
			}
		}
		/// <summary>
		/// ID 0 marks the register as not yet stored.
		/// </summary>
		private Kassenkassa ErhalteNeueKassenkassa()
		{
			return new Kassenkassa
			{
				ID = 0,
				Name = "Kasse",
				Ziffer = "01",
				Waehrung = Einstellungen.Settings.Instance.Waehrung,
				NaechsteBuchungNummer = "00001",
				NaechsteBelegNummer = "1",
				NaechsteGutschriftNummer = "00001",
			};
		}

		/// <summary>
		/// Needs an exact match on both name and Ziffer among non-deleted registers; for example,
		/// "Kasse"/"01" clashes with an existing "Kasse"/"01" but not with "Kasse"/"02".
		/// </summary>
		private bool AktuellerKassennameIstUnique()
		{
			Kassenkassa kasse = ListeKassenkassen.FirstOrDefault(x => x.Name == AktuelleKassenkassa.Name && x.Ziffer == AktuelleKassenkassa.Ziffer);
			return kasse == null;
		}

		private bool KassaIstBearbeitet()
		{
			if (OriginalKassenkassa == null || AktuelleKassenkassa == null) return false;
			return KassaGeaendert() || MitarbeiterGeaendert();
		}

		/// <summary>
		/// Only these five fields count as a change; the receipt and credit-note counters are not
		/// compared.
		/// </summary>
		private bool KassaGeaendert()
		{
			return OriginalKassenkassa.Name != AktuelleKassenkassa.Name ||
				   OriginalKassenkassa.Ziffer != AktuelleKassenkassa.Ziffer ||
				   OriginalKassenkassa.Bezeichnung != AktuelleKassenkassa.Bezeichnung ||
				   OriginalKassenkassa.Waehrung != AktuelleKassenkassa.Waehrung ||
				   OriginalKassenkassa.NaechsteBuchungNummer != AktuelleKassenkassa.NaechsteBuchungNummer;
		}

		/// <summary>
		/// An entry counts only when its Id is found in the snapshot and its Check differs from it.
		/// </summary>
		private bool MitarbeiterGeaendert()
		{
			bool geaendert = false;
			foreach (KasseViewMitarbeiter mitarbeiter in KassenViewMitarbeiter)
			{
				KasseViewMitarbeiter temp = OriginalKassenViewMitarbeiter.FirstOrDefault(x => x.Id == mitarbeiter.Id);
				if (temp == null || temp.Check == mitarbeiter.Check) continue;
				geaendert = true;
			}
			return geaendert;
		}
		/// <summary>
		/// Returns early unless something changed, a delete was requested or the register is new. A
		/// delete skips copying fields and writes the original with the delete flag, then releases
		/// its employees. The register is written first, so the employee step reads
		/// OriginalKassenkassa.ID after UpdateInsert.
		/// </summary>
		private void AenderungenSpeichern(bool loeschen = false)
		{
			if (!KassaIstBearbeitet() && !loeschen && !IstNeu) return;
			bool speichern = loeschen;
			if (!loeschen)
			{
				if (KassaGeaendert() || IstNeu)
				{
					KassenAenderungenUebernehmen();
					speichern = true;
				}
			}
			if (speichern) KasseSpeichern(loeschen);
			if (MitarbeiterGeaendert() || loeschen) SichereMitarbeiterAenderungen(loeschen);
		}

		private void KassenAenderungenUebernehmen()
		{
			// Name and Ziffer, which together must be unique, are copied back only for a new
			// register; for an existing one, edits to them do not reach the saved object.
			if (IstNeu)
			{
				OriginalKassenkassa.Name = AktuelleKassenkassa.Name;
				OriginalKassenkassa.Ziffer = AktuelleKassenkassa.Ziffer;
			}
			OriginalKassenkassa.Bezeichnung = AktuelleKassenkassa.Bezeichnung;
			OriginalKassenkassa.Waehrung = AktuelleKassenkassa.Waehrung;
			OriginalKassenkassa.NaechsteBuchungNummer = AktuelleKassenkassa.NaechsteBuchungNummer;
		}

		private int KasseSpeichern(bool loeschen)
		{
			// The flag tells the DAL to delete rather than insert or update; the list is reloaded
			// afterwards so deleted registers drop out.
			DbModel.DAL.Kassenkassa.UpdateInsert(OriginalKassenkassa, loeschen);
			KassenkassenAktualisieren();
			return OriginalKassenkassa != null ? OriginalKassenkassa.ID : -1;
		}

		/// <summary>
		/// Gives the employee a register: the first entry of Kassenkassen.Collection as it stands,
		/// otherwise a newly created default register.
		/// </summary>
		public void ErstKassaAnlegen(Mitarbeiter mitarbeiter)
		{
			int idKasse;
			if (Kassenkassen.Collection.Any())
			{
				Kassenkassa kasse = Kassenkassen.Collection[0];
				idKasse = kasse.ID;
			}
			else
			{
				// SwitchKassa(Neu) makes the default both original and working copy and sets
				// IstNeu, so Name and Ziffer are copied too; the view is left in Neu mode.
				SwitchKassa(KasseAnsicht.Neu);
				KassenAenderungenUebernehmen();
				idKasse = KasseSpeichern(false);
			}
			// An ID of zero or less means no stored register, and the employee is left unchanged.
			if (idKasse <= 0)
			{
				Logger.Error("Beim Festlegen der Registrierkasse für den ersten Admin ist ein Fehler aufgetreten.");
				return;
			}
			// The refresh comes first so the lookup by mitarbeiter.Id sees current data.
			Employees.Refresh(RefreshArt.Standard);
			Employee mit = Employees.Collection.FirstOrDefault(x => x.ID == mitarbeiter.Id);
			if (mit == null) return;
			mit.IdKassenbuchKassa = idKasse;
			DbModel.DAL.Employee.UpdateInsertDelete(mit);
		}

		/// <summary>
		/// On a normal save, only entries whose Check changed are written: checked ones get the
		/// register ID and unchecked ones get -1. On a delete, only entries checked in the snapshot
		/// are written, and all get -1; for example, a snapshot of {A checked, B unchecked} with A
		/// unticked in the view still writes A as -1 and skips B.
		/// </summary>
		private void SichereMitarbeiterAenderungen(bool loeschen)
		{
			foreach (KasseViewMitarbeiter mit in KassenViewMitarbeiter)
			{
				KasseViewMitarbeiter org = OriginalKassenViewMitarbeiter.FirstOrDefault(x => x.Id == mit.Id);
				if (org == null) continue;
				if (!loeschen && mit.Check == org.Check) continue;
				if (loeschen && !org.Check) continue;
				Employee mitarbeiter = Employees.Collection.FirstOrDefault(x => x.ID == mit.Id);
				// Entries whose employee is missing from Employees.Collection are skipped without
				// a write.
				if (mitarbeiter == null) continue;
				if (mit.Check)
				{
					mitarbeiter.IdKassenbuchKassa = loeschen ? -1 : OriginalKassenkassa.ID;
				}
				else
				{
					mitarbeiter.IdKassenbuchKassa = -1;
				}
				DbModel.DAL.Employee.UpdateInsertDelete(mitarbeiter);
			}

		}

		#endregion


		#region COMMANDS

		#region delete
		public ICommand LoeschenCommand { get; private set; }
		private bool LoeschenCanExecute(object o)
		{

			// Only a stored register can be deleted; with none selected, the getter's default has
			// ID 0, so the command is disabled.
			return AktuelleKassenkassa.ID > 0;
		}

		private void LoeschenExecute(object o)
		{
			// Deletion runs before SwitchKassa(Keine), which clears the original that the delete
			// writes.
			AenderungenSpeichern(true);
			SwitchKassa(KasseAnsicht.Keine);
		}


		#endregion

		#region NEU

		public ICommand NeuCommand { get; private set; }
		private bool NeuCanExecute(object o)
		{
			// Creating is offered only while no edit form is open, the reverse of the Abbrechen
			// and Speichern conditions.
			return !EditSichtbar;
		}

		private void NeuExecute(object o)
		{
			SwitchKassa(KasseAnsicht.Neu);
		}

		#endregion NEU

		#region NEU-Kassier

		public ICommand NeuKassierCommand { get; private set; }
		private bool NeuKassierCanExecute(object o)
		{
			return !EditSichtbar;
		}

		private void NeuKassierExecute(object o)
		{
			// Hands off to the start view's NeuerKassier; this view model keeps no state for it.
			Home.ContentView.Instance.GeoeffneterStart.NeuerKassier();
		}

		#endregion NEU-Kassier



		#region CANCEL

		public ICommand AbbrechenCommand { get; private set; }
		private bool AbbrechenCanExecute(object o)
		{
			return EditSichtbar;
		}

		private void AbbrechenExecute(object o)
		{
			// Edits live only in the clones, so switching to Keine discards them without any
			// write.
			SwitchKassa(KasseAnsicht.Keine);
		}

		#endregion CANCEL

		#region Speichern

		public ICommand SpeichernCommand { get; private set; }
		private bool SpeichernCanExecute(object o)
		{
			return EditSichtbar;
		}

		private void SpeichernExecute(object o)
		{
			// Uniqueness is checked only for new registers; on a clash the message appears and the
			// view stays in edit mode with the entries kept.
			if (IstNeu && !AktuellerKassennameIstUnique())
			{
				System.Windows.Forms.MessageBox.Show($"Die Kombination aus Kassenname '{AktuelleKassenkassa.Name}' und Kassenziffer '{AktuelleKassenkassa.Ziffer}' ist bereits vorhanden.");
				return;
			}
			AenderungenSpeichern();
			// The selection is cleared afterwards; the register list was already reloaded by
			// KasseSpeichern if the register was written.
			SwitchKassa(KasseAnsicht.Keine);
		}

		#endregion Speichern


		#endregion COMMANDS

		/// <summary>
		/// Both ViewModelBase hooks are empty; loading goes through Initiieren.
		/// </summary>
		protected override void InitDesigner()
		{
		}

		protected override void InitProduction()
		{
		}
	}
}
