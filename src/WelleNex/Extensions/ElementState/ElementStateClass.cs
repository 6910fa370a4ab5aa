using System.Collections.Generic;
using System.Windows;

namespace WelleNex.Extensions.ElementState
{
    /// <summary>
    /// Der gemerkte Zustand eines Elements (z. B. Spaltenbreite, Fenstergröße): die Werte seiner Eigenschaften.
    /// Angehängte Eigenschaften: UId (Schlüssel des Elements) und Mode (Memory oder Persist).
    /// </summary>
    public class ElementState
    {
        #region Angehängte Eigenschaften

        public static readonly DependencyProperty UIdProperty =
            DependencyProperty.RegisterAttached("UId", typeof(string), typeof(ElementState), new PropertyMetadata(null));

        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.RegisterAttached("Mode", typeof(ElementStateMode), typeof(ElementState), new PropertyMetadata(ElementStateMode.Memory));

        public static string GetUId(DependencyObject element)
        {
            return (string)element.GetValue(UIdProperty);
        }

        public static void SetUId(DependencyObject element, string value)
        {
            element.SetValue(UIdProperty, value);
        }

        public static ElementStateMode GetMode(DependencyObject element)
        {
            return (ElementStateMode)element.GetValue(ModeProperty);
        }

        public static void SetMode(DependencyObject element, ElementStateMode value)
        {
            element.SetValue(ModeProperty, value);
        }

        #endregion

        #region Felder

        private readonly Dictionary<DependencyProperty, object> _werte = new Dictionary<DependencyProperty, object>();

        #endregion

        internal ElementState(DependencyObject target)
        {
            Target = target;
        }

        /// <summary>Das Element, dessen Zustand gemerkt wird.</summary>
        public DependencyObject Target { get; private set; }

        /// <summary>
        /// Bindungsquelle für die Werte (der PropertyValueConverter liest und schreibt sie); der Wert selbst ist ohne Bedeutung.
        /// </summary>
        public object Zustand
        {
            get { return this; }
            set { }
        }

        internal bool HasValue(DependencyProperty property)
        {
            return _werte.ContainsKey(property);
        }

        internal object GetValue(DependencyProperty property)
        {
            object wert;
            return _werte.TryGetValue(property, out wert) ? wert : null;
        }

        /// <summary>
        /// Merkt sich einen neuen Wert; im Modus Persist auch für die gespeicherte Zustandsdatei.
        /// </summary>
        public void UpdateValue(DependencyProperty property, object value)
        {
            _werte[property] = value;
            string uid = GetUId(Target);
            if (GetMode(Target) == ElementStateMode.Persist && !string.IsNullOrEmpty(uid))
            {
                ElementStateOperations.Persistieren(uid, Target.GetType(), property, value);
            }
        }
    }
}
