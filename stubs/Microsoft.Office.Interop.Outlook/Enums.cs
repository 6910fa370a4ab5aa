// Stand-in for the Outlook interop enums (Outlook is a host program): only the members Email/EmailHandler.cs names.

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlDefaultFolders
	{
		olFolderSentMail
	}

	public enum OlItemType
	{
		olMailItem
	}

	public enum OlBodyFormat
	{
		olFormatHTML
	}
}
