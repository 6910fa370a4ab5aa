using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Basis aller Tabellenbeschreibungen: ID, Löschkennzeichen und Änderungsmeldung.
    /// Achtung: Das DAL macht aus jeder öffentlichen, schreibbaren Eigenschaft eines Datenbanktyps eine Spalte,
    /// darum hat diese Klasse außer ID und _DELETE keine weitere.
    /// </summary>
    [Serializable]
    public abstract class DbModelBase : INotifyPropertyChanged
    {
        private int _id;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public int ID
        {
            get { return _id; }
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Kennzeichen: Der Datensatz wird beim nächsten UpdateInsertDelete gelöscht.
        /// </summary>
        public bool _DELETE { get; set; }

        /// <summary>
        /// Setzt die ID nach dem Speichern, ohne eine Änderung zu melden.
        /// </summary>
        public void SetIdWithoutPropertyChanging(int id)
        {
            _id = id;
        }

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lädt den Datensatz neu aus der Datenbank. Tabellen ohne eigene Umsetzung melden false.
        /// </summary>
        public virtual bool Refresh()
        {
            return false;
        }

        /// <summary>
        /// Lädt die ganze Tabelle des Datensatzes neu. Tabellen ohne eigene Umsetzung melden false.
        /// </summary>
        public virtual bool RefreshAll()
        {
            return false;
        }
    }
}
