using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Apps.SalesStatistics16
{
    /// <summary>
    /// Basis der Auswahllisten der Umsatzstatistik (Kunden, Artikel, Lieferanten, Spediteure): die Einträge und
    /// der ausgewählte Eintrag werden von außen gebunden, die Liste darin zeigt sie an.
    /// </summary>
    public class AuswahlListe : UserControl
    {
        public static readonly DependencyProperty EintraegeProperty =
            DependencyProperty.Register("Eintraege", typeof(IEnumerable), typeof(AuswahlListe), new PropertyMetadata(null));

        public static readonly DependencyProperty AuswahlProperty =
            DependencyProperty.Register("Auswahl", typeof(object), typeof(AuswahlListe),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Die angezeigten Einträge.
        /// </summary>
        public IEnumerable Eintraege
        {
            get { return (IEnumerable)GetValue(EintraegeProperty); }
            set { SetValue(EintraegeProperty, value); }
        }

        /// <summary>
        /// Der ausgewählte Eintrag.
        /// </summary>
        public object Auswahl
        {
            get { return GetValue(AuswahlProperty); }
            set { SetValue(AuswahlProperty, value); }
        }
    }
}
