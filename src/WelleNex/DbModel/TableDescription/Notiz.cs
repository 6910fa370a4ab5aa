/*
 * Defines a note (title, comment, status, date) that can be edited and validated in WPF. Property
 * setters notify only on real changes. IDataErrorInfo marks an empty title or comment as required
 * input. Copy gives a detached duplicate, and Refresh reloads this instance from the stored row
 * with the same ID.
 */
namespace WelleNex.DbModel.TableDescription
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using DAL;
    using _Resources.Languages;

    public class Notiz : DbModelBase, IDataErrorInfo
    {
        #region notwendige Eigenschaften

        private DateTime? _datum;
        private string _kommentar;
        private int _status;
        private string _titel;

        #endregion

        /// <summary>
        /// New notes are dated today; the date is nullable, so it can be cleared afterwards.
        /// </summary>
        public Notiz() { _datum = DateTime.Today; }

        public int Status
        {
            get { return _status; }
            set
            {
                if (value == _status)
                    return;
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public string Titel
        {
            get { return _titel; }
            set
            {
                if (value == _titel)
                    return;
                _titel = value;
                OnPropertyChanged("Titel");
            }
        }

        public string Kommentar
        {
            get { return _kommentar; }
            set
            {
                if (value == _kommentar)
                    return;
                _kommentar = value;
                OnPropertyChanged("Kommentar");
            }
        }

        public DateTime? Datum
        {
            get { return _datum; }
            set
            {
                // Nullable Equals also handles null, so clearing an already empty date raises no
                // notification.
                if (value.Equals(_datum))
                    return;
                _datum = value;
                OnPropertyChanged("Datum");
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Null and empty both count as missing, so the binding reports the localized
                // "required" text until a title and comment are typed in.
                if (columnName == "Kommentar" && string.IsNullOrEmpty(Kommentar))
                    return Strings.ERFORDERLICHER_WERT;
                if (columnName == "Titel" && string.IsNullOrEmpty(Titel))
                    return Strings.ERFORDERLICHER_WERT;
                return "";
            }
        }

        /// <summary>
        /// Always empty, so validation only works per field through the indexer.
        /// </summary>
        public string Error { get { return ""; } }

        /// <summary>
        /// Sets the backing fields directly, so building the copy raises no change notifications.
        /// </summary>
        public Notiz Copy() { return new Notiz { ID = ID, _datum = _datum, _kommentar = _kommentar, _status = _status, _titel = _titel }; }

        /// <summary>
        ///     Aktualisiert aus der Datenbank mit gleicher ID
        /// </summary>
        public override bool Refresh()
        {
            Notiz one = DAL.Notiz.GetOne(ID);
            if (one != null)
            {
                // Copies only readable and writable properties of supported types, the same way as
                // the List entry's Refresh.
                var properties = one.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var prop in properties)
                    prop.SetValue(this, prop.GetValue(one));


                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the whole cached note table, not just this instance.
        /// </summary>
        public override bool RefreshAll() { return StaticTables.Notizen.Refresh(RefreshArt.Standard); }
    }
}
