/*
 * Returns one fixed CREATE TABLE statement for Skonto. SkontoZuweisung references this table, so
 * it must exist first.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementSkontoV21
	{
		public static string getSQLStatement(string targetPath)
		{
			return "CREATE TABLE Skonto ([ID] AUTOINCREMENT, [Prozent] DECIMAL (28,3), [Tage] INTEGER, [Aktiv] BIT, PRIMARY KEY (ID))";
		}
	}
}
