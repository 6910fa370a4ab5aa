// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces VariableCollection, the variables handed to a report. A repeated name overwrites.

using System;
using System.Collections.Generic;

namespace combit.ListLabel21
{
    public class VariableCollection
    {
        private readonly OrderedDictionary<string, object> _werte = new OrderedDictionary<string, object>(StringComparer.Ordinal);

        internal VariableCollection()
        {
        }

        public void Add(string name, object value)
        {
            Add(name, value, LlFieldType.Text);
        }

        public void Add(string name, object value, LlFieldType fieldType)
        {
            if(name == null) {
                throw new ArgumentNullException(nameof(name));
            }
            _werte[name] = value;
        }

        /// <summary>Die Variablen in der Reihenfolge, in der sie zuerst hinzugefügt wurden.</summary>
        internal IEnumerable<KeyValuePair<string, object>> Eintraege => _werte;

        internal void Leeren()
        {
            _werte.Clear();
        }
    }
}
