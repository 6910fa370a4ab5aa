/*
 * Holds one transfer record: a text ID_Transfer, the flag IstUebertragen, a Datum and the integer
 * links ID_DokumentRechnung, ID_DokumentGutschrift, ID_Eingangsrechnung, ID_Payment and
 * ID_KassenbuchEintrag. Each setter returns early on an equal value; otherwise it raises
 * PropertyChanged through the overridden OnPropertyChanged, which hands the caller's property name
 * on to DbModelBase. A copy constructor duplicates a record with or without its ID. Refresh
 * reloads the row by ID and copies database-typed properties by reflection, and RefreshAll reloads
 * the shared StaticTables list.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using WelleNex.DbModel;

using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class FibuUebertragung : DbModelBase
    {
        private string _iD_Transfer;
        private bool _istUebertragen;
        private DateTime _datum;
        private int _iD_DokumentRechnung;
        private int _iD_DokumentGutschrift;
        private int _iD_Eingangsrechnung;

        private int _iD_Payment;

        private int _iD_KassenbuchEintrag;

        /// <summary>
        /// Leerer Konstuktor
        /// </summary>
        public FibuUebertragung()
        {

        }

        /// <summary>
        /// Konstuktor für neuen Stamm, Testdaten,etc
        /// </summary>
        public FibuUebertragung(decimal prozent, bool standard)
        {
            // Starts a new record as not transferred and dated today with a zero time of day, so
            // 14:30 becomes 00:00. The parameterless constructor leaves Datum at
            // DateTime.MinValue.
            IstUebertragen = false;
            Datum = DateTime.Now.Date;
           
        }


        public FibuUebertragung(FibuUebertragung fibuu, bool withSameId)
            : this()
        {
            // A null source gives an object in the state of the parameterless constructor.
            if (fibuu == null)
                return;

            // Without withSameId the ID keeps its default, so only the data fields are duplicated.
            if (withSameId)
                ID = fibuu.ID;

            // Values go through the setters, so PropertyChanged fires for each one that differs
            // from the default.
            ID_Transfer = fibuu.ID_Transfer;
            IstUebertragen = fibuu.IstUebertragen;
            Datum = fibuu.Datum;
            ID_DokumentRechnung = fibuu.ID_DokumentRechnung;
            ID_DokumentGutschrift = fibuu.ID_DokumentGutschrift;
            ID_Eingangsrechnung = fibuu.ID_Eingangsrechnung;
            ID_Payment = fibuu.ID_Payment;
            ID_KassenbuchEintrag = fibuu.ID_KassenbuchEintrag;

        }

        public string ID_Transfer
        {
            get { return _iD_Transfer; }
            set
            {
                if (value == _iD_Transfer) return;
                _iD_Transfer = value;
                OnPropertyChanged();
            }
        }

        public bool IstUebertragen
        {
            get { return _istUebertragen; }
            set
            {
                if (value.Equals(_istUebertragen)) return;
                _istUebertragen = value;
                OnPropertyChanged();
            }
        }

        public DateTime Datum
        {
            get { return _datum; }
            set
            {
                if (value.Equals(_datum)) return;
                _datum = value;
                OnPropertyChanged();
            }
        }

        public int ID_DokumentRechnung
        {
            get { return _iD_DokumentRechnung; }
            set
            {
                if (value == _iD_DokumentRechnung) return;
                _iD_DokumentRechnung = value;
                OnPropertyChanged();
            }
        }

        public int ID_DokumentGutschrift
        {
            get { return _iD_DokumentGutschrift; }
            set
            {
                if (value == _iD_DokumentGutschrift) return;
                _iD_DokumentGutschrift = value;
                OnPropertyChanged();
            }
        }

        public int ID_Eingangsrechnung
        {
            get { return _iD_Eingangsrechnung; }
            set
            {
                if (value == _iD_Eingangsrechnung) return;
                _iD_Eingangsrechnung = value;
                OnPropertyChanged();
            }
        }

        public int ID_Payment
        {
            get { return _iD_Payment; }
            set
            {
                if (value == _iD_Payment) return;
                _iD_Payment = value;
                OnPropertyChanged();
            }
        }

        public int ID_KassenbuchEintrag
        {
            get { return _iD_KassenbuchEintrag; }
            set
            {
                if (value == _iD_KassenbuchEintrag) return;
                _iD_KassenbuchEintrag = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName lets the setters call OnPropertyChanged() and still pass their own
        /// name, such as "Datum", which this override forwards unchanged.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        public override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

        }

        #region IBaseValues

        public override bool Refresh()
        {
            var fibu = WelleNex.DbModel.DAL.FibuUebertragung.GetOne(ID);
            if (fibu != null)
            {
                var properties = fibu.GetType().GetProperties();
                // Only readable, writable properties of a database-supported type are copied. When
                // GetOne finds no row, false is returned and nothing changes.
                var refreshProperties = properties.Where(
                    x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));
                foreach (var p in refreshProperties)
                {
                    p.SetValue(this, p.GetValue(fibu));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Reloads the shared StaticTables list with RefreshArt.Standard rather than this
            // instance alone.
            return StaticTables.FibuUebertragung.Refresh(RefreshArt.Standard);
        }

        #endregion
    }
}
