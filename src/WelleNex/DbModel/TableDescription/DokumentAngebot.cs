/*
 * Offer document type built on Dokument. Its constructors can fill a new offer with defaults from
 * the global Settings and the configured standard texts, or copy another document. The overrides
 * bind it to its own settings keys, position type and action log entries. Refresh reloads this
 * instance by ID through the DAL class, and RefreshAll reloads the whole StaticTables.Angebote
 * table.
 */
namespace WelleNex.DbModel.TableDescription
{
    using WelleNex.DbModel.DAL;
    using WelleNex.Einstellungen;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using WelleNex._Resources.Languages;
    using DokumentAngebotDAL = WelleNex.DbModel.DAL.DokumentAngebot;

    [Serializable]

    public sealed class DokumentAngebot : Dokument
    {
        public DokumentAngebot()
            : this(false)
        { }

        public DokumentAngebot(bool ladeSettings)
        {
            this.typ = Strings.ANGEBOT;
            if (ladeSettings)
            {
                this.Betreff = this.CreateBetreff();
                this.Datum = System.DateTime.Today;
                bool zeigeLogo;
                // A Logo value that does not parse as a boolean leaves ZeigeLogo unchanged.
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                {
                    ZeigeLogo = zeigeLogo;
                };

                // Only the exact string "1" means gross prices; anything else, null included,
                // leaves the offer in net mode.
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;

                CurCode = Settings.Instance.Waehrung;

                // Each standard text is taken only when one exists for this type; otherwise the
                // inherited value stays.
                var sText = StandardText.GetDefaultStandardText(typeof(DokumentAngebot), StandardText.StandardTextType.PayCondition);
                if (sText != null) { this.ZahlungsBedingungen = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentAngebot), StandardText.StandardTextType.ExtraText);
                if (sText != null) { this.ExtraText = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentAngebot), StandardText.StandardTextType.ShortText);
                if (sText != null) { this.Vortext = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentAngebot), StandardText.StandardTextType.EndText);
                if (sText != null) { this.Schlusstext = sText.Value; }

                this.TemplateDatei = Settings.Instance.Standardvorlage;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor, so no subject number is created and no defaults
        /// are loaded before oBase's values are copied over.
        /// </summary>
        public DokumentAngebot(Dokument oBase)
            : this()
        {
            CopyBaseToChild.DoCopy(oBase, this);
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // A new collection filtered by this offer's ID is built on every read, so changes
                // to it do not reach the global log.
                return new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(status => status.Source_ID_DokumentAngebot == this.ID));
            }
        }

        public override object Clone()
        {
            return this.MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            if (Settings.Instance.NetworkInUse == "1")
            {
                Settings.Instance.RefreshNummern();
            }

            return new NumberString(Settings.Instance.BetreffAngebot + Settings.Instance.NummerAngebot);
        }

        public override string GetDefaultPath()
        {
            // One global setting serves all offers, so SetDefaultPath changes it for every one.
            return Settings.Instance.PdfAngebot;
        }

        public override void SetDefaultPath(string path)
        {
            Settings.Instance.PdfAngebot = path;
        }

        public override DokumentPosition NewPosition()
        {
            return new DokumentAngebotPosition(true);
        }

        public override bool Refresh()
        {
            var dokumentAngebot = DokumentAngebotDAL.GetOne(this.ID);

            if (dokumentAngebot != null)
            {
                // Only readable, writable properties of a database-supported type are copied,
                // through their setters, so change notifications fire; when no row is found
                // nothing changes and false is returned.
                var properties = dokumentAngebot.GetType().GetProperties()
                    .Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var prop in properties)
                {
                    prop.SetValue(this, prop.GetValue(dokumentAngebot));
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool RefreshAll()
        {
            return StaticTables.Angebote.Refresh(RefreshArt.Standard);
        }
    }
}
