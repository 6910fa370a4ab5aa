/*
 * Purchase order document type built on Dokument. Its constructors apply defaults from Settings
 * and the standard texts configured for DokumentBestellung, or copy another document. Besides its
 * action log it exposes the product movements booked against this purchase order. It can reload
 * itself by ID or the whole StaticTables.Bestellungen table.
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
    using DokumentBestellungDAL = WelleNex.DbModel.DAL.DokumentBestellung;

    [Serializable]

    public sealed class DokumentBestellung : Dokument
    {
        public DokumentBestellung()
            : this(false)
        { }

        public DokumentBestellung(bool ladeSettings)
        {
            // The type label is set whether or not defaults are loaded.
            this.typ = Strings.BESTELLUNG;
            if (ladeSettings)
            {
                // CreateBetreff builds the subject from BetreffBestellung and NummerBestellung,
                // refreshing the numbers first in network mode.
                this.Betreff = this.CreateBetreff();
                this.Datum = System.DateTime.Today;
                bool zeigeLogo;
                // If Logo does not parse as a boolean, ZeigeLogo keeps its inherited value.
                if (bool.TryParse(Settings.Instance.Logo, out zeigeLogo))
                {
                    ZeigeLogo = zeigeLogo;
                };

                // Net prices unless Einzelpreise is exactly "1".
                IsBrutto = Settings.Instance.Einzelpreise == "1";
                ZeigeSumme = true;

                CurCode = Settings.Instance.Waehrung;

                // Each of the four texts is copied only when a default exists for
                // DokumentBestellung.
                var sText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.PayCondition);
                if (sText != null) { this.ZahlungsBedingungen = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.ExtraText);
                if (sText != null) { this.ExtraText = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.ShortText);
                if (sText != null) { this.Vortext = sText.Value; }

                sText = StandardText.GetDefaultStandardText(typeof(DokumentBestellung), StandardText.StandardTextType.EndText);
                if (sText != null) { this.Schlusstext = sText.Value; }
            }
        }

        /// <summary>
        /// this() means ladeSettings is false, so no subject number is created for a copied
        /// document.
        /// </summary>
        public DokumentBestellung(Dokument oBASE) : this()
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        [DisplayName("ProductMovements")]
        public ObservableCollection<ProductMovement> ProductMovements
        {
            get
            {
                // A new collection per read, holding the global product movements whose
                // ID_DokumentBestellung equals this ID; edits to it do not reach StaticTables.
                return new ObservableCollection<ProductMovement>(StaticTables.ProductMovements.Collection.Where(productmovements => productmovements.ID_DokumentBestellung == this.ID));
            }
        }

        [DisplayName("ActionLog")]
        public override ObservableCollection<ActionLog> ActionLog
        {
            get
            {
                // Filtered on Source_ID_DokumentBestellung and rebuilt on every read.
                return new ObservableCollection<ActionLog>(StaticTables.Actionlog.Collection.Where(status => status.Source_ID_DokumentBestellung == this.ID));
            }
        }

        public override string GetDefaultPath()
        {
            return Settings.Instance.PdfBestellung;
        }

        public override void SetDefaultPath(string path)
        {
            // Global setting shared by all purchase orders.
            Settings.Instance.PdfBestellung = path;
        }

        public override DokumentPosition NewPosition()
        {
            return new DokumentBestellungPosition(true);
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

            return new NumberString(Settings.Instance.BetreffBestellung + Settings.Instance.NummerBestellung);
        }
        
        public override bool Refresh()
        {
            var dokumentBestellung = DokumentBestellungDAL.GetOne(this.ID);

            if (dokumentBestellung != null)
            {
                // Copies storable, readable, writable properties through their setters, so
                // notifications fire; returns false if no row has this ID.
                var properties = dokumentBestellung.GetType().GetProperties()
                    .Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var prop in properties)
                {
                    prop.SetValue(this, prop.GetValue(dokumentBestellung));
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
            // Reloads the whole purchase order table and passes on its result.
            return StaticTables.Bestellungen.Refresh(RefreshArt.Standard);
        }
    }
}
