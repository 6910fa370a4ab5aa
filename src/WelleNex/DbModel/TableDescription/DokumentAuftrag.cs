/*
 * Order document type built on Dokument, parallel to the offer. New orders can take their subject
 * number, date, logo, price mode, currency, standard texts and template from the global Settings,
 * or copy an existing document. Its overrides point to the order PDF path, order positions and
 * order action log. Refresh and RefreshAll reload the single row or the StaticTables.Auftraege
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
    using DokumentAuftragDAL = WelleNex.DbModel.DAL.DokumentAuftrag;

    [Serializable]

    public sealed class DokumentAuftrag : Dokument
    {
        public DokumentAuftrag()
            : this(false)
        { }

        public DokumentAuftrag(bool ladeSettings)
        {
            this.typ = Strings.AUFTRAG;
            if (ladeSettings)
            {
                this.Betreff = CreateBetreff();
                this.Datum = System.DateTime.Today;
                bool zeigeLogo;
                // An unparsable Logo setting keeps the inherited ZeigeLogo.
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                {
                    ZeigeLogo = zeigeLogo;
                };

                // Gross mode only for the exact value "1".
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;


                CurCode = Settings.Instance.Waehrung;

                // Standard texts not configured for DokumentAuftrag leave the inherited fields as
                // they are.
                var sText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.PayCondition);
                if (sText != null) { this.ZahlungsBedingungen = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.ExtraText);
                if (sText != null) { this.ExtraText = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.ShortText);
                if (sText != null) { this.Vortext = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentAuftrag), StandardText.StandardTextType.EndText);
                if (sText != null) { this.Schlusstext = sText.Value; }

                this.TemplateDatei = Settings.Instance.Standardvorlage;
            }
        }

        /// <summary>
        /// Uses this() rather than this(true), so converting a document does not create a new
        /// subject number.
        /// </summary>
        public DokumentAuftrag(Dokument oBASE)
            : this()
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // Rebuilt on each read from the global log, filtered by Source_ID_DokumentAuftrag.
                return new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(status => status.Source_ID_DokumentAuftrag == this.ID));
            }
        }

        public override string GetDefaultPath()
        {
            return Settings.Instance.PdfAuftrag; 
        }

        public override void SetDefaultPath(string path)
        {
            // Writes a global setting, so the new path applies to every order.
            Settings.Instance.PdfAuftrag = path;
        }

        public override DokumentPosition NewPosition()
        {
            return new DokumentAuftragPosition(true);
        }

        public override object Clone()
        {
            // Shallow copy; referenced objects are shared.
            return MemberwiseClone();
        }

        public override NumberString CreateBetreff()
        {
            // With NetworkInUse set to "1" the number settings are reloaded before BetreffAuftrag
            // and NummerAuftrag are joined into the subject.
            if (Settings.Instance.NetworkInUse == "1")
            {
                Settings.Instance.RefreshNummern();
            }

            return new NumberString(Settings.Instance.BetreffAuftrag + Settings.Instance.NummerAuftrag);
        }

        public override bool Refresh()
        {
            var dokumentAuftrag = DokumentAuftragDAL.GetOne(this.ID);

            if (dokumentAuftrag != null)
            {
                // Properties are taken from the loaded object's type and filtered to readable,
                // writable, storable ones; assigning them through the setters raises change
                // notifications.
                var properties = dokumentAuftrag.GetType().GetProperties()
                    .Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var prop in properties)
                {
                    prop.SetValue(this, prop.GetValue(dokumentAuftrag));
                }
                return true;
            }
            else
            {
                // No row for this ID: the instance keeps its values.
                return false;
            }
        }

        public override bool RefreshAll()
        {
            return StaticTables.Auftraege.Refresh(RefreshArt.Standard);
        }
    }
}
