using System;
using System.Collections.ObjectModel;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.DbModel
{
    /// <summary>
    /// Wie eine Tabelle im Speicher aufgefrischt wird.
    /// </summary>
    public enum RefreshArt
    {
        /// <summary>Neu laden, wenn sich die Prüfsumme (letzte Schreibzeit im Netzwerk) geändert hat.</summary>
        Standard,
        /// <summary>Nur Datensätze mit höherer ID anhängen.</summary>
        NurNeues,
        /// <summary>Immer neu laden.</summary>
        Erzwingen
    }

    /// <summary>
    /// Zwischenspeicher einer Tabelle: Collection wird beim ersten Zugriff geladen und behält ihre Instanz,
    /// Refresh lädt nach, wenn ein anderer (oder dieser) Arbeitsplatz die Tabelle geändert hat.
    /// </summary>
    public class TableHandler<T> where T : DbModelBase
    {
        private readonly Func<long> _checksum;
        private readonly Func<ObservableCollection<T>> _getAll;
        private readonly Func<int, ObservableCollection<T>> _getHigherIdThan;
        private readonly object _sperre = new object();
        private ObservableCollection<T> _collection;
        private long _letzteChecksum;

        public TableHandler(Func<long> checksum, Func<ObservableCollection<T>> getAll, Func<int, ObservableCollection<T>> getHigherIdThan)
        {
            _checksum = checksum;
            _getAll = getAll;
            _getHigherIdThan = getHigherIdThan;
        }

        public ObservableCollection<T> Collection
        {
            get
            {
                lock (_sperre)
                {
                    if (_collection == null)
                    {
                        _collection = new ObservableCollection<T>();
                        Laden();
                    }
                    return _collection;
                }
            }
        }

        /// <returns>true, wenn sich der Inhalt geändert hat.</returns>
        public bool Refresh(RefreshArt art = RefreshArt.Standard)
        {
            lock (_sperre)
            {
                if (_collection == null)
                {
                    _collection = new ObservableCollection<T>();
                    Laden();
                    return true;
                }

                switch (art)
                {
                    case RefreshArt.NurNeues:
                        var maxId = _collection.Count == 0 ? 0 : _collection.Max(x => x.ID);
                        var neue = _getHigherIdThan(maxId);
                        foreach (var element in neue)
                        {
                            _collection.Add(element);
                        }
                        return neue.Count > 0;
                    case RefreshArt.Erzwingen:
                        Laden();
                        return true;
                    default:
                        if (_checksum() == _letzteChecksum)
                        {
                            return false;
                        }
                        Laden();
                        return true;
                }
            }
        }

        private void Laden()
        {
            _letzteChecksum = _checksum();
            var alle = _getAll();
            _collection.Clear();
            foreach (var element in alle)
            {
                _collection.Add(element);
            }
        }
    }

    /// <summary>
    /// Zwischenspeicher einer gesicherten Registrierkassen-Tabelle (Datensätze mit Hash und Datum).
    /// </summary>
    public class TableHandlerSicher<T> : TableHandler<T> where T : DbModelBasis
    {
        public TableHandlerSicher(Func<long> checksum, Func<ObservableCollection<T>> getAll, Func<int, ObservableCollection<T>> getHigherIdThan)
            : base(checksum, getAll, getHigherIdThan)
        {
        }
    }
}
