// Stand-in for Outlook's Application, NameSpace, MAPIFolder and Items (Outlook is a host program, reached
// through its interop assembly). Only the path Email/EmailHandler.cs takes:
// new Application() -> GetNamespace("MAPI") -> GetDefaultFolder(olFolderSentMail) -> Items.Add(olMailItem).

using System;

namespace Microsoft.Office.Interop.Outlook
{
	public class Application
	{
		public NameSpace GetNamespace(string type)
		{
			if (type != "MAPI") throw new ArgumentException("Only the MAPI namespace exists.", "type");
			return new NameSpace();
		}
	}

	public class NameSpace
	{
		public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
		{
			return new MAPIFolder();
		}
	}

	public class MAPIFolder
	{
		internal MAPIFolder()
		{
			Items = new Items();
		}

		public Items Items { get; private set; }
	}

	public class Items
	{
		/// <summary>
		/// Returns <c>dynamic</c>, as Items.Add does with embedded interop types, so that the caller's
		/// <c>MailItem oMailItem = oFolder.Items.Add(...)</c> compiles without a cast.
		/// </summary>
		public dynamic Add(object type)
		{
			if (!(type is OlItemType) || (OlItemType)type != OlItemType.olMailItem)
				throw new NotSupportedException("Only mail items exist in this stand-in.");
			return new MailItem();
		}
	}
}
