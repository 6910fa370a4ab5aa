// Stand-in for Outlook's MailItem and Attachments (Outlook is a host program). Outlook would show the mail
// (Display) or send it (Send); here there is no UI and no mail server, so both write the mail item to a text
// file: one file per mail, in the folder named by the environment variable WELLENEX_OUTLOOK_DIR, else
// <temp>/WelleNexOutlook. The file holds To, Subject, BodyFormat, the attachment paths and whether it was sent.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
	public class MailItem
	{
		private const string OrdnerVariable = "WELLENEX_OUTLOOK_DIR";

		private string _datei;

		internal MailItem()
		{
			Attachments = new Attachments();
		}

		public string To { get; set; }

		public string Subject { get; set; }

		public OlBodyFormat BodyFormat { get; set; }

		public Attachments Attachments { get; private set; }

		/// <summary>Outlook would show the mail; here it is saved (not sent).</summary>
		public void Display(object modal)
		{
			Speichern(false);
		}

		/// <summary>Writes the mail, marked as sent.</summary>
		public void Send()
		{
			Speichern(true);
		}

		private static string Ordner
		{
			get
			{
				string ordner = Environment.GetEnvironmentVariable(OrdnerVariable);
				return string.IsNullOrEmpty(ordner) ? Path.Combine(Path.GetTempPath(), "WelleNexOutlook") : ordner;
			}
		}

		private void Speichern(bool gesendet)
		{
			if (_datei == null)
			{
				string ordner = Ordner;
				Directory.CreateDirectory(ordner);
				_datei = Path.Combine(ordner, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "_" + Guid.NewGuid().ToString("N") + ".txt");
			}

			var text = new StringBuilder();
			text.AppendLine("To: " + To);
			text.AppendLine("Subject: " + Subject);
			text.AppendLine("BodyFormat: " + BodyFormat);
			foreach (string anhang in Attachments.Paths)
				text.AppendLine("Attachment: " + anhang);
			text.AppendLine("Sent: " + (gesendet ? "yes" : "no"));
			File.WriteAllText(_datei, text.ToString(), Encoding.UTF8);
		}
	}

	public class Attachments
	{
		private readonly List<string> _paths = new List<string>();

		internal IEnumerable<string> Paths
		{
			get { return _paths; }
		}

		/// <summary>Source is the file path; Type, Position and DisplayName are ignored (Type.Missing in the caller).</summary>
		public void Add(object source, object type, object position, object displayName)
		{
			if (source == null) throw new ArgumentNullException("source");
			_paths.Add(source.ToString());
		}
	}
}
