/*
 * Returns one fixed statement that changes ProductMovement.Quantity to DECIMAL(24,6), which allows
 * quantities with up to six decimal places.
 */
namespace SelsaVan.DBUpdate
{
	using WelleNex;
	using WelleNex.DbModel;
	using WelleNex.DbModel.DAL;
	
	public class SQLStatementProductMovementV23
	{
		public static string getSQLStatement(string targetPath)
		{
			return "ALTER TABLE ProductMovement ALTER COLUMN Quantity DECIMAL (24,6)";
		}
	}
}
