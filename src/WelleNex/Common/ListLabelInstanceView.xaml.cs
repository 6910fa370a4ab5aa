/*
 * Hosts a List & Label Windows Forms preview control inside a WPF view and wires a toolbar to it.
 * The constructor creates the preview, applies its standard setup, takes the thumbnail state from
 * the shared settings and hands the control to the host before choosing which buttons are shown.
 * The print, PDF, e-mail and designer buttons pass an export kind and this view's preview control
 * to the shared ListLabelInstance, and refresh passes the control the same way. The thumbnail
 * toggle writes its state back to the settings, and the close button closes whatever window
 * contains the view.
 */
using System.Windows;
using System.Windows.Controls;
using combit.ListLabel21;
using WelleNex.Einstellungen;

namespace WelleNex.Common
{
    /// <summary>
    /// Zeigt die Vorschau eines List&amp;Label-Berichts (Windows-Forms-Control im WindowsFormsHost) mit einer
    /// Leiste für Druck, PDF, Schließen, E-Mail, Designer, Aktualisieren und Seitenübersicht.
    /// </summary>
    public partial class ListLabelInstanceView : UserControl
    {
        #region Konstruktoren

        /// <param name="drucken">Button Drucken anzeigen</param>
        /// <param name="pdf">Button PDF anzeigen</param>
        /// <param name="schliessen">Button Schließen anzeigen (schließt das Fenster der Vorschau; nicht für eingebettete Vorschauen)</param>
        /// <param name="email">Button E-Mail anzeigen</param>
        /// <param name="designer">Button Designer anzeigen</param>
        /// <param name="aktualisieren">Button Aktualisieren anzeigen</param>
        /// <param name="vorschaubilder">Button Seitenübersicht anzeigen</param>
        public ListLabelInstanceView(bool drucken, bool pdf, bool schliessen, bool email, bool designer, bool aktualisieren, bool vorschaubilder)
        {
            InitializeComponent();

            // The preview is created in code and only then attached as the child of the
            // WindowsFormsHost; every button handler passes this instance on, so it must exist
            // before any click can arrive.
            PreviewControl = new ListLabelPreviewControl();
            PreviewControl.SetzeStandardAllgemein();
            PreviewControl.SetzeStandardFarben();
            // The stored setting is negative (NoThumbnails), so it is inverted: a false or default
            // setting shows thumbnails.
            PreviewControl.ShowThumbnails = !Settings.Instance.NoThumbnails;
            VorschauHost.Child = PreviewControl;

            ButtonDrucken.Visibility = Sichtbar(drucken);
            ButtonPdf.Visibility = Sichtbar(pdf);
            ButtonDesigner.Visibility = Sichtbar(designer);
            ButtonEmail.Visibility = Sichtbar(email);
            ButtonAktualisieren.Visibility = Sichtbar(aktualisieren);
            ButtonVorschaubilder.Visibility = Sichtbar(vorschaubilder);
            // The toggle starts in the state the preview actually has, so the first click flips
            // the state the user sees.
            ButtonVorschaubilder.IsChecked = PreviewControl.ShowThumbnails;
            ButtonSchliessen.Visibility = Sichtbar(schliessen);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Das Vorschau-Control, in dem <see cref="ListLabelInstance" /> den Bericht anzeigt.
        /// </summary>
        public ListLabelPreviewControl PreviewControl { get; private set; }

        #endregion

        #region Ereignisse

        private void ButtonDrucken_Click(object sender, RoutedEventArgs e)
        {
            // The export handlers differ only in the ExportArt they pass; each hands over this
            // view's own preview control.
            ListLabelInstance.Instance.Export(ExportArt.Drucken, PreviewControl);
        }

        private void ButtonPdf_Click(object sender, RoutedEventArgs e)
        {
            ListLabelInstance.Instance.Export(ExportArt.Pdf, PreviewControl);
        }

        private void ButtonEmail_Click(object sender, RoutedEventArgs e)
        {
            ListLabelInstance.Instance.Export(ExportArt.Email, PreviewControl);
        }

        private void ButtonDesigner_Click(object sender, RoutedEventArgs e)
        {
            ListLabelInstance.Instance.Export(ExportArt.LlDesigner, PreviewControl);
        }

        private void ButtonAktualisieren_Click(object sender, RoutedEventArgs e)
        {
            ListLabelInstance.Instance.Aktualisiere(PreviewControl);
        }

        private void ButtonVorschaubilder_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats an undetermined state as
            // hidden thumbnails.
            PreviewControl.ShowThumbnails = ButtonVorschaubilder.IsChecked == true;
            // Written back inverted, so a view built later reads the user's last choice in its
            // constructor.
            Settings.Instance.NoThumbnails = !PreviewControl.ShowThumbnails;
        }

        private void ButtonSchliessen_Click(object sender, RoutedEventArgs e)
        {
            // GetWindow returns null when the view is not inside a window, for example before it
            // is attached; the click then does nothing.
            var fenster = Window.GetWindow(this);
            if (fenster != null)
            {
                fenster.Close();
            }
        }

        #endregion

        /// <summary>
        /// Collapsed rather than Hidden, so a hidden button takes no room and the remaining buttons
        /// close up.
        /// </summary>
        private static Visibility Sichtbar(bool anzeigen)
        {
            return anzeigen ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
