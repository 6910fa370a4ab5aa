/*
 * Holds the state of a sales statistics screen with five report areas (customers, products,
 * payments, turnover, documents), shows the matching user control and turns the current choices
 * into one preview call on the shared report instance. The static constructor creates the single
 * instance, which callers reach through Instance. SwitchContent sets the current area, builds the
 * controls and list helpers on first use, shows that area's control and renders its preview
 * through AnzeigeInitiieren; CreateCommand renders again with the current settings. The year list
 * Jahre is recomputed from the loaded tables whenever the area or the document type changes. Five
 * nested helper classes bind the customer (twice), product, distributor and carrier tables to list
 * views inside those controls and write inserts, updates and deletes back through the data layer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions.Lists;

namespace WelleNex.Apps.SalesStatistics16
{
	/// <summary>
	/// All screen state is exposed as bindable properties; every setter except DatumJahr's returns
	/// early when the value is unchanged, so bindings are only notified on a real change.
	/// </summary>
	public class SalesStatisticsManager16 : ViewModelBase
	{
		/// <summary>
		/// Preview host for the report engine; AnzeigeInitiieren draws into its PreviewControl, so
		/// it must be set before any preview is rendered, which the constructor does.
		/// </summary>
		private ListLabelInstanceView _liLaInView;
		public ListLabelInstanceView LiLaInView
		{
			get { return _liLaInView; }
			set
			{
				if (Equals(value, _liLaInView))
				{
					return;
				}
				_liLaInView = value;
				OnPropertyChanged("LiLaInView");
			}
		}


		/// <summary>
		/// Instanz dieser Klasse
		/// </summary>
		public static SalesStatisticsManager16 Instance { get; private set; }

		/* *************************************************
		 * **** CustomerContent ****************************
		 * *************************************************/
		private bool _customerRbBeste;
		/// <summary>
		/// Customer-area radio flags. AnzeigeInitiieren tests them in the order Beste, Einzelne,
		/// Gruppe, AProK and takes the first one that is set.
		/// </summary>
		private bool _customerRbEinzelne;
		private bool _customerRbGruppe;
		private bool _customerRbAProK;
		/// <summary>
		/// Top-N count for the best-customers report; SetzeInitialstatus sets it to 20.
		/// </summary>
		private int _customerAnzahlBeste;

		/// <summary>
		/// Report type of the last render. It is only reassigned when a flag of the current area
		/// matches, so with no flag set the previous type is passed again.
		/// </summary>
		private PrintViewPrintType AktuellerPrintTyp { get; set; }

		private bool IstStart { get; set; }

		/* *************************************************
		 * **** TurnoverContent ****************************
		 * *************************************************/
		private bool _turnoverRbPrognose;
		/// <summary>
		/// Turnover, document and payment radio flags. The document flags decide both the report
		/// type and the year range computed in Jahre.
		/// </summary>
		private bool _turnoverRbJahr;
		private bool _turnoverRbMonat;
		private bool _turnoverRbTag;
		private bool _documentRbAusgang;
		private bool _documentRbAusgaben;
		private bool _documentRbAngebot;
		private bool _documentRbAuftrag;
		private bool _documentRbLieferschein;
		private bool _documentRbGutschrift;
		private bool _documentRbBestellung;
		private bool _documentRbKassenBuchung;
		private bool _documentRbKassenGutschrift;
		private bool _paymentRbOffen;
		private bool _paymentRbEingang;
		private bool _paymentRbAusgang;
		private bool _paymentRbKassenZahlungen;
		private bool _paymentRbLieferant;
		private bool _paymentRbKunde;
		private bool _paymentRbSpediteur;

		/* *************************************************
		 * **** ProductContent *****************************
		 * *************************************************/
		private bool _productRbBesten;
		/// <summary>
		/// Top-N count for the best-products report; SetzeInitialstatus sets it to 20 like the
		/// customer count.
		/// </summary>
		private int _productAnzahlBeste;
		private bool _productRbEinzeln;
		private bool _prodcutRbGruppeSumme;
		private bool _productRbArtikelProGruppe;

		/* *************************************************
		 * **** GuiContent *********************************
		 * *************************************************/
		private DateTime? _datumVon = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
		/// <summary>
		/// The defaults span the current month: the first day, and the first day of the next month
		/// minus one day, e.g. 1 to 30 in a 30-day month. SetzeInitialstatus later sets the same
		/// range through DaysInMonth.
		/// </summary>
		private DateTime? _datumBis = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
		private bool _datumsFilterAktiv;
		private bool _mwStAuswerten;
		private bool _zahlungenAuswerten;
		private bool _kommentareAuswerten;
		private bool _aktionenAuswerten;
		private int? _datumJahr;
		/// <summary>
		/// Product group passed as the group argument for the best-products, group-sum and
		/// products-per-group reports.
		/// </summary>
		private string _artikelgruppeFilter;
		/// <summary>
		/// Person filter switch; together with the payment flags it decides which person lists are
		/// visible and whether a selected person is passed to payment reports.
		/// </summary>
		private bool _personenFilterAktiv;
		private bool _canPrint;
		/// <summary>
		/// False in designer mode and true in production, as set by SetzeInitialstatus.
		/// </summary>
		private bool _jobAktiv;

		#region Public properties

		public bool CustomerRbBeste
		{
			get { return _customerRbBeste; }
			set
			{
				if (_customerRbBeste == value)
				{
					return;
				}
				_customerRbBeste = value;
				OnPropertyChanged("CustomerRbBeste");
			}
		}

		public bool CustomerRbEinzelne
		{
			get { return _customerRbEinzelne; }
			set
			{
				if (_customerRbEinzelne == value)
				{
					return;
				}
				_customerRbEinzelne = value;
				OnPropertyChanged("CustomerRbEinzelne");
			}
		}

		public bool CustomerRbGruppe
		{
			get { return _customerRbGruppe; }
			set
			{
				if (_customerRbGruppe == value)
				{
					return;
				}
				_customerRbGruppe = value;
				OnPropertyChanged("CustomerRbGruppe");
			}
		}

		public bool CustomerRbAProK
		{
			get { return _customerRbAProK; }
			set
			{
				if (_customerRbAProK == value)
				{
					return;
				}
				_customerRbAProK = value;
				OnPropertyChanged("CustomerRbAProK");
			}
		}

		public int CustomerAnzahlBeste
		{
			get { return _customerAnzahlBeste; }
			set
			{
				if (_customerAnzahlBeste == value)
				{
					return;
				}
				_customerAnzahlBeste = value;
				OnPropertyChanged("CustomerAnzahlBeste");
			}
		}

		public bool TurnoverRbPrognose
		{
			get { return _turnoverRbPrognose; }
			set
			{
				if (_turnoverRbPrognose == value)
				{
					return;
				}
				_turnoverRbPrognose = value;
				OnPropertyChanged("TurnoverRbPrognose");
			}
		}

		public bool TurnoverRbJahr
		{
			get { return _turnoverRbJahr; }
			set
			{
				if (_turnoverRbJahr == value)
				{
					return;
				}
				_turnoverRbJahr = value;
				OnPropertyChanged("TurnoverRbJahr");
			}
		}

		public bool TurnoverRbMonat
		{
			get { return _turnoverRbMonat; }
			set
			{
				if (_turnoverRbMonat == value)
				{
					return;
				}
				_turnoverRbMonat = value;
				OnPropertyChanged("TurnoverRbMonat");
			}
		}

		public bool TurnoverRbTag
		{
			get { return _turnoverRbTag; }
			set
			{
				if (_turnoverRbTag == value)
				{
					return;
				}
				_turnoverRbTag = value;
				OnPropertyChanged("TurnoverRbTag");
			}
		}

		public bool DocumentRbAusgang
		{
			get { return _documentRbAusgang; }
			set
			{
				if (_documentRbAusgang == value)
				{
					return;
				}
				_documentRbAusgang = value;
				OnPropertyChanged("DocumentRbAusgang");
				// Raising Jahre makes the bound year list query Jahre again, whose document branch
				// depends on which document flag is set; every document setter raises the same
				// pair.
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbAusgaben
		{
			get { return _documentRbAusgaben; }
			set
			{
				if (_documentRbAusgaben == value)
				{
					return;
				}
				_documentRbAusgaben = value;
				OnPropertyChanged("DocumentRbAusgaben");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbAngebot {
			get { return _documentRbAngebot; }
			set
			{
				if (_documentRbAngebot == value)
				{
					return;
				}
				_documentRbAngebot = value;
				OnPropertyChanged("DocumentRbAngebot");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbAuftrag {
			get { return _documentRbAuftrag; }
			set
			{
				if (_documentRbAuftrag == value)
				{
					return;
				}
				_documentRbAuftrag = value;
				OnPropertyChanged("DocumentRbAuftrag");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbLieferschein {
			get { return _documentRbLieferschein; }
			set
			{
				if (_documentRbLieferschein == value)
				{
					return;
				}
				_documentRbLieferschein = value;
				OnPropertyChanged("DocumentRbLieferschein");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbGutschrift {
			get { return _documentRbGutschrift; }
			set
			{
				if (_documentRbGutschrift == value)
				{
					return;
				}
				_documentRbGutschrift = value;
				OnPropertyChanged("DocumentRbGutschrift");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbBestellung {
			get { return _documentRbBestellung; }
			set
			{
				if (_documentRbBestellung == value)
				{
					return;
				}
				_documentRbBestellung = value;
				OnPropertyChanged("DocumentRbBestellung");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbKassenBuchung {
			get { return _documentRbKassenBuchung; }
			set
			{
				if (_documentRbKassenBuchung == value)
				{
					return;
				}
				_documentRbKassenBuchung = value;
				OnPropertyChanged("DocumentRbKassenBuchung");
				OnPropertyChanged("Jahre");
			}
		}

		public bool DocumentRbKassenGutschrift {
			get { return _documentRbKassenGutschrift; }
			set
			{
				if (_documentRbKassenGutschrift == value)
				{
					return;
				}
				_documentRbKassenGutschrift = value;
				OnPropertyChanged("DocumentRbKassenGutschrift");
				OnPropertyChanged("Jahre");
			}
		}

		public bool PaymentRbOffen
		{
			get { return _paymentRbOffen; }
			set
			{
				if (_paymentRbOffen == value)
				{
					return;
				}
				_paymentRbOffen = value;
				OnPropertyChanged("PaymentRbOffen");
				// Both visibility properties are computed from the payment flags and
				// PersonenFilterAktiv, so each setter that changes one of those inputs raises both
				// names.
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
				// Any change of this flag, to true or to false, also selects the customer as
				// person type; Eingang, Ausgang and KassenZahlungen do the same, Lieferant and
				// Spediteur do not. PaymentRbKunde only raises its notifications if it was not
				// already true.
				PaymentRbKunde = true;
			}
		}

		public bool PaymentRbEingang
		{
			get { return _paymentRbEingang; }
			set
			{
				if (_paymentRbEingang == value)
				{
					return;
				}
				_paymentRbEingang = value;
				OnPropertyChanged("PaymentRbEingang");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
				PaymentRbKunde = true;
			}
		}

		public bool PaymentRbAusgang
		{
			get { return _paymentRbAusgang; }
			set
			{
				if (_paymentRbAusgang == value)
				{
					return;
				}
				_paymentRbAusgang = value;
				OnPropertyChanged("PaymentRbAusgang");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
				PaymentRbKunde = true;
			}
		}

		public bool PaymentRbKassenZahlungen
		{
			get { return _paymentRbKassenZahlungen; }
			set
			{
				if (_paymentRbKassenZahlungen == value)
				{
					return;
				}
				_paymentRbKassenZahlungen = value;
				OnPropertyChanged("PaymentRbKassenZahlungen");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
				PaymentRbKunde = true;
			}
		}

		public bool PaymentRbLieferant
		{
			get { return _paymentRbLieferant; }
			set
			{
				if (_paymentRbLieferant == value)
				{
					return;
				}
				_paymentRbLieferant = value;
				OnPropertyChanged("PaymentRbLieferant");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
			}
		}

		public bool PaymentRbKunde
		{
			get { return _paymentRbKunde; }
			set
			{
				if (_paymentRbKunde == value)
				{
					return;
				}
				_paymentRbKunde = value;
				OnPropertyChanged("PaymentRbKunde");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
			}
		}

		public bool PaymentRbSpediteur
		{
			get { return _paymentRbSpediteur; }
			set
			{
				if (_paymentRbSpediteur == value)
				{
					return;
				}
				_paymentRbSpediteur = value;
				OnPropertyChanged("PaymentRbSpediteur");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
			}
		}

		public bool ProductRbBesten
		{
			get { return _productRbBesten; }
			set
			{
				if (_productRbBesten == value)
				{
					return;
				}
				_productRbBesten = value;
				OnPropertyChanged("ProductRbBesten");
			}
		}

		public int ProductAnzahlBeste
		{
			get { return _productAnzahlBeste; }
			set
			{
				if (_productAnzahlBeste == value)
				{
					return;
				}
				_productAnzahlBeste = value;
				OnPropertyChanged("ProductAnzahlBeste");
			}
		}

		public bool ProductRbEinzeln
		{
			get { return _productRbEinzeln; }
			set
			{
				if (_productRbEinzeln == value)
				{
					return;
				}
				_productRbEinzeln = value;
				OnPropertyChanged("ProductRbEinzeln");
			}
		}

		public bool ProductRbGruppeSumme
		{
			get { return _prodcutRbGruppeSumme; }
			set
			{
				if (_prodcutRbGruppeSumme == value)
				{
					return;
				}
				_prodcutRbGruppeSumme = value;
				OnPropertyChanged("ProductRbGruppeSumme");
			}
		}

		public bool ProductRbArtikelProGruppe
		{
			get { return _productRbArtikelProGruppe; }
			set
			{
				if (_productRbArtikelProGruppe == value)
				{
					return;
				}
				_productRbArtikelProGruppe = value;
				OnPropertyChanged("ProductRbArtikelProGruppe");
			}
		}

		/// <summary>
		/// Years offered for selection, from the earliest year found in the relevant table up to
		/// the current year inclusive. Example: an earliest record three years before the current
		/// year gives four entries ending with the current year.
		/// </summary>
		public IEnumerable<int> Jahre
		{
			get
			{
				// The start year begins at the current year, so in the branches that only lower
				// it, a table with no dated records yields just the current year.
				int jetzt = DateTime.Now.Year;
				int ersteRechnung = jetzt;

				switch (AktuellerContentInhalt)
				{
					case ContentInhalte.Customer:
					case ContentInhalte.Product:
					case ContentInhalte.Payment:
					case ContentInhalte.Turnover:
						// For the four non-document areas only outgoing invoices are scanned;
						// undated invoices are skipped and the start year can only move down from
						// the current year.
						foreach (var rechnung in WelleNex.DbModel.StaticTables.Rechnungen.Collection)
						{
							if (rechnung.Datum == null)
							{
								continue;
							}
							if (rechnung.Datum.Value.Year < ersteRechnung)
							{
								ersteRechnung = rechnung.Datum.Value.Year;
							}
						}
						break;
					case ContentInhalte.Document:
						List<Dokument> dokumenteListe = null;
						List<Kassenbuchung> kassenbuchungen = null;
						List<KassenbuchungGutschrift> kassengutschriften = null;
						// Outgoing invoices are only collected here; their minimum is taken in the
						// else branch below, which runs whenever DocumentRbAusgaben is false.
						if (DocumentRbAusgang)
						{
							dokumenteListe = WelleNex.DbModel.StaticTables.Rechnungen.Collection.Cast<Dokument>().ToList();
						}
						// Incoming invoices are dated by DatumRechnung and, like the scan above,
						// can only lower the start year.
						if (DocumentRbAusgaben)
						{
							foreach (var rechnung in WelleNex.DbModel.StaticTables.Eingangsrechnungen.Collection)
							{
								if (rechnung.DatumRechnung == null)
								{
									continue;
								}
								if (rechnung.DatumRechnung.Value.Year < ersteRechnung)
								{
									ersteRechnung = rechnung.DatumRechnung.Value.Year;
								}
							}
						}
						else
						{
							// Each later matching flag overwrites dokumenteListe, so if several
							// flags were set, only the last one in this order would count.
							if (DocumentRbAngebot)
							{
								dokumenteListe = WelleNex.DbModel.StaticTables.Angebote.Collection.Cast<Dokument>().ToList();
							}
							if (DocumentRbAuftrag)
							{
								dokumenteListe = WelleNex.DbModel.StaticTables.Auftraege.Collection.Cast<Dokument>().ToList();
							}
							if (DocumentRbLieferschein)
							{
								dokumenteListe = WelleNex.DbModel.StaticTables.Lieferscheine.Collection.Cast<Dokument>().ToList();
							}
							if (DocumentRbGutschrift)
							{
								dokumenteListe = WelleNex.DbModel.StaticTables.Gutschriften.Collection.Cast<Dokument>().ToList();
							}
							if (DocumentRbBestellung)
							{
								dokumenteListe = WelleNex.DbModel.StaticTables.Bestellungen.Collection.Cast<Dokument>().ToList();
							}
							if (DocumentRbKassenBuchung)
							{
								kassenbuchungen = WelleNex.DbModel.StaticTables.Kassenbuchungen.Collection.ToList();
							}
							if (DocumentRbKassenGutschrift)
							{
								kassengutschriften = WelleNex.DbModel.StaticTables.KassenbuchungGutschrift.Collection.ToList();
							}

							// Unlike the scans above, these blocks assign the start year directly.
							// Min over nullable dates ignores nulls and returns null for an empty
							// or fully undated list, which falls back to 2000; an earliest date
							// after the current year leaves the year list empty.
							if (dokumenteListe != null)
							{
								var min = dokumenteListe.Min(m => m.Datum);
								ersteRechnung = min.HasValue
									? min.Value.Year
									: 2000;
							}
							if (kassenbuchungen != null)
							{
								var min = kassenbuchungen.Min(m => m.Datum);
								ersteRechnung = min.HasValue
									? min.Value.Year
									: 2000;
							}
							if (kassengutschriften != null)
							{
								var min = kassengutschriften.Min(m => m.Datum);
								ersteRechnung = min.HasValue
									? min.Value.Year
									: 2000;
							}
						}
						break;
				}

				// The list is built anew on every get, so each Jahre notification scans the tables
				// again.
				var @return = new List<int>();
				for (int i = ersteRechnung; i <= jetzt; i++)
				{
					@return.Add(i);
				}

				return @return;
			}
		}

		public bool DatumsFilterAktiv
		{
			get { return _datumsFilterAktiv; }
			set
			{
				if (_datumsFilterAktiv == value)
				{
					return;
				}
				_datumsFilterAktiv = value;
				OnPropertyChanged("DatumsFilterAktiv");
			}
		}

		public bool MwStAuswerten
		{
			get { return _mwStAuswerten; }
			set
			{
				if (_mwStAuswerten == value)
				{
					return;
				}
				_mwStAuswerten = value;
				OnPropertyChanged("MwStAuswerten");
			}
		}

		public bool ZahlungenAuswerten
		{
			get { return _zahlungenAuswerten; }
			set
			{
				if (_zahlungenAuswerten == value)
				{
					return;
				}
				_zahlungenAuswerten = value;
				OnPropertyChanged("ZahlungenAuswerten");
			}
		}

		public bool KommentareAuswerten
		{
			get { return _kommentareAuswerten; }
			set
			{
				if (_kommentareAuswerten == value)
				{
					return;
				}
				_kommentareAuswerten = value;
				OnPropertyChanged("KommentareAuswerten");
			}
		}

		public bool AktionenAuswerten
		{
			get { return _aktionenAuswerten; }
			set
			{
				if (_aktionenAuswerten == value)
				{
					return;
				}
				_aktionenAuswerten = value;
				OnPropertyChanged("AktionenAuswerten");
			}
		}

		/// <summary>
		/// This setter has no equality check and raises DatumJahr on every assignment.
		/// </summary>
		public int? DatumJahr
		{
			get { return _datumJahr; }
			set
			{
				_datumJahr = value;
				OnPropertyChanged("DatumJahr");
			}
		}

		public DateTime? DatumVon
		{
			get { return _datumVon; }
			set
			{
				// Nullable Equals compares HasValue and the value, so assigning null over null or
				// the same date again does nothing.
				if (value.Equals(_datumVon))
				{
					return;
				}
				_datumVon = value;
				OnPropertyChanged("DatumVon");
			}
		}

		public DateTime? DatumBis
		{
			get { return _datumBis; }
			set
			{
				if (value.Equals(_datumBis))
				{
					return;
				}
				_datumBis = value;
				OnPropertyChanged("DatumBis");
			}
		}

		public string ArtikelgruppeFilter
		{
			get { return _artikelgruppeFilter; }
			set
			{
				if (_artikelgruppeFilter == value)
				{
					return;
				}
				_artikelgruppeFilter = value;
				OnPropertyChanged("ArtikelgruppeFilter");
			}
		}

		/// <summary>
		/// True when outgoing payments with the person filter on have the customer type chosen, or
		/// when the filter is on for any other payment kind. Example: Eingang with the filter on
		/// gives true through the second term; Ausgang with the filter on and PaymentRbKunde false
		/// gives false.
		/// </summary>
		public bool ZahlungKundenSichtbar
		{
			get { return RechnungsstellerSichtbar && _paymentRbKunde || _personenFilterAktiv && !_paymentRbAusgang; }
		}

		public bool RechnungsstellerSichtbar
		{
			// The choice between customer, supplier and carrier applies only to outgoing payments
			// with the person filter on.
			get { return _paymentRbAusgang && _personenFilterAktiv; }
		}

		public bool PersonenFilterAktiv
		{
			get { return _personenFilterAktiv; }
			set
			{
				if (_personenFilterAktiv == value)
				{
					return;
				}
				_personenFilterAktiv = value;
				OnPropertyChanged("PersonenFilterAktiv");
				OnPropertyChanged("ZahlungKundenSichtbar");
				OnPropertyChanged("RechnungsstellerSichtbar");
			}
		}

		public bool CanPrint
		{
			get { return _canPrint; }
			set
			{
				if (value.Equals(_canPrint))
				{
					return;
				}
				_canPrint = value;
				OnPropertyChanged("CanPrint");
			}
		}

		public bool JobAktiv
		{
			get { return _jobAktiv; }
			set
			{
				if (value.Equals(_jobAktiv))
				{
					return;
				}
				_jobAktiv = value;
				OnPropertyChanged("JobAktiv");
			}
		}

		#endregion

		/// <summary>
		/// Bound commands, all created in the private constructor.
		/// </summary>
		public ICommand SwitchCommand { get; set; }
		public ICommand CreateCommand { get; set; }
		public ICommand StartDesigner { get; set; }

		/// <summary>
		/// UserControl mit dem Kunden
		/// </summary>
		private UserControl ControlCustomer { get; set; }

		private UserControl ControlProduct { get; set; }

		private UserControl ControlPayment { get; set; }

		private UserControl ControlTurnover { get; set; }

		private UserControl ControlDocument { get; set; }

		/// <summary>
		/// UserControl, das aktuell angezeigt wird
		/// </summary>
		private UserControl _currentUserControl;
		public UserControl CurrentUserControl
		{
			get { return _currentUserControl; }
			set
			{
				if (Equals(value, _currentUserControl))
				{
					return;
				}
				_currentUserControl = value;
				OnPropertyChanged("CurrentUserControl");
			}
		}

		/// <summary>
		/// Area currently shown. Its default is Customer, the first enum member, so
		/// SwitchCanExecute disables the Customer switch until another area has been chosen.
		/// </summary>
		private ContentInhalte AktuellerContentInhalt { get; set; }

		/// <summary>
		/// The member names are the command parameters SwitchCommand understands; the parameter is
		/// parsed from its string form.
		/// </summary>
		public enum ContentInhalte
		{
			Customer,
			Product,
			Payment,
			Turnover,
			Document
		}

		/// <summary>
		/// The area must be set before InitiiereAnsicht, which chooses the control and renders by
		/// it; Jahre is raised afterwards because its result depends on the area.
		/// </summary>
		public void SwitchContent(ContentInhalte inhalt)
		{
			AktuellerContentInhalt = inhalt;
			InitiiereAnsicht();
			OnPropertyChanged("Jahre");
		}

		private void SwitchExecuted(object o)
		{
			// A null parameter does nothing; a string that parsing rejects falls back to Turnover.
			if (o == null)
			{
				return;
			}
			ContentInhalte inhalt;
			if (!Enum.TryParse(o.ToString(), out inhalt))
			{
				inhalt = ContentInhalte.Turnover;
			}
			SwitchContent(inhalt);
		}

		/// <summary>
		/// Uses the same parsing as SwitchExecuted. It returns false for null and for the area
		/// already shown, so that area's switch is disabled.
		/// </summary>
		private bool SwitchCanExecute(object o)
		{
			if (o == null)
			{
				return false;
			}
			ContentInhalte inhalt;
			if (!Enum.TryParse(o.ToString(), out inhalt))
			{
				inhalt = ContentInhalte.Turnover;
			}
			return inhalt != AktuellerContentInhalt;
		}

		/// <summary>
		/// Renders the preview with the current settings; the parameter is ignored, which is why
		/// InitiiereAnsicht can call it with null.
		/// </summary>
		private void CreateExecuted(object o)
		{
			AnzeigeInitiieren();
		}

		/// <summary>
		/// Starts an export of kind LlDesigner on the shared report instance with null as the
		/// second argument.
		/// </summary>
		private void StartDesignerExecuted(object o)
		{
			ListLabelInstance.Instance.Export(ExportArt.LlDesigner, null);
		}

		/// <summary>
		/// Creates the instance before the type is first used; the constructor is private, so this
		/// is the only instance the class itself creates.
		/// </summary>
		static SalesStatisticsManager16()
		{
			Instance = new SalesStatisticsManager16();
		}

		/// <summary>
		/// Wires the three commands to their handlers, then calls the base Init and creates the
		/// preview host. Nothing is shown until SwitchContent is called, because only that path
		/// sets CurrentUserControl.
		/// </summary>
		private SalesStatisticsManager16()
		{
			SwitchCommand = new RelayCommand(SwitchExecuted, SwitchCanExecute);
			CreateCommand = new RelayCommand(CreateExecuted);
			StartDesigner = new RelayCommand(StartDesignerExecuted);
			Init();
			IstStart = true;
			LiLaInView = new ListLabelInstanceView(true, true, false, true, true, true, true);
		}


		/// <summary>
		/// Builds the five area controls once and keeps them, so switching back shows the same
		/// control with its inputs intact. The list helpers are created after the controls because
		/// their constructors take those controls; three helpers share the payment control.
		/// </summary>
		private void InitiiereAnsicht()
		{
			if (ControlProduct == null)
			{
				ControlProduct = new UcProduct(); ;
			}
			if (ControlCustomer == null)
			{
				ControlCustomer = new UcCustomer();
			}
			if (ControlPayment == null)
			{
				ControlPayment = new UcPayment();
			}
			if (ControlTurnover == null)
			{
				ControlTurnover = new UcTurnover();
			}
			if (ControlDocument == null)
			{
				ControlDocument = new UcDocument();
			}

			// Each helper is created once. Its property changes are forwarded as a change of the
			// matching collection property (an empty property name listens to all properties),
			// then it loads, and the collection is announced once more so bindings see the loaded
			// data.
			if (ListHelperCustomers == null)
			{
				ListHelperCustomers = new ListHelperForCustomers((UcCustomer)ControlCustomer);
				PropertyChangedEventManager.AddHandler(ListHelperCustomers, (sender, args) => OnPropertyChanged("Customers"), string.Empty);
				ListHelperCustomers.Load();
				OnPropertyChanged("Customers");
			}
			if (ListHelperProducts == null)
			{
				ListHelperProducts = new ListHelperForProducts((UcProduct)ControlProduct);
				PropertyChangedEventManager.AddHandler(ListHelperProducts, (sender, args) => OnPropertyChanged("Products"), string.Empty);
				ListHelperProducts.Load();
				OnPropertyChanged("Products");
			}
			if (ListHelperPCustomers == null)
			{
				ListHelperPCustomers = new ListHelperForPCustomers((UcPayment)ControlPayment);
				PropertyChangedEventManager.AddHandler(ListHelperPCustomers, (sender, args) => OnPropertyChanged("PCustomers"), string.Empty);
				ListHelperPCustomers.Load();
				OnPropertyChanged("PCustomers");
			}
			if (ListHelperDistributors == null)
			{
				ListHelperDistributors = new ListHelperForDistributors((UcPayment)ControlPayment);
				PropertyChangedEventManager.AddHandler(ListHelperDistributors, (sender, args) => OnPropertyChanged("Distributors"), string.Empty);
				ListHelperDistributors.Load();
				OnPropertyChanged("Distributors");
			}
			if (ListHelperCarriers == null)
			{
				ListHelperCarriers = new ListHelperForCarriers((UcPayment)ControlPayment);
				PropertyChangedEventManager.AddHandler(ListHelperCarriers, (sender, args) => OnPropertyChanged("Carriers"), string.Empty);
				ListHelperCarriers.Load();
				OnPropertyChanged("Carriers");
			}

			// Anzuzeigenden Content inkl. Eigenschaften setzen
			switch (AktuellerContentInhalt)
			{
				// Every area shows its control and renders at once, so each switch produces a
				// fresh preview.
				case ContentInhalte.Customer:
					CurrentUserControl = ControlCustomer;
					CreateExecuted(null);
					break;
				case ContentInhalte.Product:
					CurrentUserControl = ControlProduct;
					CreateExecuted(null);
					break;
				case ContentInhalte.Payment:
					CurrentUserControl = ControlPayment;
					CreateExecuted(null);
					break;
				case ContentInhalte.Turnover:
					CurrentUserControl = ControlTurnover;
					CreateExecuted(null);
					break;
				case ContentInhalte.Document:
					CurrentUserControl = ControlDocument;
					CreateExecuted(null);
					break;
			}
		}

		/// <summary>
		/// Collects the arguments for one statistics call from the current area's first set radio
		/// flag and the filters; arguments the chosen report does not use stay at null, 0 or an
		/// empty group.
		/// </summary>
		private void AnzeigeInitiieren()
		{
			// Stores the preview's zoom settings before rendering again.
			ListLabelInstance.Instance.SpeicherZoomSettings();
			// The prognosis report gets no date range; otherwise the range is passed only while
			// the date filter is on. Example: Turnover with Prognose gives null for both dates
			// even with the filter active.
			DateTime? datumVon = AktuellerContentInhalt == ContentInhalte.Turnover && TurnoverRbPrognose
				? null
				: DatumsFilterAktiv ? DatumVon : null;
			DateTime? datumBis = AktuellerContentInhalt == ContentInhalte.Turnover && TurnoverRbPrognose
				? null
				: DatumsFilterAktiv ? DatumBis : null;

			Customer customer = null;
			Distributor distributor = null;
			Carrier carrier = null;
			Product artikel = null;
			int anzahlBeste = 0;
			string gruppe = string.Empty;

			// Evaluation switches for document reports: null means the option does not apply to
			// the chosen type, true or false passes the user's choice. Only outgoing invoices take
			// actions, incoming invoices take only payments, and cash credit notes take none.
			bool? mwSt = null;
			bool? zahlungen = null;
			bool? kommentare = null;
			bool? aktionen = null;

			switch (AktuellerContentInhalt)
			{
				case ContentInhalte.Turnover:
					/* ****************** Umsätze ********************************* */
					if (TurnoverRbPrognose)
					{
						AktuellerPrintTyp = PrintViewPrintType.Turnover;
					}
					else if (TurnoverRbJahr)
					{
						AktuellerPrintTyp = PrintViewPrintType.Jahresuebersicht;
					}
					else if (TurnoverRbMonat)
					{
						AktuellerPrintTyp = PrintViewPrintType.Monatsuebersicht;
					}
					else if (TurnoverRbTag)
					{
						AktuellerPrintTyp = PrintViewPrintType.Tagesuebersicht;
					}
					break;
				case ContentInhalte.Document:
					/* ****************** Geschäftsvorgänge *********************** */
					if (DocumentRbAusgang)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteAusgangsrechnungen;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
						kommentare = KommentareAuswerten;
						aktionen = AktionenAuswerten;
					}
					else if (DocumentRbAusgaben)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteAusgaben;
						zahlungen = ZahlungenAuswerten;
					}
					else if (DocumentRbAngebot)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteAngebote;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
						kommentare = KommentareAuswerten;
					}
					else if (DocumentRbAuftrag)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteAuftraege;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
						kommentare = KommentareAuswerten;
					}
					else if (DocumentRbLieferschein)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteLieferscheine;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
						kommentare = KommentareAuswerten;
					}
					else if (DocumentRbGutschrift)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteGutschriften;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
						kommentare = KommentareAuswerten;
					}
					else if (DocumentRbBestellung)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteBestellungen;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
						kommentare = KommentareAuswerten;
					}
					else if (DocumentRbKassenBuchung)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteKassenbuchungen;
						mwSt = MwStAuswerten;
						zahlungen = ZahlungenAuswerten;
					}
					else if (DocumentRbKassenGutschrift)
					{
						AktuellerPrintTyp = PrintViewPrintType.DokumenteKassengutschriften;
					}
					break;
				case ContentInhalte.Payment:
					/* ****************** Zahlungsfluss *************************** */
					if (PaymentRbOffen)
					{
						AktuellerPrintTyp = PrintViewPrintType.ZahlungenOffenPosten;
						// A customer is only passed when the filter is on and one is selected; the
						// report receives the Clone() result rather than the bound object.
						if (PersonenFilterAktiv && SelectedPCustomer != null)
						{
							customer = (Customer)SelectedPCustomer.Clone();
						}
					}
					else if (PaymentRbEingang)
					{
						AktuellerPrintTyp = PrintViewPrintType.ZahlungenEingaenge;
						if (PersonenFilterAktiv && SelectedPCustomer != null)
						{
							customer = (Customer)SelectedPCustomer.Clone();
						}
					}
					else if (PaymentRbAusgang)
					{
						AktuellerPrintTyp = PrintViewPrintType.ZahlungenAusgaenge;
						// For outgoing payments the chosen person type decides which selection is
						// passed; the other two arguments stay null.
						if (PersonenFilterAktiv)
						{
							if (PaymentRbKunde)
							{
								customer = SelectedPCustomer != null ? (Customer)SelectedPCustomer.Clone() : null;
							}
							else if (PaymentRbLieferant)
							{
								distributor = SelectedDistributor != null ? (Distributor)SelectedDistributor.Clone() : null;
							}
							else if (PaymentRbSpediteur)
							{
								carrier = SelectedCarrier != null ? (Carrier)SelectedCarrier.Clone() : null;
							}
						}
					}
					else if (PaymentRbKassenZahlungen)
					{
						AktuellerPrintTyp = PrintViewPrintType.ZahlungenKasse;
						if (PersonenFilterAktiv)
						{
							customer = (Customer)SelectedPCustomer.Clone();
						}
					}
					break;
				case ContentInhalte.Customer:
					/* ****************** Kunden ********************************** */
					if (CustomerRbBeste)
					{
						// Best customers take the top-N count and DropDownGruppeText as group,
						// which is null while that property has never been set.
						AktuellerPrintTyp = PrintViewPrintType.BesteKunde;
						anzahlBeste = CustomerAnzahlBeste;
						gruppe = DropDownGruppeText;
					}
					else if (CustomerRbEinzelne)
					{
						AktuellerPrintTyp = PrintViewPrintType.EinzelnerKunde;
						customer = SelectedCustomer != null ? (Customer)SelectedCustomer.Clone() : null;
					}
					else if (CustomerRbGruppe)
					{
						AktuellerPrintTyp = PrintViewPrintType.KundenGruppe;
						gruppe = DropDownGruppeText;
					}
					else if (CustomerRbAProK)
					{
						AktuellerPrintTyp = PrintViewPrintType.ArtikelProKunde;
						customer = SelectedCustomer != null ? (Customer)SelectedCustomer.Clone() : null;
					}
					break;
				case ContentInhalte.Product:
					// Artikel
					if (ProductRbBesten)
					{
						// Product reports take their group from ArtikelgruppeFilter, not from the
						// customer group text.
						AktuellerPrintTyp = PrintViewPrintType.BesteArtikel;
						anzahlBeste = ProductAnzahlBeste;
						gruppe = ArtikelgruppeFilter;
					}
					else if (ProductRbEinzeln)
					{
						AktuellerPrintTyp = PrintViewPrintType.EinzelnerArtikel;
						artikel = SelectedProduct != null ? (Product)SelectedProduct.Clone() : null;
					}
					else if (ProductRbGruppeSumme)
					{
						AktuellerPrintTyp = PrintViewPrintType.ArtikelgruppeSummiert;
						gruppe = ArtikelgruppeFilter;
					}
					else if (ProductRbArtikelProGruppe)
					{
						AktuellerPrintTyp = PrintViewPrintType.ArtikelProGruppe;
						gruppe = ArtikelgruppeFilter;
					}
					break;
			}
			// A single call covers every report type; the preview is drawn into LiLaInView's
			// PreviewControl.
			ListLabelInstance.Instance.AnsichtStatistik(LiLaInView.PreviewControl, AktuellerPrintTyp, datumVon, datumBis, customer, artikel,
				anzahlBeste, gruppe, distributor, carrier, mwSt, zahlungen, kommentare, aktionen);
		}

		/// <summary>
		/// The designer and production hooks both reset the screen through SetzeInitialstatus and
		/// differ only in the flag they pass.
		/// </summary>
		protected override void InitDesigner()
		{
			SetzeInitialstatus(true);
		}

		protected override void InitProduction()
		{
			SetzeInitialstatus(false);
		}

		/// <summary>
		/// Resets the screen to best-of reports with 20 entries, prognosis, outgoing documents,
		/// open items and the current month as date range with the filter on. In designer mode the
		/// person filter is on and JobAktiv off; in production it is the reverse.
		/// </summary>
		private void SetzeInitialstatus(bool istdesign)
		{
			JobAktiv = !istdesign;
			CanPrint = true;
			ProductAnzahlBeste = 20;
			CustomerAnzahlBeste = 20;
			ProductRbBesten = true;
			CustomerRbBeste = true;
			TurnoverRbPrognose = true;
			DocumentRbAusgang = true;
			// Setting PaymentRbOffen also sets PaymentRbKunde when the flag changes, so the
			// customer becomes the initial person type.
			PaymentRbOffen = true;
			DatumJahr = DateTime.Today.Year;
			DatumVon = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			// DaysInMonth gives the last day of the month, e.g. 28 or 29 for February.
			DatumBis = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
			DatumsFilterAktiv = true;
			PersonenFilterAktiv = istdesign;
			MwStAuswerten = false;
			ZahlungenAuswerten = false;
			KommentareAuswerten = false;
			AktionenAuswerten = false;
		}

		/// <summary>
		/// Selection used by the single-customer and products-per-customer reports of the customer
		/// area.
		/// </summary>
		private Customer _selectedCustomer;
		public Customer SelectedCustomer
		{
			get { return _selectedCustomer; }
			set
			{
				if (Equals(value, _selectedCustomer))
				{
					return;
				}
				_selectedCustomer = value;
				OnPropertyChanged("SelectedCustomer");
			}
		}
		private string _dropDownGruppeText;
		/// <summary>
		/// Group filter for the customer list; a change also raises Customers so the filtered list
		/// is rebuilt.
		/// </summary>
		public string DropDownGruppeText
		{
			get { return _dropDownGruppeText; }
			set
			{
				if (value == _dropDownGruppeText)
				{
					return;
				}
				_dropDownGruppeText = value;
				OnPropertyChanged("DropDownGruppeText");
				OnPropertyChanged("Customers");
			}
		}
		/// <summary>
		/// Returns a new collection on each get: empty before the helper exists, all customers for
		/// a null or empty group, otherwise the customers whose Gruppe equals the text exactly
		/// (ordinal, case-sensitive comparison).
		/// </summary>
		public ObservableCollection<Customer> Customers
		{
			get
			{
				if (ListHelperCustomers == null)
				{
					return new ObservableCollection<Customer>();
				}
				if (string.IsNullOrEmpty(DropDownGruppeText))
				{
					return new ObservableCollection<Customer>(ListHelperCustomers.Collection);
				}
				return new ObservableCollection<Customer>(ListHelperCustomers.Collection.Where(p => p.Gruppe == DropDownGruppeText));
			}
		}
		/// <summary>
		/// Null until InitiiereAnsicht creates it; the collection properties check for that.
		/// </summary>
		public ListHelperForCustomers ListHelperCustomers { get; set; }
		/// <summary>
		/// Binds the customer table to the customer control's search box, list view and progress
		/// bar; it supplies no refresh button, search button or counter (null).
		/// </summary>
		public class ListHelperForCustomers : ListHelperClass<Customer>
		{
			public ListHelperForCustomers(UcCustomer instance) : base(WelleNex.DbModel.StaticTables.Customers)
			{
				Instance = instance;
			}

			protected override Button GetRefreshButton()
			{
				return null;
			}

			protected override TextBox GetSearchTextBox()
			{
				return ((UcCustomer)Instance).TextBoxSucheKunde;
			}

			protected override Button GetSearchButton()
			{
				return null;
			}

			protected override WelleNexListView GetListView()
			{
				return ((UcCustomer) Instance).ListViewKunden.ListViewCustomers;
			}

			protected override TextBlock GetCounterTextBlock()
			{
				return null;
			}

			protected override ProgressBar GetProgressBar()
			{
				return ((UcCustomer) Instance).ProgressBarSucheKunde;
			}

			/// <summary>
			/// Insert stores the ID returned by the data layer on the element; Update calls the
			/// same method and ignores its return value; Delete uses the separate delete call.
			/// </summary>
			protected override void InsertUpdateDelete(Customer element, ElementAction action, Customer oldElement = null)
			{
				switch (action)
				{
					case ElementAction.Insert:
						element.ID = WelleNex.DbModel.DAL.Customer.UpdateInsertDelete(element);
						break;
					case ElementAction.Update:
						WelleNex.DbModel.DAL.Customer.UpdateInsertDelete(element);
						break;
					case ElementAction.Delete:
						WelleNex.DbModel.DAL.Customer.Delete(element);
						break;
				}
			}
		}

		/// <summary>
		/// Selection used by the single-product report.
		/// </summary>
		private Product _selectedProduct;
		public Product SelectedProduct
		{
			get { return _selectedProduct; }
			set
			{
				if (Equals(value, _selectedProduct))
				{
					return;
				}
				_selectedProduct = value;
				OnPropertyChanged("SelectedProduct");
			}
		}
		/// <summary>
		/// Only products whose Unavailability flag is false are offered.
		/// </summary>
		public ObservableCollection<Product> Products
		{
			get
			{
				if (ListHelperProducts != null)
				{
					return new ObservableCollection<Product>(ListHelperProducts.Collection.Where(p => !p.Unavailability));
				}
				return new ObservableCollection<Product>();
			}
		}
		public ListHelperForProducts ListHelperProducts { get; set; }
		/// <summary>
		/// Follows the same pattern as the customer helper; inserts and updates call the data layer
		/// with the extra arguments false and true.
		/// </summary>
		public class ListHelperForProducts : ListHelperClass<Product>
		{
			public ListHelperForProducts(UcProduct instance) : base(WelleNex.DbModel.StaticTables.Products)
			{
				Instance = instance;
			}

			protected override Button GetRefreshButton()
			{
				return null;
			}

			protected override TextBox GetSearchTextBox()
			{
				return ((UcProduct)Instance).TextBoxSucheArtikel;
			}

			protected override Button GetSearchButton()
			{
				return null;
			}

			protected override WelleNexListView GetListView()
			{
				return ((UcProduct)Instance).ListViewArtikel.ListViewProdukte;
			}

			protected override TextBlock GetCounterTextBlock()
			{
				return null;
			}

			protected override ProgressBar GetProgressBar()
			{
				return ((UcProduct)Instance).ProgressBarSucheArtikel;
			}

			protected override void InsertUpdateDelete(Product element, ElementAction action, Product oldElement = null)
			{
				switch (action)
				{
					case ElementAction.Insert:
						element.ID = WelleNex.DbModel.DAL.Product.UpdateInsertDelete(element, false, true);
						break;
					case ElementAction.Update:
						WelleNex.DbModel.DAL.Product.UpdateInsertDelete(element, false, true);
						break;
					case ElementAction.Delete:
						WelleNex.DbModel.DAL.Product.Delete(element);
						break;
				}
			}
		}

		/// <summary>
		/// Supplier passed to outgoing-payment reports when the supplier type is chosen and the
		/// person filter is on.
		/// </summary>
		private Distributor _selectedDistributor;
		public Distributor SelectedDistributor
		{
			get { return _selectedDistributor; }
			set
			{
				if (Equals(value, _selectedDistributor))
				{
					return;
				}
				_selectedDistributor = value;
				OnPropertyChanged("SelectedDistributor");
			}
		}
		/// <summary>
		/// The distributor list is not filtered; it is empty before the helper exists.
		/// </summary>
		public ObservableCollection<Distributor> Distributors
		{
			get
			{
				if (ListHelperDistributors != null)
				{
					return new ObservableCollection<Distributor>(ListHelperDistributors.Collection);
				}
				return new ObservableCollection<Distributor>();
			}
		}
		public ListHelperForDistributors ListHelperDistributors { get; set; }
		/// <summary>
		/// Lives in the payment control and shares its search box and progress bar with the carrier
		/// and payment-customer helpers; only the list view differs.
		/// </summary>
		public class ListHelperForDistributors : ListHelperClass<Distributor>
		{
			public ListHelperForDistributors(UcPayment instance) : base(WelleNex.DbModel.StaticTables.Distributors)
			{
				Instance = instance;
			}

			protected override Button GetRefreshButton()
			{
				return null;
			}

			protected override TextBox GetSearchTextBox()
			{
				return ((UcPayment)Instance).TextBoxSuchePersonen;
			}

			protected override Button GetSearchButton()
			{
				return null;
			}

			protected override WelleNexListView GetListView()
			{
				return ((UcPayment)Instance).ListViewEinzelnerLieferant.ListViewDistributors;
			}

			protected override TextBlock GetCounterTextBlock()
			{
				return null;
			}

			protected override ProgressBar GetProgressBar()
			{
				return ((UcPayment)Instance).ProgressBarSuchePersonen;
			}

			protected override void InsertUpdateDelete(Distributor element, ElementAction action, Distributor oldElement = null)
			{
				switch (action)
				{
					case ElementAction.Insert:
						element.ID = WelleNex.DbModel.DAL.Distributor.UpdateInsertDelete(element);
						break;
					case ElementAction.Update:
						WelleNex.DbModel.DAL.Distributor.UpdateInsertDelete(element);
						break;
					case ElementAction.Delete:
						WelleNex.DbModel.DAL.Distributor.Delete(element);
						break;
				}
			}
		}

		/// <summary>
		/// Carrier passed to outgoing-payment reports when the carrier type is chosen and the
		/// person filter is on.
		/// </summary>
		private Carrier _selectedCarrier;
		public Carrier SelectedCarrier
		{
			get { return _selectedCarrier; }
			set
			{
				if (Equals(value, _selectedCarrier))
				{
					return;
				}
				_selectedCarrier = value;
				OnPropertyChanged("SelectedCarrier");
			}
		}
		public ObservableCollection<Carrier> Carriers
		{
			get
			{
				if (ListHelperCarriers != null)
				{
					return new ObservableCollection<Carrier>(ListHelperCarriers.Collection);
				}
				return new ObservableCollection<Carrier>();
			}
		}
		public ListHelperForCarriers ListHelperCarriers { get; set; }
		/// <summary>
		/// Same layout as the distributor helper, bound to the carrier list view of the payment
		/// control.
		/// </summary>
		public class ListHelperForCarriers : ListHelperClass<Carrier>
		{
			public ListHelperForCarriers(UcPayment instance) : base(WelleNex.DbModel.StaticTables.Carriers)
			{
				Instance = instance;
			}

			protected override Button GetRefreshButton()
			{
				return null;
			}

			protected override TextBox GetSearchTextBox()
			{
				return ((UcPayment) Instance).TextBoxSuchePersonen;
			}

			protected override Button GetSearchButton()
			{
				return null;
			}

			protected override WelleNexListView GetListView()
			{
				return ((UcPayment)Instance).ListViewEinzelnerSpediteur.ListViewCarriers;
			}

			protected override TextBlock GetCounterTextBlock()
			{
				return null;
			}

			protected override ProgressBar GetProgressBar()
			{
				return ((UcPayment)Instance).ProgressBarSuchePersonen;
			}

			protected override void InsertUpdateDelete(Carrier element, ElementAction action, Carrier oldElement = null)
			{
				switch (action)
				{
					case ElementAction.Insert:
						element.ID = WelleNex.DbModel.DAL.Carrier.UpdateInsertDelete(element);
						break;
					case ElementAction.Update:
						WelleNex.DbModel.DAL.Carrier.UpdateInsertDelete(element);
						break;
					case ElementAction.Delete:
						WelleNex.DbModel.DAL.Carrier.Delete(element);
						break;
				}
			}
		}

		/// <summary>
		/// Customer selected in the payment control, kept apart from SelectedCustomer so the
		/// payment and customer areas keep separate selections.
		/// </summary>
		private Customer _selectedPCustomer;
		public Customer SelectedPCustomer
		{
			get { return _selectedPCustomer; }
			set
			{
				if (Equals(value, _selectedPCustomer))
				{
					return;
				}
				_selectedPCustomer = value;
				OnPropertyChanged("SelectedPCustomer");
			}
		}
		public ObservableCollection<Customer> PCustomers
		{
			get
			{
				if (ListHelperPCustomers != null)
				{
					return new ObservableCollection<Customer>(ListHelperPCustomers.Collection);
				}
				return new ObservableCollection<Customer>();
			}
		}
		public ListHelperForPCustomers ListHelperPCustomers { get; set; }
		/// <summary>
		/// A second helper over the customer table, bound to the payment control's customer list,
		/// so the payment area gets its own list and search over the same table.
		/// </summary>
		public class ListHelperForPCustomers : ListHelperClass<Customer>
		{
			public ListHelperForPCustomers(UcPayment instance) : base(WelleNex.DbModel.StaticTables.Customers)
			{
				Instance = instance;
			}

			protected override Button GetRefreshButton()
			{
				return null;
			}

			protected override TextBox GetSearchTextBox()
			{
				return ((UcPayment)Instance).TextBoxSuchePersonen;
			}

			protected override Button GetSearchButton()
			{
				return null;
			}

			protected override WelleNexListView GetListView()
			{
				return ((UcPayment) Instance).ListViewEinzelnerKunde.ListViewCustomers;
			}

			protected override TextBlock GetCounterTextBlock()
			{
				return null;
			}

			protected override ProgressBar GetProgressBar()
			{
				return ((UcPayment)Instance).ProgressBarSuchePersonen;
			}

			protected override void InsertUpdateDelete(Customer element, ElementAction action, Customer oldElement = null)
			{
				switch (action)
				{
					case ElementAction.Insert:
						element.ID = WelleNex.DbModel.DAL.Customer.UpdateInsertDelete(element);
						break;
					case ElementAction.Update:
						WelleNex.DbModel.DAL.Customer.UpdateInsertDelete(element);
						break;
					case ElementAction.Delete:
						WelleNex.DbModel.DAL.Customer.Delete(element);
						break;
				}
			}
		}
	}
}
