using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WelleNex.Controls
{
    /// <summary>
    /// Eingabe der Bezeichnung eines Kassenbons. Die Kasse wartet in einem Hintergrundfaden, bis
    /// <see cref="Ergebnis"/> nicht mehr null ist (OK = true, Abbrechen = false).
    /// </summary>
    public partial class UserControlBezeichnung : UserControl, INotifyPropertyChanged
    {
        private string _bezeichnung;

        public UserControlBezeichnung()
        {
            InitializeComponent();
            DataContext = this;
        }

        public bool? Ergebnis { get; private set; }

        public string Bezeichnung
        {
            get { return _bezeichnung; }
            set
            {
                _bezeichnung = value;
                OnPropertyChanged("Bezeichnung");
            }
        }

        /// <summary>
        /// Beginnt die Eingabe mit der bisherigen Bezeichnung.
        /// </summary>
        public void BezeichnungAendernStarten(string bezeichnung)
        {
            Bezeichnung = bezeichnung ?? string.Empty;
            Ergebnis = null;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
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
