using System;
using System.ComponentModel;
using System.Windows;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Common
{
    /// <summary>
    /// Kopfdaten einer Rechnung (Fälligkeit, Mahnstatus, nächste Mahnung) zum Bearbeiten.
    /// Gearbeitet wird auf einer Kopie; Speichern meldet sie über SaveClicked.
    /// </summary>
    public partial class Rechnungsinformationen : INotifyPropertyChanged
    {
        public static readonly DependencyProperty RechnungProperty = DependencyProperty.Register(
            "Rechnung", typeof(DokumentRechnung), typeof(Rechnungsinformationen),
            new PropertyMetadata(null, (d, e) => ((Rechnungsinformationen)d).Refresh()));

        private DokumentRechnung _bearbeitung;

        public Rechnungsinformationen()
        {
            InitializeComponent();
            Inhalt.DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<SaveClickedArgs> SaveClicked;

        /// <summary>
        /// Die angezeigte Rechnung.
        /// </summary>
        public DokumentRechnung Rechnung
        {
            get { return (DokumentRechnung)GetValue(RechnungProperty); }
            set { SetValue(RechnungProperty, value); }
        }

        /// <summary>
        /// Die bearbeitete Kopie der Rechnung.
        /// </summary>
        public DokumentRechnung Bearbeitung
        {
            get { return _bearbeitung; }
            private set
            {
                _bearbeitung = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Bearbeitung"));
                }
            }
        }

        /// <summary>
        /// Liest die Werte der Rechnung neu ein (verwirft ungespeicherte Änderungen).
        /// </summary>
        public void Refresh()
        {
            Bearbeitung = Rechnung == null ? null : (DokumentRechnung)Rechnung.Clone();
        }

        private void ButtonSpeichern_Click(object sender, RoutedEventArgs e)
        {
            var handler = SaveClicked;
            if (handler != null)
            {
                handler(this, new SaveClickedArgs(Bearbeitung));
            }
        }
    }
}
