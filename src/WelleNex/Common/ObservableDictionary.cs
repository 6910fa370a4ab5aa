/*
 * Wraps a Dictionary so that WPF bindings learn of changes. Reads go straight to the inner
 * dictionary; each write through Add, Remove, Clear or the indexer that changes content ends in
 * Melden, which raises a collection reset and property notifications for the indexer, Keys and
 * Values. The Count notification is only raised when the number of entries can have changed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace WelleNex.Common
{
    /// <summary>
    /// Ein Dictionary, das Änderungen meldet (für Bindungen an die Oberfläche).
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// The only store of entries; changes that bypass this class's members would not be
        /// reported.
        /// </summary>
        private readonly Dictionary<TKey, TValue> _eintraege;

        public ObservableDictionary()
        {
            _eintraege = new Dictionary<TKey, TValue>();
        }

        public ObservableDictionary(IDictionary<TKey, TValue> eintraege)
        {
            // Copies the given entries, so later changes to the source are not seen here; a null
            // argument throws from the Dictionary constructor.
            _eintraege = new Dictionary<TKey, TValue>(eintraege);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #region IDictionary

        public TValue this[TKey key]
        {
            // A missing key throws KeyNotFoundException, as with Dictionary.
            get { return _eintraege[key]; }
            set
            {
                // An existing key is replaced without changing the count, so Melden(false) skips
                // the Count notification; a new key goes through Add, which reports it.
                if (_eintraege.ContainsKey(key))
                {
                    _eintraege[key] = value;
                    Melden(false);
                }
                else
                {
                    Add(key, value);
                }
            }
        }

        public ICollection<TKey> Keys
        {
            // Returns the inner dictionary's live key collection, so it follows later changes but
            // cannot be used to modify entries; Values behaves the same way.
            get { return _eintraege.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return _eintraege.Values; }
        }

        public int Count
        {
            get { return _eintraege.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws here, before any notification is raised.
            _eintraege.Add(key, value);
            Melden(true);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            // A missing key returns false and raises nothing.
            if (!_eintraege.Remove(key)) return false;
            Melden(true);
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes only when key and value both match, comparing the value with its default
            // equality comparer: the pair (1, "a") does not remove an entry (1, "b").
            return Contains(item) && Remove(item.Key);
        }

        public void Clear()
        {
            // Clearing an empty dictionary returns early and raises no events.
            if (_eintraege.Count == 0) return;
            _eintraege.Clear();
            Melden(true);
        }

        public bool ContainsKey(TKey key)
        {
            return _eintraege.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_eintraege).Contains(item);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _eintraege.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_eintraege).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _eintraege.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        private void Melden(bool anzahlGeaendert)
        {
            // Die Reihenfolge eines Dictionary ist nicht fest: keine Positionen melden, gebundene Listen laden neu.
            var collectionChanged = CollectionChanged;
            if (collectionChanged != null)
            {
                collectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            // Each handler is copied to a local before the null check, so an unsubscribe between
            // check and call cannot leave a null delegate.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                if (anzahlGeaendert) propertyChanged(this, new PropertyChangedEventArgs("Count"));
                // "Item[]" is the name WPF bindings use for the indexer, so bindings with a path
                // such as [key] refresh.
                propertyChanged(this, new PropertyChangedEventArgs("Item[]"));
                propertyChanged(this, new PropertyChangedEventArgs("Keys"));
                propertyChanged(this, new PropertyChangedEventArgs("Values"));
            }
        }
    }
}
