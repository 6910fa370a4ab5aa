// Stand-in for LicProtectorEXE313, the class of the LicProtector licence component (the out-of-process COM
// server LicProtector.exe, v3.13, and its activation web service). Only the members that
// Credentials/LicHandler.cs calls, with the same parameters.
//
// It ALWAYS REFUSES: no licence file can be validated here, so Prepare answers with an error, the module list
// is empty, there are no licences and no days left, no key is valid, and registration, activation and the
// subscription check answer with a web-service error. Nothing in it can grant a licence; it holds no key.

using System;
using System.Collections.Generic;

namespace LicProtector
{
	public class LicProtectorEXE313
	{
		// Was die Set...-Methoden übergeben bekommen; wird nur aufbewahrt.
		private readonly Dictionary<string, object[]> _einstellungen = new Dictionary<string, object[]>();

		#region Properties

		public int SecurityLevel { get; set; }

		public bool CheckSysdateChanged { get; set; }

		/// <summary>Keine Lizenzdatei geladen, daher kein Hauptmodul.</summary>
		public string MainModuleID
		{
			get { return string.Empty; }
		}

		/// <summary>Keine Lizenzdatei geladen, daher kein Projekt.</summary>
		public string Projectname
		{
			get { return string.Empty; }
		}

		#endregion Properties

		#region Settings (just stored)

		public void SetLanguage(string language)
		{
			_einstellungen["SetLanguage"] = new object[] { language };
		}

		public void SetRegisterLanguages(string languages)
		{
			_einstellungen["SetRegisterLanguages"] = new object[] { languages };
		}

		public void SetRegisterLicTransfer(bool allowTransfer, string text1, string text2)
		{
			_einstellungen["SetRegisterLicTransfer"] = new object[] { allowTransfer, text1, text2 };
		}

		public void SetRegisterSettings(string text1, bool flag2, bool flag3,
		                                string company,
		                                string product,
		                                bool flag6, bool flag7,
		                                string text8, string text9, bool flag10, string text11,
		                                bool flag12, string text13, string text14, int number15,
		                                string shopUrl,
		                                string manualUrl,
		                                string logo,
		                                int number19,
		                                int number20,
		                                string email, bool flag22)
		{
			_einstellungen["SetRegisterSettings"] = new object[]
			{
				text1, flag2, flag3, company, product, flag6, flag7, text8, text9, flag10, text11,
				flag12, text13, text14, number15, shopUrl, manualUrl, logo, number19, number20, email, flag22
			};
		}

		#endregion Settings (just stored)

		#region Licence file (always refused)

		/// <summary>Keine Lizenzdatei kann hier geprüft werden: immer ein Fehler, nie Erfolg.</summary>
		public LPStatusEXE313 Prepare(string licFile, string key)
		{
			return LPStatusEXE313.lpLicFileNotValidated;
		}

		/// <summary>Keine Module.</summary>
		public string GetModuleList(bool flag1, bool flag2)
		{
			return null;
		}

		public int GetKeyLicences(string key)
		{
			return 0;
		}

		public int TotalLicences(string module)
		{
			return 0;
		}

		public int RemainingDays(string module)
		{
			return 0;
		}

		public string GetVal(string module, string key)
		{
			return string.Empty;
		}

		/// <summary>Ohne geladene Lizenzdatei wird nichts geschrieben; GetVal bleibt leer.</summary>
		public void SetVal(string module, string key, string value)
		{
		}

		/// <summary>Bestätigt nichts: ohne Lizenzdatei gibt es nichts zu validieren.</summary>
		public void ValidatesYes(string module)
		{
		}

		public bool IsKeyValid(string key)
		{
			return false;
		}

		public string GetKeyModule(string key)
		{
			return string.Empty;
		}

		public string GetCustomer()
		{
			return string.Empty;
		}

		public string GetSerial(string module)
		{
			return string.Empty;
		}

		/// <summary>Der Lizenzbetrachter ist ein Fenster des COM-Servers; hier gibt es keinen.</summary>
		public void ShowLicViewer()
		{
		}

		#endregion Licence file (always refused)

		#region Web service (always an error)

		public LPStatusEXE313 WebRegisterExt(string product, string version, string serial, string email,
		                                     bool flag5, string name, string text7, bool flag8)
		{
			return LPStatusEXE313.lpWebserviceError;
		}

		public LPStatusEXE313 ApplyActivationKey(string activationKey)
		{
			return LPStatusEXE313.lpWebserviceError;
		}

		/// <summary>LicHandler castet das Ergebnis nach int: es ist der Zahlenwert von lpWebserviceError.</summary>
		public LPStatusEXE313 CheckModuleSubscription(string project, string module, string serial, bool flag4,
		                                              bool flag5, string text6, string key, bool flag8)
		{
			return LPStatusEXE313.lpWebserviceError;
		}

		#endregion Web service (always an error)

		#region Computer

		public string GetLPComputername()
		{
			return Environment.MachineName;
		}

		public string GetLPWindowsUser()
		{
			return Environment.UserName;
		}

		#endregion Computer
	}
}
