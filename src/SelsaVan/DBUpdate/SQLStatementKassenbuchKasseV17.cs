/*
 * Returns one fixed statement that changes the type of KassenbuchKasse.NaechsteNummer to LONG.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementKassenbuchKasseV17
	{
		public static string getSQLStatement(string targetPath)
		{
			return "ALTER TABLE KassenbuchKasse ALTER COLUMN NaechsteNummer LONG";
		}
	}
}
