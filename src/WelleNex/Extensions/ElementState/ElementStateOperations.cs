/*
 * Keeps one ElementState per DependencyObject in a weak table, so a state lives only as long as
 * its element. A value is looked up in memory first; for an element in Persist mode with a UId, a
 * missing value is read lazily from the Persistency store, converted from its string form and
 * cached through ElementState.UpdateValue. Writing a value in Persist mode goes from
 * ElementState.UpdateValue back to Persistieren, which stores the value's string form. Load
 * replaces the store and Save writes it out, and every access to the store and the table goes
 * through the lock Sperre. Once a value is cached in memory it is not read from the store again,
 * so a Load only affects values not yet read.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

namespace WelleNex.Extensions.ElementState
{
    /// <summary>
    /// Verwaltet die gemerkten Zustände aller Elemente (für die Markup-Erweiterung PropertyState).
    /// </summary>
    public static class ElementStateOperations
    {
        /// <summary>
        /// One lock, shared by the lazy creation of the table and by every access to the
        /// persistency store.
        /// </summary>
        private static readonly object Sperre = new object();
        // Erst beim ersten Element angelegt: Laden und Speichern der Zustandsdatei brauchen keine WPF-Typen.
        private static ConditionalWeakTable<DependencyObject, ElementState> _zustaende;
        /// <summary>
        /// Load replaces this object as a whole, so updates made before a Load and not saved are
        /// lost.
        /// </summary>
        private static Persistency _persistency = new Persistency();

        #region Werte

        public static bool HasPropertyValue(DependencyObject element, DependencyProperty property)
        {
            ElementState zustand = Zustand(element);
            // Memory wins: once cached, a value is never read from the store again.
            if (zustand.HasValue(property)) return true;

            // Noch nicht im Speicher: vielleicht in der gespeicherten Zustandsdatei.
            string uid = ElementState.GetUId(element);
            if (ElementState.GetMode(element) != ElementStateMode.Persist || string.IsNullOrEmpty(uid)) return false;
            lock (Sperre)
            {
                if (!_persistency.Contains(uid, property.Name)) return false;
                string text = _persistency.GetValue(uid, property.Name);
                // Caching through UpdateValue also calls Persistieren, which writes the converted
                // value back to the store; it takes Sperre again on the same thread, which C#
                // locks allow.
                zustand.UpdateValue(property, PropertyValueConverter.ConvertFromString(element.GetType(), property, text));
            }
            return true;
        }

        public static object GetPropertyValue(DependencyObject element, DependencyProperty property)
        {
            // Returns null both when no value exists and when the remembered value is null; only
            // HasPropertyValue tells the two apart.
            return HasPropertyValue(element, property) ? Zustand(element).GetValue(property) : null;
        }

        public static object AddPropertyValue(DependencyObject element, DependencyProperty property, object value)
        {
            // Stores the value (and in Persist mode its string form) and hands the same value back
            // to the caller.
            Zustand(element).UpdateValue(property, value);
            return value;
        }

        /// <summary>
        /// Bindung der Eigenschaft an ihren gemerkten Wert: Lesen über GetPropertyValue, Ändern über ElementState.UpdateValue.
        /// </summary>
        public static BindingBase CreateBinding(DependencyObject element, DependencyProperty property)
        {
            ElementState zustand = Zustand(element);
            // UpdateSourceTrigger.PropertyChanged sends each change of the target property to the
            // converter at once, not only when focus is lost.
            return new Binding("Zustand")
            {
                Source = zustand,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new PropertyValueConverter { State = zustand, Target = element, Property = property }
            };
        }

        #endregion

        #region Laden und Speichern

        /// <summary>Lädt die gespeicherten Zustände (Modus Persist).</summary>
        public static void Load(Stream stream)
        {
            lock (Sperre)
            {
                // A fresh store before reading, so entries from an earlier Load do not mix with
                // those of the new stream.
                _persistency = new Persistency();
                _persistency.Load(stream);
            }
        }

        /// <summary>Speichert die Zustände der Elemente im Modus Persist.</summary>
        public static void Save(Stream stream)
        {
            lock (Sperre)
            {
                _persistency.Save(stream);
            }
        }

        internal static void Persistieren(string uid, System.Type typ, DependencyProperty property, object value)
        {
            lock (Sperre)
            {
                // The key is the UId plus the property name; the element type only guides the
                // conversion, so two elements with the same UId and property name share one stored
                // value.
                _persistency.Update(uid, property.Name, PropertyValueConverter.ConvertToString(typ, property, value));
            }
        }

        #endregion

        private static ElementState Zustand(DependencyObject element)
        {
            lock (Sperre)
            {
                // Created lazily inside the lock, so two threads never create two tables.
                if (_zustaende == null) _zustaende = new ConditionalWeakTable<DependencyObject, ElementState>();
                // The first request for an element creates its ElementState; the table holds the
                // element weakly, so the state goes away with it.
                return _zustaende.GetValue(element, e => new ElementState(e));
            }
        }
    }
}
