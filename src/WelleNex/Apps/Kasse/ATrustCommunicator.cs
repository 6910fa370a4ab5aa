/*
 * Wraps a COM library for signing and cryptographic helpers used by the cash register. It copies
 * and registers the native signing library, then creates the communicator object and queries its
 * status on a background worker. Signing, finalizing and certificate lookups all go through the
 * shared static Communicator, which GetState creates. The AES, Base64, SHA-256 and QR helpers are
 * created lazily on first use. Each wrapper turns a failure code into a logged warning and an
 * empty string or false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Policy;
using WelleNex.Apps.KassenApp.KassenhandlerProd;
using WelleNex.FileUtility;
using Microsoft.VisualBasic;

namespace WelleNex.Apps.Kasse
{
	internal static class ATrustCommunicator
	{
		/// <summary>
		/// Shared by every call in the class. It is only created by GetState or the setter, so
		/// Sign, SignJws, Finalize and the certificate getters need one of them to run first.
		/// </summary>
		private static ATrustRegistrierkasseComLib.IRegistrierkasse _communicator;
		private static ATrustRegistrierkasseComLib.AesIcm _aesIcm;
		private static ATrustRegistrierkasseComLib.Base64 _base64;
		private static ATrustRegistrierkasseComLib.Sha256 _sha256;
		private static ATrustRegistrierkasseComLib.QrCode _qrCode;
		/// <summary>
		/// Stays null until the AesKey getter asks AesIcm to generate a key. After that the same
		/// key is reused for the rest of the process.
		/// </summary>
		private static string _aesKey;

		#region Initialize & Response

		public static void RegistriereService()
		{
			try
			{
				string regiServer = Paths.ATrust.AbsoluterPfad;
				// The "runas" verb only takes effect with UseShellExecute set to true, so regsvr32
				// starts elevated. If that start fails, for example because elevation is declined,
				// the exception is caught and logged.
				var process = new Process
								  {
									  StartInfo =
										  {
											  FileName = "regsvr32.exe",
											  Arguments = "\"" + regiServer + "\"",
											  UseShellExecute = true,
											  CreateNoWindow = true,
											  RedirectStandardOutput = false,
											  Verb = "runas"
										  }
								  };
				process.Start();
				process.WaitForExit();
				process.Close();
			}
			catch (Exception e)
			{
				Logger.Error("Service konnte nicht registriert werden!\n" + e);
			}
		}

		public static bool KopiereAtrustSignUndRegistry()
		{
			// On a 64-bit system the 32-bit library goes into the SystemX86 folder and the 64-bit
			// one into System. On a 32-bit system only the System folder is used, and destDir64
			// stays null.
			string destDir32 = Path.Combine(Environment.GetFolderPath(CommonCode.Is64Bit ? Environment.SpecialFolder.SystemX86 : Environment.SpecialFolder.System), "asignp11.dll");

			string destDir64 = CommonCode.Is64Bit ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "asignp11.dll") : null;

			// Registry entries are imported only when at least one library was copied in this
			// call. If both files already exist, the method returns true without touching the
			// registry.
			var regDateien = false;
			if (!File.Exists(destDir32))
			{
				if (!Paths.DateiKopieren(Paths.AtrustSign32.AbsoluterPfad, destDir32, true))
				{
					Logger.Error("A-Trust Sign 32bit konnte nicht kopiert werden!");
					// A failed copy returns before any registry import, so a partial setup never
					// gets its registry entries.
					return false;
				}
				regDateien = true;
			}
			if (destDir64 != null && !File.Exists(destDir64))
			{
				if (!Paths.DateiKopieren(Paths.AtrustSign64.AbsoluterPfad, destDir64, true))
				{
					Logger.Error("A-Trust Sign 64bit konnte nicht kopiert werden!");
					return false;
				}
				regDateien = true;
			}

			if (!regDateien)
			{
				return true;
			}
			if (CommonCode.Is64Bit)
			{
				try
				{
					// The /s switch makes regedit import silently. The 32-bit file is imported and
					// waited for before the 64-bit one starts.
					Process p32 = Process.Start("regedit.exe", "/s \"" + Paths.AtrustRegi32 + "\"");
					if (p32 != null)
					{
						p32.WaitForExit();
						p32.Close();
					}
					Process p64 = Process.Start("regedit.exe", "/s \"" + Paths.AtrustRegi64 + "\"");
					if (p64 != null)
					{
						p64.WaitForExit();
						p64.Close();
					}
				}
				catch (Exception e)
				{
					Logger.Error("Registryeinträge konnten nicht erstellt werden!\n" + e);
					return false;
				}
				return true;

			}

			try
			{
				Process p = Process.Start("regedit.exe", "/s \"" + Paths.AtrustRegist + "\"");
				if (p != null)
				{
					p.WaitForExit();
					p.Close();
				}
			}
			catch (Exception e)
			{
				Logger.Error("Registryeinträge konnten nicht erstellt werden!\n" + e);
				return false;
			}
			return true;
		}


		public static void GetState()
		{
			try
			{
				// The COM object is created here on the calling thread and reused on later calls.
				// If creation fails, all four states are set to WelleNexFehler and no worker
				// starts.
				if (Communicator == null) Communicator = new ATrustRegistrierkasseComLib.RegistrierkasseClass();
			}
			catch (Exception e)
			{
				Logger.Error("Fehler bei der Statusermittlung!\n" + e);
				SoftwareState = SoftwareState.WelleNexFehler;
				InitializeState = InitializeState.WelleNexFehler;
				CardState = CardState.WelleNexFehler;
				LoadInfoState = LoadInfoState.WelleNexFehler;
				return;
			}

			var worker = new BackgroundWorker();
			// The four COM calls run in this order: CheckSoftware, Initialize, CheckCard,
			// LoadInfo. An exception in any of them leaves result null, so no partial list is ever
			// returned.
			worker.DoWork += (sender, args) =>
								 {
									 var reg = (ATrustRegistrierkasseComLib.RegistrierkasseClass)(args.Argument);
									 List<int> result = null;
									 try
									 {
										 SoftwareState swstate = (SoftwareState)reg.CheckSoftware();
										 InitializeState initstate = (InitializeState)reg.Initialize();
										 CardState cradstate = (CardState)reg.CheckCard();
										 LoadInfoState lieistate = (LoadInfoState)reg.LoadInfo();
										 result = new List<int> { (int)swstate, (int)initstate, (int)cradstate, (int)lieistate };
									 }
									 catch (Exception e)
									 {
										 Logger.Error("Fehler bei der Statusermittlung!\n" + e);
									 }
									 args.Result = result;
								 };

			// The states are set only when the worker completes, so code that reads them right
			// after GetState returns still sees the previous values.
			worker.RunWorkerCompleted += (sender, args) =>
											 {
												 List<int> result = null;
												 if (args.Result != null)
												 {
													 result = (List<int>)args.Result;
												 }

												 // When the worker produced no list, every state is
												 // set to the value cast from 6.
												 SoftwareState = (SoftwareState)(result == null ? 6 : result[0]);
												 InitializeState = (InitializeState)(result == null ? 6 : result[1]);
												 CardState = (CardState)(result == null ? 6 : result[2]);
												 LoadInfoState = (LoadInfoState)(result == null ? 6 : result[3]);
											 };

			worker.RunWorkerAsync(Communicator);
		}

		#endregion Initialize & Response

		#region Signatur & CryptoCode

		public static string Sign(string toBeSigned)
		{
			string result;
			// The return code is cast to SignatureResult. Ok returns the signed output, while
			// every other code gives an empty string. Only ClientNotInitialized and Error are
			// logged.
			SignatureResult signres = (SignatureResult)Communicator.Sign(toBeSigned, out result);
			switch (signres)
			{
				case SignatureResult.Ok:
					return result;
				case SignatureResult.ClientNotInitialized:
					Logger.Warning("Sign: a.sn Client nicht initialisiert");
					return string.Empty;
				case SignatureResult.Error:
					Logger.Warning("Sign: Fehler beim Signieren");
					return string.Empty;
				default:
					return string.Empty;
			}
		}



		public static string SignJws(string toBeSigned)
		{
			string result;
			// A return code of 1 is logged and gives an empty string. Any other code returns the
			// signed output.
			if (Communicator.SignJWS(toBeSigned, out result) != 1) return result;

			Logger.Warning("SignJWS: Error");
			return string.Empty;
		}

		#endregion Signatur & CryptoCode

		#region Database

		public static bool Finalize()
		{
			// Only DbResult.Ok yields true. Error is logged, and any other code returns false
			// silently.
			switch ((DbResult)Communicator.Finalize())
			{
				case DbResult.Ok:
					return true;
				case DbResult.Error:
					Logger.Warning("Finalize: Error");
					return false;
				default:
					return false;
			}
		}

		#endregion Database

		#region AesIcm

		public static string UmsatzVerschluessel(string umsatz, string kassenId, string belegNummer)
		{
			// Reading AesKey generates the key on first use, so an empty key here means generation
			// produced nothing.
			if (string.IsNullOrEmpty(AesKey))
			{
				Logger.Warning("UmsatzVerschluessel: AesIcm.GenerateKey error");
				return string.Empty;
			}

			string encoded;
			AesIcm.Encrypt(AesKey, umsatz, kassenId, belegNummer, out encoded);
			string decoded;
			// The ciphertext is decrypted again with the same key, register id and receipt number.
			// It is returned only if this round trip gives back the original amount exactly. A
			// decrypt error or any mismatch yields an empty string.
			if ((DecryptDecodeResult)AesIcm.Decrypt(AesKey, encoded, kassenId, belegNummer, out decoded) == DecryptDecodeResult.Error)
			{
				Logger.Warning("UmsatzVerschluesseln: AesIcm.Encrypt error");
				return string.Empty;
			}

			return decoded == umsatz ? encoded : string.Empty;
		}

		#endregion AesIcm

		#region Base64

		public static string EncodeBase64(string encodingString, bool url = false)
		{
			string encoded;
			// The URL variant goes through EncodeUrl with 0 as its second argument.
			DecryptDecodeResult res = (DecryptDecodeResult)(!url
										  ? Base64.Encode(encodingString, out encoded)
										  : Base64.EncodeUrl(encodingString, 0, out encoded));
			if (res != DecryptDecodeResult.Error) return encoded;
			Logger.Warning("EncodeBase64: Encoding Failed: " + (url ? "url" : "normal"));
			return string.Empty;
		}

		public static string Base64Recode(string base64String, bool toNormal, int padding = 0)
		{
			string recoded;
			// The padding argument is passed only in the normal-to-URL direction. When toNormal is
			// true it is ignored.
			DecryptDecodeResult res = (DecryptDecodeResult)(toNormal
										  ? Base64.ReencodeUrlToNormal(base64String, out recoded)
										  : Base64.ReencodeNormalToUrl(base64String, padding, out recoded));
			if (res != DecryptDecodeResult.Error) return recoded;
			Logger.Warning("Base64Recode: Failed" + (toNormal ? "ToNormal" : "toUrl"));
			return string.Empty;
		}

		public static string Base64Decode(string base64String, bool url = false)
		{
			string decoded;
			DecryptDecodeResult res = (DecryptDecodeResult)(!url
										  ? Base64.Decode(base64String, out decoded)
										  : Base64.DecodeUrl(base64String, out decoded));
			if (res != DecryptDecodeResult.Error) return decoded;
			Logger.Warning("Base64Decode: Failed" + (url ? "url" : "normal"));
			return string.Empty;
		}

		#endregion Base64

		#region Sha256Hash

		public static string Sha256Hash(string hashData = "", Byte[] hashBytes = null)
		{
			string hash = string.Empty;
			// Bytes take precedence over the string when both are given. The array must hold at
			// least one element, because its first element is passed by reference together with
			// its length. With no bytes and a null or empty string, the result is Error and the
			// method returns an empty string.
			DecryptDecodeResult res = hashBytes != null
										  ? (DecryptDecodeResult)Sha256.HashBytes(ref hashBytes[0], hashBytes.Length, ref hash)
										  : string.IsNullOrEmpty(hashData)
												? DecryptDecodeResult.Error
												: (DecryptDecodeResult)Sha256.HashString(hashData, ref hash);
			if (res != DecryptDecodeResult.Error) return hash;
			Logger.Warning("Sha256Hash: Failed:" + (hashBytes != null ? "hashBytes" : "string"));
			return string.Empty;
		}

		public static string Sha256VorherigerBeleg(string hashData, int bytesExtrahiert = 8)
		{
			string hashExtrahiert;

			// Only a return value of -1 is treated as failure. By default 8 bytes are extracted
			// from the hash.
			if (Sha256.HashSigVorigerBeleg(hashData, bytesExtrahiert, out hashExtrahiert) == -1)
			{
				Logger.Warning("Sha256VorherigerBeleg: Failed");
				return string.Empty;
			}
			return hashExtrahiert;
		}
		#endregion

		#region Getter &Setter

		public static ATrustRegistrierkasseComLib.IRegistrierkasse Communicator
		{
			get
			{
				return _communicator;
			}
			set
			{
				_communicator = value;
			}
		}

		/// <summary>
		/// Zugriff auf die Instanz von AesIcm
		/// </summary>
		public static ATrustRegistrierkasseComLib.AesIcm AesIcm
		{
			get
			{
				// Like Base64, Sha256 and QrCode, the instance is created on first read and then
				// cached. The setter can replace it, for example with another implementation.
				return _aesIcm ?? (_aesIcm = new ATrustRegistrierkasseComLib.AesIcmClass());
			}
			set
			{
				_aesIcm = value;
			}
		}

		/// <summary>
		/// Zugriff auf die Instanz von Base64
		/// </summary>
		public static ATrustRegistrierkasseComLib.Base64 Base64
		{
			get
			{
				return _base64 ?? (_base64 = new ATrustRegistrierkasseComLib.Base64Class());
			}
			set
			{
				_base64 = value;
			}
		}

		/// <summary>
		/// Zugriff auf die Instanz von sha256
		/// </summary>
		public static ATrustRegistrierkasseComLib.Sha256 Sha256
		{
			get
			{
				return _sha256 ?? (_sha256 = new ATrustRegistrierkasseComLib.Sha256Class());
			}
			set
			{
				_sha256 = value;
			}
		}

		/// <summary>
		/// Zugriff auf die Instanz von QRCode
		/// </summary>
		public static ATrustRegistrierkasseComLib.QrCode QrCode
		{
			get
			{
				return _qrCode ?? (_qrCode = new ATrustRegistrierkasseComLib.QrCodeClass());
			}
			set
			{
				_qrCode = value;
			}
		}

		public static string SZdaId
		{
			get
			{
				return Communicator.ZdaId;
			}
		}

		public static string SCertSerial
		{
			get
			{
				return Communicator.CertificateSerial;
			}
		}

		public static string SCertificate
		{
			get
			{
				return Communicator.Certificate;
			}
		}

		public static string SIssuer
		{
			get
			{
				return Communicator.IssuerCertificate;
			}
		}

		public static string AesKey
		{
			get
			{
				// Generation is attempted whenever the field is still null, so a failed attempt is
				// retried on the next read.
				if (_aesKey == null) AesIcm.GenerateKey(ref _aesKey);
				return _aesKey;

			}
		}

		#endregion Getter &Setter

		#region Properties
		/// <summary>
		/// These four states are written by GetState, either immediately when the COM object cannot
		/// be created or later in the worker's completion handler.
		/// </summary>
		public static SoftwareState SoftwareState { get; set; }
		public static InitializeState InitializeState { get; set; }
		public static CardState CardState { get; set; }
		public static LoadInfoState LoadInfoState { get; set; }
		#endregion
	}
}
