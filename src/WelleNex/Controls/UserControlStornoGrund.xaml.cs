using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Controls
{
    /// <summary>
    /// Eingabe des Stornogrunds eines Kassenbons. Die Kasse wartet in einem Hintergrundfaden, bis
    /// <see cref="Ergebnis"/> nicht mehr null ist (Stornieren = true, Abbrechen = false).
    /// </summary>
    public partial class UserControlStornoGrund : UserControl, INotifyPropertyChanged
    {
        private string _grund;

        public UserControlStornoGrund()
        {
            InitializeComponent();
            DataContext = this;
        }

        public bool? Ergebnis { get; private set; }

        public string Grund
        {
            get { return _grund; }
            set
            {
                _grund = value;
                OnPropertyChanged("Grund");
            }
        }

        /// <summary>
        /// Beginnt die Eingabe mit leerem Grund.
        /// </summary>
        public void StornoGrundStarten()
        {
            Grund = string.Empty;
            Ergebnis = null;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // ohne Grund kein Storno
            if (string.IsNullOrWhiteSpace(Grund)) return;
            Ergebnis = true;
        }

        private void AbbrechenClick(object sender, RoutedEventArgs e)
        {
            Ergebnis = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
