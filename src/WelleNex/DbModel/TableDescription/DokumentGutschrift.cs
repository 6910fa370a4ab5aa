/*
 * Represents a credit note document. Its constructors either fill a new note from the current
 * settings and default standard texts, or copy an existing Dokument. Related product movements,
 * action log entries and accounting-transfer state are derived by filtering the in-memory
 * StaticTables collections on this note's ID. The methods tie the note to its settings entries for
 * the PDF path and number prefix, create matching DokumentGutschriftPosition lines, and reload
 * either this row through the DAL or the whole credit-note table.
 */
using WelleNex.DbModel.DAL;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelleNex._Resources.Languages;
using WelleNex.Einstellungen;
using System;

namespace WelleNex.DbModel.TableDescription
{
	/// <summary>
	/// Datendefinition der entsprechenden Datenbanktabelle (wird per Codegenerator erstellt).
	/// </summary>
	[Serializable]
	public sealed class DokumentGutschrift : Dokument
	{
		#region Constructors (2) 

		public DokumentGutschrift()
            : this(false)
        {
        }

        /// <summary>
        /// With ladeSettings false only the type text is set; otherwise subject, date, display
        /// flags, currency, standard texts and template are taken from the settings.
        /// </summary>
        public DokumentGutschrift(bool ladeSettings)
		{
			typ = Strings.GUTSCHRIFT;

			if (ladeSettings)
			{
				Betreff = CreateBetreff();
				Datum = DateTime.Today;
				bool zeigeLogo;
				// If the Logo setting does not parse as a boolean, ZeigeLogo keeps its current
				// value.
				bool isparsed = Boolean.TryParse(Settings.Instance.Logo, out zeigeLogo);
				if (isparsed)
					ZeigeLogo = zeigeLogo;
				// Gross prices are used only when the setting is exactly "1".
				IsBrutto = Settings.Instance.Einzelpreise == "1";
				ZeigeSumme = true;
				CurCode = Settings.Instance.Waehrung;
				// Each default text overwrites its field only when a default exists for this
				// document type and that text kind; otherwise the field keeps its value.
				StandardText standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.PayCondition);
				if (standardText != null)
					ZahlungsBedingungen = standardText.Value;

				standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.ExtraText);
				if (standardText != null)
					ExtraText = standardText.Value;

				standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.ShortText);
				if (standardText != null)
					Vortext = standardText.Value;
				
				standardText = StandardText.GetDefaultStandardText(typeof(DokumentGutschrift), StandardText.StandardTextType.EndText);
				if (standardText != null)
					Schlusstext = standardText.Value;

				TemplateDatei = Settings.Instance.Standardvorlage;
			}
		}

		/// <summary>
		/// Chains to the parameterless constructor and so to this(false), so no settings are loaded
		/// before the source values are copied in.
		/// </summary>
		public DokumentGutschrift(Dokument oBASE)
			: this()
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

		#endregion Constructors 

		#region Properties (5) 

		[DisplayName("ProductMovements")]
		public ObservableCollection<ProductMovement> ProductMovements
		{
			get
			{
				// Returns a fresh snapshot on every read; adding to or removing from it does not
				// change StaticTables.
				return new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(productmovements=>productmovements.ID_DokumentGutschrift==ID));
			}
		}

		[DisplayName("ActionLog")]
		public override ObservableCollection<ActionLog> ActionLog
		{
			get
			{
				return new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(status => status.Source_ID_DokumentGutschrift == ID));
			}
		}

		[DisplayName("IstFibuUebertragen")]
		public bool IstFibuUebertragen
		{
			get
			{
				// Uses the first transfer entry for this note; without one the note counts as not
				// transferred.
				var gutschriftUmsatzfunktion = StaticTables.FibuUebertragung.Collection.FirstOrDefault(x => x.ID_DokumentGutschrift == ID);
				if (gutschriftUmsatzfunktion != null)
				{
					return gutschriftUmsatzfunktion.IstUebertragen;
				}
				return false;
			}
		}

      

		#endregion Properties 

		#region Methods (6) 

		// Public Methods (6) 
		public override string GetDefaultPath()
		{
			return Settings.Instance.PdfGutschrift;
		}

		public override void SetDefaultPath(string path)
		{
			Settings.Instance.PdfGutschrift = path;
		}

	    public override DokumentPosition NewPosition()
		{
			return new DokumentGutschriftPosition(true);
		}

	    public override object Clone()
		{
			// Shallow copy: reference-type members are shared between the clone and the original.
			return MemberwiseClone();
		}

	    public override NumberString CreateBetreff()
	    {
	        // In network mode the number counters are reloaded before the subject is built from
	        // prefix plus number; e.g. prefix "G-" and number 17 give "G-17".
	        if (Settings.Instance.NetworkInUse == "1")
	            Settings.Instance.RefreshNummern();
	        return new NumberString(Settings.Instance.BetreffGutschrift + Settings.Instance.NummerGutschrift);
	    }

	    public override bool Refresh()
		{
			var item = DAL.DokumentGutschrift.GetOne(ID);

			if (item != null)
			{
				// Copies each readable and writable property of a database-supported type from the
				// reloaded item onto this instance; returns false when no row exists for ID.
				var itemProperties = item.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite
				                                                            && DalBase.IsDataBaseSupportedType(x.PropertyType));

				foreach (var pInItem in itemProperties)
				{
					pInItem.SetValue(this, pInItem.GetValue(item));
				}
				return true;
			}
			return false;
		}

		public override bool RefreshAll()
		{
			// Reloads the whole credit-note collection rather than only this row.
			return StaticTables.Gutschriften.Refresh(RefreshArt.Standard);
		}

        #endregion Methods
    }
}
