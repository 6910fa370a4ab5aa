/*
 * Returns one fixed DDL statement that adds the YESNO column SkontoAktiv to the Customer table.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementCustomerSkontoV22
	{
		public static string getSQLStatement(string targetPath)
		{
			return "ALTER TABLE Customer ADD Column SkontoAktiv YESNO";
		}
	}
}
