/*
 * Builds one shared bottom bar whose static constructor runs the private constructor once and
 * stores the result in Instance. Construction loads the XAML layout, then sets the email,
 * remote-maintenance and homepage buttons. It collapses them when CommonCode.IsKbo3 holds, and
 * picks the email text, homepage text and flag image from the country setting ID. The email click
 * handler later reads the text set here, so it follows the same country choice.
 */
using WelleNex.Common;
using WelleNex.ExceptionHandler;
using WelleNex.FileUtility;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WelleNex.Common
{
    public partial class BottomView : UserControl
	{
		/// <summary>
		/// Runs once, before the first access to Instance, so every caller gets the same control.
		/// </summary>
		static BottomView()
		{
			Instance = new BottomView();
		}

		private BottomView()
		{
			// Must come first, because the named elements used below exist only after the XAML has
			// been loaded.
			this.InitializeComponent();

			ManageButtonsUrlButtonEmail();
		}

		#region Singleton
		public static BottomView Instance
		{
			get;
			private set;
		}
		#endregion

		#region ButtonsUrlButtonEmail

		private void ManageButtonsUrlButtonEmail()
		{
			// This only hides the buttons; the country branches below still set their texts.
			if (CommonCode.IsKbo3)
			{
				this.ButtonEmail.Visibility = Visibility.Collapsed;
				this.ButtonFernwartung.Visibility = Visibility.Collapsed;
				this.ButtonHomepage.Visibility = Visibility.Collapsed;
			}

			// An ID matching none of the four settings leaves the texts and image as the XAML
			// defines them.
			if (CommonCode.ApplicationCountrySetting.ID == (int)CountrySettings.DE)
			{
				ButtonEmailText.Text = PublicConst.StandardEmailDe;
				ButtonHomepageText.Text = PublicConst.StandardHomepageDe;
				ButtonHomepageImage.Source = new BitmapImage(new Uri("/WelleNex;component/_Resources/16/flagDe.png", UriKind.RelativeOrAbsolute));
			}
			else if (CommonCode.ApplicationCountrySetting.ID == (int)CountrySettings.AT)
			{
				ButtonEmailText.Text = PublicConst.StandardEmailAt;
				ButtonHomepageText.Text = PublicConst.StandardHomepageAt;
				ButtonHomepageImage.Source = new BitmapImage(new Uri("/WelleNex;component/_Resources/16/flagAt.png", UriKind.RelativeOrAbsolute));
			}
			else if (CommonCode.ApplicationCountrySetting.ID == (int)CountrySettings.CH)
			{
				ButtonEmailText.Text = PublicConst.StandardEmailCh;
				ButtonHomepageText.Text = PublicConst.StandardHomepageCh;
				ButtonHomepageImage.Source = new BitmapImage(new Uri("/WelleNex;component/_Resources/16/flagCh.png", UriKind.RelativeOrAbsolute));
			}
			else if (CommonCode.ApplicationCountrySetting.ID == (int)CountrySettings.Neutral)
			{
				ButtonEmailText.Text = PublicConst.StandardEmailCom;
				ButtonHomepageText.Text = PublicConst.StandardHomepageCom;
				ButtonHomepageImage.Source = new BitmapImage(new Uri("/WelleNex;component/_Resources/16/earth2.png", UriKind.RelativeOrAbsolute));
			}
		}

		private void ButtonFernwartung_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// When the file is missing, the user sees its path in a message and the support
				// page is opened instead.
				if (File.Exists(Paths.FernwartungsDatei.AbsoluterPfad))
				{
					ProcessStartInfo startInfo = new ProcessStartInfo()
					{
						FileName = Paths.FernwartungsDatei.AbsoluterPfad,
						UseShellExecute = false
					};
					Process.Start(startInfo);
				}
				else
				{
					MessageBox.Show(_Resources.Languages.Strings.DIE_DATEI + Paths.FernwartungsDatei.AbsoluterPfad + _Resources.Languages.Strings.WURDE_NICHT_GEFUNDEN);
					CommonCode.OpenLink("http://www.vendor-support.example/kontakt/fernwartung/index.html");
				}
			}
			catch (Exception ex)
			{
				// Failures from Process.Start are reported here rather than leaving the click
				// event.
				Handler.HandleException("WelleNex.Common.BottomView.ButtonFernwartung_Click", ex);
			}
		}

		private void ButtonEmail_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// For a DE setting this gives "mailto:" followed by StandardEmailDe.
				String link = "mailto:" + ButtonEmailText.Text;
				CommonCode.OpenLink(link);
			}
			catch (Exception ex)
			{
				Handler.HandleException("WelleNex.Customer.DataView.ButtonEmail_Click", ex);
			}
		}

		private void ButtonHomepage_Click(object sender, RoutedEventArgs e)
		{
			CommonCode.OpenLink(PublicConst.StandardHomepage);
		}
        #endregion
    }
}
