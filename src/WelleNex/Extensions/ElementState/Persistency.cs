/*
 * Keeps the saved state of UI elements, each identified by a UId and holding named string
 * properties, and reads and writes it as XML. A dictionary mirrors State.Elements by UId, so
 * lookups need no list scan. Update is the only method that adds elements, and it adds each new
 * element to both the list and the dictionary to keep them in step. Load must come before the
 * queries to make saved data visible. Save writes whatever the current state holds.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace WelleNex.Extensions.ElementState
{
    internal class Persistency
    {
        /// <summary>
        /// This is replaced wholesale when Load succeeds; otherwise it keeps the empty state made
        /// in the constructor.
        /// </summary>
        private State _state;
        private readonly Dictionary<string, Element> _elementLookupTable = new Dictionary<string, Element>();

        internal Persistency()
        {
            _state = new State();
        }

        internal void Load(Stream stream)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(State));
                // If deserialization fails, _state keeps its previous contents, and the lookup
                // table is built from those.
                _state = (State)serializer.Deserialize(stream);
            }
            catch
            {
                // Load not successful. Possibly the state file does not exist.
                // Ignore any error and continue with empty state.
            }

            // The table is added to, not cleared. A UId that is already present, whether from an
            // earlier Load or Update or repeated in the file, makes Add throw ArgumentException.
            InitializeLookupTables();
        }

        internal void Save(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(State));

            var namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the serializer from writing
            // its default xsi and xsd namespace declarations on the root.
            namespaces.Add(string.Empty, string.Empty);

            serializer.Serialize(stream, _state, namespaces);
        }

        internal void Update(string uid, string propertyName, string value)
        {
            // An unknown UId gets a new element with this single property. The element is
            // registered in both the list and the table so later lookups find it.
            if (!_elementLookupTable.ContainsKey(uid))
            {
                var element = new Element {UId = uid};
                var property = new Property {Name = propertyName, Value = value};
                element.Properties.Add(property);
                _state.Elements.Add(element);
                _elementLookupTable.Add(element.UId, element);
            }
            else
            {
                var element = _elementLookupTable[uid];
                // A name is added only when it is absent, so Update never creates two properties
                // with the same name on one element.
                if (!Contains(element, propertyName))
                {
                    var property = new Property {Name = propertyName, Value = value};
                    element.Properties.Add(property);
                }
                else
                {
                    var property = GetProperty(element, propertyName);
                    property.Value = value;
                }
            }
        }

        internal bool Contains(string uid, string propertyName)
        {
            // The key check runs first, so an unknown UId returns false instead of throwing.
            return _elementLookupTable.ContainsKey(uid) && Contains(_elementLookupTable[uid], propertyName);
        }

        internal string GetValue(string uid, string propertyName)
        {
            // The indexer throws KeyNotFoundException for an unknown UId, so callers check
            // Contains first.
            var element = _elementLookupTable[uid];
            return GetValue(element, propertyName);
        }

        #region private

        private void InitializeLookupTables()
        {
            foreach (var element in _state.Elements)
            {
                _elementLookupTable.Add(element.UId, element);
            }
        }

        private bool Contains(Element element, string propertyName)
        {
            foreach (var property in element.Properties)
            {
                // The first property with a matching name wins; names are compared with ordinal,
                // case-sensitive string equality.
                if (property.Name != propertyName) continue;
                return true;
            }
            return false;
        }

        private string GetValue(Element element, string propertyName)
        {
            foreach (var property in element.Properties)
            {
                if (property.Name != propertyName) continue;
                return property.Value;
            }
            // A known element without the property yields an empty string, not null.
            return string.Empty;
        }

        private Property GetProperty(Element element, string propertyName)
        {
            foreach (var property in element.Properties)
            {
                if (property.Name != propertyName) continue;
                return property;
            }
            // Update calls this only after Contains has confirmed the name, so null does not reach
            // property.Value there.
            return null;
        }

        #endregion
    }
}
