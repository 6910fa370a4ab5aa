/*
 * Returns one fixed DELETE with no WHERE clause, which removes every SkontoZuweisung row.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementSkontoZuweisungenBereinigenV22
	{
		public static string getSQLStatement(string targetPath)
		{
			return "DELETE FROM SkontoZuweisung";
		}
	}
}
