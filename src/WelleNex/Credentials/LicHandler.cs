/*
 * Wraps a licensing component to check and change this program's licence file. The constructor
 * runs a fixed sequence: register the protector executable, configure a new component instance,
 * make sure the licence file exists, open it with the key, then require the given code in its
 * module list. The public methods all go through the shared _lic instance and assume that sequence
 * finished without throwing. Failures found during setup are raised as LicException, carrying
 * localized messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using WelleNex.FileUtility;
using LicProtector;

namespace WelleNex.Credentials
{
	/// <summary>
	/// Thrown for licence setup failures that callers can show directly, since each message is
	/// built from localized resource strings.
	/// </summary>
	public class LicException : Exception
	{
		public LicException(string errorMessage) : base(errorMessage)
		{
		}
	}

	/// <summary>
	/// Built once per licence code. After construction every other member reads or writes the same
	/// prepared licence file through _lic.
	/// </summary>
	public class LicHandler
	{
		/// <summary>
		/// Keys and values written into or read from a module's entries with SetVal and GetVal; the
		/// Inhalt constants are the values stored under the matching Schluessel keys.
		/// </summary>
		private const string SchluesselVersion = "WST";
		private const string InhaltVersion = "2";

		private const string SchluesselModul = "MON";

		private const string SchluesselTestmodus = "DMO";

		private const string SchluesselTestbar = "EXO";
		private const string InhaltTestbar = "1899-12-30";

		/// <summary>
		/// Exclusive bounds on remaining days, so the test checks pass only for 1 to 30 days.
		/// </summary>
		private const int MinTage = 0;
		private const int MaxTage = 31;

		/// <summary>
		/// Both files live under the install root and can be created on demand when missing.
		/// </summary>
		private static readonly Objekt ProtectorDatei = new Objekt(Paths.LicProtectorDatei.Name, Paths.InstallRoot, Objekttyp.Datei, false);
		private static readonly Objekt LicDatei = new Objekt(Paths.MirageLicDatei.Name, Paths.InstallRoot, Objekttyp.Datei, false);

		#region Fields

		/// <summary>
		/// Null until InitLic runs; each instance method dereferences it.
		/// </summary>
		private LicProtectorEXE313 _lic;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// The order matters: InitLic must come before PrepareLic and GetModuleList because both
		/// call _lic, and PrepareLic reads the file that CheckLicFileExists ensures is there.
		/// </summary>
		public LicHandler(string licCode)
		{
			StartMirage();
			InitLic();
			CheckLicFileExists();
			PrepareLic();
			GetModuleList(licCode);
		}

		#endregion Constructors

		#region Validation / Methods


		/// <summary>
		/// Gibt die Modulliste aus und prüft diese nach dem lizenzierten Modul
		/// </summary>
		private void GetModuleList(string licCode)
		{
			// Throws if the list is null or lacks licCode, so an instance never exists for a code
			// the file does not contain.
			if (_lic.GetModuleList(false, false) == null || !_lic.GetModuleList(false, false).Contains(licCode))
				throw new LicException(_Resources.Languages.Strings.FALSCHE_MODULLISTE_IN_DER_LIZENZDATEI);
		}

		private void InitLic()
		{
			_lic = new LicProtectorEXE313
			{
				SecurityLevel = 0,
				CheckSysdateChanged = false
			};

			// Registration settings only configure the component's own registration UI; no licence
			// file is touched yet.
			_lic.SetLanguage("1");
			_lic.SetRegisterLanguages("");
			_lic.SetRegisterLicTransfer(false, "", "");
			_lic.SetRegisterSettings("", true, true,
			                         "WelleNex GmbH",
			                         "WelleNex 2016",
			                         true, false,
			                         "", "", false, "",
			                         false, "", "", 0,
			                         "https://shop.vendor.example/",
			                         "http://www.vendor.example/handbuch-wellenex-2016/aktivieren/index.html",
			                         "logo.png",
			                         1,
			                         0,
			                         "office@vendor.example", false);
		}

		/// <summary>
		/// Never throws. The catch below also swallows the LicException for a missing file, so
		/// construction goes on and any failure only shows up later.
		/// </summary>
		private static void StartMirage()
		{
			//Prüft ob die Datei wirklich vorhanden ist
			try
			{
				if (!ProtectorDatei.Existiert())
				{
					ProtectorDatei.SetzeHerkunftVorgehen(Herkunft.Ladbar, Vorgehen.Bedarf);
					ProtectorDatei.Erstellen();
					if (!ProtectorDatei.Existiert()) throw new LicException(ProtectorDatei.Name + _Resources.Languages.Strings.X_NICHT_GEFUNDEN);
				}
				//Registriert die LicProtector.exe
				var info = new ProcessStartInfo
							   {
								   FileName = ProtectorDatei.AbsoluterPfadIntern,
								   CreateNoWindow = false,
								   UseShellExecute = false,
								   Arguments = " /regserver"
							   };

				using (Process p = Process.Start(info))
				{
					// Blocks until the executable has finished registering itself, before the
					// component is used.
					if (p != null) p.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				Logger.Error("LicProtector.exe Registrierung fehlgeschlagen. Fehler: " + ex);
			}
		}

		private static void CheckLicFileExists()
		{
			//Prüft ob die Datei wirklich vorhanden ist
			if (!LicDatei.Existiert())
			{
				LicDatei.SetzeHerkunftVorgehen(Herkunft.Ladbar, Vorgehen.Bedarf);
				LicDatei.Erstellen();
				if (!LicDatei.Existiert()) throw new LicException(_Resources.Languages.Strings.DIE_DATEI + LicDatei.Name + _Resources.Languages.Strings.IST_NICHT_VORHANDEN);
			}
		}

		private static IntPtr GetKey()
		{
			var ss = new SecureString();
			foreach (char c in "LICENSE_KEY_PLACEHOLDER")
				ss.AppendChar(c);

			ss.MakeReadOnly();
			return Marshal.SecureStringToBSTR(ss);
		}

		private void PrepareLic()
		{
			// A read-only licence file is rejected before Prepare is even called.
			if ((File.GetAttributes(LicDatei.AbsoluterPfadIntern) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
			{
				// Only lpInvalidInstCode is turned into an exception; any other status returned by
				// Prepare lets construction continue.
				var result = _lic.Prepare(LicDatei.AbsoluterPfadIntern, Marshal.PtrToStringBSTR(GetKey()));

				if (result == LPStatusEXE313.lpInvalidInstCode) throw new LicException(_Resources.Languages.Strings.DIE_DATEI + LicDatei.Name + _Resources.Languages.Strings.IST_VON_ANDEREM_COMPUTER);
			}
			else
				throw new LicException(
					_Resources.Languages.Strings.DIE_DATEI + LicDatei.Name + _Resources.Languages.Strings.IST_SCHREIBGESCHUETZT_BITTE_ENTFERNEN_USW);
		}

		public bool GetCodeActive(string licCode)
		{
			return _lic.GetKeyLicences(licCode) > 0;
		}

		public int GetDaysLeft(string licCode)
		{
			return _lic.RemainingDays(licCode);
		}

		/// <summary>
		/// True only when the DMO entry contains "true" as a substring and 1 to 30 days remain; for
		/// example "true" with 31 days left gives false.
		/// </summary>
		public bool GetTestModus(string licCode)
		{
			int daysLeft = GetDaysLeft(licCode);
			string inhaltDmo = _lic.GetVal(licCode, SchluesselTestmodus);
			bool boolInhaltDmo = inhaltDmo != null && inhaltDmo.Contains("true");

			return boolInhaltDmo && daysLeft > MinTage && daysLeft < MaxTage;
		}

		/// <summary>
		/// Same day window as GetTestModus, but the EXO entry must contain the InhaltTestbar date
		/// string.
		/// </summary>
		public bool GetTestbar(string licCode)
		{
			int daysLeft = GetDaysLeft(licCode);

			string inhaltExo = _lic.GetVal(licCode, SchluesselTestbar);
			bool boolInhaltExo = inhaltExo != null && inhaltExo.Contains(InhaltTestbar);

			return boolInhaltExo && daysLeft > MinTage && daysLeft < MaxTage;
		}

		/// <summary>
		/// Maps the licence count to the enum by adding one: 0 licences gives value 1 and 2
		/// licences gives value 3.
		/// </summary>
		public CredentialType GetCredentialType(string licCode)
		{
			int lizenzanzahl = _lic.TotalLicences(licCode) + 1;

			return (CredentialType)lizenzanzahl;
		}


		//Validiert den LicensCode.
		public void Validate(string licCode)
		{
			_lic.ValidatesYes(licCode);
		}

		/// <summary>
		/// Writes the EXO marker before validating and sets DMO to "true" afterwards, which
		/// together are what GetTestbar and GetTestModus look for.
		/// </summary>
		public void TestModule(string licCode)
		{
			_lic.SetVal(licCode, SchluesselTestbar, InhaltTestbar);
			_lic.ValidatesYes(licCode);
			_lic.SetVal(licCode, SchluesselTestmodus, "true");
		}

		public bool CheckKeyValid(string licCode)
		{
			return _lic.IsKeyValid(licCode);
		}

		/// <summary>
		/// Returns false only when the key's module is one of the three listed codes; mainLicCode
		/// is not read.
		/// </summary>
		public bool IstZusatzmodul(string moduleLicCode, string mainLicCode)
		{
			return _lic.GetKeyModule(moduleLicCode) != "KB2016" && _lic.GetKeyModule(moduleLicCode) != "ZM1609" && _lic.GetKeyModule(moduleLicCode) != "ZM1614";
		}

		public LPStatusEXE313 Register(string versionVollerName, string versionsNummer, string schluessel, string email, string name)
		{
			return _lic.WebRegisterExt(versionVollerName, versionsNummer, schluessel, email, false, name, "", false);
		}

		/// <summary>
		/// Turns a status into a message for the user. Zero gives an empty string, known codes give
		/// localized text, and anything else gives a generic message that contains the status.
		/// </summary>
		public static string GetLizenzierungFehler(LPStatusEXE313 status, bool istAktivierung = false)
		{
			if (status == 0)
			{
				return string.Empty;
			}
			if (status == LPStatusEXE313.lpKeyAlreadyUsed)
			{
				return string.Format(_Resources.Languages.Strings.DIE_GEWAEHLTE_SERIENNUMMER_WURDE_BEREITS_EINGETRAGEN);
			}
			if (status == LPStatusEXE313.lpWebserviceError)
			{
				return string.Format(_Resources.Languages.Strings.KEINE_VERBINDUNG_ZU_AKTIVIERUNGSSERVER);
			}
			if (status == (LPStatusEXE313)3009)
			{
				return "Reading from database failed";
			}
			if (status == (LPStatusEXE313)3010)
			{
				return string.Format(_Resources.Languages.Strings.SERIENNUMMER_WURDE_ZU_OFT_AKTIVIERT);
			}
			if (status == (LPStatusEXE313)3014)
			{
				return string.Format(_Resources.Languages.Strings.MIRAGE_AKTIVIERUNG_3014);
			}
			// During activation this code is not given its own text and falls through to the
			// generic message.
			if ((status == (LPStatusEXE313)3018) && !istAktivierung)
			{
				return string.Format(_Resources.Languages.Strings.SERIENNUMMER_WURDE_GESPERRT);
			}
			return "Fehler: " + status + ", bitte nehmen Sie Kontakt mit dem Support auf!";
		}

		/// <summary>
		/// Resolves the key to its module code first; exactly one licence counts as activated, so 0
		/// or 2 gives false.
		/// </summary>
		public bool IsAlreadyActivated(string schluessel)
		{
			return _lic.TotalLicences(_lic.GetKeyModule(schluessel)) == 1;
		}

		public bool IstBereitsAktiviert(string licCode)
		{
			return _lic.TotalLicences(licCode) == 1;
		}

		public string GetModuleStringByKey(string schluessel)
		{
			return _lic.GetKeyModule(schluessel);
		}

		public string GetDisplayNameByModuleString(string licCode)
		{
			return _lic.GetVal(licCode, SchluesselModul);
		}

		public bool IsModuleInList(string licCode)
		{
			return _lic.GetModuleList(false, false).Contains(licCode);
		}

		public void Activate(string schluessel)
		{
			_lic.ApplyActivationKey(schluessel);
		}

		/// <summary>
		/// Here versionsNummer serves as the module code under which the version and EXO values are
		/// stored after the key is applied.
		/// </summary>
		public void Activate(string schluessel, string versionsNummer)
		{
			_lic.ApplyActivationKey(schluessel);
			_lic.SetVal(versionsNummer, SchluesselVersion, InhaltVersion);
			_lic.SetVal(versionsNummer, SchluesselTestbar, InhaltTestbar);
		}

		public void ZeigeLizenzViewer()
		{
			_lic.ShowLicViewer();
		}

		/// <summary>
		/// Only non-empty values are added, in the order name, computer, Windows user, serial, so
		/// the list can be empty.
		/// </summary>
		public IEnumerable<string> ErhalteLizenzInfosFuerEmail()
		{
			var list = new List<string>();
			string kunde = _lic.GetCustomer();
			string lizenz = _lic.GetSerial(_lic.MainModuleID);
			if (!string.IsNullOrEmpty(kunde))
			{
				list.Add("Name: " + kunde);
			}

			string computerName = _lic.GetLPComputername();
			if (!string.IsNullOrEmpty(computerName))
			{
				list.Add("Computername: " + computerName);
			}

			string windowsUsername = _lic.GetLPWindowsUser();
			if (!string.IsNullOrEmpty(windowsUsername))
			{
				list.Add("Windows Nutzername: " + windowsUsername);
			}

			if (!string.IsNullOrEmpty(lizenz))
			{
				list.Add("Lizenz: " + lizenz);
			}
			return list;
		}


		/// <summary>
		/// Checks the subscription for the main module's serial and returns the raw status cast to
		/// int.
		/// </summary>
		public int ErhalteOnlineLizenzStatus()
		{
			string mainModuleId = _lic.MainModuleID;
			string lizenz = _lic.GetSerial(mainModuleId);
			string project = _lic.Projectname;
			return
				(int)
				_lic.CheckModuleSubscription(project, mainModuleId, lizenz, true, false, "",
											 Marshal.PtrToStringBSTR(GetKey()), false);
		}

		public int ErhalteLizenznummerNutzungszahl()
		{
			string mainModuleId = _lic.MainModuleID;
			int nutzungszahl = _lic.GetKeyLicences(_lic.GetSerial(mainModuleId));
			return nutzungszahl;
		}

		#endregion Validation / Methods
	}
}
