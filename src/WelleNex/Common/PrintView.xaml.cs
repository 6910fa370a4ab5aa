using System.ComponentModel;
using System.Windows;

namespace WelleNex.Common
{
    /// <summary>
    /// Fenster mit der Vorschau eines Listendrucks oder eines Registrierkassen-Drucks.
    /// </summary>
    public partial class PrintView : Window
    {
        public PrintView()
        {
            InitializeComponent();

            LiLaInView = new ListLabelInstanceView(true, true, true, true, true, true, true);
            Inhalt.Content = LiLaInView;

            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
            {
                Owner = Application.Current.MainWindow;
            }
        }

        /// <summary>
        /// Die Vorschau; ihr <see cref="ListLabelInstanceView.PreviewControl" /> wird von <see cref="ListLabelInstance" /> befüllt.
        /// </summary>
        public ListLabelInstanceView LiLaInView { get; private set; }

        private void PrintView_Closing(object sender, CancelEventArgs e)
        {
            ListLabelInstance.Instance.SpeicherZoomSettings();
        }
    }
}
