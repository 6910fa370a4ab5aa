// Stand-in for the status enum of the LicProtector licence component (LicProtector.exe, COM server, v3.13).
// Only the names Credentials/LicHandler.cs uses, plus the one error this stand-in returns from Prepare.
// The numbers are this stand-in's own; LicHandler also casts the plain numbers 3009, 3010, 3014 and 3018
// (web-service answers) to this type, so no named member uses them.

namespace LicProtector
{
	public enum LPStatusEXE313
	{
		/// <summary>Erfolg (LicHandler prüft auf 0).</summary>
		lpOK = 0,

		/// <summary>Lizenzdatei gehört zu einem anderen Computer.</summary>
		lpInvalidInstCode = 1,

		/// <summary>Seriennummer wurde bereits eingetragen.</summary>
		lpKeyAlreadyUsed = 2,

		/// <summary>Keine Verbindung zum Aktivierungsserver.</summary>
		lpWebserviceError = 3,

		/// <summary>Lizenzdatei konnte nicht geprüft werden (Antwort dieses Stand-ins auf Prepare).</summary>
		lpLicFileNotValidated = 4
	}
}
