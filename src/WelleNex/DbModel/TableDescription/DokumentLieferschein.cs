/*
 * Represents a delivery note document. A settings-driven constructor fills subject, date, display
 * flags, currency, default standard texts and template, while the copy constructor takes values
 * from an existing Dokument without loading settings. Related product movements and action log
 * entries are derived by filtering the in-memory StaticTables collections on this note's ID, and
 * each read returns a new collection. The methods bind the note to its PDF path and number
 * settings, create DokumentLieferscheinPosition lines, and reload this row through the DAL or the
 * whole delivery-note table.
 */
using WelleNex.DbModel.DAL;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using WelleNex._Resources.Languages;
using WelleNex.Einstellungen;
using System.Collections.Specialized;
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Datendefinition der entsprechenden Datenbanktabelle (wird per Codegenerator erstellt).
    /// </summary>
    [Serializable]
    public sealed class DokumentLieferschein : Dokument
    {

        #region Fields (1) 

        private bool? _fuerSammelrechnungAusgewaehlt;

        #endregion Fields 

        #region Constructors (2) 

        public DokumentLieferschein()
            : this(false)
        {
        }

        /// <summary>
        /// Without ladeSettings only the type text is set, and every other value stays at its
        /// default.
        /// </summary>
        public DokumentLieferschein(bool ladeSettings)
        {
            typ = Strings.LIEFERSCHEIN;

            if (ladeSettings)
            {
                // The subject number comes from the settings counters as they are when the note is
                // constructed.
                Betreff = CreateBetreff();
                MehrfachAuswahl = false;
                CreateBetreff();
                Datum = DateTime.Today;
                bool zeigeLogo;
                // An unparseable Logo setting leaves ZeigeLogo unchanged.
                bool isparsed = Boolean.TryParse(Settings.Instance.Logo, out zeigeLogo);
                if (isparsed)
                    ZeigeLogo = zeigeLogo;
                // Gross unit prices are used only when the setting equals "1".
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;
                CurCode = Settings.Instance.Waehrung;
                // Each of the four default texts replaces its field only if a default is defined
                // for delivery notes and that text kind.
                StandardText standardText = StandardText.GetDefaultStandardText(typeof (DokumentLieferschein),
                    StandardText.StandardTextType.PayCondition);
                if (standardText != null)
                    ZahlungsBedingungen = standardText.Value;

                standardText = StandardText.GetDefaultStandardText(typeof (DokumentLieferschein),
                    StandardText.StandardTextType.ExtraText);
                if (standardText != null)
                    ExtraText = standardText.Value;

                standardText = StandardText.GetDefaultStandardText(typeof (DokumentLieferschein),
                    StandardText.StandardTextType.ShortText);
                if (standardText != null)
                    Vortext = standardText.Value;

                standardText = StandardText.GetDefaultStandardText(typeof (DokumentLieferschein),
                    StandardText.StandardTextType.EndText);
                if (standardText != null)
                    Schlusstext = standardText.Value;

                TemplateDatei = Settings.Instance.Standardvorlage;
            }
        }

        /// <summary>
        /// Goes through this() and so this(false), so the settings defaults are not applied before
        /// the copy.
        /// </summary>
        public DokumentLieferschein(Dokument oBase)
            : this()
        {
            CopyBaseToChild.DoCopy(oBase, this);
        }
        #endregion Constructors 

        #region Properties (2) 

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            get
            {
                // Returns a new snapshot on each read, filtered on ID_DokumentLieferschein; edits
                // to it do not reach StaticTables.
                return new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(productmovements => productmovements.ID_DokumentLieferschein == ID));
            }
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // Also rebuilt on every read, so it holds the action log entries whose source is
                // this delivery note at the moment of the call.
                return new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(status => status.Source_ID_DokumentLieferschein== ID));
            }
        }

        private void OnActionLogsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // MethodBase.GetCurrentMethod().Name is this handler's own name, so that string is the
            // property name listeners receive.
            OnPropertyChanged(MethodBase.GetCurrentMethod().Name);
        }


        #endregion Properties 

        #region Methods (6) 

        // Public Methods (6) 
        public override string GetDefaultPath()
        {
            return Settings.Instance.PdfLieferschein;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfLieferschein = path;
        }

        public override object Clone()
        {
            // Shallow copy that shares reference-type members with the original.
            return MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            // In network mode the number counters are refreshed before the subject is built from
            // prefix plus current number.
            if (Settings.Instance.NetworkInUse == "1")
                Settings.Instance.RefreshNummern();
            return new NumberString(Settings.Instance.BetreffLieferschein + Settings.Instance.NummerLieferschein);
        }

        public override DokumentPosition NewPosition()
        {
            // New lines are delivery-note positions created with init set to true.
            return new DokumentLieferscheinPosition(true);
        }

        public override bool Refresh()
        {
            var item = DAL.DokumentLieferschein.GetOne(ID);

            if (item != null)
            {
                // Reflectively copies the database-supported read/write properties of the reloaded
                // row onto this instance; false when the ID has no row.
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
            // Reloads the whole delivery-note collection rather than only this row.
            return StaticTables.Lieferscheine.Refresh(RefreshArt.Standard);
        }
        #endregion Methods 
    }
}
