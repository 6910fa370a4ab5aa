/*
 * Shows an exception text in a dialog whose name and email fields start with the company name and
 * email from Settings. At construction it checks for updates, but only when CommonCode.IsKbo3 is
 * false. If updates exist, the send button is labelled as quit and yields false instead of true.
 * The update button tries to start the updater file and then shuts the application down.
 */
using System;
using System.Diagnostics;
using WelleNex.Einstellungen;
using WelleNex.Extensions;
using WelleNex.FileUtility;
using WelleNex._Resources.Languages;

namespace WelleNex.ExceptionHandler
{
	/// <summary>
	/// Interaction logic for MainView.xaml
	/// </summary>
	public partial class MainView
	{
		public MainView(string exceptionText)
		{
            InitializeComponent();
			ExceptionMessage = exceptionText;
			TextBoxException.Text = ExceptionMessage;
			TextBoxName.Text = Settings.Instance.Firma;
			TextBoxEmail.Text = Settings.Instance.FirmenEmail;
			
			// The && short-circuits, so CheckAusfuehren is not called at all when IsKbo3 is true,
			// and VorhandeneUpdates is then false.
			VorhandeneUpdates = !CommonCode.IsKbo3 && CheckAufUpdate.CheckAusfuehren();
			SendButtonText = VorhandeneUpdates ? Strings.BEENDEN : Strings.FEHLERBERICHT_BR_SENDEN;
		}

		public string ExceptionMessage { get; set; }

		public string SendButtonText { get; set; }

		public bool VorhandeneUpdates { get; set; }

		public string Beschreibung
		{
			get { return TextBoxBeschreibung.Text; }
			set { TextBoxBeschreibung.Text = value; }
		}
		public string SenderName
		{
			get { return TextBoxName.Text; }
			set { TextBoxName.Text = value; }
		}
		/// <summary>
		/// Only the two button handlers set this, so it stays null when the window is closed any
		/// other way.
		/// </summary>
		public bool? DialogResult { get; set; }
		public string SenderAddress
		{
			get { return TextBoxEmail.Text; }
			set { TextBoxEmail.Text = value; }
		}

		private void ButtonSend_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// With updates present the send button gives false, the same result the update button
			// gives.
			DialogResult = VorhandeneUpdates ? false : true;
			Close();
		}

		private void ButtonUpdate_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DialogResult = false;
			if (!CommonCode.IsKbo3)
			{
				try
				{
					var startInfo = new ProcessStartInfo
					{
						FileName = Paths.WelleNexUpdateDatei.AbsoluterPfad
					};
					Process.Start(startInfo);
				}
				catch (Exception exception)
				{
					// A failed start is only logged; the shutdown below still runs.
					Logger.Error(exception.StackTrace, "", "ButtonUpdate_Click");
				}
			}
			// Reached in every case, including when IsKbo3 skipped the updater launch.
			App.Shutdown(false);
		}
	}
}
