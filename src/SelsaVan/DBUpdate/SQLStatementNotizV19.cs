/*
 * Returns one fixed CREATE TABLE statement for Notiz, with an autoincrement primary key ID and no
 * foreign keys.
 */
namespace SelsaVan.DBUpdate
{
	public class SQLStatementNotizV19
	{
		public static string getSQLStatement(string targetPath)
		{
			return "CREATE TABLE Notiz ([ID] AUTOINCREMENT, [Status] INTEGER, [Titel] TEXT, [Kommentar] LONGTEXT, [Datum] DATETIME,PRIMARY KEY (ID))";
		}
	}
}
