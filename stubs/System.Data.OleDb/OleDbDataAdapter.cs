// Stand-in for System.Data.OleDb over the Microsoft Access engine (ACE OLEDB 12.0), which cannot be had on
// Linux. OleDbDataAdapter fills a DataSet or DataTable from an OleDbCommand on the SQLite stand-in; the
// filling itself is .NET's DbDataAdapter.
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		/// <summary>
		/// Only this constructor is given here; System.Data.OleDb also has parameterless, command
		/// and connection-string constructors.
		/// </summary>
		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
		}
	}
}
